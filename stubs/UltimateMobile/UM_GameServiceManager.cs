// Stand-in for Ultimate Mobile's game service: sign-in always succeeds (on a later frame); leaderboards keep the player's best score per board.
using System.Collections.Generic;
using UnityEngine;

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    public static event System.Action OnPlayerConnected;
    // Never raised: the player of this stand-in stays signed in.
#pragma warning disable CS0067
    public static event System.Action OnPlayerDisconnected;
#pragma warning restore CS0067
    public static event System.Action<UM_LeaderboardResult> ActionScoreSubmitted;

    private bool m_isConnected = false;
    private Dictionary<string, UM_Leaderboard> m_leaderboards = new Dictionary<string, UM_Leaderboard>();

    public bool IsConnected
    {
        get { return m_isConnected; }
    }

    /// <summary>
    /// Callers subscribe to OnPlayerConnected after calling this, so the sign-in finishes later.
    /// </summary>
    public void Connect()
    {
        if (m_isConnected || IsInvoking("FinishConnect"))
        {
            return;
        }

        Invoke("FinishConnect", 0f);
    }

    private void FinishConnect()
    {
        m_isConnected = true;
        Debug.Log("UM_GameServiceManager: player connected");
        if (OnPlayerConnected != null)
        {
            OnPlayerConnected();
        }
    }

    public void SubmitScore(string leaderboardId, long score, long context)
    {
        UM_Leaderboard leaderboard = GetLeaderboard(leaderboardId);
        UM_LeaderboardResult result;
        if (m_isConnected)
        {
            leaderboard.Submit(score);
            result = new UM_LeaderboardResult(leaderboard, null);
        }
        else
        {
            result = new UM_LeaderboardResult(leaderboard, new UM_Error(1, "Player is not connected"));
        }

        if (ActionScoreSubmitted != null)
        {
            ActionScoreSubmitted(result);
        }
    }

    public void ShowLeaderBoardUI(string leaderboardId)
    {
        // Only logs the player's best score on this board, or "no score" before any submission,
        // where the plug-in opens the platform's leaderboard screen.
        UM_Score score = GetLeaderboard(leaderboardId).GetCurrentPlayerScore(UM_TimeSpan.ALL_TIME, UM_CollectionType.PUBLIC);
        Debug.Log(string.Format("Leaderboard {0}: {1}", leaderboardId, score != null ? score.LongScore.ToString() : "no score"));
    }

    public UM_Leaderboard GetLeaderboard(string leaderboardId)
    {
        UM_Leaderboard leaderboard;
        if (!m_leaderboards.TryGetValue(leaderboardId, out leaderboard))
        {
            leaderboard = new UM_Leaderboard();
            m_leaderboards.Add(leaderboardId, leaderboard);
        }
        return leaderboard;
    }
}
