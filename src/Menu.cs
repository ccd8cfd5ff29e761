using UnityEngine;

/// <summary>
/// A screen of the game: shown, its object is on.
/// </summary>
public class Menu : MonoBehaviour {

	public virtual void Show(){
		gameObject.SetActive(true);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}
}
