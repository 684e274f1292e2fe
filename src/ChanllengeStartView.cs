/*
 * Start screen for the current challenge: pulses the start label, builds the title from the
 * mission template, and starts the game through UISceneManager on click.
 */
using System;
using DG.Tweening;
using SnakeBalls;
using UnityEngine;
using UnityEngine.UI;

public class ChanllengeStartView : MonoBehaviour
{
	public Text startText;

	public Text titleText;
	private void Start()
	{
		startText.DOFade(0.2f, 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		// data is indexed 0 to 2 even when the mission lacks a placeholder, so it needs three
		// entries.
		titleText.text = ChallengeManager.curChallengeGoalData.mission.Replace("XXX", ChallengeManager.curChallengeGoalData.data[0].ToString()).Replace("YYY", ChallengeManager.curChallengeGoalData.data[1].ToString()).Replace("ZZZ", ChallengeManager.curChallengeGoalData.data[2].ToString());
		startText.text = ZHLocalization.GetString("key_005");
	}
	public void ClickStart()
	{
		UISceneManager.Instance.CallStartSnake();
	}
}
