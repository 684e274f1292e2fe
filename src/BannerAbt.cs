/*
 * Shows a banner for adid when the fetched config has open set, then cycles it: after
 * hiddenCdSeconds it is hidden, and after hiddenSeconds it is shown again, at most hiddenMaxTimes
 * hides per instance, driven by a Timer component created on demand.
 */
using UnityEngine;

public class BannerAbt : NormetiaAbtConfig<BannerAbt> {

	//hidden idcd
	public int hiddenCdSeconds;
	//hidden seconds
	public int hiddenSeconds;
	//hidden maxtimes
	public int hiddenMaxTimes;
	MonoBehaviour mb;
	int currentHideTimes;

	public BannerAbt(string id):base(id){}

	protected override void GetConfig ()
	{
		base.GetConfig ();
		// A missing key reads as null, and "" + null is an empty string that fails to parse,
		// leaving the field 0.
		int.TryParse("" + configs["hiddenCdSeconds"], out hiddenCdSeconds);
		int.TryParse("" + configs["hiddenSeconds"], out hiddenSeconds);
		int.TryParse("" + configs["hiddenMaxTimes"], out hiddenMaxTimes);
	}

	public void CheckAndShow(bool show){
		if(show){
            if (!open)
            {
                return;
            }
			TJAvidly.ShowBanner(true, adid, false);
			if(currentHideTimes < hiddenMaxTimes){
				if(mb == null)
				{
					mb = new GameObject(adid).AddComponent<Timer>();			
				}
				Timer.DelayToDo(mb, () => {
					currentHideTimes++;
					TJAvidly.ShowBanner(false, string.Empty, false);
					Timer.DelayToDo(mb, () => {
						TJAD.BannerAD(true, adid);
					}, hiddenSeconds);
				}, hiddenCdSeconds);
			}else{
				if(mb != null) 
				UnityEngine.Object.Destroy(mb.gameObject);
			}
		}else{
			TJAvidly.ShowBanner(false, string.Empty, false);
			if(mb != null) 
				UnityEngine.Object.Destroy(mb.gameObject);
		}
	}
}
