/*
 * Bridges Android screen broadcasts to Unity: on Android, Awake creates the Java receiver, Start
 * initialises it, and TJScreenBroadcastReceiver_OnReceive acts on the action name passed in. Only
 * screen-off does anything, calling Register on the Java side and then firing OnScreen.
 */
using UnityEngine;

public class TJScreenBroadcastReceiver : MonoBehaviour
{

	public static System.Action OnScreen = null;

	static AndroidJavaObject AJO;

	void Awake ()
	{
		switch (Application.platform) {
		case RuntimePlatform.Android:
			AJO = new AndroidJavaObject ("com.tj.sdk.TJScreenBroadcastReceiver");
			break;
		}
	}

	void Start ()
	{
		switch (Application.platform) {
		case RuntimePlatform.Android:
			AJO.Call ("Init");
			break;
		}
	}

	void OnApplicationPause (bool pause)
	{
		Debug.Log ("OnApplicationPause = " + pause);
	}

	public void TJScreenBroadcastReceiver_OnReceive (string param)
	{
		Debug.Log ("TJScreenBroadcastReceiver_OnReceive = " + param);
		switch (param) {
		case "ACTION_SCREEN_ON":
			break;
		case "ACTION_SCREEN_OFF":
			Debug.Log ("Register");
			AJO.Call ("Register");
			if (OnScreen != null)
				OnScreen ();
			break;
		case "ACTION_USER_PRESENT":
			break;
		}
	}
}
