// Stand-in for the iTween plug-in, which no registry serves: Hash, and MoveTo along x in a straight line.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The component that MoveTo puts on the object: each Update moves it on, until the time is up.
/// </summary>
public class iTween : MonoBehaviour {
	float fromX, toX, startTime, duration;
	bool moving;

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args){
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.fromX = target.transform.position.x;
		tween.toX = Convert.ToSingle(args["x"]);
		tween.duration = Convert.ToSingle(args["time"]);
		tween.startTime = Time.time;
		tween.moving = true;
	}

	void Update(){
		if (!moving)
			return;
		float part = Math.Min(1, (Time.time - startTime) / duration);
		Vector3 position = transform.position;
		position.x = fromX + (toX - fromX) * part;
		transform.position = position;
		moving = part < 1;
	}
}
