/*
 * Keeps the last awoken instance in a static field and hands out its selected vehicle.
 */
using UnityEngine;

public class InGameCarHandler : MonoBehaviour {
	public static InGameCarHandler instance;
	public GameObject obj_SelectedVehicle;

	void Awake() {
		instance = this;
	}

	public GameObject GetCharSelected() {
		return obj_SelectedVehicle;
	}
}
