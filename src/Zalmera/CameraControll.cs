using System.Collections;
using UnityEngine;

namespace Zalmera {
/// <summary>
/// On the main camera: moves it to a room (centred or against the room's left/right edge) and keeps the view's corners.
/// </summary>
public class CameraControll : MonoBehaviour {

	public static CameraControll Instance;

	public Vector2 CamTopLeft, CamTopRight, CamBottomLeft;

	Camera cam;
	Coroutine move;

	void Awake () {
		Instance = this;
		cam = GetComponent<Camera> ();
	}

	void Start () {
		EventManager.Instance.OnMoveCamToRomm += HandleOnMoveCamToRomm;
		Transform room = GameManager.Instance.CurrentRoom;
		transform.position = RoomPosition (room, room.GetComponent<BgProperties> ().CameraStart);
		UpdateCorners ();
	}

	void OnDestroy () {
		EventManager.Instance.OnMoveCamToRomm -= HandleOnMoveCamToRomm;
	}

	void LateUpdate () {
		UpdateCorners ();
	}

	void HandleOnMoveCamToRomm (Transform targetRoom, AlignPos align, float speed) {
		MoveCameraToRoom (targetRoom, align, speed);
	}

	public void MoveCameraToRoom (Transform room, AlignPos align, float speed) {
		GameManager.Instance.CurrentRoom = room;
		if (move != null) StopCoroutine (move);
		move = StartCoroutine (YMove (RoomPosition (room, align), speed));
	}

	IEnumerator YMove (Vector3 target, float speed) {
		Vector3 from = transform.position;
		float t = 0f;
		while (t < 1f) {
			t = Mathf.Clamp (t + Time.deltaTime * speed, 0f, 1f);
			transform.position = Vector3.Lerp (from, target, t);
			yield return null;
		}
	}

	Vector3 RoomPosition (Transform room, AlignPos align) {
		Bounds bg = room.GetComponent<SpriteRenderer> ().bounds;
		float halfWidth = cam.orthographicSize * cam.aspect;
		float x = (bg.min.x + bg.max.x) / 2f;
		if (align == AlignPos.left) x = bg.min.x + halfWidth;
		if (align == AlignPos.right) x = bg.max.x - halfWidth;
		return new Vector3 (x, (bg.min.y + bg.max.y) / 2f, transform.position.z);
	}

	void UpdateCorners () {
		Vector3 c = transform.position;
		float w = cam.orthographicSize * cam.aspect, h = cam.orthographicSize;
		CamTopLeft = new Vector2 (c.x - w, c.y + h);
		CamTopRight = new Vector2 (c.x + w, c.y + h);
		CamBottomLeft = new Vector2 (c.x - w, c.y - h);
	}
}
}
