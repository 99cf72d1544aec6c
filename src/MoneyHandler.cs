using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class MoneyHandler : MonoBehaviour
{
    public Text moneyTextCount;
    public Button addMoneyButton;
    public CompositeDisposable disp = new CompositeDisposable();
    void Start()
    {
        moneyTextCount.text = GlobalStats.MoneyValue.ToString();
        // Keeps the label in step with every change to the money value.
        GlobalStats.ReactiveMoney.Subscribe(val =>
                {
                    moneyTextCount.text = val.ToString();
                }).AddTo(disp);
        addMoneyButton.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click", false, 1);
            popup.inst.InitAddMoney(false);
        });
    }
    private void OnDestroy()
    {
        // Ends the subscription with the label; Start runs only once, so a disabled label keeps it.
        disp.Dispose();
    }
    void Update()
    {
    }
}
