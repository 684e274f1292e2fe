/*
 * Prepares and dispatches sharing. Awake fixes icon and image paths under persistent data. Start
 * waits a frame, takes ShareUrl from TJAPP.AppUrl and writes any assigned textures there as PNG,
 * so Share on Android can pass ImagePath to the native side. Share picks its route by platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
public class TJShare : MonoBehaviour
{
	public Texture2D shareIcon;
	public Texture2D shareImage;
	public static string IconPath, ImagePath, ShareUrl;

	void Awake ()
	{
		IconPath = Application.persistentDataPath + "/Icon.png";
		ImagePath = Application.persistentDataPath + "/ShareImage.png";
	}

	// Use this for initialization
	IEnumerator Start ()
	{
		// Yielding a non-null value pauses the coroutine for one frame before the work below.
		yield return 1;


		ShareUrl = TJAPP.AppUrl;
		if (shareIcon != null)
			File.WriteAllBytes (IconPath, shareIcon.EncodeToPNG ());
		if (shareImage != null)
			File.WriteAllBytes (ImagePath, shareImage.EncodeToPNG ());
	}

	IEnumerator GetShareUrl ()
	{
		// Retries every 2 seconds until a request succeeds, then stores the response's shareurl
		// field and stops.
		while (true) {
			WWW www = new WWW ("http://console.gamestudio.example/redsystem/api/check?appId=YOUR_APP_ID&locationInfo=1");
			yield return www;

			if (string.IsNullOrEmpty (www.error)) {
				Dictionary<string, object> d = Json.Deserialize (www.text) as Dictionary<string, object>;
				ShareUrl = d ["shareurl"].ToString ();
				Debug.Log ("ShareUrl = " + ShareUrl);
				break;
			} else {
				Debug.Log ("error = " + www);
				yield return new WaitForSeconds (2f);
			}
		}
	}

	public static void Share (CallBackInfo cbi)
	{
		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			// On iOS only the URL is passed; the title, text and image arguments are empty.
			TJFacebook.Share (string.Empty, string.Empty, string.Empty, ShareUrl, cbi);
			break;
		case RuntimePlatform.Android:
			TJShareSDK.Share (cbi, Application.productName, null, ImagePath, ShareUrl);
			break;
		default:
			// The editor and other platforms report success at once without sharing anything.
			cbi.Run (CallBackManager.ShareResult.成功);
			break;
		}
	}
}
