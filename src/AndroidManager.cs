/*
 * Passes a message string to the Android activity: sendToAndroid fetches UnityPlayer's static
 * currentActivity and calls its onUnityMessage with it; the two constants are messages sent this
 * way.
 */
using UnityEngine;

/// <summary>
/// Hands the game's messages to the Android activity.
/// </summary>
public class AndroidManager
{
    public const string PURCHASE_OPEN_MOREGAME = "PURCHASE_OPEN_MOREGAME";
    public const string ANDROID_YIDONG_GD_EXIT = "ANDROID_YIDONG_GD_EXIT";

    public static readonly AndroidManager Instance = new AndroidManager();

    public void sendToAndroid(string msg)
    {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        player.GetStatic<AndroidJavaObject>("currentActivity").Call("onUnityMessage", msg);
    }
}
