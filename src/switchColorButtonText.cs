/*
 * Tints the child Text with selectedColor while the pointer is held down and restores its original
 * color on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class switchColorButtonText : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {
	public Text colorizationText;
	public Color32 staticalColor;
	public Color32 selectedColor = new Color32(0,255,0,255);
	// Use this for initialization
	void Start () {
		colorizationText = GetComponentInChildren<Text> ();
		// Taken from the Text at start, so any staticalColor set in the inspector is replaced by
		// the Text's own color.
		staticalColor = colorizationText.color;
	}

	public void OnPointerDown(PointerEventData eventData){
		colorizationText.color = selectedColor;
	}

	public void OnPointerUp(PointerEventData eventData){
		colorizationText.color = staticalColor;
	}
}
