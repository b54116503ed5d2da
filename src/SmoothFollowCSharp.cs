using UnityEngine;

/// <summary>
/// Camera follow: after the target has moved each frame, stays behind it by distance and above it
/// by height.
/// </summary>
public class SmoothFollowCSharp : MonoBehaviour {

	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	void LateUpdate() {
		if (!target) {
			return;
		}
		transform.position = target.position + new Vector3(0f, height, -distance);
	}
}
