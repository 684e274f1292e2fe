/*
 * Reports scores to the platform leaderboard and opens it, sending iOS to TJGameCenter and Android
 * to TJGooglePlay. Every report sends the highest score seen this session rather than the value
 * passed. The leaderboard ids come from the instance stored in Awake, so that component must exist
 * before either static method runs.
 */
using UnityEngine;

public class TJGame : MonoBehaviour
{
	public string leaderboardId_android;
	public string leaderboardId_ios;

	#region Init

	private static TJGame Instance = null;

	void Awake()
	{
		Instance = this;
	}

	#endregion

	#region  Report Score

	/// <summary>
	/// Static and never saved, so it starts again at 0 each launch.
	/// </summary>
	private static long maxScore = 0;

	public static void ReportScore(long score)
	{
		if (score > maxScore)
		{
			maxScore = score;
		}

		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			TJGameCenter.ReportScore(Instance.leaderboardId_ios, maxScore);
			break;

			case RuntimePlatform.Android:
			TJGooglePlay.SubmitScore(Instance.leaderboardId_android, maxScore);
			break;
		}
	}

	#endregion

	#region  Show Leaderboard

	public static void ShowLeaderboard()
	{
		CallBackInfo cbi = new CallBackInfo();

		switch (Application.platform) 
		{
			case RuntimePlatform.IPhonePlayer:
			if (TJGameCenter.IsConnected)
			{
				TJGameCenter.ShowLeaderboard();
			}
			else
			{
				// When signed out, the leaderboard opens only after Connect succeeds. maxScore is
				// sent again first, because reports made while signed out are skipped.
				cbi.Add(CallBackManager.ConnectResult.成功, delegate() 
				{
					ReportScore(maxScore);
					TJGameCenter.ShowLeaderboard();
				});
				cbi.Add(CallBackManager.ConnectResult.失败, delegate() 
				{
					TJAPP.ShowMessage("Please Sign in to Game Center");
				});
				TJGameCenter.Connect(cbi);
			}
			break;

			case RuntimePlatform.Android:
			if (TJGooglePlay.IsConnected)
			{
				TJGooglePlay.ShowLeaderboards(Instance.leaderboardId_android);
			}
			else
			{
				cbi.Add(CallBackManager.ConnectResult.成功, delegate() 
				{
					ReportScore(maxScore);
					TJGooglePlay.ShowLeaderboards(Instance.leaderboardId_android);
				});
				cbi.Add(CallBackManager.ConnectResult.失败, delegate() 
				{
					TJAPP.ShowMessage("Please Sign in to Google Play");
				});
				TJGooglePlay.Connect(cbi);
			}
			break;
		}
	}

	#endregion
}
