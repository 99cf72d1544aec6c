/*
 * Lets the player browse four trucks by index 0 to 3, buy locked ones or confirm an unlocked
 * choice. REinitTruck is the single path for changing the selection: it takes the truck's info
 * from ObjectSaver, shows only the matching model, highlights the matching selector image and
 * shows the cost. Confirming slides WorldRect to EndPositionY and hides the UI; back slides it to
 * the position captured in Start and then shows the UI again. While the UI is visible, horizontal
 * dragging spins all truck models.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TracktorsSwitcher : MonoBehaviour {
	public Button left;
	public Button right;
	public Button unlock;
	public Button okey;
	public Button back;

	public Text coastTruckText;

	public Transform truckPoint;

	public GameObject initiatedTruckVisual;
	public int StartSelector;
	[HideInInspector]
	public TruckCall ActualInfo;
	public List<GameObject> TrckList = new List<GameObject> ();
	public GameObject HideUI;
	public RectTransform WorldRect;

	public List<Image> imageSelectorList;
	public Sprite staticalSP;
	public Sprite selectedSP;
	// Use this for initialization

	public float StartPositionY;
	public float EndPositionY;
	bool isDown;
	Vector3 lastTouch;
	void Start () {
		left.onClick.AddListener (() =>   {
			SoundController.Instance.Play ("click");
			StartSelector--;
			if(StartSelector < 0){
				// Stepping left from 0 wraps to 3, and stepping right from 3 wraps to 0.
				StartSelector = 3;
			}
			REinitTruck(StartSelector);

		} 
		);
		right.onClick.AddListener (() =>   {
			SoundController.Instance.Play ("click");
			StartSelector++;
			if(StartSelector > 3){
				StartSelector = 0;
			}
			REinitTruck(StartSelector);

		} 
		);
		unlock.onClick.AddListener (() =>   {

			SoundController.Instance.Play ("click");
			if(ActualInfo.isLock){
				// With enough money the purchase popup opens for this truck; otherwise the
				// add-money popup opens.
				if (GlobalStats.MoneyValue >= GlobalObserver.inst.GetCoastValue(ActualInfo.thisCoastLockType)) {
					popup.inst.InitCall(ActualInfo);
				} else {
					popup.inst.InitAddMoney(true);
				}

			}

		} 
		);
		okey.onClick.AddListener (() =>   {
			SoundController.Instance.Play ("click");

			if(ActualInfo.isLock){
				if (GlobalStats.MoneyValue >= GlobalObserver.inst.GetCoastValue(ActualInfo.thisCoastLockType)) {
					popup.inst.InitCall(ActualInfo);
				} else {
					popup.inst.InitAddMoney(true);
				}

			}else{
				// Only an unlocked truck is stored as the chosen cabin.
				GlobalStats.cabineNumber = ActualInfo.numerickValue;
				WorldRect.DOLocalMoveY (EndPositionY, 0.2f);
				HideUI.SetActive (false);
			}

		} 
		);
		back.onClick.AddListener (() =>   {
			SoundController.Instance.Play ("click");

			// The UI is restored only after the 0.2 second slide completes.
			WorldRect.DOLocalMoveY (StartPositionY,0.2f).OnComplete(()=> {
				HideUI.SetActive (true);
			} );

		} 
		);
		// Read after the listeners are added but before any click, so back returns to the layout's
		// starting height.
		StartPositionY = WorldRect.localPosition.y;
		REinitTruck (StartSelector);

	}
	public void SetIndexation(int newIndex){
		SoundController.Instance.Play ("click");
		StartSelector = newIndex;
		REinitTruck(StartSelector);
	}

	public void REinitTruck(int index){
		// The arrow buttons are disabled at the ends of the 0 to 3 range.
		left.interactable = index != 0;
		right.interactable = index != 3;
		ActualInfo = ObjectSaver.Instance.TruckSelectorList [index];
		for(int i = 0; i < TrckList.Count; i++){
			TrckList [i].SetActive (false);
		}
		for(int i = 0; i < imageSelectorList.Count; i++){
			imageSelectorList [i].sprite = staticalSP;
		}
		imageSelectorList [index].sprite = selectedSP;

		TrckList [index].SetActive (true);
		// The current truck's info gets the unlock button, so it can act on the button once
		// bought.
		ActualInfo.UnlockObject = unlock.gameObject;
		coastTruckText.text =  GlobalObserver.inst.GetCoastValue(ActualInfo.thisCoastLockType).ToString();
	}

	/// <summary>
	/// Called with true on press and false on release; the press position is the baseline for the
	/// first drag step.
	/// </summary>
	public void TouchStatus(bool pressed){
		
		lastTouch = Input.mousePosition;
		isDown = pressed;

	}
	void Update(){
		if (isDown) {
			if(HideUI.activeSelf){

			Vector3 cur = Input.mousePosition;
			float dist = cur.x - lastTouch.x;
				Debug.Log ("dist "+dist);
			foreach (GameObject m in TrckList) {
				// Each frame rotates by minus one eighth of the horizontal pointer movement: a 40
				// pixel drag to the right turns every model by -5 degrees about Y.
				m.transform.Rotate (new Vector3 (0, -dist/8, 0));
			}

			lastTouch = cur;
		}
	}
	}
}
