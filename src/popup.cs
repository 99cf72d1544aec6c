using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's popups: add money, out of fuel, locked level and truck purchase.
/// </summary>
public class popup : MonoBehaviour {
	public static popup inst;

	public GameObject addMoneyPanel;
	public GameObject noMoneyMessage;
	public GameObject fuelPanel;
	public GameObject lockedPanel;
	public Text lockedText;
	public GameObject buyPanel;
	public Text priceText;
	public Button buyButton;
	public Button closeButton;
	TruckCall truckToBuy;

	void Awake () {
		inst = this;
	}

	void Start () {
		buyButton.onClick.AddListener (() => {
			SoundController.Instance.Play ("click");
			GlobalStats.MoneyValue -= GlobalObserver.inst.GetCoastValue (truckToBuy.thisCoastLockType);
			truckToBuy.isLock = false;
			truckToBuy.UnlockObject.SetActive (false);
			buyPanel.SetActive (false);
		});
		closeButton.onClick.AddListener (() => {
			SoundController.Instance.Play ("click");
			addMoneyPanel.SetActive (false);
			fuelPanel.SetActive (false);
			lockedPanel.SetActive (false);
			buyPanel.SetActive (false);
		});
	}

	/// <summary>
	/// True when a purchase wanted more money than there is; false when the player asked for more.
	/// </summary>
	public void InitAddMoney (bool forWantOfMoney) {
		noMoneyMessage.SetActive (forWantOfMoney);
		addMoneyPanel.SetActive (true);
	}

	public void InitFuel (bool show) {
		fuelPanel.SetActive (show);
	}

	public void Init (string lockedName) {
		lockedText.text = lockedName;
		lockedPanel.SetActive (true);
	}

	public void InitCall (TruckCall truck) {
		truckToBuy = truck;
		priceText.text = GlobalObserver.inst.GetCoastValue (truck.thisCoastLockType).ToString ();
		buyPanel.SetActive (true);
	}
}
