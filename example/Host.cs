/*
 * Runs the game headless from standard input. Main boots the Play scene once, then reads commands
 * line by line and hands each one through Play to Wait, Swipe or Click. After every command that
 * parsed, it prints the text summary built by Screen. The three commands move the game only
 * through Engine.Frame, which each call gets with the shared mouse position and a pressed flag;
 * Frames converts seconds to frames at 60 a second. Screen reads the GameController and UIManager
 * singletons, so Boot must run before it.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game here and plays it from typed commands, one a line ('#' starts a comment):
/// "wait S", "swipe X1 Y1 X2 Y2 S" (screen pixels, origin bottom left) and "click Handler [N]".
/// After each it prints what the screen shows; sounds, ads and Game Center print as they happen.
/// </summary>
public static class Host
{
  /// <summary>
  /// The last pointer position in screen pixels, kept between commands. Wait and click frames
  /// report the pointer, unpressed, where the last swipe ended, or at (0, 0) before any swipe.
  /// </summary>
  private static Vector2 mouse;

  public static void Main()
  {
    // The invariant culture makes float.Parse accept a dot as the decimal mark, and makes the
    // "0.00" formats in Screen print one, whatever the machine's locale.
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    Boot();
    Console.WriteLine(Screen());
    string line;

    while ((line = Console.ReadLine()) != null)
    {
      // Text from the first '#' on is dropped, and runs of spaces give no empty words, so "wait
      // 2  # pause" yields just "wait" and "2".
      string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);

      if (words.Length == 0)
      {
        continue;
      }

      Console.WriteLine("> " + string.Join(" ", words));

      // Bad input lands in the catch below: an unknown command or a number that won't parse
      // (FormatException), too few numbers (IndexOutOfRangeException), or a click whose [N] does
      // not match the handler's parameter count. No screen is printed for such a line.
      try
      {
        Play(words);
      }
      catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is TargetParameterCountException)
      {
        Console.WriteLine("  usage: wait S | swipe X1 Y1 X2 Y2 S | click Handler [N]");
        continue;
      }

      Console.WriteLine(Screen());
    }
  }

  private static void Play(string[] words)
  {
    // Every word after the command is parsed as a number, except for click, whose second word is a
    // handler name. Extra numbers are ignored, and "wait" with none leaves an empty array, so n[0]
    // throws.
    float[] n = words[0] == "click" ? null : Array.ConvertAll(words[1..], w => float.Parse(w));

    switch (words[0])
    {
      case "wait":
        Wait(n[0]);
        break;
      case "swipe":
        Swipe(n[0], n[1], n[2], n[3], n[4]);
        break;
      case "click":
        Click(words[1], words.Length > 2 ? int.Parse(words[2]) : (int?)null);
        break;
      default:
        throw new FormatException();
    }
  }

  // A fresh start of the player: the Play scene loads and runs its first frame.
  public static void Boot()
  {
    Engine.Reset();
    SceneManager.Register("Play", PlayScene.Build);
    SceneManager.LoadScene("Play");
    Engine.Frame(mouse, false);
  }

  public static void Wait(float seconds)
  {
    for (int i = Frames(seconds); i > 0; i--)
    {
      Engine.Frame(mouse, false);
    }
  }

  // Presses at the first point, moves in a line to the second over the given time, and releases.
  public static void Swipe(float x1, float y1, float x2, float y2, float seconds)
  {
    int frames = Frames(seconds);

    // Runs frames + 1 frames. For 0.5 s, frames is 30: i = 0 presses at (x1, y1), i = 15 is
    // halfway, and i = 30 lands exactly on (x2, y2) with the button released, the frame in which
    // the game sees the release.
    for (int i = 0; i <= frames; i++)
    {
      mouse = new Vector2(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames);
      Engine.Frame(mouse, i < frames);
    }
  }

  // A button: its UIManager handler, then a frame.
  public static void Click(string handler, int? number = null)
  {
    MethodInfo method = typeof(UIManager).GetMethod(handler);

    if (method == null)
    {
      Console.WriteLine("  no button calls " + handler);
      return;
    }

    try
    {
      // A handler without parameters gets null arguments, and one taking an int gets N. An
      // exception thrown by the handler arrives wrapped in TargetInvocationException and is
      // printed, and the frame below still runs.
      method.Invoke(UIManager.Instance, number == null ? null : new object[] { number.Value });
    }
    catch (TargetInvocationException e)
    {
      Console.WriteLine("  " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
    }

    Engine.Frame(mouse, false);
  }

  private static int Frames(float seconds)
  {
    // At least one frame, rounded at 60 a second: 0.5 s gives 30, 0.01 s rounds 0.6 to 1, and 0 or
    // a negative time still gives 1.
    return Math.Max(1, (int)Math.Round(seconds * 60));
  }

  public static string Screen()
  {
    GameController gc = GameController.Instance;
    UIManager ui = UIManager.Instance;
    StringBuilder s = new StringBuilder();

    // The score reads "-" while its label is hidden. The best scores come from the game-modes menu
    // texts even while that menu is closed.
    s.Append("  [" + Time.time.ToString("0.00") + " s] mode " + gc.ModeInGame + "  score " + (gc.scoreInGame.gameObject.activeInHierarchy ? gc.scoreInGame.text : "-"));
    s.Append("  stars " + ui.starTextArray[0].text + "  best " + ui.bestScoreMode1Text.text + " / " + ui.bestScoreMode2Text.text);

    if (ui.ballAccount.activeInHierarchy)
    {
      s.Append("  lives " + Array.FindAll(ui.activeBall, life => life.activeInHierarchy).Length);
    }

    if (gc.timer.activeInHierarchy)
    {
      s.Append("  clock " + gc.secondText.text + ":" + gc.milisecondText.text);
    }

    s.Append(gc.GameOver ? "  GAME OVER" : "").Append(gc.Paused ? "  paused" : "").Append("\n  menus:");
    // Open appends a label only while its object is active in the hierarchy, so a closed menu
    // simply leaves no entry.
    Open(s, ui.startMenuAnim.gameObject, "start");
    Open(s, ui.bestScore, "best score " + ui.bestScoreText.text);
    Open(s, ui.resetGameBtn, "reset button");
    Open(s, ui.pauseMenu, "pause");
    Open(s, ui.gameModesMenu, "game modes");
    Open(s, ui.customizeMenu, "customize (tab " + (ui.tabBalls.activeSelf ? "balls" : ui.tabKeepers.activeSelf ? "keepers" : "nets") + ")");
    Open(s, ui.fortuneWheelMenu, "wheel [" + string.Join(" ", Array.ConvertAll(ui.wheelObjs, slot => Name(slot.sprite))) + "]");
    Open(s, ui.notify, "notify " + ui.notifyText.text + " " + Name(ui.giftImage.sprite));

    s.Append("\n  balls:");

    foreach (GameObject ball in gc.ballsArray)
    {
      Open(s, ball, At(ball) + (ball.GetComponent<BallScript>().IsThrowing ? " flying" : ""));
    }

    s.Append("  targets:");

    foreach (GameObject target in gc.targetArray)
    {
      Open(s, target, At(target) + (target.GetComponent<TargetScript>().brokenTarget.activeSelf ? " broken" : ""));
    }

    s.Append("  keeper " + (gc.goalKeeper.activeInHierarchy ? At(gc.goalKeeper) : "off"));
    s.Append("  star " + (gc.star.activeInHierarchy ? At(gc.star) : "off"));

    s.Append("\n  sound button " + Name(ui.soundBtn.sprite) + " (music " + (SoundManager.Instance.sunBG.mute ? "muted" : "on"));
    // The ball skin is read from the first ball only.
    s.Append(", sounds " + (SoundManager.Instance.kick.mute ? "muted" : "on") + ")  ball " + Name(gc.ballsArray[0].GetComponent<SpriteRenderer>().sprite));
    s.Append("  keeper " + Name(gc.goalKeeper.GetComponent<SpriteRenderer>().sprite) + "  net " + Name(gc.net.sprite));
    return s.ToString();
  }

  private static void Open(StringBuilder s, GameObject go, string text)
  {
    if (go.activeInHierarchy)
    {
      s.Append(" " + text + ";");
    }
  }

  private static string At(GameObject go)
  {
    return "(" + go.transform.position.x.ToString("0.00") + ", " + go.transform.position.y.ToString("0.00") + ")";
  }

  private static string Name(Sprite sprite)
  {
    return sprite == null ? "-" : sprite.name;
  }
}
