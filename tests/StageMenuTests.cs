/*
 * Checks the stage menu, the menus and the three timers on the scene that Program.StartGame
 * builds, writing PlayerPrefs.txt by hand before each start so that saved stars, tales, levels and
 * timer starts decide what opens. Every test shares that file and static state such as
 * Engine.objects and the instances, so parallel runs are turned off for the assembly. Time moves
 * only through Program.Wait, in 0.1 s frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, on a saved game written by hand.
/// </summary>
public class StageMenuTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins with no saved file.
	/// </summary>
	public StageMenuTests(){
		File.Delete("PlayerPrefs.txt");
	}

	static StageMenu Open(string saved, params int[] stars){
		File.WriteAllText("PlayerPrefs.txt", saved);
		return Program.StartGame(stars.Length > 0 ? stars : new[] { 0, 30, 60 });
	}

	static Stage StageAt(StageMenu menu, int i){ return menu.stages[i].GetComponent<Stage>(); }
	static bool IsOpen(StageMenu menu, int i){ return menu.stages[i].GetComponent<Button>().interactable; }
	static float PagerX(StageMenu menu){ return menu.stageMenu.transform.localPosition.x; }

	/// <summary>
	/// Reading and then stopping makes each call report only a click played since the previous
	/// call.
	/// </summary>
	static bool Clicked(){
		bool played = SoundManager.instance.click.isPlaying;
		SoundManager.instance.click.Stop();
		return played;
	}

	/// <summary>
	/// OpenURL writes to Console, so the links it opens show up in this writer.
	/// </summary>
	static StringWriter CatchOutput(){
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		return output;
	}

	[Fact]
	public void OpensOnSavedGame(){
		// 12 stars are short of 30, so stage 2 stays locked at 12/30; Tale3=1 opens stage 3
		// anyway.
		StageMenu menu = Open("Stars1=12\nTale3=1");
		Stage second = StageAt(menu, 1), third = StageAt(menu, 2);
		Assert.False(IsOpen(menu, 1));
		Assert.Equal("12/30", second.countOfStars.text);
		Assert.True(second.locker.activeSelf && second.plateStars.activeSelf && second.buttonShop.activeSelf);
		Assert.True(IsOpen(menu, 2));
		Assert.False(third.locker.activeSelf || third.plateStars.activeSelf);
		Assert.False(menu.stages[3].activeSelf || menu.toggles[3].activeSelf || menu.leftButton.activeSelf);
		Assert.True(menu.rightButton.activeSelf);
	}

	[Fact]
	public void PagesWithArrowsAndDots(){
		StageMenu menu = Open("");
		menu.BT_Right();
		Assert.True(Clicked());
		Program.Wait(1.1f);
		// Pages are 800 apart: -800, then -1600.
		Assert.Equal(-800, PagerX(menu));
		Assert.Equal(new[] { false, true, false }, menu.toggles.Take(3).Select(toggle => toggle.GetComponent<BToggle>().isOn));
		Assert.True(menu.leftButton.activeSelf && menu.rightButton.activeSelf);
		menu.BT_Right();
		Program.Wait(1.1f);
		Assert.Equal(-1600, PagerX(menu));
		Assert.False(menu.rightButton.activeSelf);
		menu.BT_Right();
		Assert.Equal(2, menu.curToggle);
		menu.BT_Toggle(0);
		Program.Wait(1.1f);
		Assert.Equal(0, PagerX(menu));
		Assert.False(menu.leftButton.activeSelf);
		Clicked();
		menu.BT_Toggle(0);
		Assert.False(Clicked());
	}

	[Fact]
	public void SwipesPageOrSnapBack(){
		StageMenu menu = Open("");
		Program.Swipe(-400);
		Program.Wait(0.6f);
		Assert.Equal(-800, PagerX(menu));
		// A -200 swipe, with a BT_Right just after it, leaves the page at 1.
		Program.Swipe(-200);
		menu.BT_Right();
		Assert.Equal(1, menu.curToggle);
		Program.Wait(0.5f);
		// 500 down beats 400 across, so Drag reports Other and the page stays.
		Program.Swipe(-400, 500);
		Assert.Equal(1, menu.curToggle);
		Program.Wait(0.5f);
		menu.BT_Right();
		Assert.Equal(2, menu.curToggle);
		Program.Wait(1.1f);
		menu.BT_Shop();
		Program.Swipe(200);
		Program.Wait(1.1f);
		Assert.Equal(-1600, PagerX(menu));
		menu.BT_Left();
		Assert.Equal(1, menu.curToggle);
	}

	[Fact]
	public void DragRightAtFirstPageIsDamped(){
		StageMenu menu = Open("");
		// A 400 drag to the right on the first page moves the pager only 50.
		Program.Swipe(400);
		Assert.Equal(50, PagerX(menu));
	}

	[Fact]
	public void ChoosesStage(){
		StageMenu menu = Open("");
		menu.BT_Stage(1);
		MenuManager menus = MenuManager.instance;
		Assert.False(SoundManager.instance.music.isPlaying);
		Assert.Equal(new[] { true, false, false }, Background.backdrops.Select(backdrop => backdrop.activeSelf));
		Assert.Equal(new[] { true, false, false }, GameManager.instance.cartoons.Select(cartoon => cartoon.activeSelf));
		Assert.True(menus.cartoonMenu.gameObject.activeSelf);
		Assert.False(menus.HUDMenu.gameObject.activeSelf || menu.gameObject.activeSelf);

		// With level 3 open in stage 1, the level menu shows instead of the cartoon.
		menu = Open("AvailableLevel1=3");
		menu.BT_Stage(1);
		Assert.True(MenuManager.instance.levelMenu.gameObject.activeSelf);
		Assert.False(menu.gameObject.activeSelf || MenuManager.instance.cartoonMenu.gameObject.activeSelf);

		menu = Open("");
		StringWriter output = CatchOutput();
		// BT_Stage(2) with nothing saved prints the store page's OpenURL and leaves the stage menu
		// on.
		menu.BT_Stage(2);
		Assert.Contains("OpenURL https://play.google.com/", output.ToString());
		Assert.True(menu.gameObject.activeSelf);
	}

	[Fact]
	public void BackShowsMainMenu(){
		StageMenu menu = Open("");
		menu.BT_Back();
		Assert.False(menu.gameObject.activeSelf || MenuManager.instance.HUDMenu.gameObject.activeSelf);
		Assert.True(MenuManager.instance.mainMenu.gameObject.activeSelf);
	}

	[Fact]
	public void LinksAndOtherButtonsClick(){
		StageMenu menu = Open("");
		StringWriter output = CatchOutput();
		menu.BT_Facebook();
		Assert.True(Clicked());
		menu.BT_Twitter();
		Assert.True(Clicked());
		Assert.Contains("OpenURL https://www.facebook.com/", output.ToString());
		Assert.Contains("OpenURL https://twitter.com/", output.ToString());
		menu.BT_Shop();
		Assert.True(Clicked());
		menu.BT_UnlockTale(2);
		Assert.True(Clicked());
	}

	[Fact]
	public void StagesOpenByAllStarsOrTheirTale(){
		// Tale1=1 does not open the first stage when it needs 5 stars.
		StageMenu menu = Open("Tale1=1", 5, 30, 60);
		Assert.False(IsOpen(menu, 0));
		Assert.Equal("0/5", StageAt(menu, 0).countOfStars.text);

		// 10 + 25 = 35 reaches 30 and opens stage 2; stage 3's label shows the all-stage total,
		// 35/60.
		menu = Open("Stars1=10\nStars2=25");
		Assert.True(IsOpen(menu, 1));
		Assert.Equal("35/60", StageAt(menu, 2).countOfStars.text);

		// The new file changes nothing until Show runs again and re-reads it.
		File.WriteAllText("PlayerPrefs.txt", "Stars1=60");
		Assert.False(IsOpen(menu, 2));
		menu.Show();
		Assert.True(IsOpen(menu, 2));
	}

	[Fact]
	public void ShutterGoesAfterShow(){
		Open("");
		// The shutter is still on after one frame and off after the second.
		Program.Wait(0.1f);
		Assert.True(MenuManager.instance.shutter.gameObject.activeSelf);
		Program.Wait(0.1f);
		Assert.False(MenuManager.instance.shutter.gameObject.activeSelf);
	}

	[Fact]
	public void FreeCoinsTimerRunsFromItsSavedStart(){
		Open("");
		TimerCoins.instance.SetTimer();
		Assert.True(TimerCoins.instance.isEnable);
		Program.Wait(0.2f);
		Assert.StartsWith("00:29:5", TimerCoins.instance.timer);

		// A start 5 minutes back reads 00:24:5; StopTimer then clears Time0.
		Open("Time0=" + DateTime.Now.AddMinutes(-5));
		Assert.True(TimerCoins.instance.isEnable);
		Program.Wait(0.2f);
		Assert.StartsWith("00:24:5", TimerCoins.instance.timer);
		TimerCoins.instance.StopTimer();
		Assert.Equal("", Progress.Time0);

		// 31 minutes back is past the 30, so the timer is off and Time0 is empty after a frame.
		Open("Time0=" + DateTime.Now.AddMinutes(-31));
		Assert.False(TimerCoins.instance.isEnable);
		Program.Wait(0.1f);
		Assert.Equal("", Progress.Time0);
	}

	[Fact]
	public void VideoTimerResumesAfterNewScene(){
		Open("");
		TimerVideo.instance.SetTimer();
		// The rebuilt scene picks the run up again from the saved Time2.
		Program.StartGame(0, 30, 60);
		Assert.True(TimerVideo.instance.isEnable);
		Program.Wait(0.2f);
		Assert.StartsWith("00:29:5", TimerVideo.instance.timer);
		TimerVideo.instance.StopTimer();
		Assert.Equal("", Progress.Time2);
	}

	[Fact]
	public void TrickTimerTurnsOnAtItsFirstFrame(){
		Open("");
		Program.Wait(0.1f);
		Assert.False(TimerVideoTrick.instance.isEnable);

		// The timer is off right after the start and on after the first frame, 10 minutes into its
		// 30.
		Open("Time1=" + DateTime.Now.AddMinutes(-10));
		Assert.False(TimerVideoTrick.instance.isEnable);
		Program.Wait(0.1f);
		Assert.True(TimerVideoTrick.instance.isEnable);
		Program.Wait(0.1f);
		Assert.StartsWith("00:19:5", TimerVideoTrick.instance.timer);
	}
}
