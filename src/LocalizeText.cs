/*
 * Sets the Text on Awake from text_ru under a Russian system language, otherwise text_en, turning
 * each literal NEWLINE token into a line break.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeText : MonoBehaviour {

	public string text_en;
	public string text_ru;

	void Awake () {
		if (Application.systemLanguage.ToString () == "Russian") {
			GetComponent<Text> ().text = text_ru.Replace ("NEWLINE", "\n");
		} else {
			GetComponent<Text> ().text = text_en.Replace ("NEWLINE", "\n");
		}
	}
}
