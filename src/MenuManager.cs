/*
 * Keeps one scene-wide reference, set in Awake, to the curtain and the game's four screens.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public static MenuManager instance;

	public Shutter shutter;
	public Menu mainMenu;
	public Menu HUDMenu;
	public Menu cartoonMenu;
	public Menu levelMenu;

	void Awake(){
		instance = this;
	}

	public Menu GetLevelMenu(){
		return levelMenu;
	}
}
