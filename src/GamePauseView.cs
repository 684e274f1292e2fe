/*
 * A pause panel that freezes game time while it is active and restores it when it is hidden. It
 * sets its labels from localization keys on Start. Continue just hides it. Restart clears the
 * saved progress before reloading GameView2, so the new round starts fresh; MainMenu leaves the
 * saved progress in place.
 */
using SnakeBalls;
using UnityEngine;
using UnityEngine.UI;

public class GamePauseView : MonoBehaviour
{
	public Text pauseText;

	public Text continueText;

	public Text restartText;

	public Text mainMenuText;

	private void Start()
	{
		Localization();
	}

	private void OnEnable()
	{
		// A time scale of 0 stops scaled-time updates while the panel is shown. Any tween that
		// must still play, such as GameView's fade-in, has to run on unscaled time.
		Time.timeScale = 0f;
	}

	private void OnDisable()
	{
		Time.timeScale = 1f;
	}

	private void Localization()
	{
		pauseText.text = ZHLocalization.GetString("key_030");
		continueText.text = ZHLocalization.GetString("key_029");
		restartText.text = ZHLocalization.GetString("key_027");
		mainMenuText.text = ZHLocalization.GetString("key_028");
	}

	public void Continue()
	{
		// Deactivating the panel triggers OnDisable, which sets the time scale back to 1.
		gameObject.SetActive(false);
	}

	public void Restart()
	{
		UISceneManager.Instance.HideScene(false);
		TJGA.Event("button_restart");
		NormetiaAbtConfig<InsertAbt>.Get("GAME_RESTART").CheckAndShow(null);
		// The progress is cleared before the scene switch; otherwise the new GameView2 could
		// reload the old round.
		GameData.ClearGameProgress();
		UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.GameView2, true);
	}

	public void MainMenu()
	{
		UISceneManager.Instance.HideScene(false);
		PKListener.State = GameState.OnStart;
		UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.StartView, true);
	}
}
