using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The curtain drawn while menus swap.
/// </summary>
public class Shutter : Menu {

	public void Show(Action onDrawn){
		Show ();
		onDrawn ();
	}

	public void Hide(float delay){
		StartCoroutine (HideAfter (delay));
	}

	IEnumerator HideAfter(float delay){
		yield return new WaitForSeconds(delay);
		Hide ();
	}
}
