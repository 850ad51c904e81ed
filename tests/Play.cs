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
}
