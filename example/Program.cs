// The start: it plays Unity's part. It builds the scene that the editor would hold, starts it, then
// turns each typed line into a tap, a swipe or a wait and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Thresholds default to 0, 30 and 60; each argument goes through int.Parse, which throws on a
	/// non-number. The loop stops when ReadLine returns null at the end of input.
	/// </summary>
	static void Main(string[] args){
		StageMenu stageMenu = StartGame(args.Length > 0 ? args.Select(int.Parse).ToArray() : new[] { 0, 30, 60 });
		Print(stageMenu);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Do(stageMenu, words);
			// One frame per command runs Update and any due coroutines before printing, so even
			// "wait 0" moves time on by 0.1 s.
			Engine.Frame(0.1f);
			Print(stageMenu);
		}
	}

	/// <summary>
	/// Destroys the scene before, builds the game's scene with these star thresholds, starts it and shows the stage menu.
	/// </summary>
	public static StageMenu StartGame(params int[] starsForOpenStage){
		// A copy is walked because Destroy removes objects from Engine.objects, and changing a
		// List inside foreach throws; Destroy also turns each old object off first, which sends
		// OnDisable.
		foreach (GameObject old in Engine.objects.ToList())
			UnityEngine.Object.Destroy(old);

		GameManager game = Make<GameManager>("GameManager");
		game.starsForOpenStage = starsForOpenStage.ToList();
		// Thirty minutes each; the tests read 00:29:5 just after a timer starts.
		game.timeAdsCoins = game.timeAdsVideo = game.timeAdsVideo2 = 30;
		SoundManager sound = Make<SoundManager>("SoundManager");
		sound.music = sound.gameObject.AddComponent<AudioSource>();
		sound.click = sound.gameObject.AddComponent<AudioSource>();
		sound.music.Play();

		MenuManager menus = Make<MenuManager>("MenuManager");
		// The main, cartoon and level menus start off, so StartScene sends them no Awake, OnEnable
		// or Start.
		menus.mainMenu = Make<Menu>("MainMenu", null, false);
		menus.HUDMenu = Make<Menu>("HUDMenu");
		menus.cartoonMenu = Make<Menu>("CartoonMenu", null, false);
		menus.levelMenu = Make<Menu>("LevelMenu", null, false);
		menus.shutter = Make<Shutter>("Shutter");

		StageMenu stageMenu = Make<StageMenu>("StageMenu");
		Transform menu = stageMenu.transform;
		stageMenu.stageMenu = new GameObject("Pager", menu);
		stageMenu.leftButton = new GameObject("Left", menu);
		stageMenu.rightButton = new GameObject("Right", menu);
		Background.backdrops.Clear();
		// One pass more than there are thresholds: {0, 30, 60} makes Stage1 to Stage4 and Dot0 to
		// Dot3, but the last pass adds no backdrop or cartoon.
		for (int i = 0; i <= starsForOpenStage.Length; i++) {
			stageMenu.toggles.Add(Make<BToggle>("Dot" + i, menu).gameObject);
			Stage stage = Make<Stage>("Stage" + (i + 1), stageMenu.stageMenu.transform);
			stage.gameObject.AddComponent<Button>();
			stage.countOfStars = Make<Text>("Stars", stage.transform);
			stage.plateStars = new GameObject("Plate", stage.transform);
			stage.locker = new GameObject("Locker", stage.transform);
			stage.comingSoon = new GameObject("ComingSoon", stage.transform);
			stage.comics = new GameObject("Comics", stage.transform);
			// The first stage gets no shop object; Print's On treats that null as off.
			if (i > 0)
				stage.buttonShop = new GameObject("Shop", stage.transform);
			stageMenu.stages.Add(stage.gameObject);
			if (i < starsForOpenStage.Length) {
				Background.backdrops.Add(new GameObject("Backdrop" + (i + 1)));
				game.cartoons.Add(new GameObject("Cartoon" + (i + 1)));
			}
		}

		// Each backdrop and cartoon is hidden until its stage is played.
		Background.Set(0);
		game.LoadCartoon();
		Make<TimerCoins>("TimerCoins");
		Make<TimerVideo>("TimerVideo");
		Make<TimerVideoTrick>("TimerVideoTrick");

		// Runs after every object exists, so each Awake, which sets the static instances, runs
		// before any Start; only objects that are on at this point are reached.
		Engine.StartScene();
		stageMenu.Show();
		return stageMenu;
	}

	/// <summary>
	/// SetActive here finds no behaviours yet, so it sends no message.
	/// </summary>
	static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new(){
		GameObject gameObject = new GameObject(name, parent);
		gameObject.SetActive(active);
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Plays frames of 0.1 s for this long.
	/// </summary>
	public static void Wait(float seconds){
		// Seconds become whole frames: 1.1 s gives 11, and 0 gives none.
		for (int i = 0; i < Math.Round(seconds * 10); i++)
			Engine.Frame(0.1f);
	}

	/// <summary>
	/// A finger dragged from the middle of the screen, dx pixels across and dy down.
	/// </summary>
	public static void Swipe(float dx, float dy = 0){
		// The finger starts at x 800 (half of 1600) and y 400: swipe -400 counts as Left, while
		// swipe -400 500 moves more down than across and counts as Other.
		EasyTouch.Drag(new Vector2(Screen.width / 2, 400), new Vector2(Screen.width / 2 + dx, 400 + dy));
	}

	static void Do(StageMenu stageMenu, string[] words){
		float[] numbers = words.Skip(1).Select(float.Parse).ToArray();
		// Only a BT_ word that names a public StageMenu method is invoked; a method with
		// parameters gets the first number as an int, so "BT_Toggle 2" calls BT_Toggle(2).
		System.Reflection.MethodInfo handler = words[0].StartsWith("BT_") ? typeof(StageMenu).GetMethod(words[0]) : null;
		if (handler != null)
			handler.Invoke(stageMenu, handler.GetParameters().Length > 0 ? new object[] { (int)numbers[0] } : null);
		else if (words[0] == "swipe")
			Swipe(numbers[0], numbers.Length > 1 ? numbers[1] : 0);
		else if (words[0] == "wait")
			Wait(numbers[0]);
		else if (words[0] == "coins")
			TimerCoins.instance.SetTimer();
		else if (words[0] == "video")
			TimerVideo.instance.SetTimer();
		else if (words[0] == "trick")
			TimerVideoTrick.instance.SetTimer();
		else
			Console.WriteLine("unknown: " + words[0]);
	}

	/// <summary>
	/// Gives " name" when the object exists and is itself on; destroyed objects equal null through
	/// Object's ==, and a parent being off is not checked.
	/// </summary>
	static string On(GameObject gameObject, string name){
		return gameObject != null && gameObject.activeSelf ? " " + name : "";
	}

	/// <summary>
	/// Prints the menus that are on; the page, pager x, arrows and lit dot (-1 when none is lit);
	/// each stage that is on; music, backdrop and cartoon; then the three timers.
	/// </summary>
	static void Print(StageMenu stageMenu){
		MenuManager menus = MenuManager.instance;
		Console.WriteLine("menus:" + On(menus.mainMenu.gameObject, "main") + On(menus.HUDMenu.gameObject, "HUD") + On(stageMenu.gameObject, "stage")
			+ On(menus.cartoonMenu.gameObject, "cartoon") + On(menus.levelMenu.gameObject, "level") + " | shutter" + On(menus.shutter.gameObject, "on"));
		Console.WriteLine("page " + stageMenu.curToggle + " at x " + stageMenu.stageMenu.transform.localPosition.x + " | arrows:" + On(stageMenu.leftButton, "left")
			+ On(stageMenu.rightButton, "right") + " | dot " + stageMenu.toggles.FindIndex(toggle => toggle.GetComponent<BToggle>().isOn));
		foreach (Stage stage in stageMenu.stages.Where(stage => stage.activeSelf).Select(stage => stage.GetComponent<Stage>()))
			Console.WriteLine(stage.gameObject.name + (stage.GetComponent<Button>().interactable ? " open " : " locked ") + stage.countOfStars.text
				+ On(stage.locker, "locker") + On(stage.plateStars, "plate") + On(stage.buttonShop, "shop"));
		Console.WriteLine("music " + (SoundManager.instance.music.isPlaying ? "on" : "off") + " | backdrop" + string.Concat(Background.backdrops.Select(backdrop => On(backdrop, backdrop.name)))
			+ " | cartoon" + string.Concat(GameManager.instance.cartoons.Select(cartoon => On(cartoon, cartoon.name))));
		Console.WriteLine("coins " + TimerCoins.instance.timer + (TimerCoins.instance.isEnable ? " runs" : " idle")
			+ " | video " + TimerVideo.instance.timer + (TimerVideo.instance.isEnable ? " runs" : " idle")
			+ " | trick " + TimerVideoTrick.instance.timer + (TimerVideoTrick.instance.isEnable ? " runs" : " idle"));
		Console.WriteLine();
	}
}
