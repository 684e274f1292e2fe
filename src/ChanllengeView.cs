/*
 * Back button leaves challenge mode, then restarts the game through GameFramework.
 */
using UnityEngine;
using DG.Tweening;
using SnakeBalls;
public class ChanllengeView : MonoBehaviour
{
	private void Start()
	{		
	}
	public void BackButtonClick()
	{
		ChallengeManager.Instance.LeaveChallenges();
		GameFramework.Game.Instance.Restart();
	}
}
