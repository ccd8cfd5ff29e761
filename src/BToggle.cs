using UnityEngine;

/// <summary>
/// A page dot of the stage menu, lit while its page shows.
/// </summary>
public class BToggle : MonoBehaviour {

	public bool isOn;
}
