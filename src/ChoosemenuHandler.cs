using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one level toggle selected and its number as the chosen level.
/// </summary>
public class ChoosemenuHandler : MonoBehaviour {
	public static ChoosemenuHandler inst;
	public List<Toogle> toogles = new List<Toogle> ();
	public int number;

	void Awake () {
		inst = this;
	}

	public void ObservSelect (string name, int number) {
		foreach (Toogle t in toogles) {
			t.ObservSelect (t.gameObject.name == name);
		}
		this.number = number;
	}
}
