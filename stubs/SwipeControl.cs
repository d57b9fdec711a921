// Stand-in for the swipe carousel asset: the level index a swipe leaves it on, and the dimming of locked levels.
using UnityEngine;
using UnityEngine.UI;

public class SwipeControl : MonoBehaviour {
	public int currentValue;
}

public class Example3DObjectCharacter : MonoBehaviour {
	public Image[] _items;

	void Start() {
		SetOpacityBasedOnEnabledLevels();
	}

	public void SetOpacityBasedOnEnabledLevels() {
		for (int i = 0; i < _items.Length; i++) {
			_items[i].color = new Color(1f, 1f, 1f, i < StaticVariables.iUnlockLevels ? 1f : 0.5f);
		}
	}
}
