using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Starts the ad service and shows an interstitial when one is ready.
/// </summary>
public class AdsControl : MonoBehaviour
{
  public static AdsControl Instance = null;

  public string gameId; // the game's id at the ad service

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
    Advertisement.Initialize(gameId);
  }

  public void showAds()
  {
    if (Advertisement.IsReady())
    {
      Advertisement.Show();
    }
  }
}
