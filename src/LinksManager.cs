using UnityEngine;

/// <summary>
/// The game's pages. The addresses are placeholders: the sites' home pages.
/// </summary>
public static class LinksManager {

	public static void Facebook(){
		Application.OpenURL ("https://www.facebook.com/");
	}

	public static void Twitter(){
		Application.OpenURL ("https://twitter.com/");
	}

	/// <summary>
	/// The second game's store page.
	/// </summary>
	public static void Game_2(){
		Application.OpenURL ("https://play.google.com/");
	}
}
