using UnityEngine;

public class GooglePlayServer : MonoBehaviour
{

    /// <summary>
    /// Unity creates MonoBehaviours itself, so this constructor should not be called directly.
    /// </summary>
    public GooglePlayServer()
    {

    }

    public void LeaderboardShow()
    {
        Social.ShowLeaderboardUI();
    }

    public static void AddScoreToLeaderboard(int score, int playedLevel )
    {
        // PlayedLevel counts levels from 0, so level N reports to board "LevelN".
        Social.ReportScore(score, "Level" + (playedLevel + 1), success => Debug.Log("ReportScore " + success));
    }
}
