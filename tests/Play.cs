using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh with the example's Play scene, seeded, and reads what the
/// stand-ins print.
/// </summary>
public abstract class Play
{
  private readonly StringWriter printed = new StringWriter();

  protected Play()
  {
    Console.SetOut(printed);
    UnityEngine.Random.InitState(1);
    Host.Boot();
  }

  protected GameController Game
  {
    get { return GameController.Instance; }
  }

  protected UIManager UI
  {
    get { return UIManager.Instance; }
  }

  protected string Printed
  {
    get { return printed.ToString(); }
  }

  // Swipes from the ball straight at a world point and waits until the ball is out.
  protected static void KickAt(Vector3 point)
  {
    Vector2 way = new Vector2(point.x, point.y + 3.5f);
    Host.Swipe(360, 192, 360 + way.x / way.magnitude * 300, 192 + way.y / way.magnitude * 300, 0.1f);
    Host.Wait(1.2f);
  }

  protected static void SwitchMode()
  {
    Host.Click("GameModesBtn2_Onclick");
    Host.Click(GameController.Instance.ModeInGame == 1 ? "TimeChallengeBtn_Onclick" : "FreeKickBtn_Onclick");
  }
}
