/*
 * The tests pin down the game's rules one at a time with the same player input as JobTests: swipe
 * angle and hold time against the throw force, when a miss costs a life, the keeper and moving
 * targets by score, the star schedule, the wheel's price, locked items, the reset button and the
 * sound state across reloads. The helpers read the ball's speed, the number of life icons shown
 * and how often a literal text appears in the printed output.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
  private float BallSpeed
  {
    get { return Game.CurrentBallRigid2D.velocity.magnitude; }
  }

  private int Lives
  {
    get { return Array.FindAll(UI.activeBall, life => life.activeSelf).Length; }
  }

  private int Times(string text)
  {
    return Regex.Matches(Printed, Regex.Escape(text)).Count;
  }

  [Fact]
  public void FlatDownwardAndShallowSwipesThrowNothing()
  {
    // Flat to the right, straight down, and right with only 68 pixels of rise: none of them kicks.
    Host.Swipe(360, 192, 700, 192, 0.1f);
    Host.Swipe(360, 192, 360, 0, 0.1f);
    Host.Swipe(360, 192, 700, 260, 0.1f);

    Assert.False(Game.CurrentBall.GetComponent<BallScript>().IsThrowing);
    Assert.Equal(0, BallSpeed);
    Assert.Equal(0, Times("sound: kick"));
  }

  [Fact]
  public void HoldTimeSetsTheForceAndSteepSwipesGetTheMaxPlusTwo()
  {
    Host.Swipe(360, 192, 360, 700, 0.1f);
    Assert.Equal(Game.minForceThrowBall, BallSpeed, 3);
    Host.Wait(1.5f);
    Host.Swipe(360, 192, 360, 700, 0.25f);
    // A 0.25 s hold gives 0.25 × 5.5 = 1.375 times the minimum force, while 0.1 s gives the
    // minimum itself.
    Assert.Equal(0.25f * 5.5f * Game.minForceThrowBall, BallSpeed, 1);
    Host.Wait(1.5f);

    // held past maxTimeToSwipe: thrown at once with the minimum force
    Host.Swipe(360, 192, 360, 700, 0.5f);
    Assert.Equal(Game.minForceThrowBall, BallSpeed, 3);
    Host.Wait(1.5f);
    // A 45° drag, 240 pixels right and 240 up, gets maxForceThrowBall + 2 in place of the
    // hold-time force.
    Host.Swipe(360, 192, 600, 432, 0.1f);
    Assert.Equal(Game.maxForceThrowBall + 2, BallSpeed, 3);
  }

  [Fact]
  public void MissesBeforeTheFirstGoalCostNoLife()
  {
    for (int i = 0; i < 3; i++)
    {
      KickAt(new Vector3(3, -1, 0));
    }

    Assert.Equal(3, Lives);
    Assert.False(Game.GameOver);
  }

  [Fact]
  public void TheKeeperComesAt8AndKnocksBackABallAimedThroughHimAndTargetsMoveFrom9()
  {
    // Up to 20 goals until the score reaches 9; the keeper is out exactly when the score is 8 or
    // more.
    for (int i = 0; i < 20 && Game.ScoreReach < 9; i++)
    {
      KickAt(Game.CurrentTarget.transform.position);
      Assert.Equal(Game.ScoreReach >= 8, Game.goalKeeper.activeSelf);
    }

    Host.Wait(0.5f);
    Assert.Equal(1.8f, Math.Abs(Game.CurrentTarget.transform.position.x), 3);

    int score = Game.ScoreReach;
    int lives = Lives;
    // A straight upward kick runs into the keeper: the ball bounces back downward, scores nothing
    // and costs a life.
    Host.Swipe(360, 192, 360, 700, 0.1f);
    Host.Wait(0.7f);
    Assert.Contains("sound: goalkeeper", Printed);
    Assert.True(Game.CurrentBallRigid2D.velocity.y < 0);
    Host.Wait(1);
    Assert.Equal(score, Game.ScoreReach);
    Assert.Equal(lives - 1, Lives);
  }

  [Fact]
  public void AStarComesEvery5thThrowAfterAGoalInMode1AndEvery7thInMode2()
  {
    KickAt(Game.CurrentTarget.transform.position);

    // The goal plus four more throws bring no star; the fifth throw after the first goal, here a
    // miss, does, and hitting the star adds 20 stars.
    for (int i = 0; i < 4; i++)
    {
      KickAt(Game.CurrentTarget.transform.position);
    }

    Assert.Equal(0, Times("sound: star"));
    KickAt(new Vector3(3, -1, 0));
    Assert.Equal(1, Times("sound: star"));
    KickAt(Game.star.transform.position);
    Assert.False(Game.star.activeSelf);
    Assert.Equal(1020, PlayerPrefs.GetInt("StarAmount"));
    Assert.Equal("x 1020", UI.starTextArray[0].text);

    SwitchMode();

    for (int i = 0; i < 7; i++)
    {
      // In mode 2 the star sound comes again only after the seventh throw.
      Assert.Equal(1, Times("sound: star"));
      Host.Swipe(360, 192, 600, 432, 0.1f);
    }

    Assert.Equal(2, Times("sound: star"));
    Assert.True(Game.star.activeSelf);
  }

  [Fact]
  public void TheWheelWantsAHundredStarsAndTakesThemForAnOwnedItemToo()
  {
    PlayerPrefs.SetInt("StarAmount", 99);
    Host.Click("GetItemsBtn_Onclick");
    Host.Wait(0.6f);
    Host.Swipe(360, 400, 360, 900, 0.1f);
    Host.Wait(4.5f);
    Assert.False(UI.notify.activeSelf);
    Assert.Equal(99, PlayerPrefs.GetInt("StarAmount"));

    PlayerPrefs.SetInt("StarAmount", 100);
    // Marks every item owned, 39 balls, 12 keepers and 6 nets with 0-based keys; the spin then
    // says OWNED!, offers no buttons and still takes the 100 stars.
    foreach ((string item, int count) in new[] { ("Ball", 39), ("Keeper", 12), ("Net", 6) })
    {
      for (int i = 0; i < count; i++)
      {
        PlayerPrefs.SetInt("status" + item + i, 1);
      }
    }

    Host.Swipe(360, 400, 360, 900, 0.1f);
    Host.Wait(4.5f);
    Assert.Equal("OWNED!", UI.notifyText.text);
    Assert.Contains("sound: noGift", Printed);
    Assert.False(UI.notifyBtns[0].activeSelf);
    Assert.Equal(0, PlayerPrefs.GetInt("StarAmount"));
  }

  [Fact]
  public void ExitRefillsTheWheelAndBackReturnsToCustomize()
  {
    Host.Click("GetItemsBtn_Onclick");
    Host.Wait(0.6f);
    Host.Swipe(360, 400, 360, 900, 0.1f);
    Host.Wait(4.5f);
    Assert.NotSame(UI.questionsSprite[2], UI.wheelObjs[0].sprite);

    Host.Click("ExitBtn_Onclick");
    Assert.False(UI.notify.activeSelf);
    Assert.Same(UI.questionsSprite[2], UI.wheelObjs[0].sprite);
    Host.Click("BackBtn3_Onclick");
    Assert.False(UI.fortuneWheelMenu.activeSelf);
    Assert.True(UI.customizeMenu.activeSelf);
  }

  [Fact]
  public void ALockedItemIsNotChosen()
  {
    // Ball 7 and Keeper 1 have no status key set, so the choice keys keep their defaults and the
    // seventh ball button's first child stays inactive.
    Host.Click("BallBtn_Onclick", 7);
    Host.Click("KeeperBtn_Onclick", 1);

    Assert.Equal(1, PlayerPrefs.GetInt("ChooseBall", 1));
    Assert.Equal(0, PlayerPrefs.GetInt("ChooseKeeper", 0));
    Assert.Equal("Ball0", Game.ballsArray[0].GetComponent<SpriteRenderer>().sprite.name);
    Assert.False(UI.ballsInTabBalls[6].transform.GetChild(0).gameObject.activeSelf);
  }

  [Fact]
  public void TheResetButtonRestartsARunningRoundOnly()
  {
    SwitchMode();
    // Reset before any kick leaves the round running; after a goal it ends the round with score 0
    // and the clock back at 20:00.
    Host.Click("ResetBtn_Onclick");
    Assert.False(Game.GameOver);

    KickAt(Game.CurrentTarget_2.transform.position);
    Host.Click("ResetBtn_Onclick");
    Assert.True(Game.GameOver);
    Assert.Equal("0", Game.scoreInGame.text);
    Assert.Equal("20:00", Game.secondText.text + ":" + Game.milisecondText.text);

    // no pausing after game over
    Host.Click("PauseBtn_Onclick");
    Assert.False(Game.Paused);
    Host.Wait(1);
    Assert.False(Game.GameOver);
    Assert.True(Game.CurrentTarget_1.activeSelf && Game.CurrentTarget_2.activeSelf);
  }

  [Fact]
  public void TheSoundStateIsRestoredAfterASceneReload()
  {
    // Two clicks leave music on and sound off, the second step of the cycle in JobTests; after the
    // reload the button shows musicAndSound[2] and the mutes match.
    Host.Click("SoundBtn_Onclick");
    Host.Click("SoundBtn_Onclick");
    SwitchMode();

    Assert.Same(UI.musicAndSound[2], UI.soundBtn.sprite);
    Assert.False(SoundManager.Instance.sunBG.mute);
    Assert.True(SoundManager.Instance.kick.mute);
  }

  [Fact]
  public void TouchingAColliderWithoutAParentThrowsNothing()
  {
    SwitchMode();
    // A drag starting at (360, 896) in mode 2 touches a collider whose object has no parent; an
    // exception in a script would be printed by Engine.Send with its type name, so Printed would
    // contain it.
    Host.Swipe(360, 896, 360, 1200, 0.1f);

    Assert.DoesNotContain("Exception", Printed);
    Assert.Equal(0, Times("sound: kick"));
  }
}
