// Stand-in for the game-service plugin (sign-in, leaderboards, achievements): Connect and Disconnect
// change ConnectionSate and raise the player events; scores and achievements are recorded and
// printed; the UI calls print.
using System;
using System.Collections.Generic;

namespace UM
{
    public enum UM_ConnectionState
    {
        DISCONNECTED,
        CONNECTED
    }

    public class UM_GameServiceManager
    {
        public static event Action OnPlayerConnected;
        public static event Action OnPlayerDisconnected;

        public UM_ConnectionState ConnectionSate { get; private set; } = UM_ConnectionState.DISCONNECTED;

        /// <summary>Leaderboard id to the last score submitted.</summary>
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        /// <summary>Achievement id to its progress: increments add up, an unlock makes it at least 100.</summary>
        public readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();

        public void Connect()
        {
            ConnectionSate = UM_ConnectionState.CONNECTED;
            Console.WriteLine("[game services] player connected");
            OnPlayerConnected?.Invoke();
        }

        public void Disconnect()
        {
            ConnectionSate = UM_ConnectionState.DISCONNECTED;
            Console.WriteLine("[game services] player disconnected");
            OnPlayerDisconnected?.Invoke();
        }

        public void SubmitScore(string leaderboardId, long score)
        {
            Scores[leaderboardId] = score;
            Console.WriteLine("[game services] score " + score + " submitted to " + leaderboardId);
        }

        public void IncrementAchievement(string achievementId, float amount)
        {
            float progress;
            Achievements.TryGetValue(achievementId, out progress);
            Achievements[achievementId] = progress + amount;
            Console.WriteLine("[game services] achievement " + achievementId + " +" + amount + " = " + Achievements[achievementId]);
        }

        public void UnlockAchievement(string achievementId)
        {
            float progress;
            Achievements.TryGetValue(achievementId, out progress);
            Achievements[achievementId] = Math.Max(progress, 100f);
            Console.WriteLine("[game services] achievement " + achievementId + " unlocked");
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[game services] achievements shown");
        }

        public void ShowLeaderBoardUI(string leaderboardId)
        {
            Console.WriteLine("[game services] leaderboard shown: " + leaderboardId);
        }

        public void ShowLeaderBoardsUI()
        {
            Console.WriteLine("[game services] leaderboards shown");
        }
    }
}
