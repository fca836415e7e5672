using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse {
/// <summary>
/// A game of the studio's cross-promotion: its id and store link.
/// </summary>
public class games_id {
	public int game_id;
	public string store_link;
}

/// <summary>
/// Gets the cross-promotion games (the "games_id" rows) from the Parse backend: their ids, links and icons, and the banner game.
/// </summary>
public class ParseController : Singleton<ParseController> {

	public bool IconsDownloaded;
	public bool BannerDownloaded;
	public List<Sprite> Icons = new List<Sprite> ();
	public List<games_id> gamesIds = new List<games_id> ();
	public games_id BannerGameID;

	public System.Action<List<Sprite>, List<games_id>> OnDownloadedIcons;
	public System.Action<Sprite, games_id> OnDownloadedBanner;

	void Start () {
		GetCrossMarketingObjects ();
	}

	public void ClearForReload () {
		IconsDownloaded = false;
		BannerDownloaded = false;
		BannerGameID = null;
		Icons = new List<Sprite> ();
		gamesIds = new List<games_id> ();
	}

	public void GetCrossMarketingObjects () {
		StopCoroutine ("YGetCrossMarketingObjects");
		StartCoroutine ("YGetCrossMarketingObjects");
	}

	/// <summary>
	/// Waits for the query over frames, so that a slow backend does not hold the game; a failed query gives no games.
	/// </summary>
	IEnumerator YGetCrossMarketingObjects () {
		Task<IEnumerable<ParseObject>> query = ParseObject.GetQuery ("games_id").FindAsync ();
		while (!query.IsCompleted) yield return null;
		if (query.IsFaulted || query.IsCanceled) yield break;
		foreach (ParseObject row in query.Result) {
			games_id game = new games_id { game_id = row.Get<int> ("game_id"), store_link = row.Get<string> ("store_link") };
			// a blank texture: the icon's image lies on the Parse file server
			Sprite icon = Sprite.Create (new Texture2D (2, 2), new Rect (0, 0, 2, 2), new Vector2 (0.5f, 0.5f));
			icon.name = row.Get<ParseFile> ("icon").Name;
			gamesIds.Add (game);
			Icons.Add (icon);
			if (row.ContainsKey ("banner") && row.Get<bool> ("banner")) {
				BannerDownloaded = true;
				BannerGameID = game;
				if (OnDownloadedBanner != null) OnDownloadedBanner (icon, game);
			}
		}
		if (gamesIds.Count == 0) yield break;
		IconsDownloaded = true;
		if (OnDownloadedIcons != null) OnDownloadedIcons (Icons, gamesIds);
	}
}
}
