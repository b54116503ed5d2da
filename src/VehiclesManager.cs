using UnityEngine;

/// <summary>
/// The truck's drive: each frame it moves along z by speed (the HUD sets the gear direction, 1 or
/// -1), twice as far with boost and not at all while the brake is on; it also switches the
/// headlights object.
/// </summary>
public class VehiclesManager : MonoBehaviour {

	public float speed;
	public bool carBrake;
	public bool carBoost;
	public GameObject headLights;
	public float maxSpeed = 10f;

	void Update() {
		if (carBrake) {
			return;
		}
		float step = speed * maxSpeed * (carBoost ? 2f : 1f) * Time.deltaTime;
		transform.position = transform.position + new Vector3(0f, 0f, step);
	}

	public void toggleHeadLights() {
		headLights.SetActive(!headLights.activeSelf);
	}
}
