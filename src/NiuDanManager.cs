/*
 * Runs a capsule-machine draw that the player unlocks by watching a rewarded ad. It allows at most
 * five plays per calendar day, with a one-hour cooldown after each play, and keeps all of this
 * state in PlayerPrefs. Start caches the capsule bodies' layout, runs CheckTime, and begins a
 * once-a-second date poll. The CheckTimer coroutine counts down to a stored target tick, then
 * re-enables and animates the button. When an ad pays out, the daily count goes up through the
 * property setter, which schedules the next cooldown. CheckLuckyDraw then chooses a skin or coins,
 * and PlayLuckyDrawAni shakes the capsules before showing and granting the reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class NiuDanManager : MonoBehaviour
{
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so CheckLuckyDraw adds one to
    /// getCoinMax to make coin rewards run from 5 to 20 inclusive.
    /// </summary>
    private const int getCoinMin = 5;
    private const int getCoinMax = 20;
    private const float getCoinPR = 0.9f;
    /// <summary>
    /// Threshold for the consecutive coin-draw counter stored under getCoinTimesKey; that counter
    /// is never reset by CheckDate, so it carries across days.
    /// </summary>
    private const int mustBeThemeCount = 5;
    /// <summary>
    /// Cooldown length in seconds; 60 * 60 = 3600, which the setter converts to ticks.
    /// </summary>
    private const int playCDTime = 60 * 60;
    private const int playCountInOneDayMax = 5;
    private const string cdTimeKey = "NiuDanCDTime";
    private const string getCoinTimesKey = "NiuDanCoinTimes";
    private const string playCountInOneDayKey = "NiuDanPlayCountInOneDay";
    private const string playDateKey = "NiuDanPlayDateKey";
    private const string cdTargetTimeKey = "NiuDanCDTargetTime";
    private const string getSkinKey = "NiuDanGetSkin";
    public GameObject eggButtonObj;
    public Button eggButton;
    public Button startPlayButton;
    public GameObject doingButton;
    public Text playTimerText;
    public GameObject NiuDanPanel;
    public Transform yaoGan;
    public Transform getRewardPanel;
    public Text niudanText;
    public Text niudanjiText;
    public Text startButtonText;
    public Text doingButtonText;
    /// <summary>
    /// Capsule bodies that PlayLuckyDrawAni kicks around; their starting layout is cached below so
    /// every draw restarts from the same arrangement.
    /// </summary>
    public Rigidbody2D[] rigidbody2Ds;
    private Vector3[] rigidbody2DPos;
    private Vector3[] rigidbody2DRots;
    /// <summary>
    /// Reads and writes the persisted daily play count. Writing has side effects: at five or more
    /// the button is hidden, and below that a new cooldown target is stored and the countdown
    /// restarts. An increment such as playCountInOneDay++ reads and then writes, so it triggers
    /// these effects too.
    /// </summary>
    private int playCountInOneDay
    {
        get
        {
            return PlayerPrefs.GetInt(playCountInOneDayKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(playCountInOneDayKey, value);
            if (value >= playCountInOneDayMax)
            {
                HideEggButton();
            }
            else
            {
                StopEggButtonAni();
                // The cooldown ends playCDTime seconds (one hour) from now.
                PlayerPrefs.SetString(cdTargetTimeKey, (DateTime.Now.Ticks + playCDTime * TimeSpan.TicksPerSecond).ToString());
                // CheckTimer is started by name so that this string-based StopCoroutine can cancel
                // a running countdown, which ensures only one countdown runs at a time.
                StopCoroutine("CheckTimer");
                StartCoroutine("CheckTimer");
            }
        }
    }
    private void Awake()
    {
        Localization();
    }
    void Localization()
    {
        niudanText.text = ZHLocalization.GetString("key_041");
        niudanjiText.text = ZHLocalization.GetString("key_041");
        startButtonText.text = ZHLocalization.GetString("key_007");
        doingButtonText.text = ZHLocalization.GetString("key_048");
    }
    private void Start()
    {
        // The arrays are sized from rigidbody2Ds, so the cached positions and rotations line up
        // index for index with the bodies.
        rigidbody2DPos = new Vector3[rigidbody2Ds.Length];
        rigidbody2DRots = new Vector3[rigidbody2Ds.Length];
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2DPos[i] = rigidbody2Ds[i].transform.localPosition;
            rigidbody2DRots[i] = rigidbody2Ds[i].transform.localEulerAngles;
        }
        // CheckTime runs once before the poll loop starts, so the button's state is correct on the
        // first frame.
        CheckTime();
        StartCoroutine(ForCheckDate());
    }
    /// <summary>
    /// Polling every second means that crossing midnight while the game is running resets the daily
    /// count and skin flag without a restart.
    /// </summary>
    IEnumerator ForCheckDate()
    {
        while (true)
        {
            CheckDate();
            yield return new WaitForSeconds(1);
        }
    }
    private void ShowEggButton()
    {
        TJNormetiaAnalysis.Log("T06", "Twisted_eggs");
        TJGA.Event("Twisted_eggs");
        eggButtonObj.SetActive(true);
    }
    private void HideEggButton()
    {
        eggButtonObj.SetActive(false);
    }
    public void OpenPanelButton()
    {
        NiuDanPanel.SetActive(true);
        startPlayButton.gameObject.SetActive(true);
        doingButton.SetActive(false);
    }
    public void ClosePanelButton()
    {
        NiuDanPanel.SetActive(false);
    }
    private void PlayEggButtonAni()
    {
        // The shake loops forever; StopEggButtonAni has to kill it and zero the rotation, because
        // a killed shake can leave the image tilted.
        eggButtonObj.transform.Find("Image").DOShakeRotation(3f, new Vector3(0, 0, 36), 4, 90).SetLoops(-1, LoopType.Incremental);
    }
    private void StopEggButtonAni()
    {
        eggButtonObj.transform.Find("Image").DOKill();
        eggButtonObj.transform.Find("Image").localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// With no stored target, the default "0" is already in the past, so the loop is skipped and
    /// the button is enabled and animated at once. During a cooldown the button stays disabled and
    /// the label is refreshed each second. For example, "00:59:58.1234567" has its fractional
    /// seconds stripped by the regex and shows as "00:59:58".
    /// </summary>
    IEnumerator CheckTimer()
    {
        long cdTargetTime = long.Parse(PlayerPrefs.GetString(cdTargetTimeKey, "0"));
        while (DateTime.Now.Ticks < cdTargetTime)
        {
            eggButton.enabled = false;
            playTimerText.text = Regex.Replace(
                new TimeSpan(cdTargetTime - DateTime.Now.Ticks).ToString(), @"\.\d+$", string.Empty);
            yield return new WaitForSeconds(1);
        }
        eggButton.enabled = true;
        playTimerText.text = string.Empty;
        PlayEggButtonAni();
        yield return 1;
    }
    /// <summary>
    /// CheckDate runs first so the count compared here belongs to today. Below the limit the
    /// countdown is restarted, which may end immediately if no cooldown is pending.
    /// </summary>
    private void CheckTime()
    {
        CheckDate();
        if (playCountInOneDay < playCountInOneDayMax)
        {
            ShowEggButton();
            StopCoroutine("CheckTimer");
            StartCoroutine("CheckTimer");
        }
        else
        {
            HideEggButton();
        }
    }
    private void CheckDate()
    {
        // Short dates are compared as strings. The 1970 default guarantees a mismatch on first
        // run, so the keys get initialised then.
        if (PlayerPrefs.GetString(playDateKey, new DateTime(1970, 1, 1).ToString("d")) != DateTime.Today.ToString("d"))
        {
            PlayerPrefs.SetString(playDateKey, DateTime.Today.ToString("d"));
            // The count is written straight to PlayerPrefs rather than through the property, so no
            // new cooldown target is created; the restarted timer uses whatever target is already
            // stored.
            PlayerPrefs.SetInt(playCountInOneDayKey, 0);
            PlayerPrefs.SetInt(getSkinKey, 0);
            Debug.Log(PlayerPrefs.GetString(playDateKey, DateTime.Today.ToString("d")));
            ShowEggButton();
            StopCoroutine("CheckTimer");
            StartCoroutine("CheckTimer");
        }
    }
    /// <summary>
    /// Registers one handler per ad result and requests a rewarded ad; only the payout handler
    /// changes any state or starts a draw.
    /// </summary>
    public void StartButtonClick()
    {
        CallBackInfo callBakInfo = new CallBackInfo();
        callBakInfo.Add(CallBackManager.ADResult.发放奖励, delegate
        {
            TJAPP.ShowMessage("发放奖励");
            TJNormetiaAnalysis.Log("T06", "Twisted_eggs_Ads");
            TJGA.Event("Twisted_eggs_Ads");
            // This increment goes through the property setter, which persists the count and either
            // hides the button or schedules the next one-hour cooldown.
            playCountInOneDay++;
            StopEggButtonAni();
            startPlayButton.gameObject.SetActive(false);
            doingButton.SetActive(true);
            CheckLuckyDraw();
            if (playCountInOneDay >= playCountInOneDayMax)
            {
                HideEggButton();
            }
        });
        callBakInfo.Add(CallBackManager.ADResult.不发奖励, delegate
        {
            TJAPP.ShowMessage("不发奖励");
        });
        callBakInfo.Add(CallBackManager.ADResult.没有广告, delegate
        {
            TJAPP.ShowMessage("没有广告");
        });
        TJAD.RewardAD(callBakInfo, "GAME_GASHAPON");
    }
    private void CheckLuckyDraw()
    {
        // The skin comes from PrefData; per the existing rule, a negative value means no skin is
        // left to win.
        int skin = PrefData.GetLuckdrawSkin();
        int coins = UnityEngine.Random.Range(getCoinMin, getCoinMax + 1);
        bool gotSkinToday = PlayerPrefs.GetInt(getSkinKey, 0) == 1;
        int getCoinTimes = PlayerPrefs.GetInt(getCoinTimesKey, 0);
        // A skin, chanced or forced after 5 coin draws, is given only while one is left (skin >= 0).
        if (!gotSkinToday && skin >= 0 && (UnityEngine.Random.Range(0, 1f) <= 0.1f || getCoinTimes >= mustBeThemeCount))
        {
            // Setting the flag limits skin wins to one per day until CheckDate clears it. The
            // counter reset means five coin draws in a row are needed before the next forced skin.
            PlayerPrefs.SetInt(getSkinKey, 1);
            PlayerPrefs.SetInt(getCoinTimesKey, 0);
            StartCoroutine(PlayLuckyDrawAni(1, skin));
        }
        else
        {
            // Counts consecutive coin results. For example, after five coin draws the counter is
            // 5, so the sixth draw gives a skin if one is left and none was won today.
            PlayerPrefs.SetInt(getCoinTimesKey, PlayerPrefs.GetInt(getCoinTimesKey, 0) + 1);
            StartCoroutine(PlayLuckyDrawAni(0, coins));
        }
    }
    /// <summary>
    /// A type of 0 means num is a coin amount; a type of 1 means num is a skin index. The reward is
    /// granted only after the animation, at the end of this coroutine.
    /// </summary>
    IEnumerator PlayLuckyDrawAni(int type, int num)
    {
        Debug.Log("开始播放动画");
        DOTween.To(() => yaoGan.localEulerAngles, x => yaoGan.localEulerAngles = x, new Vector3(0, 0, 230), 0.1f);
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            // Restoring the cached layout before turning simulation on stops the previous draw's
            // resting positions from carrying over.
            rigidbody2Ds[i].transform.localPosition = rigidbody2DPos[i];
            rigidbody2Ds[i].transform.localEulerAngles = rigidbody2DRots[i];
        }
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2Ds[i].simulated = true;
        }
        // 18 rounds over every capsule, each followed by a 30 to 80 ms wait, so the shake lasts
        // about a second per capsule.
        for (int j = 0; j < 18; j++)
        {
            for (int i = 0; i < rigidbody2Ds.Length; i++)
            {
                Debug.Log(i);
                // Only bodies near the bottom (local y below 10) get the 200-unit upward push, so
                // capsules already in the air are not pushed higher.
                if (rigidbody2Ds[i].GetComponent<RectTransform>().localPosition.y < 10)
                {
                    rigidbody2Ds[i].AddForce(Vector2.up * 200);
                }
                yield return new WaitForSeconds(0.01f * UnityEngine.Random.Range(3, 9));
            }
        }
        Debug.Log("结束播放动画");
        DOTween.To(() => yaoGan.localEulerAngles, x => yaoGan.localEulerAngles = x, new Vector3(0, 0, 310), 0.1f);
        // The one-second wait lets the capsules settle before simulation is switched off and they
        // freeze in place.
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2Ds[i].simulated = false;
        }
        getRewardPanel.gameObject.SetActive(true);
        getRewardPanel.Find("Light").localEulerAngles = Vector3.zero;
        // The light turns -180 degrees every 5 seconds, looping linearly until CloseGetRewardPanel
        // kills it.
        getRewardPanel.Find("Light").DOBlendableLocalRotateBy(new Vector3(0, 0, -180), 5, RotateMode.Fast).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
        if (type == 0)
        {
            getRewardPanel.Find("Coin").gameObject.SetActive(true);
            getRewardPanel.Find("Snake").gameObject.SetActive(false);
            getRewardPanel.Find("Coin/NumText").GetComponent<Text>().text = "x" + num;
            // Coins are added before the log is built, so the "A" field reports the balance
            // including this draw's coins.
            PrefData.AddCoins(num);
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("U", SystemInfo.deviceUniqueIdentifier);
            dic.Add("T", 0);
            dic.Add("G", 0);
            dic.Add("E", "twisted_eggs");
            dic.Add("I", "coin");
            dic.Add("C", num);
            dic.Add("A", PrefData.GetCoins());
            dic.Add("O", "0");
            TJNormetiaAnalysis.Log("T0G", dic);
        }
        else if (type == 1)
        {
            getRewardPanel.Find("Coin").gameObject.SetActive(false);
            getRewardPanel.Find("Snake").gameObject.SetActive(true);
            // The skin index must exist in SkinConfig.Infos, because the entry found here is read
            // by index below.
            int infoIndex = SkinConfig.Instance.Infos.FindIndex(s => s.skinIndex == num);
            PrefData.BoughtSkin(num);
            PrefData.UpdateCurrentSkin(num);
            SnakeBalls.BallSnake.Instance.UpdataSkin();
            SnakeBalls.UISceneManager.Instance.CoinPriceMin();
            // The sibling SkinItem and the panel's NiuDanSkin are both initialised from the same
            // config entry, so the shop entry and the reward preview match.
            transform.parent.Find("SkinItem").GetComponent<Skin>().
                Init(SkinConfig.Instance.Infos[infoIndex].skinIndex, SkinConfig.Instance.Infos[infoIndex].skinPrice, SkinConfig.Instance.Infos[infoIndex].skinDes,
                    SkinConfig.Instance.Infos[infoIndex].skinGetWay, SkinConfig.Instance.Infos[infoIndex].skinKind,
                    SkinConfig.Instance.Infos[infoIndex].bodyElementCount, SkinConfig.Instance.Infos[infoIndex].skinType);
            getRewardPanel.Find("Snake").GetComponent<NiuDanSkin>().
                Init(SkinConfig.Instance.Infos[infoIndex].skinIndex, SkinConfig.Instance.Infos[infoIndex].skinPrice, SkinConfig.Instance.Infos[infoIndex].skinDes,
                    SkinConfig.Instance.Infos[infoIndex].skinGetWay, SkinConfig.Instance.Infos[infoIndex].skinKind,
                    SkinConfig.Instance.Infos[infoIndex].bodyElementCount, SkinConfig.Instance.Infos[infoIndex].skinType);
        }
    }
    /// <summary>
    /// The light tween is killed before the panel is hidden so it does not keep running while
    /// invisible; the whole machine panel then closes as well.
    /// </summary>
    public void CloseGetRewardPanel()
    {
        getRewardPanel.Find("Light").DOKill();
        getRewardPanel.gameObject.SetActive(false);
        ClosePanelButton();
    }
}
