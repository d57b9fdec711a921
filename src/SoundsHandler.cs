using UnityEngine;

public class SoundsHandler : MonoBehaviour {
	public static SoundsHandler Instance;

	public AudioSource _bgSource;
	public AudioSource _effectSource;
	// One clip a member of eBGSoundSource and of eEffectSoundSource, in their order.
	public AudioClip[] _bgClips;
	public AudioClip[] _effectClips;

	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void OnChangeBGSound(eBGSoundSource mSource) {
		_bgSource.clip = _bgClips[(int)mSource];
		_bgSource.Play();
	}

	public void OnPlayEffect(eEffectSoundSource mSource) {
		_effectSource.clip = _effectClips[(int)mSource];
		_effectSource.Play();
	}

	/// <summary>
	/// Sound on (1) goes off (0) and back; the listener's volume follows it.
	/// </summary>
	public void ChangeSoundState() {
		StaticVariables.iSoundStatus = StaticVariables.iSoundStatus == 1 ? 0 : 1;
		AudioListener.volume = StaticVariables.iSoundStatus;
	}
}
