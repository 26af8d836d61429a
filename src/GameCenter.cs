using UnityEngine;

/// <summary>
/// Leaderboard service: the player is signed in when this is created, and scores go to one board.
/// </summary>
public class GameCenter : MonoSingleton<GameCenter>
{
    public string m_LeaderBoardID = "TopScore";

    public override void OnInitialize()
    {
        Social.localUser.Authenticate(OnAuthenticate);
    }

    void OnAuthenticate(bool success)
    {
        if (!success)
            Debug.Log("GameCenter: sign-in failed");
    }

    public void PostGameScore(int Score)
    {
        if (Social.localUser.authenticated)
            Social.ReportScore(Score, m_LeaderBoardID, OnReportScore);
    }

    void OnReportScore(bool success)
    {
        if (!success)
            Debug.Log("GameCenter: score not posted");
    }

    public void ShowLeaderBoardUI()
    {
        if (Social.localUser.authenticated)
            Social.ShowLeaderboardUI();
    }
}
