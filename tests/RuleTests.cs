/*
 * Covers edge cases under the menu and driving code: the truck index at both ends, buying with too
 * little money, lock flags rebuilt from PlayerPrefs, braking to zero forward and in reverse, the
 * drive-type cycle, an empty tank, targets that pay nothing, and the sound, extension-method and
 * object-pool helpers called directly. Menu tests act from the fresh game; driving tests first
 * call EnterGame and, where the engine must run, StartEngine, which waits 110 frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the game's features rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void TruckIndexWrapsAndTheArrowsStopAtTheEnds()
    {
        // At index 0 Left is not interactable, yet clicking it still wraps the index to 3, the
        // last truck; there Right is disabled, and clicking it wraps back to 0.
        Assert.False(Find("Left").GetComponent<Button>().interactable);
        Do("click Left");
        Assert.Equal(3, Get<int>("TruckPicker", "TracktorsSwitcher.StartSelector"));
        Assert.False(Find("Right").GetComponent<Button>().interactable);
        Do("click Right");
        Assert.Equal(0, Get<int>("TruckPicker", "TracktorsSwitcher.StartSelector"));
    }

    [Fact]
    public void TooLittleMoneyBuysNothing()
    {
        // 499 is one short of truck 1's price of 500, so Okey opens the add-money panel with its
        // no-money message instead of the buy panel, and the lock and balance stay unchanged.
        GlobalStats.MoneyValue = 499;
        Do("click Right", "click Okey");
        Assert.False(Find("BuyPanel").activeSelf);
        Assert.True(Find("AddMoneyPanel").activeSelf);
        Assert.True(Find("NoMoneyMessage").activeSelf);
        Assert.True(ObjectSaver.Instance.TruckSelectorList[1].isLock);
        Assert.Equal(499, GlobalStats.MoneyValue);
    }

    [Fact]
    public void ToggleLockComesFromSavedStateOrAReinstall()
    {
        // With Level0 saved as 0 and tutor1 set, reaching the level screen shows Lock0, hides
        // Lock2 and writes 1 under Level2, though Level2 was never set here.
        PlayerPrefs.SetInt("Level0", 0);
        PlayerPrefs.SetInt("tutor1", 1);
        Do("click Play", "frames 7");
        Assert.True(Find("Lock0").activeSelf);
        Assert.False(Find("Lock2").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
    }

    [Fact]
    public void BrakeStopsAtZeroInBothDirections()
    {
        EnterGame();
        StartEngine();
        // Gas for 50 frames builds speed; releasing gas and holding the brake for 30 frames must
        // bring speed to exactly 0 rather than past it.
        Do("send MainCamera GasDown", "frames 50", "send MainCamera GasUp", "send MainCamera StopDown", "frames 30");
        Assert.Equal(0, Get<float>("MainCamera", "MainController.speed"));
        // GasDown with true drives in reverse; the same gas and brake sequence must again stop at
        // 0.
        Do("send MainCamera StopUp", "send MainCamera GasDown true", "frames 50", "send MainCamera GasUp", "send MainCamera StopDown", "frames 30");
        Assert.True(MainController.instance.reverse);
        Assert.Equal(0, Get<float>("MainCamera", "MainController.speed"));
    }

    [Fact]
    public void SavedDriveTypeIsRestoredAndTheCycleWraps()
    {
        // Drive type 1 saved before entering shows Wheel; three DriveType clicks bring it back to
        // 1 both in PlayerPrefs and on screen.
        PlayerPrefs.SetInt("drivetype", 1);
        EnterGame();
        Assert.True(Find("Wheel").activeSelf);
        Do("click DriveType", "click DriveType", "click DriveType");
        Assert.Equal(1, PlayerPrefs.GetInt("drivetype"));
        Assert.True(Find("Wheel").activeSelf);
    }

    [Fact]
    public void EmptyTankKeepsTheEngineOff()
    {
        EnterGame();
        // The oil is emptied before the 150-frame wait, longer than StartEngine's 110; clicking
        // Engine and waiting again must still leave engineOn false.
        MainController.instance.OIL.oil = 0;
        Do("frames 150", "click Engine", "frames 150");
        Assert.False(Get<bool>("MainCamera", "MainController.engineOn"));
    }

    [Fact]
    public void PolesAndOtherObjectsPayNothing()
    {
        EnterGame();
        // Touching target_0 with OIL_0 leaves the target in place, and a pole from the second
        // target prefab is touched by the car's collider; neither raises money or the target count
        // from 0.
        Do("touch target_0 OIL_0", "frames 1");
        Assert.NotNull(Find("target_0"));
        GameObject pole = Object.Instantiate(ObjectSaver.Instance.targetPrefabs[1]);
        Engine.Touch(pole, Find("Car").GetComponent<Collider>());
        Assert.Equal(0, GlobalStats.MoneyValue);
        Assert.Equal(0, MainController.instance.countTargets);
    }

    [Fact]
    public void SoundsPlayByNameWithAResourcesFallback()
    {
        SoundManager.Play("click");
        SoundManager.Play("click", false, false);
        // Exactly one Play click line is printed across both calls, so the call with both flags
        // false adds none.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output.ToString(), "Play click"));
        // Playing bonus yields a Sound_bonus object, which SetPitch then reaches as well.
        SoundManager.Play("bonus");
        Assert.NotNull(Find("Sound_bonus"));
        SoundManager.SetPitch(2);
        Assert.Equal(2, Find("Sound_bonus").GetComponent<AudioSource>().pitch);
        SoundManager.Stop("click");
        Assert.False(SoundManager.IsPlaying("click"));
        SoundManager.StopAll();
        Assert.False(SoundManager.IsPlaying("bonus"));
        SoundManager.SetPitch(1);
    }

    [Fact]
    public void HelpersFindSourcesTintImagesAndSaveBools()
    {
        AudioSource click = Find("click").GetComponent<AudioSource>(), empty = new GameObject("empty").AddComponent<AudioSource>();
        // GetElementAtName matches by name in any position; GetEmptySrc returns the bare new
        // source over click, and once click plays, GetNotPlaying returns the other one.
        Assert.Same(click, new[] { empty, click }.GetElementAtName("click"));
        Assert.Same(empty, new[] { click, empty }.GetEmptySrc());
        click.Play();
        Assert.Same(empty, new[] { click, empty }.GetNotPlaying());
        Image image = new GameObject("image").AddComponent<Image>();
        // With 0, ToGray sets gray at once; ToColor toward black with 0.5 gives 0.25 per channel,
        // half of gray's 0.5; ToWhite with 1 has not changed the colour when read right after the
        // call.
        image.ToGray(0);
        Assert.Equal(Color.gray, image.color);
        image.ToColor(Color.black, 0.5f);
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f), image.color);
        image.ToWhite(1);
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f), image.color);

        // LoadBool of an unknown key returns false and also writes that key, as HasKey shows.
        Assert.False(MyUtils.LoadBool("flag"));
        Assert.True(PlayerPrefs.HasKey("flag"));
        MyUtils.SaveBool("flag", true);
        Assert.True(MyUtils.LoadBool("flag"));
    }

    [Fact]
    public void StackHandsOutFreeObjectsAndGrowsByOne()
    {
        GameObject parent = new GameObject("parent"), template = Engine.Asset("template");
        // Get returns the same inactive object until it is activated; once both are active, Get
        // grows the pool by one object under parent, and Reset deactivates all so the first comes
        // back.
        GOStack stack = new GOStack(parent, template, 2);
        GameObject first = stack.Get();
        Assert.False(first.activeSelf);
        Assert.Same(first, stack.Get());
        first.SetActive(true);
        stack.Get().SetActive(true);
        GameObject grown = stack.Get();
        Assert.Same(parent.transform, grown.transform.parent);
        grown.SetActive(true);
        stack.Reset();
        Assert.False(grown.activeSelf || first.activeSelf);
        Assert.Same(first, stack.Get());
    }
}
