/*
 * Wires three main-menu buttons to a click sound and their actions. One starts an async load of
 * build-index scene 1 with a progress bar, one opens a store search and one opens the privacy
 * policy URL; Escape quits the app.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuControll : MonoBehaviour
{
    public Button _Do;
    public string URL_PrivatePolice = "this is URL on Priv police";
    public Button _More;

    public Button _PrivPolice;

    public Image loadingBar;
    public GameObject LoadObject;

    private void Start()
    {
        _Do.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click", false, 1);
            StartCoroutine(LoadLevelWithProgress());
        });

        _More.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click", false, 1);
            Application.OpenURL("market://search?q=pub:SampleStudio");
        });

        _PrivPolice.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click", false, 1);
            Application.OpenURL(URL_PrivatePolice);
        });
    }

    /// <summary>
    /// Shows the loading object, then copies the load progress into the bar's fill once per frame
    /// until the operation is done.
    /// </summary>
    IEnumerator LoadLevelWithProgress()
    {
        LoadObject.SetActive(true);
        // Keeps the screen from dimming during the load; nothing in this class sets it back.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AsyncOperation async = SceneManager.LoadSceneAsync(1);
        while (!async.isDone)
        {
            loadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
    private void Update()
    {
        // On Android the back button arrives as Escape, so back quits from the menu.
        if (Input.GetKeyUp(KeyCode.Escape))
            Application.Quit();


    }
}
