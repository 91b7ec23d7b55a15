// Stand-in for the game-service plugin (sign-in, leaderboards, achievements): Connect and Disconnect
// change ConnectionSate and raise the player events; scores, achievements and the UI calls are
// printed.
using System;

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

        public void Connect()
        {
            // Connects at once and never fails; the real service signs in asynchronously and may
            // leave the state DISCONNECTED.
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
            Console.WriteLine("[game services] score " + score + " submitted to " + leaderboardId);
        }

        public void IncrementAchievement(string achievementId, float amount)
        {
            Console.WriteLine("[game services] achievement " + achievementId + " +" + amount);
        }

        public void UnlockAchievement(string achievementId)
        {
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
