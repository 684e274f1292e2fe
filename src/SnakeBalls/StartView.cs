/*
 * Runs the start menu. It localizes labels, applies the Christmas theme art when that theme is in
 * use, and locks the ball mode button below a best score of 150. It also animates red dots on the
 * shop button when a locked skin is affordable and on the challenge button while levels remain
 * locked. The start, shop, challenge and rank handlers switch views through UISceneManager and log
 * each choice through TJNormetiaAnalysis and TJGA. A restore panel restores purchases, and a
 * successful restore is saved in PlayerPrefs under Restore so the button stays hidden on later
 * launches.
 */
using DG.Tweening;
using GameFramework.SimpleGame;
using SnakeBalls;
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
    public class StartView : MonoBehaviour
    {
        public Button startBtn;
        public Transform removeAdBtn;
        public Text removeAdText;
        public Text startText;
        public GameObject shopBtn;
        public GameObject shopRedDot;
        public GameObject chanllengeBtn;
        public GameObject chanllengeRedDot;
        public Transform restorePanel;
        public Text restoreText;
        public Text restoreBtnText;
        public Transform restoreBtn;
        public Transform snakeStartBtn;
        public Transform ballStartBtn;
        public Transform titleName;
        public Transform titleBorder;
        public GameObject christmasSnow;

        void Awake()
        {
            Localization();
        }

        private void Localization()
        {
            removeAdText.text = ZHLocalization.GetString("key_001");
            restoreText.text = ZHLocalization.GetString("key_025");
            restoreBtnText.text = ZHLocalization.GetString("key_024");
        }

        void Start()
        {
            // CheckBallStartButton runs after CheckTheme, so its grey tint applies to whichever
            // ball sprite is in place.
            CheckTheme();
            ShowStartView();
            CheckBallStartButton();
        }

        private void CheckTheme()
        {
            if (PrefData.GetUseGameTheme() == GameTheme.Christmas)
            {
                // Sprites are loaded from Resources under GameSprite/Christmas/ and resized to
                // their native size; any other theme keeps the art set in the scene.
                snakeStartBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/StartBn_Snake");
                ballStartBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/StartBn_Ball");
                titleName.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/TitleName");
                snakeStartBtn.GetComponent<Image>().SetNativeSize();
                ballStartBtn.GetComponent<Image>().SetNativeSize();
                titleName.GetComponent<Image>().SetNativeSize();
                christmasSnow.SetActive(true);
                titleBorder.gameObject.SetActive(true);
                titleBorder.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/TitleObj");
            }
        }

        private void CheckBallStartButton()
        {
            // With a best score of 149, the button is greyed, its label is hidden, the lock is
            // shown and the Button component is disabled. From 150 up it stays as placed in the
            // scene.
            if (ScoreManager.Instance.BestScore < 150)
            {
                ballStartBtn.Find("Text").GetComponent<Text>().enabled = false;
                ballStartBtn.Find("Lock").gameObject.SetActive(true);
                ballStartBtn.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
                ballStartBtn.GetComponent<Button>().enabled = false;
            }
        }

        void ShowStartView()
        {
            if (PlayerPrefs.GetInt("Restore", 0) == 1)
            {
                restoreBtn.gameObject.SetActive(false);
            }
            // The remove-ads button slides by -105 on x and y here; HideRestore later moves it by
            // 120.
            removeAdBtn.DOBlendableLocalMoveBy(new Vector3(-105, -105, 0), 0.6f).SetEase(Ease.Linear).SetDelay(0.1f);
            // The threshold is the lowest locked skin price stored by ShopItems. With 300 coins
            // and a cheapest locked skin of 250, the dot shows, unless UnlockAll is saved as the
            // string true.
            if (PrefData.GetCoins() >= PrefData.GetPriceMin() && PlayerPrefs.GetString("UnlockAll") != "true")
            {
                shopRedDot.SetActive(true);
                shopRedDot.GetComponent<Animation>().Play();
                shopBtn.GetComponent<Animation>().Play();
            }
            else
            {
                shopRedDot.SetActive(false);
            }
            Debug.Log("CompletedAllLevel:" + PrefData.CheckAllLevelUnlock());
            // The challenge dot stays on until every level is unlocked.
            if (PrefData.CheckAllLevelUnlock() == false)
            {
                chanllengeRedDot.SetActive(true);
                chanllengeRedDot.GetComponent<Animation>().Play();
                chanllengeBtn.GetComponent<Animation>().Play();
            }
            else
            {
                chanllengeRedDot.SetActive(false);
            }
        }

        public void StartSnakeButtonClick()
        {
            UISceneManager.Instance.CallStartSnake();

            TJNormetiaAnalysis.Log("T06", "home_normal");
            TJGA.Event("home_normal");
        }

        public void StartBallButtonClick()
        {
            UISceneManager.Instance.CallStartBall();
            TJNormetiaAnalysis.Log("T06", "home_ballbreaker");
            TJGA.Event("home_ballbreaker");
        }

        public void ShopButtonClick()
        {
            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ShopView, true);
            TJNormetiaAnalysis.Log("T06", "home_shop");
            TJGA.Event("home_shop");
        }

        public void ChanllengeButtonClick()
        {
            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ChanllengeView, true);
            TJNormetiaAnalysis.Log("T06", "home_challenge");
            TJGA.Event("home_challenge");
        }

        public void RankButtonClick()
        {
            UISceneManager.Instance.ShowRank();
            TJNormetiaAnalysis.Log("T06", "home_leaderboard");
            TJGA.Event("home_leaderboard");
        }

        public void RestoreButtonClick()
        {
            var cb = new CallBackInfo();
            // This entry is keyed by the remove-ads product ID instead of a result value; its
            // handler removes ads and turns the banner off.
            cb.Add(TJIAP.GetPID(TJIAP.PurchaseType.移除广告), delegate ()
            {
                PrefData.RemoveAD();
                TJAD.BannerAD(false, "GAME_BANNER");
            });
            cb.Add(CallBackManager.RestoreResult.成功, delegate ()
            {
                // Saving Restore as 1 makes ShowStartView hide the restore button on later starts,
                // while HideRestore animates it away now.
                PlayerPrefs.SetInt("Restore", 1);
                TJAPP.ShowMessage("恢复成功");
                CloseRestore();
                HideRestore();
            });
            cb.Add(CallBackManager.RestoreResult.失败, delegate ()
            {
                TJAPP.ShowMessage("恢复失败");
                UISceneManager.Instance.PromitMsg("去除广告失败");
            });
            // The error entry only shows a message and leaves the panel open.
            cb.Add(CallBackManager.PayResult.错误, delegate ()
            {
                TJAPP.ShowMessage("恢复错误");
            });
            TJIAP.Restore(cb);

            TJGA.Event("restore_purchase");
        }

        public void OpenRestore()
        {
            TJGA.Event("home_restore");
            restorePanel.gameObject.SetActive(true);
        }

        public void CloseRestore()
        {
            restorePanel.gameObject.SetActive(false);
        }

        public void HideRestore()
        {

            // After a 0.3 second delay, the restore button shrinks to zero scale while the
            // remove-ads button moves by 120.
            restoreBtn.DOScale(0, 0.400F).SetDelay(0.3F);
            removeAdBtn.DOBlendableLocalMoveBy(new Vector3(120, 120, 0), 0.5f).SetEase(Ease.Linear).SetDelay(0.3F);
        }
    }

}
