using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;

	/// <summary>
	/// The total stars that open each stage; its length is the number of stages.
	/// </summary>
	public List<int> starsForOpenStage = new List<int>();
	public int currentStage;

	/// <summary>
	/// The minutes that the free-coins, video and trick-video timers run.
	/// </summary>
	public float timeAdsCoins;
	public float timeAdsVideo;
	public float timeAdsVideo2;

	/// <summary>
	/// One cartoon a stage, the first stage's first.
	/// </summary>
	public List<GameObject> cartoons = new List<GameObject>();

	void Awake(){
		instance = this;
	}

	public void SoundClick(){
		SoundManager.instance.click.Play ();
	}

	public void LoadCartoon(){
		for (int i = 0; i < cartoons.Count; i++) {
			cartoons[i].SetActive(i == currentStage - 1);
		}
	}
}
