using UnityEngine;
using UnityEngine.UI;

public class TexttargetCount : MonoBehaviour {
	Text targettextCounter;

	// Use this for initialization
	void Start () {
		targettextCounter =	GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the target count zero-padded to three digits, e.g. 7 becomes "007".
		if (targettextCounter != null)
			targettextCounter.text = MainController.instance.countTargets.ToString ("000");
	}
}
