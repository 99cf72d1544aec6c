using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds references to a text and five arrows; it has no behaviour of its own.
/// </summary>
public class TutorActivation : MonoBehaviour {

	public Text Text;
	public GameObject arr1;

	public GameObject arr2;
	public GameObject arr3;
	public GameObject arr4;
	public GameObject arr5;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
