/*
 * Switches which menu and game panels are active and records each shown screen in a static
 * history. Start waits one frame, then shows the start screen. StartGame and Back first reset
 * MainController, then show the choose screen or the start screen.
 */
using System.Collections;
using System.Collections.Generic;
using Brasavik.Game.Shared;
using Brasavik.Game.UI;
using UnityEngine;
using UnityEngine.UI;

public class ScreenController : MonoBehaviour
{
    public GameObject startScreen,
                                chooseMenu,
                                gameScreen,
                                gameMenu;
    public GameObject tutorMenu;

    /// <summary>
    /// Static, so it is shared by every instance; showing the start screen clears it before adding
    /// that screen.
    /// </summary>
    public static List<Enums.ScreenState> screens = new List<Enums.ScreenState>();
    private int countGames;
    private bool firstStart = true;

    private void Awake()
    {
    }

    private void Start()
    {
        StartCoroutine(waitStart());
    }

    private IEnumerator waitStart()
    {
        // Resumes on the next frame, after the Start calls of the first frame have run.
        yield return null;

        setSizes();
        setText();

        showScreen(Enums.ScreenState.StartScreen);
    }

    private void setSizes()
    {

    }

    private void setText()
    {
        
    }

    public void showScreen(Enums.ScreenState currentScreen)
    {
        switch (currentScreen)
        {
            case Enums.ScreenState.StartScreen:
                screens.Clear();
                    // Both panels are shown together; choosing hides startScreen and entering the
                    // game hides chooseMenu.
                    startScreen.SetActive(true);
                    chooseMenu.SetActive(true);
                    tutorMenu.SetActive(false);
                if (!firstStart)
                {
                    showAd();
                }
                break;
            case Enums.ScreenState.ChooseScreen:
                    startScreen.SetActive(false);
                    showAd();
                break;
            case Enums.ScreenState.GameScreen:
                    chooseMenu.SetActive(false);
                    showAd();
                break;
        }

        screens.Add(currentScreen);

        // Cleared after the first call, so only later visits to the start screen take the showAd
        // branch.
        firstStart = false;
    }

    private void showAd()
    {

    }

    public void More()
    {
        Application.OpenURL("market://search?q=pub:ExamplePublisher");
    }


    public void StartGame()
    {
        MainController.GetInstance().Reset();
        showScreen(Enums.ScreenState.ChooseScreen);
    }

    public void Back()
    {
        MainController.GetInstance().Reset();
        showScreen(Enums.ScreenState.StartScreen);
    }

   
}
