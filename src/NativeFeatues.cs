/*
 * Keeps one instance across scene loads and passes toast, alert, share, camera and notification
 * requests to a static Android Java plugin class. Awake lets the first instance build the Java
 * class handle and pass it the current Unity activity through SetContext; later copies destroy
 * themselves. Each method checks the handle first, so calls made before that Awake do nothing.
 */
using UnityEngine;
using System;

public class NativeFeatues : MonoBehaviour
{
    public static NativeFeatues inst;
    /// <summary>
    /// Static, so it is shared by all instances and stays set when a duplicate is destroyed.
    /// </summary>
    private static AndroidJavaClass nativeJavaClass = null;

    void Awake()
    {
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(this.gameObject);
            nativeJavaClass = new AndroidJavaClass("ozgurgorgulu.unitydeviceinfoplugin.Native");
            nativeJavaClass.CallStatic("SetContext", new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The bool argument selects the toast length: false here, true in ShowLongToast.
    /// </summary>
    public void ShowShortToast(String mes)
    {
        if (nativeJavaClass != null)
        {
            nativeJavaClass.CallStatic("ShowToast", mes, false);
        }
    }

    public void ShowLongToast(String mes)
    {
        if (nativeJavaClass != null)
        {
            nativeJavaClass.CallStatic("ShowToast", mes, true);
        }
    }

    public void ShowAlertDialog()
    {
        if (nativeJavaClass != null)
        {
            nativeJavaClass.CallStatic("ShowAlertDialog", "This is alert dialog title.", "Sample message", "Dismiss", true);
        }
    }

    public void Share()
    {
        if (nativeJavaClass != null)
        {
            nativeJavaClass.CallStatic("Share", "This is shared text.", "Example share intent");
        }
    }

    public void OpenCamera()
    {
        if (nativeJavaClass != null)
        {
            nativeJavaClass.CallStatic("OpenCamera");
        }
    }

    public void SendNotification()
    {
        if (nativeJavaClass != null)
        {
            nativeJavaClass.CallStatic("SendNotification", "Notification title", "Notification content");
        }
    }
}
