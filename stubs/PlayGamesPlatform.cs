// Stand-in for Google Play Games, the game service behind Unity's Social API: it keeps the reported scores
// in memory, answers each report with success, and writes every board with its scores when shown.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly SortedDictionary<string, List<long>> boards = new SortedDictionary<string, List<long>>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out List<long> scores))
            {
                boards[board] = scores = new List<long>();
            }
            scores.Add(score);
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, List<long>> board in boards)
            {
                Console.WriteLine($"Leaderboard {board.Key}: {string.Join(", ", board.Value)}");
            }
        }
    }
}
