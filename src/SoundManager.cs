/*
 * Exposes the music and click sources through a static instance set in Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource music;
	public AudioSource click;

	void Awake(){
		instance = this;
	}

	public void StopMusic(){
		music.Stop ();
	}
}
