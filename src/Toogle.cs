/*
 * A selectable, possibly locked item whose lock state is persisted in PlayerPrefs under its
 * GameObject name. Clicking a locked one opens the popup; an unlocked one reports its name and
 * number to the choose menu, which calls ObservSelect to show or hide the selection image.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Toogle : MonoBehaviour, IPointerUpHandler {

	public GameObject LockImage;
	public GameObject Selectimage;
	public bool Islock;
	public bool Selected;
	public bool CheckForReinstal;
	public bool isFirst;
	public int number;

	// Use this for initialization
	void Start () {
		Unlocker ();
	}

	public void SelectToogle(){
		if (Islock) {
			popup.inst.Init (gameObject.name);
		} else {
			ChoosemenuHandler.inst.ObservSelect (gameObject.name,number);
		}

	}

	public void ObservSelect(bool isSelect = false){
		Selected = isSelect;
		Selectimage.SetActive (Selected);
	}

	public void Unlocker(){
		// The isFirst key is written on the first run for this name, so isFirst is set true only
		// once per saved profile.
		if (!PlayerPrefs.HasKey ("isFirst"+gameObject.name)) {
			isFirst = true;
			PlayerPrefs.SetInt ("isFirst"+gameObject.name, 1);
		}
		// On that first run, if CheckForReinstal is set and tutor1 is stored as 1, the item is
		// unlocked and saved as unlocked, skipping the normal lookup.
		if (CheckForReinstal && PlayerPrefs.HasKey ("tutor1") && isFirst) {
			int tut = PlayerPrefs.GetInt ("tutor1");
			if (tut == 1) {
				Islock = false;
				PlayerPrefs.SetInt (gameObject.name, 1);
				LockImage.SetActive (Islock);
				return;
			}
		}
		if (PlayerPrefs.HasKey (gameObject.name)) {
			int unlocked = PlayerPrefs.GetInt (gameObject.name);
			// A stored 0 means locked; any other value means unlocked.
			Islock = unlocked == 0;	

		} else {
			// With no saved value, the inspector's Islock becomes the saved state: 0 for locked, 1
			// for unlocked.
			PlayerPrefs.SetInt (gameObject.name, Islock ? 0 : 1);
		}

		LockImage.SetActive (Islock);
	}

	public void OnPointerUp(PointerEventData eventData){
		SoundController.Instance.Play ("click");
		SelectToogle ();
	}
}
