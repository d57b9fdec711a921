using UnityEngine;

/// <summary>
/// The pulse of a button that invites a tap; it runs while the component is enabled.
/// </summary>
public class ButtonClickAnimation : MonoBehaviour {
	void OnEnable() {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

	void OnDisable() {
		Destroy(GetComponent<iTween>());
		transform.localScale = Vector3.one;
	}
}
