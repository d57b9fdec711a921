// Stand-in for the RCC car physics asset: the car controller's plain values (no physics) and the on-screen controls.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool useDamage;
	public bool canControl;
	public float maxspeed = 200f;
	public float minEngineRPM = 800f;
	public float maxEngineRPM = 7000f;
	public float engineTorque = 2000f;
	public float speed;
}

public class RCC_MobileButtons : MonoBehaviour {
	public GameObject obj_Steering;
	public GameObject obj_Buttons;

	/// <summary>Shows the controls of StaticVariables.mControlState, and the other mode's icon on the switch.</summary>
	public void ControlsSet() {
		obj_Steering.SetActive(StaticVariables.mControlState == eCONTROLS.Steering);
		obj_Buttons.SetActive(StaticVariables.mControlState == eCONTROLS.Button);
		InGameUIHandler.Instance.ChangeImage();
	}

	public void ChangeControls() {
		StaticVariables.mControlState = StaticVariables.mControlState == eCONTROLS.Steering ? eCONTROLS.Button : eCONTROLS.Steering;
		ControlsSet();
	}
}
