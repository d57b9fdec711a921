using UnityEngine;
using System.Collections;

public class FinishCameraHandler : MonoBehaviour {
	public ParticleSystem[] mpart_Effects;

	/// <summary>
	/// The finish effect plays for as long as the level-complete page takes to come up.
	/// </summary>
	public IEnumerator PlayEffectAnimation() {
		for (int i = 0; i < mpart_Effects.Length; i++) {
			mpart_Effects[i].Play();
		}
		yield return new WaitForSeconds(3.5f);
		for (int i = 0; i < mpart_Effects.Length; i++) {
			mpart_Effects[i].Stop();
		}
	}
}
