using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene's script: the scene that asked for it names the one to go on to.
/// </summary>
public class LoadingScene : MonoBehaviour {
	void Start() {
		SceneManager.LoadScene(StaticVariables.str_SceneToLoad);
	}
}
