using UniRx;
using UnityEngine;

public static class GlobalStats
{
    public static int cabineNumber;

    public static ReactiveProperty<int> ReactiveMoney = new ReactiveProperty<int>(PlayerPrefs.GetInt("money"));

    /// <summary>
    /// Saved on every change, so money earned in one game is there at the next start.
    /// </summary>
    public static int MoneyValue
    {
        get
        {
            return ReactiveMoney.Value;
        }
        set
        {
            PlayerPrefs.SetInt("money", value);
            ReactiveMoney.Value = value;
        }
    }
}
