/*
 * Watches the Android home key through a Java receiver object and forwards it to the OnHomekey
 * action. The receiver is unregistered while the app is paused and registered again on resume.
 * 'Homekey' and 'ActivitySwitch' both invoke OnHomekey, while 'Lock' and 'Assist' are only logged.
 */
using UnityEngine;

public class TJHomeWatcherReceiver : MonoBehaviour 
{
	#region Inner Function

	static AndroidJavaObject AJO;

	public static System.Action OnHomekey = null;

	#endregion

	void Start()
	{
		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			break;

			case RuntimePlatform.Android:
			AJO = new AndroidJavaObject ("com.tj.sdk.TJHomeWatcherReceiver");
			AJO.Call ("Init");
			break;
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// AJO is null outside Android, so pausing there does nothing.
			if (AJO != null)
			{
				AJO.Call ("UnregisterHomeKeyReceiver");
			}
		}
		else
		{
			if (AJO != null)
			{
				AJO.Call ("RegisterHomeKeyReceiver");
			}
		}
	}

	public void TJHomeWatcherReceiver_OnReceive(string param)
	{
		switch (param) 
		{
			case "Homekey":
			Debug.Log ("Homekey");
			if (OnHomekey != null)
			{
				OnHomekey ();
			}
			break;

			case "ActivitySwitch":
			Debug.Log ("ActivitySwitch");
			if (OnHomekey != null)
			{
				OnHomekey ();
			}
			break;

			case "Lock":
			Debug.Log ("Lock");
			break;

			case "Assist":
			Debug.Log ("Assist");
			break;
		}
	}
}
