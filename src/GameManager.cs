using UnityEngine;

/// <summary>
/// One in each level. Counts down the level's objectives and decides whether the level is won or
/// lost.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public int Objectives;
    public string GameStatus;

    [Header("UI Elements")]
    public GameObject LevelComplete_Panel;
    public GameObject LevelFailed_Panel;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A lost level shows the failed panel. Otherwise the level is won once Objectives reaches 0,
    /// and the saved progress moves on one level.
    /// </summary>
    public void LevelCheck()
    {
        if(GameStatus == "Loose")
        {
            LevelFailed_Panel.SetActive(true);
        }
        else if(Objectives == 0)
        {
            GameStatus = "Win";
            LevelComplete_Panel.SetActive(true);
            Preferences.Instance.Level++;
        }
    }
}
