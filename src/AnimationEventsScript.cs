using UnityEngine;

/// <summary>
/// Receives the progress bar's animation events: the ShowProgress clip's end event calls
/// progressBarFinished, which raises progressBarFinished_Event.
/// </summary>
public class AnimationEventsScript : MonoBehaviour {

	public delegate void ProgressEvent(GameObject sender);
	public event ProgressEvent progressBarFinished_Event;

	void progressBarFinished() {
		if (progressBarFinished_Event != null) {
			progressBarFinished_Event(gameObject);
		}
	}
}
