using System.Collections.Generic;
using UnityEngine;

public static class Background {

	/// <summary>
	/// One backdrop a stage, the first stage's first.
	/// </summary>
	public static List<GameObject> backdrops = new List<GameObject>();

	public static void Set(int stage){
		for (int i = 0; i < backdrops.Count; i++) {
			backdrops[i].SetActive(i == stage - 1);
		}
	}
}
