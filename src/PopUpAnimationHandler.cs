using UnityEngine;
using System.Collections;

public class PopUpAnimationHandler : MonoBehaviour {
	const float f_AnimTime = 0.25f;

	/// <summary>
	/// The page grows in, and only then takes taps: the given state is handed over at the end.
	/// </summary>
	public IEnumerator EntryAnimation(eGameState mState) {
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", f_AnimTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(f_AnimTime);
		StaticVariables.mGameState = mState;
	}

	public IEnumerator ExitAnimation() {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", f_AnimTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(f_AnimTime);
		gameObject.SetActive(false);
	}
}
