/*
 * Handles the Android back key based on a shared game state. OnStart quits the app, OnEnd reloads
 * the active scene, and the other states ignore the key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PKListener : MonoBehaviour
{
    /// <summary>
    /// The field is public and static, so every instance shares it and any code can set it; Awake
    /// resets it to OnStart.
    /// </summary>
    public static GameState State;
    void Awake()
    {
        State = GameState.OnStart;
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                switch (State)
                {
                    case GameState.OnStart:
                        Application.Quit();
                        break;
                    case GameState.OnStore:
                        break;
                    case GameState.OnStoreSecond:
                        break;
                    case GameState.OnEnd:
                        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                        break;
                    case GameState.Pause:
                        break;
                    case GameState.Playing:
                        break;
                }
            }
        }
    }
}
