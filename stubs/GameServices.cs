// Stand-in for the game services (SA.Common.Pattern.Singleton, UM_GameServiceManager): no sign-in
// and no network. Each leaderboard keeps its best submitted score in memory and is printed when
// shown; one cloud save slot is held in memory.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>One instance, on a kept object made at first use.</summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    var holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    _instance = holder.AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    public static UM_GameServiceManager instance { get { return Instance; } }

    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    /// <summary>The cloud save slot; null while nothing was saved.</summary>
    public string cloudSlot;

    public void SubmitScore(string leaderboardId, long score)
    {
        if (!scores.TryGetValue(leaderboardId, out long best) || score > best) scores[leaderboardId] = score;
    }

    public void ShowLeaderBoardUI(string leaderboardId)
    {
        scores.TryGetValue(leaderboardId, out long best);
        EngineLoop.Print("leaderboard " + leaderboardId + " = " + best);
    }

    public void ShowLeaderBoardsUI()
    {
        foreach (string leaderboardId in scores.Keys) ShowLeaderBoardUI(leaderboardId);
    }

    public void ShowAchievementsUI() { EngineLoop.Print("achievements: none unlocked"); }
}
