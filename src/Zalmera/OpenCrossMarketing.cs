using UnityEngine;
using Parse;

namespace Zalmera {
/// <summary>
/// A cross-promotion button: opens its game's store link.
/// </summary>
public class OpenCrossMarketing : MonoBehaviour {

	public games_id GameID;

	public void OpenGame () {
		Application.OpenURL (GameID.store_link);
	}
}
}
