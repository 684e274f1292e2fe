/*
 * Decides whether an interstitial for adid may show, running 没有广告 on the callbacks when any check
 * fails. The checks are: id present, open nonzero, a per-window count in PlayerPrefs below
 * maxTimes, and at least ttl since this instance's last show, which is kept only in memory. On
 * success it counts the show and hands the callbacks to TJAD.InsertAD.
 */
using UnityEngine;
using System;

public class InsertAbt : NormetiaAbtConfig<InsertAbt>
{
	//是否打开
	public int open;
	//最大次数
	public int maxTimes;
	//间隔时间
	public int cdSeconds;
	//展示间隔时间
	public int ttl;

	int currentTimes;
	int currentDelayTimes;
	int _showTime = 0;
	int showTime
	{
		get { return _showTime; }
		set { _showTime = value; }
	}

	public InsertAbt(string id) : base(id){}
 
	protected override void GetConfig ()
	{
		base.GetConfig ();
		 int.TryParse("" + configs["open"], out open);
		 int.TryParse("" + configs["maxTimes"], out maxTimes);
		 int.TryParse("" + configs["cdSeconds"], out cdSeconds);
		 int.TryParse("" + configs["ttl"], out ttl);
	}

    //是否需要展示
    public void CheckAndShow(CallBackInfo cbi = null)
    {
        if (cbi == null)
        {
            cbi = new CallBackInfo();
        }
		if(string.IsNullOrEmpty(adid)) {
            Debug.Log("Id is null");
            cbi.Run(CallBackManager.ADResult.没有广告);
			return;
		}
        if (open == 0)
        {
			//关闭
            Debug.Log("open = 0");
            cbi.Run(CallBackManager.ADResult.没有广告);
			return;
		}
		// Starts a new window, resetting the count, once more than cdSeconds have passed since the
		// stored window start; it must precede the cap check so an expired window stops blocking.
		// Example: with maxTimes 3, a fourth request inside one window is refused.
		if(Timer.GetTimestamp(DateTime.Now) - PlayerPrefs.GetInt("InsertAdTime"+adid, 0) > cdSeconds) {
            PlayerPrefs.SetInt("InsertAdTime"+adid, Timer.GetTimestamp(DateTime.Now));
			PlayerPrefs.SetInt("InsertAdMaxTimes"+adid, 0);
		}
        //展示
        if (PlayerPrefs.GetInt("InsertAdMaxTimes"+adid, 0) >= maxTimes) {
			Debug.Log("InsertAdMaxTimes"+adid + ":" + maxTimes);
			Debug.Log("InsertAdTimes > " + maxTimes);
			cbi.Run(CallBackManager.ADResult.没有广告);
			return;
        } 
		if (Timer.GetTimestamp(DateTime.Now) - showTime < ttl) {
			Debug.Log("Now: " + Timer.GetTimestamp(DateTime.Now) + ", showTime:" + showTime);
            Debug.Log("Interval Times < " + ttl);
            cbi.Run(CallBackManager.ADResult.没有广告);
            return;
        }
        showTime = Timer.GetTimestamp(DateTime.Now);
		Debug.Log("showTime : " + showTime);
		PlayerPrefs.SetInt("InsertAdMaxTimes"+adid, PlayerPrefs.GetInt("InsertAdMaxTimes"+adid, 0)+1);
        Debug.Log("############## Show InsertAD");
        TJAD.InsertAD(cbi, adid);
    }
}
