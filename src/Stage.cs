/*
 * Holds the widgets of one stage card that StageMenu.InitStages switches to show the stage as
 * locked or open.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage : MonoBehaviour {

	public Text Header;
	public Text countOfStars;
	public GameObject plateStars;
	public GameObject locker;
	public GameObject comingSoon;
	public GameObject comics;
 
		public GameObject buttonShop;

}
