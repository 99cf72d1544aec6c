/*
 * Drives the menu scene through the GameTest helpers, which feed text commands to Game.Do and read
 * state back through Find and Get. Each test then checks what a menu feature leaves behind: active
 * objects, label text, saved PlayerPrefs values and lines printed to the captured console output.
 * Every test starts from the fresh game the GameTest constructor builds, with zero money and cabin
 * zero, so prices and balances are compared against that start. Game.Start is called again
 * mid-test where a test needs the scene rebuilt from what was saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PlayLoadsTheGameSceneOverFrames()
    {
        // Play prints its click line and shows the Loading object at once, before any frame runs.
        Do("click Play");
        Assert.Contains("Play click", output.ToString());
        Assert.True(Find("Loading").activeSelf);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Image bar = Find("LoadingBar").GetComponent<Image>();
        // The bar is sampled after two frames and again after one more; the assertion needs it to
        // have started filling and to grow between samples, so loading must take more than one
        // frame.
        Do("frames 2");
        float early = bar.fillAmount;
        Do("frames 1");
        Assert.True(bar.fillAmount > early && early > 0);
        // Two more frames, five in all, are enough for the menu to be gone and the game scene's
        // objects to exist.
        Do("frames 2");
        Assert.Null(Find("MainMenu"));
        Assert.NotNull(Find("MainCamera"));
        Assert.NotNull(Find("ObjectSaver"));
        Assert.NotNull(Find("NativeFeatues"));
    }

    [Fact]
    public void LinksOpenTheStoreAndThePrivacyPage()
    {
        // MoreGames is clicked only after Play and seven frames, the same wait EnterGame uses
        // before the start screen's buttons; More and Privacy are clicked from the menu first.
        Do("click More", "click Privacy", "click Play", "frames 7", "click MoreGames");
        // Each link is checked only through the OpenURL line printed to output.
        Assert.Contains("OpenURL market://search?q=pub:SampleStudio", output.ToString());
        Assert.Contains("OpenURL https://example.com/privacy", output.ToString());
        Assert.Contains("OpenURL market://search?q=pub:ExamplePublisher", output.ToString());
    }

    [Fact]
    public void EscapeInTheMenuQuits()
    {
        // The frame lets the Escape press be handled before the quit flag is read.
        Do("key Escape", "frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PickerShowsOnlyTheChosenTruckAndItsPrice()
    {
        // From index 0, Right moves to truck 1: only that model is shown, its selector gets the
        // selected sprite, and Cost shows its price of 500.
        Do("click Right");
        Assert.True(Find("Truck1").activeSelf);
        Assert.False(Find("Truck0").activeSelf);
        Assert.Equal("selector_selected", Get<Sprite>("Selector1", "Image.sprite").name);
        Assert.Equal("selector_static", Get<Sprite>("Selector0", "Image.sprite").name);
        Assert.Equal("500", Get<string>("Cost", "Text.text"));
        // SetIndexation jumps straight to index 3, priced 1500, without stepping through the
        // arrows.
        Do("send TruckPicker SetIndexation 3");
        Assert.True(Find("Truck3").activeSelf);
        Assert.Equal("1500", Get<string>("Cost", "Text.text"));

        // With touch enabled, a mouse move of 80 along x over one frame leaves Truck0 at a yaw of
        // 350 degrees, compared to three decimal places.
        Do("send TruckPicker TouchStatus true", "mouse 80 0", "frames 1");
        Assert.Equal(350, Find("Truck0").transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void BuyingATruckSpendsTheMoneyAndKeepsItUnlocked()
    {
        // With 1200 and truck 1 priced at 500, buying leaves 1200 - 500 = 700 and hides the Unlock
        // button.
        GlobalStats.MoneyValue = 1200;
        Do("click Right", "click Unlock");
        Assert.Equal("500", Get<string>("Price", "Text.text"));
        Do("click Buy");
        Assert.Equal(700, GlobalStats.MoneyValue);
        Assert.False(Find("Unlock").activeSelf);
        Assert.False(ObjectSaver.Instance.TruckSelectorList[1].isLock);

        // Restarting rebuilds the scene from PlayerPrefs, so truck 1 stays unlocked while truck 2,
        // never bought, is still locked.
        Game.Start();
        Assert.False(ObjectSaver.Instance.TruckSelectorList[1].isLock);
        Assert.True(ObjectSaver.Instance.TruckSelectorList[2].isLock);
    }

    [Fact]
    public void ConfirmingATruckSlidesThePanelAwayAndBackSlidesItHome()
    {
        // Marking truck 2 as bought lets Okey confirm it rather than ask for payment; after 15
        // frames the choice is in cabineNumber and WorldRect sits at y = -300 with HideUI hidden.
        PlayerPrefs.SetInt("truckBought2", 1);
        Do("send TruckPicker SetIndexation 2", "click Okey", "frames 15");
        Assert.Equal(2, GlobalStats.cabineNumber);
        Assert.Equal(-300, Find("WorldRect").transform.localPosition.y);
        Assert.False(Find("HideUI").activeSelf);

        // Back slides the panel home over time: after 5 frames HideUI is still hidden, and only
        // after 15 in total is it shown with WorldRect back at y = 0.
        Do("click Back", "frames 5");
        Assert.False(Find("HideUI").activeSelf);
        Do("frames 10");
        Assert.True(Find("HideUI").activeSelf);
        Assert.Equal(0, Find("WorldRect").transform.localPosition.y);
    }

    [Fact]
    public void MoneyLabelFollowsTheSavedMoney()
    {
        // Money set before Game.Start shows on restart; a later set updates the label and the
        // money key without a restart.
        GlobalStats.MoneyValue = 250;
        Game.Start();
        Assert.Equal("250", Get<string>("MoneyText", "Text.text"));
        GlobalStats.MoneyValue = 300;
        Assert.Equal("300", Get<string>("MoneyText", "Text.text"));
        Assert.Equal(300, PlayerPrefs.GetInt("money"));
        // Opening AddMoney by hand shows the panel without the no-money message, unlike the
        // short-of-money path in RuleTests.
        Do("click AddMoney");
        Assert.True(Find("AddMoneyPanel").activeSelf);
        Assert.False(Find("NoMoneyMessage").activeSelf);
    }

    [Fact]
    public void LocalizationFollowsTheSystemLanguage()
    {
        // The constructor's invariant culture gives the default title; switching CurrentUICulture
        // to ru-RU and restarting swaps both the title text and the flag sprite.
        Assert.Equal("Truck \n Driver", Get<string>("Title", "Text.text"));
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
        Game.Start();
        Assert.Equal("Водитель \n грузовика", Get<string>("Title", "Text.text"));
        Assert.Equal("flag_ru", Get<Sprite>("Flag", "Image.sprite").name);
    }

    [Fact]
    public void PressedButtonTextTakesTheSelectedColour()
    {
        Text text = Find("MoreText").GetComponent<Text>();
        // Pressing More tints its text pure green; releasing restores white.
        Do("press More 0 0");
        Assert.Equal(new Color(0, 1, 0), text.color);
        Do("release More 0 0");
        Assert.Equal(Color.white, text.color);
    }

    [Fact]
    public void NativeFeaturesCallThePluginAfterSetContext()
    {
        // Each call is sent to the NativeFeatues object and checked only through what the plugin
        // prints.
        Do("send NativeFeatues ShowShortToast hi", "send NativeFeatues ShowLongToast hey", "send NativeFeatues ShowAlertDialog",
           "send NativeFeatues Share", "send NativeFeatues OpenCamera", "send NativeFeatues SendNotification");
        string printed = output.ToString();
        // IndexOf order proves SetContext was printed before the first toast; the flag printed
        // with each toast is False for the short one and True for the long one.
        Assert.True(printed.IndexOf("Native.SetContext(") < printed.IndexOf("Native.ShowToast(hi, False)"));
        Assert.Contains("Native.ShowToast(hey, True)", printed);
        Assert.Contains("Native.ShowAlertDialog(This is alert dialog title., Sample message, Dismiss, True)", printed);
        Assert.Contains("Native.Share(", printed);
        Assert.Contains("Native.OpenCamera()", printed);
        Assert.Contains("Native.SendNotification(Notification title, Notification content)", printed);
    }
}
