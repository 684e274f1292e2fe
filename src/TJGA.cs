/*
 * Fans analytics out to several services: Event sends one id to TJNormetiaAnalysis, Umeng and
 * TJReYunAPI, while page and level calls go to Umeng only. The scene instance stores itself in a
 * static field in Awake, so ChannelId can read its inspector value only once that component has
 * woken.
 */
using UnityEngine;
using System.Collections;

public class TJGA : MonoBehaviour 
{
	public string channelId;

	#region Init

	public static string ChannelId
	{
		get { return Instance.channelId; }
	}

	private static TJGA Instance = null;

	void Awake()
	{
		Instance = this;
	}

	IEnumerator Start()
	{
		// Delays the startup reports by one frame instead of sending them inside Start itself.
		yield return 1;
		TJReYunAPI.Install();
		TJReYunAPI.Startup();
		TJReYunAPI.Register();
		TJReYunAPI.Loggedin();
		TJNormetiaAnalysis.GuestLogin();
		TJNormetiaAnalysis.GAPLog();
	}

	#endregion

	#region Event

	public static void Event(string id)
	{
		TJNormetiaAnalysis.Count(id);
		Umeng.Analytics.Event(id);
		TJReYunAPI.Event(id);
		Debug.Log ("TJGA Event = " + id);
	}

	public static void PageBegin(string id)
	{
		Umeng.Analytics.PageBegin(id);
	}

	public static void PageEnd(string id)
	{
		Umeng.Analytics.PageEnd(id);
	}

	#endregion

	#region GameAnalytics

	public static void StartLevel(string id)
	{
		Umeng.GA.StartLevel(id);
	}

	public static void FinishLevel(string id)
	{
		Umeng.GA.FinishLevel(id);
	}

	public static void FailLevel(string id, string cause = null)
	{
		Umeng.GA.FailLevel(id);
	}

	public static void SetUserLevel(int lv)
	{
		Umeng.GA.SetUserLevel(lv);
	}

	public static void Use(string id, float price, int num = 1)
	{
		// Umeng.GA.Use takes the count before the price, the reverse of this method's parameter
		// order.
		Umeng.GA.Use(id, num, price);
	}

	public static void Bonus(string id, float price, int num = 1)
	{
		Umeng.GA.Bonus(id, num, price, Umeng.GA.BonusSource.玩家赠送);
	}

	#endregion
}
