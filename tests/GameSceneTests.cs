/*
 * Checks the game scene end to end through the shared test base. Each test plays a script of text
 * commands through Do: clicks, frame steps, messages sent to an object, touches between two
 * objects, wheel presses and drags, tilt and keys. It then checks which objects are active, fields
 * read by Get with a "Component.field" path, saved PlayerPrefs values and the printed output. Most
 * tests start from EnterGame, and those that need a running engine call StartEngine next. Count
 * finds spawned targets and fuel cans by name prefix.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : GameTest
{
    /// <summary>
    /// Counts the objects in Engine.objects whose name begins with the prefix. The tests use it to
    /// show that a collected target or can is replaced, because the count stays the same.
    /// </summary>
    static int Count(string prefix) => Engine.objects.Count(g => g.name.StartsWith(prefix));

    [Fact]
    public void ScreensGoFromStartToChoiceAndBack()
    {
        // After Play and seven frames, the start screen and the choice menu are both active, and
        // the tutorial menu is not.
        Do("click Play", "frames 7");
        Assert.True(Find("StartScreen").activeSelf);
        Assert.True(Find("ChooseMenu").activeSelf);
        Assert.False(Find("TutorMenu").activeSelf);
        Do("click StartButton");
        Assert.False(Find("StartScreen").activeSelf);
        Do("click BackButton");
        Assert.True(Find("StartScreen").activeSelf);
    }

    [Fact]
    public void ChosenLevelPicksTheTargetsAndPlayStartsTheDrive()
    {
        // Clicking Level2 opens the locked panel with "Level2" as its text. The Level2 key must
        // then read 0 rather than the default -1, so the click must have saved it.
        Do("click Play", "frames 7", "click StartButton", "click Level2");
        Assert.True(Find("LockedPanel").activeSelf);
        Assert.Equal("Level2", Get<string>("LockedText", "Text.text"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2", -1));
        Do("click Level1");
        Assert.True(Find("Selected1").activeSelf);
        Assert.False(Find("Selected0").activeSelf);
        Do("click PlayButton");
        Assert.False(Find("ChooseMenu").activeSelf);
        Assert.True(Find("Car").activeSelf);
        // After Level1 and Play, the first target must be a pole.
        Assert.True(Get<bool>("target_0", "Target.isPole"));
    }

    [Fact]
    public void GasDrivesTheCarForwardAndBurnsFuel()
    {
        EnterGame();
        // Assert.InRange is inclusive, so 5, 6 or 7 targets and cans all pass.
        Assert.InRange(Count("target_"), 5, 7);
        Assert.InRange(Count("OIL_"), 5, 7);
        Assert.True(Find("Light").activeSelf);
        Assert.Contains("Play idle0", output.ToString());
        StartEngine();
        Assert.True(Get<bool>("MainCamera", "MainController.engineOn"));

        OilCounter oil = MainController.instance.OIL;
        Do("send MainCamera GasDown", "frames 50");
        // Fifty frames with gas held must bring the speed to 0.30, give or take 0.01.
        Assert.InRange(Get<float>("MainCamera", "MainController.speed"), 0.29f, 0.31f);
        Assert.True(Find("Car").transform.position.z > 1);
        // Fuel falls by removeFloatOIL each frame: after 50 frames it is maxOil minus 50 times
        // that rate, to three decimal places. The gauge's fill amount then tracks oil / maxOil.
        Assert.Equal(oil.maxOil - 50 * oil.removeFloatOIL, oil.oil, 3);
        Assert.Equal(oil.oil / oil.maxOil, Find("FuelGauge").GetComponent<Image>().fillAmount, 5);

        // Gas pressed with the argument true must drive the speed below zero within 120 frames.
        // Letting go for 100 frames must bring it back to exactly 0.
        Do("send MainCamera GasUp", "send MainCamera GasDown true", "frames 120");
        Assert.True(Get<float>("MainCamera", "MainController.speed") < 0);
        Do("send MainCamera GasUp", "frames 100");
        Assert.Equal(0, Get<float>("MainCamera", "MainController.speed"));
    }

    [Fact]
    public void SteeringModesCycleAndSteer()
    {
        EnterGame();
        // The saved steering mode starts at 3, which shows the arrows.
        Assert.Equal(3, PlayerPrefs.GetInt("drivetype"));
        Assert.True(Find("Arrows").activeSelf);
        Do("click DriveType");
        Assert.True(Find("Wheel").activeSelf);
        Assert.Equal("wheel_on", Get<Sprite>("DriveType", "Image.sprite").name);
        Assert.Equal("wheel_off", Find("DriveType").GetComponent<Button>().spriteState.pressedSprite.name);
        // Pressing and then dragging around the wheel must leave it at -180 degrees with full left
        // steering (-1). Releasing it must return the angle to 0.
        Do("frames 1", "press Wheel 200 100", "drag Wheel 100 200", "drag Wheel 0 100", "drag Wheel 100 0", "frames 1");
        Assert.Equal(-180, Get<float>("Wheel", "Wheel.currentAngle"));
        Assert.Equal(-1, Get<float>("MainCamera", "MainController.direction"));
        Do("release Wheel 100 0");
        Assert.Equal(0, Get<float>("Wheel", "Wheel.currentAngle"));

        // In tilt mode neither the wheel nor the arrows show, and a tilt of 0.3 must give a
        // direction of 0.6. A third click brings the mode back to 3, so the cycle has three modes.
        Do("click DriveType", "tilt 0.3", "frames 1");
        Assert.False(Find("Wheel").activeSelf || Find("Arrows").activeSelf);
        Assert.Equal(0.6f, Get<float>("MainCamera", "MainController.direction"), 5);
        Do("click DriveType", "tilt 0", "frames 1");
        Assert.Equal(3, PlayerPrefs.GetInt("drivetype"));

        StartEngine();
        Do("send MainCamera GasDown", "send MainCamera LeftDown", "frames 60");
        Assert.Equal(-1, Get<float>("MainCamera", "MainController.direction"));
        // eulerAngles reports 0 to 360, so a turn to the left with direction -1 reads as a yaw
        // between 180 and 359.
        Assert.InRange(Find("Car").transform.rotation.eulerAngles.y, 180, 359);
        Do("send MainCamera LeftUp", "frames 60");
        Assert.Equal(0, Get<float>("MainCamera", "MainController.direction"));
    }

    [Fact]
    public void ControlsSwitchEngineLeverHornAndCamera()
    {
        EnterGame();
        StartEngine();
        // The test expects the engine to be off 50 frames after the click and on again 60 frames
        // later.
        Do("click Engine", "frames 50");
        Assert.False(Get<bool>("MainCamera", "MainController.engineOn"));
        Do("frames 60");
        Assert.True(Get<bool>("MainCamera", "MainController.engineOn"));

        Do("click Lever");
        Assert.True(MainController.instance.reverse);
        Do("click Lever");
        Assert.False(MainController.instance.reverse);

        Do("click Horn");
        Assert.Contains("Play horn0", output.ToString());

        Do("click ChangeCam");
        Assert.True(Get<bool>("InsideCamera", "Camera.enabled"));
        Assert.False(Get<bool>("MainCamera", "Camera.enabled"));
        // The inside camera hides the car body, and a second click shows it again.
        Assert.False(Find("Body").activeSelf);
        Do("click ChangeCam");
        Assert.True(Find("Body").activeSelf);
        Assert.False(Get<bool>("InsideCamera", "Camera.enabled"));
    }

    [Fact]
    public void DryTankStopsTheEngineAndAFuelCanFillsIt()
    {
        EnterGame();
        StartEngine();
        OilCounter oil = MainController.instance.OIL;
        // With only 0.05 fuel, five frames of gas must drain the tank to exactly 0. That must turn
        // off both the engine and the gas and show the fuel panel.
        oil.oil = 0.05f;
        Do("send MainCamera GasDown", "frames 5");
        Assert.Equal(0, oil.oil);
        Assert.False(Get<bool>("MainCamera", "MainController.engineOn"));
        Assert.False(Get<bool>("MainCamera", "MainController.gas"));
        Assert.True(Find("FuelPanel").activeSelf);

        int cans = Count("OIL_");
        // Touching a can fills the tank to maxOil, plays "fuel" and removes OIL_0. The can count
        // stays the same, so a new can must be spawned.
        Do("touch OIL_0 Car", "frames 1");
        Assert.Equal(oil.maxOil, oil.oil);
        Assert.Contains("Play fuel", output.ToString());
        Assert.Null(Find("OIL_0"));
        Assert.Equal(cans, Count("OIL_"));
    }

    [Fact]
    public void TargetPaysTheCarsRewardAndCounts()
    {
        // With 6 targets saved, one hit must save 7 and show it zero-padded to three digits
        // ("007"), along with a reward of 20 money.
        PlayerPrefs.SetInt("alltarget", 6);
        EnterGame();
        int targets = Count("target_");
        Do("touch target_0 Car", "frames 1");
        Assert.Equal(20, GlobalStats.MoneyValue);
        Assert.Equal(7, PlayerPrefs.GetInt("alltarget"));
        Assert.Equal("007", Get<string>("Counter", "Text.text"));
        Assert.Null(Find("target_0"));
        Assert.Equal(targets, Count("target_"));
    }

    [Fact]
    public void EscapeResetsTheGameAndGoesBack()
    {
        EnterGame();
        StartEngine();
        Do("send MainCamera GasDown", "send MainCamera RightDown", "frames 50", "click Engine", "frames 50", "key Escape", "frames 1");
        Assert.Equal(0, Count("target_"));
        Assert.Equal(0, Count("OIL_"));
        Assert.Equal(0, Get<float>("MainCamera", "MainController.speed"));
        Assert.Equal(0, Get<float>("MainCamera", "MainController.direction"));
        Assert.False(Find("Car").activeSelf);
        Assert.Equal(Vector3.zero, Find("Car").transform.position);
        Assert.True(Find("StartScreen").activeSelf);
        // After Escape, no skid clone may stay active.
        Assert.DoesNotContain(Engine.objects, g => g.name == "SkidPrefab(Clone)" && g.activeSelf);
        Do("frames 60");
        // Unlike the Engine click in the controls test, the engine is still off 60 frames after
        // the reset.
        Assert.False(Get<bool>("MainCamera", "MainController.engineOn"));
    }

    [Fact]
    public void SlowFramesTurnThePostEffectsOff()
    {
        Do("click Play", "frames 60");
        Assert.True(Find("Effects").GetComponent<AmplifyColorEffect>().enabled);
        // A single frame whose second argument is 0.1 is enough to turn off both the colour and
        // the bloom effects.
        Do("frames 1 0.1");
        Assert.False(Find("Effects").GetComponent<AmplifyColorEffect>().enabled);
        Assert.False(Find("Effects").GetComponent<AmplifyBloom.AmplifyBloomEffect>().enabled);
    }
}
