// Stand-in for the EasyTouch gesture plug-in, which no registry serves: the swipe events, and Drag
// for the host's finger.
using System;
using UnityEngine;

public class Gesture {
	public Vector2 startPosition;
	public Vector2 position;
	public EasyTouch.SwipeDirection swipe;
}

public static class EasyTouch {
	public enum SwipeDirection { Left, Right, Other }

	public static event Action<Gesture> On_SwipeStart;
	public static event Action<Gesture> On_Swipe;
	public static event Action<Gesture> On_SwipeEnd;

	/// <summary>
	/// A finger dragged from one point to another: Left or Right when the drag is mostly across, else Other.
	/// </summary>
	public static void Drag(Vector2 from, Vector2 to){
		float across = to.x - from.x;
		Gesture gesture = new Gesture { startPosition = from, position = to, swipe = SwipeDirection.Other };
		if (Math.Abs(across) > Math.Abs(to.y - from.y))
			gesture.swipe = across < 0 ? SwipeDirection.Left : SwipeDirection.Right;
		On_SwipeStart?.Invoke(gesture);
		On_Swipe?.Invoke(gesture);
		On_SwipeEnd?.Invoke(gesture);
	}
}
