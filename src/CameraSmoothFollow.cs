using UnityEngine;

/// <summary>
/// The game camera: follows its target at a distance behind and a height above it. In
/// RotationCamera mode (the loop) it turns with the target too.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour {
	public enum eCameraMode { MoveCamera, RotationCamera }

	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public eCameraMode mCameraMode = eCameraMode.MoveCamera;
	// The views the Camera button steps through.
	public CameraValues[] _cameraPoints;
	int iCameraPoint = 0;

	void Update() {
		if (target == null) {
			return;
		}
		transform.position = target.position + new Vector3(0f, height, -distance);
		if (mCameraMode == eCameraMode.RotationCamera) {
			transform.rotation = target.rotation;
		}
	}

	public void UpdateCameraDistanceVal(float val) {
		distance = val;
	}

	public void UpdateCameraHeightVal(float val) {
		height = val;
	}

	public void ChangeModeOfCamera(eCameraMode mode) {
		mCameraMode = mode;
	}

	public void ChangeTarget(Transform newTarget) {
		target = newTarget;
	}

	public void OnCameraButtonChangeCameraPoint() {
		iCameraPoint = (iCameraPoint + 1) % _cameraPoints.Length;
		UpdateCameraDistanceVal(_cameraPoints[iCameraPoint]._fDistance);
		UpdateCameraHeightVal(_cameraPoints[iCameraPoint]._fHeight);
	}
}
