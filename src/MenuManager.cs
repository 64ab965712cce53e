using UnityEngine;

/// <summary>
/// The menu scene (scene 0). Holds the level that the race plays, and moves on one level when the
/// race has asked for the next mission.
/// </summary>
public class MenuManager : MonoBehaviour {

    public static int CurrentLevel;

    void Start()
    {
        if (PlayerPrefs.GetInt("NextMission") == 1)
        {
            PlayerPrefs.SetInt("NextMission", 0);
            CurrentLevel += 1;
        }
    }
}
