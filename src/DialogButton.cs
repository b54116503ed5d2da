using UnityEngine;

/// <summary>
/// A dialog button: raises TouchDown_Click_Event with its own object when it is pressed.
/// </summary>
public class DialogButton : MonoBehaviour {

	public delegate void ButtonEvent(GameObject sender);
	public event ButtonEvent TouchDown_Click_Event;

	// Unity sends this to the collider under a press.
	void OnMouseDown() {
		if (TouchDown_Click_Event != null) {
			TouchDown_Click_Event(gameObject);
		}
	}
}
