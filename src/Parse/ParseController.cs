using System.Collections.Generic;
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
		foreach (ParseObject row in ParseObject.GetQuery ("games_id").FindAsync ().Result) {
			games_id game = new games_id { game_id = row.Get<int> ("game_id"), store_link = row.Get<string> ("store_link") };
			Sprite icon = Sprite.Create (row.Get<ParseFile> ("icon").Name);
			gamesIds.Add (game);
			Icons.Add (icon);
			if (row.ContainsKey ("banner") && row.Get<bool> ("banner")) {
				BannerDownloaded = true;
				BannerGameID = game;
				if (OnDownloadedBanner != null) OnDownloadedBanner (icon, game);
			}
		}
		if (gamesIds.Count == 0) return;
		IconsDownloaded = true;
		if (OnDownloadedIcons != null) OnDownloadedIcons (Icons, gamesIds);
	}
}
}
