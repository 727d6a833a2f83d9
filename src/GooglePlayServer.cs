using UnityEngine;
using static UnityEngine.SpriteRenderer;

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
    }

    public static void AddScoreToLeaderboard(int score, int playedLevel )
    {
    }
}
