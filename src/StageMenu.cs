/*
 * Runs a horizontally paged stage picker. Awake sizes the pages and indicator toggles from
 * GameManager's star thresholds, and InitStages marks each page open or locked from Progress's
 * star total. Buttons, toggles and EasyTouch swipes all change curToggle and call DoTween, which
 * slides stageMenu to that page and refreshes the indicators and arrows. Two timed flags gate
 * input: Canswipe clears canSwipe for half a second after each action, and canClickButton is
 * cleared while a finger drags the menu and comes back half a second after the next DoTween.
 * Leaving the menu goes through MenuManager's shutter, whose callbacks hide this menu and show the
 * next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageMenu : Menu {



	public Animator ani;

	public GameObject stageMenu;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject buttoNoAds;

	/// <summary>
	/// Both lists are indexed by page number, so each must hold at least as many entries as
	/// starsForOpenStage. Every stage entry needs a Stage and a Button component.
	/// </summary>
	public List<GameObject> toggles = new List<GameObject>();
	public List<GameObject> stages = new List<GameObject>();

	public int curToggle;
	public int countOfStages;
	public bool canSwipe;

	private float coef = 1;
	/// <summary>
	/// Tween duration factor used by DoTween as coef * time. On_Swipe rewrites it to a value
	/// between 0.5 and 1 depending on drag length.
	/// </summary>
	public float time = 1;
	/// <summary>
	/// Page width in menu-local units: page n sits at x = -WW * n, so with 800 page 2 is at -1600.
	/// </summary>
	public int WW = 800;

	private bool canSwipeManual = true;

	/// <summary>
	/// Screen pixels per local unit, set in OnEnable and used to turn finger movement into menu
	/// movement.
	/// </summary>
	private float coefScreen = 1;

	private bool canClickButton = true;

	void Start () {
		CheckToggles ();
		InitStages ();
	}

	void Awake ()
	{
		// The page count comes from the threshold list, so extra toggles and stages set in the
		// Inspector are hidden. Start reads countOfStages afterwards.
		countOfStages = GameManager.instance.starsForOpenStage.Count;

		for (int i = 0; i < toggles.Count; i++) {
			if (i < countOfStages) {
				toggles[i].SetActive(true);
			}
			else {
				toggles[i].SetActive(false);
			}
		}

		for (int i = 0; i < stages.Count; i++) {
			if (i < countOfStages) {
				stages[i].SetActive(true);
			}
			else {
				stages[i].SetActive(false);
			}
		}
	}

	public void BT_Facebook(){
		GameManager.instance.SoundClick();
		LinksManager.Facebook();
	}

	public void BT_Twitter(){
		GameManager.instance.SoundClick();
		LinksManager.Twitter();
	}

	/// <summary>
	/// Turns on only the indicator for curToggle and hides any arrow that would leave the range.
	/// With a single page both arrows are hidden.
	/// </summary>
	void CheckToggles(){
		for (int i = 0; i < countOfStages; i++) {
			if (curToggle == i) {
				toggles[i].GetComponent<BToggle>().isOn = true;
			}
			else {
				toggles[i].GetComponent<BToggle>().isOn = false;
			}
		}

		if (curToggle == 0) {
			leftButton.SetActive(false);
		}
		else {
			leftButton.SetActive(true);
		}

		if (curToggle == countOfStages-1) {
			rightButton.SetActive(false);
		}
		else {
			rightButton.SetActive(true);
		}
	}

	public void InitStages(){
		for (int i = 0; i < countOfStages; i++) {
			stages[i].GetComponent<Stage>().comingSoon.SetActive(false);
			// Example: with 7 total stars and a threshold of 12 the page lands here, and unless
			// the tale flag below is set its plate reads 7/12.
			if (Progress.TotalStars(0) < GameManager.instance.starsForOpenStage[i]) {
				// The first page is never opened by the tale flag. For any other page, a true
				// Progress.GetTale(i + 1) shows it as open even without enough stars.
				if(i > 0 && Progress.GetTale(i+1)){
					stages[i].GetComponent<Stage>().locker.SetActive(false);

						// buttonShop is optional per card, hence the null check.
						if(stages[i].GetComponent<Stage>().buttonShop != null){
							stages[i].GetComponent<Stage>().buttonShop.SetActive(false);
						}
						

					stages[i].GetComponent<Stage>().comics.SetActive(true);
					stages[i].GetComponent<Button>().interactable = true;
					stages[i].GetComponent<Stage>().plateStars.SetActive(false);
				}
				else{
					stages[i].GetComponent<Button>().interactable = false;
					stages[i].GetComponent<Stage>().plateStars.SetActive(true);
					stages[i].GetComponent<Stage>().comics.SetActive(true);
					stages[i].GetComponent<Stage>().locker.SetActive(true);

							if(stages[i].GetComponent<Stage>().buttonShop != null){
								stages[i].GetComponent<Stage>().buttonShop.SetActive(true);
							}

					stages[i].GetComponent<Stage>().countOfStars.text = Progress.TotalStars(0) + "/" + GameManager.instance.starsForOpenStage[i];
				}
			}
			else {
				stages[i].GetComponent<Stage>().locker.SetActive(false);
					if(stages[i].GetComponent<Stage>().buttonShop != null){
						stages[i].GetComponent<Stage>().buttonShop.SetActive(false);
					}

				stages[i].GetComponent<Button>().interactable = true;
				stages[i].GetComponent<Stage>().comics.SetActive(true);
				stages[i].GetComponent<Stage>().plateStars.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Recomputes the locks each time the menu opens, because the star total may have changed. It
	/// then lifts the shutter and re-enables the buttons.
	/// </summary>
	public override void Show(){
		base.Show ();

		ManualUpdate ();

		MenuManager.instance.shutter.Hide (0.2f);

		canClickButton = true;
	}

	public void ManualUpdate(){
		InitStages ();
	}

	/// <summary>
	/// Jumps straight to the given page. The click sound plays only when the page actually changes.
	/// </summary>
	public void BT_Toggle(int toggle){
		if (canClickButton) {
			StartCoroutine(Canswipe());
			if(curToggle != toggle)
				GameManager.instance.SoundClick();
			
			curToggle = toggle;
			DoTween ();
		}
	}

	public void BT_Left(){
		if (canClickButton) {
			GameManager.instance.SoundClick ();
			MoveLeft();
		}
	}

	/// <summary>
	/// At the first page the index stays put, but DoTween still runs so a dragged menu snaps back
	/// into place.
	/// </summary>
	private void MoveLeft(){
		StartCoroutine (Canswipe ());

		if(curToggle > 0){
			curToggle--;
			DoTween ();
		}
		else {
			DoTween();
		}
	}

	public void BT_Right(){
		if (canClickButton) {
			MoveRight ();
			GameManager.instance.SoundClick ();
		}
	}

	/// <summary>
	/// At the last page the index stays put, but DoTween still runs so a dragged menu snaps back
	/// into place.
	/// </summary>
	private void MoveRight(){
		StartCoroutine (Canswipe());

		if(curToggle < countOfStages-1){
			curToggle++;
			DoTween ();
		}
		else {
			DoTween();
		}
	}
	/// <summary>
	/// Only blocks swipes for half a second and plays the click sound; tale is not read.
	/// </summary>
	public void BT_UnlockTale(int tale){
		if (canClickButton) {
			StartCoroutine (Canswipe ());
			GameManager.instance.SoundClick ();
		}
	}
	/// <summary>
	/// Stage 1 stays in this game: it becomes the current stage and starts the cartoon when
	/// Progress.AvailableLevel(1) is 1, otherwise it goes to the level menu behind the shutter. Any
	/// other stage number only calls LinksManager.Game_2.
	/// </summary>
	public void BT_Stage(int stage){
		if (canClickButton) {
			StartCoroutine (Canswipe ());
			if (stage == 1) {
				GameManager.instance.currentStage = stage;
				GameManager.instance.SoundClick ();
				if (Progress.AvailableLevel (stage) == 1) {
					BT_Cartoon ();
				} else {
					MenuManager.instance.shutter.Show (sh_BT_Stage);
				}
			}
			else{
				GameManager.instance.SoundClick ();
				LinksManager.Game_2();
			}
		}
	}


	/// <summary>
	/// Runs as the shutter's callback, so the level menu is shown before this menu hides.
	/// </summary>
	private void sh_BT_Stage(){
		MenuManager.instance.GetLevelMenu().Show();
		Hide();

	}

	/// <summary>
	/// Music stops as soon as the shutter is asked to show, and t_StartCartoon runs as its
	/// callback.
	/// </summary>
	public void BT_Cartoon(){
		MenuManager.instance.shutter.Show (t_StartCartoon);
		SoundManager.instance.StopMusic ();
	}

	/// <summary>
	/// Sets the background for the current stage, loads the cartoon, swaps the HUD for the cartoon
	/// menu and hides this menu.
	/// </summary>
	void t_StartCartoon()
	{
		Background.Set (GameManager.instance.currentStage);
		GameManager.instance.LoadCartoon ();
		MenuManager.instance.cartoonMenu.Show ();
		MenuManager.instance.HUDMenu.Hide ();

		Hide ();
	}

	/// <summary>
	/// Tweens stageMenu to the world x of local point (-WW * curToggle, 0, 0) over coef * time
	/// seconds; for example, page 2 with WW 800 is local -1600. It also refreshes the toggles and
	/// arrows and schedules canClickButton to return after half a second.
	/// </summary>
	public void DoTween(){
			iTween.MoveTo(stageMenu, iTween.Hash("x", this.transform.TransformPoint(-WW*curToggle, 0, 0).x, "time", coef * time));
			CheckToggles ();
		StartCoroutine (CanClickButton ());
	}



	/// <summary>
	/// The shutter callback sh_BT_Back hides this menu and the HUD, then shows the main menu.
	/// </summary>
	public void BT_Back(){
		if (canClickButton) {
			StartCoroutine (Canswipe ());
			GameManager.instance.SoundClick ();
			MenuManager.instance.shutter.Show (sh_BT_Back);
		}
	}

	void sh_BT_Back(){
		Hide ();
		MenuManager.instance.HUDMenu.Hide ();
		MenuManager.instance.mainMenu.Show ();
	}

	/// <summary>
	/// Only blocks swipes for half a second and plays the click sound.
	/// </summary>
	public void BT_Shop(){
		if (canClickButton) {
			StartCoroutine (Canswipe ());
			GameManager.instance.SoundClick ();
		}
	}

	// Hide

	public void A_Hide(){
		Hide ();
	}

	#region Внутреннее

	void Update(){
		CheckMenusOnScene ();
	}

	void CheckMenusOnScene(){

	}



	/// <summary>
	/// Pairs with the subscriptions in OnEnable, so each enable adds each handler once and a
	/// disabled menu gets no swipe events.
	/// </summary>
	void OnDisable() {
		UnsubscribeEvent();
	}
	void OnEnable() {
		// Resets canSwipe in case it was left false when the menu was turned off.
		canSwipe = true;
		// Example: a 1600-pixel-wide screen with WW 800 gives 2 pixels per unit.
		coefScreen = Screen.width / (float)WW;

		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	private void UnsubscribeEvent() {
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	private void On_SwipeStart(Gesture gesture)
	{

	}

	void BT_Return(){
		DoTween ();
	}


	/// <summary>
	/// A finished swipe changes page only if the finger travelled more than WW / 2.5 screen pixels,
	/// which is 320 with WW 800. A left swipe goes to the next page and a right swipe to the
	/// previous one; shorter or other swipes call BT_Return, which tweens back to the current page.
	/// </summary>
	private void On_SwipeEnd(Gesture gesture){
		if(canSwipe && canSwipeManual){
			float x = Mathf.Abs(gesture.startPosition.x - gesture.position.x);
			if(x > WW/2.5f){
				if(gesture.swipe.ToString() == "Left"){
					MoveRight ();
					StartCoroutine(Canswipe());
					
				}
				else if(gesture.swipe.ToString() == "Right"){
					MoveLeft ();
					StartCoroutine(Canswipe());
					
				}
				else {
					BT_Return();
					StartCoroutine(Canswipe());
				}
			}
			else {
				BT_Return();
				StartCoroutine(Canswipe());
			}

		}		
		else {
			// On_Swipe still dragged the menu and locked the buttons, so snap it back.
			BT_Return();
		}
	}
	/// <summary>
	/// Clears canSwipe for 0.5 seconds, during which On_SwipeEnd only snaps the menu back.
	/// </summary>
	private IEnumerator Canswipe(){
		canSwipe = false;
		yield return new WaitForSeconds(0.5f);
		canSwipe = true;
	}


	/// <summary>
	/// Apart from Show, this is the only place canClickButton returns to true, and every DoTween
	/// starts it.
	/// </summary>
	private IEnumerator CanClickButton(){
		yield return new WaitForSeconds(0.5f);
		canClickButton = true;
	}

	/// <summary>
	/// Drags the menu directly with the finger while the gesture lasts, without tweening. swipe is
	/// the horizontal drag in local units, positive to the right, and res is the same drag in raw
	/// pixels with the opposite sign.
	/// </summary>
	private void On_Swipe(Gesture gesture){
		if (canSwipeManual) {
			float swipe = -(gesture.startPosition.x - gesture.position.x) / coefScreen;
			// At the first and last pages the menu moves by this reduced amount instead. With
			// coefScreen 2, a 400-pixel drag gives swipe 200 and coefSwipe 50.
			float coefSwipe = swipe / coefScreen / 2;
			float res = gesture.startPosition.x - gesture.position.x;
			
			// A longer drag gives a shorter snap tween: res 200 with WW 800 gives 0.75, and any
			// drag over 400 pixels is clamped to 0.5.
			time = (WW - Mathf.Abs(res)) / WW;

			if (time < 0.5f) {
				time = 0.5f;
			}
			
			// Buttons stay locked from the first drag frame until the DoTween that ends the
			// gesture restores them half a second later.
			canClickButton = false;

			if (gesture.swipe != EasyTouch.SwipeDirection.Other && swipe < WW) {
				if (curToggle == 0) {
					// res < 0 is a rightward drag past the first page, so it gets the damped
					// offset.
					if (res < 0) {
						stageMenu.transform.localPosition = new Vector3 (-WW * curToggle + coefSwipe,
						                                                stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
					} else {
						stageMenu.transform.localPosition = new Vector3 (-WW * curToggle + swipe,
						                                                stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
					}
				} else if (curToggle == countOfStages - 1) {
					// res > 0 is a leftward drag past the last page, so it is damped as well.
					if (res > 0) {
						stageMenu.transform.localPosition = new Vector3 (-WW * curToggle + coefSwipe,
						                                                stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
					} else {
						stageMenu.transform.localPosition = new Vector3 (-WW * curToggle + swipe,
						                                                stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
					}
				} else {
					stageMenu.transform.localPosition = new Vector3 (-WW * curToggle + swipe,
					                                                stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
				}
			}
			}
	}

	#endregion
}
