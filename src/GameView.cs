/*
 * The in-game HUD. It shows the best score, fades in the pause panel, and controls the pulsing
 * ad-reward panel, whose buttons hand the chosen reward type to GameView2. ShowRewardButton reads
 * GameView2's reward state to decide which of four reward objects to show, then fades the panel in
 * and starts an endless scale pulse. HideRewardButton either fades the whole panel out or hides
 * one of the three typed buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameView : MonoBehaviour
{
	public Text coinText;

	public Text passCountText;

	public Text bestScoreText;

	public Text scoreText;

	public Text bestText;

	public CanvasGroup adRewardCG;

	public GameObject pausePanel;

	public GameObject adRewardGO0;

	public GameObject adRewardGO1;

	public GameObject adRewardGO2;

	public GameObject adRewardGO3;

	public Image adRewardCornerImage1;

	public Image adRewardCornerImage2;

	public Image adRewardCornerImage3;

	private Sequence scaleSequence;

	public static GameView Instance;

	private void Awake()
	{
		Instance = this;
		// Read straight from PlayerPrefs under its own key, not through GameData.
		bestScoreText.text = PlayerPrefs.GetInt("BallBestScore", 0).ToString();
		bestText.text = ZHLocalization.GetString("key_035");
	}

	public void Pause()
	{
		pausePanel.SetActive(true);
		pausePanel.GetComponent<CanvasGroup>().alpha = 0f;
		// SetUpdate(true) runs the 0.2-second fade on unscaled time, so it still plays when the
		// time scale is 0.
		DOTween.To(() => pausePanel.GetComponent<CanvasGroup>().alpha, delegate(float x)
		{
			pausePanel.GetComponent<CanvasGroup>().alpha = x;
		}, 1f, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
	}

	public void RewardButton(int type)
	{
		GameView2.Instance.ADRewardProp(type);
	}

	/// <summary>
	/// All four objects are hidden first, so only those switched on below remain visible.
	/// </summary>
	public void ShowRewardButton()
	{
		adRewardGO0.SetActive(false);
		adRewardGO1.SetActive(false);
		adRewardGO2.SetActive(false);
		adRewardGO3.SetActive(false);
		if (GameView2.Instance.rewardUseCount > 0)
		{
			// rewardUseCount is a bitmask: bit 1 shows the first button, bit 2 the second and bit
			// 4 the third. For example, 5 shows the first and the third.
			if ((GameView2.Instance.rewardUseCount & 1) > 0)
			{
				adRewardGO1.SetActive(true);
			}
			if ((GameView2.Instance.rewardUseCount & 2) > 0)
			{
				adRewardGO2.SetActive(true);
			}
			if ((GameView2.Instance.rewardUseCount & 4) > 0)
			{
				adRewardGO3.SetActive(true);
			}
			adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0001_角标");
			adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0001_角标");
			adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0001_角标");
		}
		else
		{
			// The counter goes up on every call, and the offer only goes ahead from the third call
			// on.
			GameView2.Instance.adRewardCD++;
			if (GameView2.Instance.adRewardCD < 3)
			{
				return;
			}
			if (GameView2.Instance.adRewardCount >= 3)
			{
				return;
			}
			if (GameView2.Instance.BoxHeightDelta < 4)
			{
				return;
			}
			// Counts of 0 and 1 only pick the corner sprite; a count of 2 shows adRewardGO0
			// instead of a typed button.
			switch (GameView2.Instance.adRewardCount)
			{
			case 0:
				if (PrefData.IsNoAD())
				{
					adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0001_角标");
					adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0001_角标");
					adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0001_角标");
				}
				else
				{
					adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
					adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
					adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
				}
				break;
			case 1:
				adRewardCornerImage1.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
				adRewardCornerImage2.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
				adRewardCornerImage3.sprite = SpriteManager.Load("Ballz/1_0000_角标-拷贝");
				break;
			default:
				adRewardGO0.SetActive(true);
				break;
			}
			if (!adRewardGO0.activeSelf)
			{
				// Random.Range with int bounds excludes the upper bound, so the type is 0, 1 or 2.
				// It is kept in GameView2 and matches the ids that HideRewardButton uses.
				GameView2.Instance.adRewardType = Random.Range(0, 3);
				switch (GameView2.Instance.adRewardType)
				{
				case 0:
					adRewardGO1.SetActive(true);
					break;
				case 1:
					adRewardGO2.SetActive(true);
					break;
				case 2:
					adRewardGO3.SetActive(true);
					break;
				}
			}
		}
		// The old pulse is killed first, so repeated calls do not stack scale tweens on the same
		// transform.
		if (scaleSequence != null)
		{
			scaleSequence.Kill();
		}
		adRewardCG.DOFade(1f, 0.9f);
		adRewardCG.blocksRaycasts = true;
		adRewardCG.transform.localScale = Vector3.one;
		// Scales up to 1.2 and back, 0.9 seconds each way, looping forever (-1) until the next
		// call kills it.
		scaleSequence = DOTween.Sequence().Append(adRewardCG.transform.DOScale(Vector3.one * 1.2f, 0.9f)).Append(adRewardCG.transform.DOScale(Vector3.one, 0.9f))
			.SetLoops(-1);
	}

	public void HideRewardButton(int id = -1)
	{
		// A negative id fades out the whole panel and stops it from taking clicks. The typed
		// objects keep their active state.
		if (id < 0)
		{
			adRewardCG.DOFade(0f, 0.9f);
			adRewardCG.blocksRaycasts = false;
			return;
		}
		// Ids 0 to 2 hide the matching typed button; any other id does nothing.
		switch (id)
		{
		case 0:
			adRewardGO1.SetActive(false);
			break;
		case 1:
			adRewardGO2.SetActive(false);
			break;
		case 2:
			adRewardGO3.SetActive(false);
			break;
		}
	}
}
