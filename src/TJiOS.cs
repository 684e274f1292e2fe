/*
 * Static wrappers over native functions linked into the iOS player through __Internal, so they
 * resolve only in an iOS build.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class TJiOS : MonoBehaviour
{
	[DllImport ("__Internal")]
	private static extern string TJiOS_GetScreenSize ();

	[DllImport ("__Internal")]
	private static extern void TJiOS_ShowMessage (string msg);

	[DllImport ("__Internal")]
	private static extern void TJiOS_ReviewApp (string appid);

	[DllImport ("__Internal")]
	private static extern void TJiOS_NativeShare (string title, string image, string url);

	public static Vector2 ScreenSize {
		get {
			// The native side returns width x height, e.g. "750x1334" gives (750, 1334).
			string[] strs = TJiOS_GetScreenSize ().Split ('x');
			return new Vector2 (float.Parse (strs [0]), float.Parse (strs [1]));
		}
	}

	public static void ShowMessage (string msg)
	{
		TJiOS_ShowMessage (msg);
	}

	public static void ReviewApp (string appid)
	{
		TJiOS_ReviewApp (appid);
	}

	public static void NativeShare (string title, string image, string url)
	{
		TJiOS_NativeShare (title, image, url);
	}
}
