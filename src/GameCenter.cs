using UnityEngine;

/// <summary>
/// Signs the player in to Game Center at start and posts best scores to the leaderboard.
/// </summary>
public class GameCenter : MonoBehaviour
{
  public static GameCenter Instance = null;

  public string leaderboardId; // leaderboard for mode 1 best scores

  void Awake()
  {
    if (Instance == null)
    {
      Instance = this;
    }
    else
    {
      if (Instance != null)
      {
        Destroy(gameObject);
      }
    }
  }

  void Start()
  {
    Social.localUser.Authenticate(success => { });
  }

  public void ReportScore(int score)
  {
    Social.ReportScore(score, leaderboardId, success => { });
  }
}
