using SnakeBalls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ball mode game over: the round reached and the best, one revive per run by a rewarded ad,
/// restart and home.
/// </summary>
public class EndView2 : MonoBehaviour
{
    public Text roundText;
    public Text bestScoreText;
    public Text bestText;
    public Text reviveText;
    public Text restartText;
    public Text homeText;
    public GameObject reviveBtn;

    void Awake()
    {
        bestText.text = ZHLocalization.GetString("key_035");
        reviveText.text = ZHLocalization.GetString("key_007") + "\n" + ZHLocalization.GetString("key_008");
        restartText.text = ZHLocalization.GetString("key_011");
        homeText.text = ZHLocalization.GetString("key_012");
        // The best round is kept under the key GameView shows.
        if (GameView2.Round > PlayerPrefs.GetInt("BallBestScore", 0))
        {
            PlayerPrefs.SetInt("BallBestScore", GameView2.Round);
        }
        roundText.text = GameView2.Round.ToString();
        bestScoreText.text = PlayerPrefs.GetInt("BallBestScore", 0).ToString();
        reviveBtn.SetActive(!GameView2.Instance.revived);
    }

    public void Revive()
    {
        CallBackInfo cbi = new CallBackInfo();
        cbi.Add(CallBackManager.ADResult.发放奖励, () =>
        {
            TJAPP.ShowMessage("发放奖励");
            UISceneManager.Instance.HideScene(false);
            GameView2.Instance.DoRevive();
        });
        cbi.Add(CallBackManager.ADResult.不发奖励, () =>
        {
            TJAPP.ShowMessage("不发奖励");
        });
        cbi.Add(CallBackManager.ADResult.没有广告, () =>
        {
            TJAPP.ShowMessage("没有广告");
        });
        TJAD.RewardAD(cbi, "GAME_RELIVE");
    }

    /// <summary>
    /// A new run, as GamePauseView.Restart: this view goes first, then the old game screen is
    /// replaced. That screen is switched off at once, so its balls do not reach the new screen's
    /// bottom trigger while it fades.
    /// </summary>
    public void Restart()
    {
        GameView2.Instance.gameObject.SetActive(false);
        UISceneManager.Instance.HideScene(false);
        TJGA.Event("button_restart");
        NormetiaAbtConfig<InsertAbt>.Get("GAME_RESTART").CheckAndShow(null);
        GameData.ClearGameProgress();
        UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.GameView2, true);
    }

    public void Home()
    {
        UISceneManager.Instance.HideScene(false);
        PKListener.State = GameState.OnStart;
        UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.StartView, true);
    }
}
