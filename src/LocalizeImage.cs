/*
 * Sets the Image sprite on Awake: ruSprite when the system language is Russian, engSprite
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImage : MonoBehaviour {
	public Sprite engSprite;
	public Sprite ruSprite;

	void Awake () {
		if (Application.systemLanguage.ToString () == "Russian") {
			GetComponent<Image> ().sprite = ruSprite;
		} else {
			GetComponent<Image> ().sprite = engSprite;
		}
	}

}
