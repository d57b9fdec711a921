/*
 * Drives a vehicle's camera framing, engine limits, air-time, damage and level end from named
 * triggers and collisions. OnTriggerEnter matches substrings of the trigger's name and changes the
 * camera distance and height and the RCC controller's speed, RPM and torque. The isSpeedChanged
 * flag links the boost triggers to JumpEntryCamera, which scales them back once. Collisions feed
 * the air-time and damage readouts and detect the Finish tag. Update adds up air time and runs the
 * free-roam completion check. CameraValues holds one distance and height pair per camera setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleController : MonoBehaviour {
		/// <summary>
		/// Replaced in Start when an object tagged GameCamera exists. Otherwise the value assigned
		/// in the inspector stays.
		/// </summary>
		public CameraSmoothFollow _camScript;
		private RCC_CarControllerV3 script_RCC;
		public int iVehicleNo;
		/// <summary>
		/// Indexed by trigger: 0 ramp entry, 1 ramp exit and loop, 2 jump, 3 the 400 trigger, 4 the
		/// 300 trigger. The array needs at least five entries for every trigger to work.
		/// </summary>
		public CameraValues[] _cameraVal;
		public Transform _carOpenPos;
		public GameObject _carDOOR;
		/// <summary>
		/// Set by any trigger that raises engine limits. JumpEntryCamera clears it and halves RPMs
		/// and torque once.
		/// </summary>
		private bool isSpeedChanged;
		private bool isCheckForDamage;
		private bool CheckForCollisionSounds;
		private FinishCameraHandler script_finishCam;
		
		[HideInInspector]
		public float damageVal;
		/// <summary>
		/// Seconds since AirTimeStart, added to in Update while isStartAirtime is true.
		/// </summary>
		private float airtimeVal;
		private bool isStartAirtime;
		private float timerVal;
		/// <summary>
		/// Armed by JumpExitCamera in FreeRoam mode. Update then ends the level once the car is
		/// slow or the timer passes.
		/// </summary>
		private bool isCheckForLevelComplete;
		
		public GameObject obj_Fire;
		public ParticleSystem[] mpart_Booster;

		void Start () 
		{
			// The null check keeps GetComponent from being called when no object is tagged
			// GameCamera.
			if (GameObject.FindGameObjectWithTag ("GameCamera") != null) {
				_camScript = GameObject.FindGameObjectWithTag ("GameCamera").GetComponent<CameraSmoothFollow> ();
			}
			script_RCC = GetComponent<RCC_CarControllerV3> ();

			// Damage is turned on for every quality setting except Low.
			if (StaticVariables.mDeviceQuality != eDEVICEQUALITY.Low) {
				script_RCC.useDamage = true;
			}
		}
		void UpdateNosValue ()
		{
		}
		/// <summary>
		/// The first name match wins, so a name holding two keys only triggers the earlier branch.
		/// </summary>
		void OnTriggerEnter(Collider _col)
		{
			if (_col.name.Contains ("RampEntryCamera")) {
				_camScript.UpdateCameraDistanceVal (_cameraVal [0]._fDistance);
				_camScript.UpdateCameraHeightVal (_cameraVal [0]._fHeight);
				isCheckForDamage = true;
				GetComponent<RCC_CarControllerV3> ().maxspeed = 120f;
			} else if (_col.name.Contains ("RampExitCamera")) {
				_camScript.UpdateCameraDistanceVal (_cameraVal [1]._fDistance);
				_camScript.UpdateCameraHeightVal (_cameraVal [1]._fHeight);
				isSpeedChanged = true;
				GetComponent<RCC_CarControllerV3> ().maxspeed = 300f;
				// Scales the current values, so the effects stack. Two RampExit hits turn a 1000
				// minimum RPM into 4000, and one jump entry only brings it back to 2000.
				GetComponent<RCC_CarControllerV3> ().minEngineRPM = GetComponent<RCC_CarControllerV3> ().minEngineRPM * 2;
				GetComponent<RCC_CarControllerV3> ().maxEngineRPM = GetComponent<RCC_CarControllerV3> ().maxEngineRPM * 2;
				GetComponent<RCC_CarControllerV3> ().engineTorque = GetComponent<RCC_CarControllerV3> ().engineTorque * 2;

			} else if (_col.name.Contains ("CircelEntry")) {
				_camScript.UpdateCameraDistanceVal (_cameraVal [1]._fDistance);
				_camScript.UpdateCameraHeightVal (_cameraVal [1]._fHeight);
				_camScript.ChangeModeOfCamera(CameraSmoothFollow.eCameraMode.RotationCamera);
				isSpeedChanged = true;
				GetComponent<RCC_CarControllerV3> ().maxspeed = 500f;
				GetComponent<RCC_CarControllerV3> ().minEngineRPM = GetComponent<RCC_CarControllerV3> ().minEngineRPM * 2;
				GetComponent<RCC_CarControllerV3> ().maxEngineRPM = GetComponent<RCC_CarControllerV3> ().maxEngineRPM * 2;
				GetComponent<RCC_CarControllerV3> ().engineTorque = GetComponent<RCC_CarControllerV3> ().engineTorque * 2;

			} else if (_col.name.Contains ("CircelExit")) {
				_camScript.ChangeModeOfCamera(CameraSmoothFollow.eCameraMode.MoveCamera);
				_camScript.UpdateCameraDistanceVal (_cameraVal [1]._fDistance);
				_camScript.UpdateCameraHeightVal (_cameraVal [1]._fHeight);
				isSpeedChanged = true;
				GetComponent<RCC_CarControllerV3> ().maxspeed = 300f;
				GetComponent<RCC_CarControllerV3> ().minEngineRPM = GetComponent<RCC_CarControllerV3> ().minEngineRPM / 2;
				GetComponent<RCC_CarControllerV3> ().maxEngineRPM = GetComponent<RCC_CarControllerV3> ().maxEngineRPM / 2;
				GetComponent<RCC_CarControllerV3> ().engineTorque = GetComponent<RCC_CarControllerV3> ().engineTorque / 2;

			} else if (_col.name.Contains ("JumpEntryCamera")) {
				// Pulls the camera 10 farther and 5 higher than entry 2. JumpExitCamera puts the
				// stored values back.
				_camScript.UpdateCameraDistanceVal (_cameraVal [2]._fDistance+10f);
				_camScript.UpdateCameraHeightVal (_cameraVal [2]._fHeight+5f);

				// Scales back only after a ramp, loop or speed trigger set the flag. RPMs and torque
				// are halved, so after one doubling they return to base.
				if (isSpeedChanged) {
					isSpeedChanged = false;
					GetComponent<RCC_CarControllerV3> ().maxspeed = 200f;
					GetComponent<RCC_CarControllerV3> ().minEngineRPM = GetComponent<RCC_CarControllerV3> ().minEngineRPM / 2;
					GetComponent<RCC_CarControllerV3> ().maxEngineRPM = GetComponent<RCC_CarControllerV3> ().maxEngineRPM / 2;
					GetComponent<RCC_CarControllerV3> ().engineTorque = GetComponent<RCC_CarControllerV3> ().engineTorque / 2;
				}

				CheckForCollisionSounds = true;
				// Resets air time to zero and starts counting, so a later collision can end it.
				AirTimeStart ();
			} else if (_col.name.Contains ("JumpExitCamera")) {

				_camScript.ChangeModeOfCamera(CameraSmoothFollow.eCameraMode.MoveCamera);
				_camScript.UpdateCameraDistanceVal (_cameraVal [2]._fDistance);
				_camScript.UpdateCameraHeightVal (_cameraVal [2]._fHeight);

				// In FreeRoam the jump exit ends the run. The UI is hidden and Update decides when
				// to show completion.
				if(StaticVariables.mMode == eMODE.FreeRoam)
				{
					InGameUIHandler.Instance.DisableInGameUI();
					isCheckForLevelComplete = true;
				}
			} else if (_col.name.Contains ("MyChar")) {
				Debug.Log ("---- Char Triggered");
				InGameUIHandler.Instance.OnTriggerCarEnter (iVehicleNo, gameObject);
			} else if (_col.name.Contains ("LevelFail") && StaticVariables.mGameState == eGameState.GamePlay) {
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (InGameUIHandler.Instance.ShowLFPage (0.5f));
				if (obj_Fire) {
					obj_Fire.SetActive (true);
				}
			} else if (_col.name.Contains ("CameraGoAway_Speed_Max_300")) {
				// Destroying the trigger makes the boost happen once, so driving through again
				// does not compound it.
				Destroy (_col.gameObject);
				isSpeedChanged = true;
				GetComponent<RCC_CarControllerV3> ().maxspeed = 300f;
				GetComponent<RCC_CarControllerV3> ().minEngineRPM = GetComponent<RCC_CarControllerV3> ().minEngineRPM / 2;
				GetComponent<RCC_CarControllerV3> ().maxEngineRPM = GetComponent<RCC_CarControllerV3> ().maxEngineRPM * 2;
				GetComponent<RCC_CarControllerV3> ().engineTorque = GetComponent<RCC_CarControllerV3> ().engineTorque * 2;
				_camScript.UpdateCameraDistanceVal (_cameraVal [4]._fDistance);
				_camScript.UpdateCameraHeightVal (_cameraVal [4]._fHeight);
			} else if (_col.name.Contains ("CameraGoAway_Speed_Max_400")) {
				Destroy (_col.gameObject);
				isSpeedChanged = true;
				GetComponent<RCC_CarControllerV3> ().maxspeed = 400f;
				GetComponent<RCC_CarControllerV3> ().minEngineRPM = GetComponent<RCC_CarControllerV3> ().minEngineRPM / 2;
				GetComponent<RCC_CarControllerV3> ().maxEngineRPM = GetComponent<RCC_CarControllerV3> ().maxEngineRPM * 2;
				GetComponent<RCC_CarControllerV3> ().engineTorque = GetComponent<RCC_CarControllerV3> ().engineTorque * 2;
				_camScript.UpdateCameraDistanceVal (_cameraVal [3]._fDistance);
				_camScript.UpdateCameraHeightVal (_cameraVal [3]._fHeight);
			} 
			else if (_col.name.Contains ("Boosters_on")) {
				BoosterActivated ();
			} 
		}
		void OnTriggerExit(Collider _col)
		{
			// Exits are handled only during vehicle selection.
			if (StaticVariables.mGameState != eGameState.VehicleSelection) {
				return;
			}
			if (_col.name.Contains ("MyChar")) {
				InGameUIHandler.Instance.OnTriggerCarExit ();
			}
		}
		void OnCollisionEnter (Collision _obj)
		{
			if (StaticVariables.mGameState != eGameState.GamePlay) {
				return;
			}
			if(_obj.gameObject.tag == "Finish" && StaticVariables.mGameState == eGameState.GamePlay)
			{
				Debug.Log ("---- Calling LC");
				if (script_finishCam == null) {
					// Looked up on the first Finish hit and then cached.
					script_finishCam = GameObject.FindGameObjectWithTag ("FinishCam").GetComponent<FinishCameraHandler> ();
				}
				StartCoroutine(script_finishCam.PlayEffectAnimation());
				BoosterDeactivated ();
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (InGameUIHandler.Instance.ShowLCPage (3.5f));
			}

			// A hit after more than 0.1 s of air time ends the display. An earlier hit, say at
			// 0.05 s, plays the sound branch instead and the timer keeps running.
			if (airtimeVal > 0.1f && isStartAirtime) {
				isStartAirtime = false;
				InGameUIHandler.Instance.DisableAirTime ();
			} else if (CheckForCollisionSounds) {
				CheckForCollisionSounds = false;
				if(SoundsHandler.Instance)
					SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.ArrowHit);
			}
			// Each collision adds 1, so 37 hits send 0.37 to the UI. Values above 100 are clamped.
			damageVal++;
			if(damageVal > 100)
			{
				damageVal = 100;
			}
			if (InGameUIHandler.Instance) {
				InGameUIHandler.Instance.UpdateDamageVal (damageVal/100);
			}
		}

		public void AirTimeStart ()
		{
			InGameUIHandler.Instance.EnableAirTime ();
			airtimeVal = 0f;
			isStartAirtime = true;
		}

		void Update ()
		{
			// Stops counting once the state leaves GamePlay, for example after finish, fail or
			// completion.
			if (StaticVariables.mGameState != eGameState.GamePlay) {
				return;
			}

			if (isStartAirtime) {
				airtimeVal += Time.deltaTime;
				InGameUIHandler.Instance.UpdateAirTime (airtimeVal);
			}

			if (isCheckForLevelComplete) {
				timerVal += Time.deltaTime;
				// Completes when the speed drops to 10 or below, or when more than 5 s have passed
				// since the jump exit. Setting the state to None makes the guard above stop any
				// second ShowLCPage.
				if (GetComponent<RCC_CarControllerV3> ().speed <= 10 || timerVal > 5) {
					StaticVariables.mGameState = eGameState.None;
					StartCoroutine (InGameUIHandler.Instance.ShowLCPage (3.5f));
				}
			}
		}

		/// <summary>
		/// Starts every booster particle system. BoosterDeactivated at the finish stops the ones
		/// still playing.
		/// </summary>
		public void BoosterActivated ()
		{
			for (int i = 0; i < mpart_Booster.Length; i++) {
				mpart_Booster [i].Play ();
			}
		}

		public void BoosterDeactivated ()
		{
			for (int i = 0; i < mpart_Booster.Length; i++) {
				if (mpart_Booster [i].isPlaying) {
					mpart_Booster [i].Stop ();
				}
			}
		}
}
/// <summary>
/// Serializable so the _cameraVal array can be edited in the inspector. Each entry is passed field
/// by field to the camera script.
/// </summary>
[System.Serializable]
public class CameraValues
{
	public float _fDistance;
	public float _fHeight;
}
