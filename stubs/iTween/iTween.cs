// Stand-in for the iTween plug-in: the camera fade only. CameraFadeAdd makes a full-view overlay; CameraFadeFrom sets
// its opacity to "amount" and fades it to 0 over "time" seconds (1 s unless given).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    static SpriteRenderer overlay;
    float from, duration, elapsed;

    public static void CameraFadeAdd()
    {
        Camera cam = Camera.main;
        var go = new GameObject("iTween Camera Fade");
        go.transform.SetParent(cam.transform, false);
        overlay = go.AddComponent<SpriteRenderer>();
        overlay.sprite = Sprite.Create("CameraFade", 2 * cam.orthographicSize * cam.aspect, 2 * cam.orthographicSize);
        overlay.color = new Color(0, 0, 0, 0);
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void CameraFadeFrom(Hashtable args)
    {
        if (overlay == null) return;
        var fade = overlay.gameObject.GetComponent<iTween>() ?? overlay.gameObject.AddComponent<iTween>();
        fade.from = System.Convert.ToSingle(args["amount"]);
        fade.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        fade.elapsed = 0;
        overlay.color = new Color(0, 0, 0, fade.from);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, Mathf.Lerp(from, 0f, elapsed / duration));
    }
}
