/*
 * Signs in to Game Center through Unity's Social API and allows score reports and the leaderboard
 * UI only while signed in. On iOS, Start signs in with no callbacks. Later Connect calls report
 * the outcome as ConnectResult.成功 or 失败 through the given CallBackInfo.
 */
using UnityEngine;

public class TJGameCenter : MonoBehaviour 
{	
	void Start()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
			Connect (null);
			break;
		}
	}

	#region Inner Function

	public static bool IsConnected
	{
		get { return Social.localUser.authenticated; }
	}

	#endregion

	#region Function

	public static void Connect(CallBackInfo cbi)
	{
		if (cbi == null) 
		{
			cbi = new CallBackInfo();
		}
		Social.localUser.Authenticate (delegate(bool success)
		{
			Debug.Log ("*** HandleAuthenticated: success = " + success);
			if (success)
			{
				cbi.Run(CallBackManager.ConnectResult.成功);
			}
			else
			{
				cbi.Run(CallBackManager.ConnectResult.失败);
			}
		});
	}

	public static void ReportScore(string leaderboardId, long score)
	{
		// A report made while signed out is dropped, and a report's result is only logged.
		if (Social.localUser.authenticated) 
		{
			Social.ReportScore (score, leaderboardId, delegate(bool success) 
			{
				Debug.Log ("*** HandleScoreReported: success = " + success);
			});
		} 
	}

	public static void ShowLeaderboard()
	{
		if (Social.localUser.authenticated) 
		{
			Social.ShowLeaderboardUI ();
		} 
	}

	#endregion	
}
