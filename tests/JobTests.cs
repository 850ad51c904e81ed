using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, as a player reaches it.
/// </summary>
public class JobTests : Play
{
  [Fact]
  public void StartShowsTheStartMenuWith1000StarsAndNoBestScores()
  {
    // A fresh start is in mode 1, from which SwitchMode goes to the time challenge.
    Assert.Equal(1, Game.ModeInGame);
    Assert.True(UI.startMenuAnim.gameObject.activeInHierarchy);
    Assert.Equal("x 1000", UI.starTextArray[0].text);
    Assert.Equal(1000, PlayerPrefs.GetInt("StarAmount"));
    Assert.Equal("0", UI.bestScoreMode1Text.text);
    Assert.Equal("0", UI.bestScoreMode2Text.text);
  }

  [Fact]
  public void SwipeUpFromTheBallKicksItAndFadesTheStartMenu()
  {
    // A straight upward drag of 508 pixels in 0.1 s, the plain kick that most tests use.
    Host.Swipe(360, 192, 360, 700, 0.1f);

    Assert.True(Game.CurrentBall.GetComponent<BallScript>().IsThrowing);
    Assert.Contains("sound: kick", Printed);
    // After 0.3 s the ball has risen past y = -1; after another 0.3 s the start menu's object is
    // inactive.
    Host.Wait(0.3f);
    Assert.True(Game.CurrentBall.transform.position.y > -1);
    Host.Wait(0.3f);
    Assert.False(UI.startMenuAnim.gameObject.activeInHierarchy);
  }

  [Fact]
  public void BreakingTheTargetScoresWithAPopupAndBringsANewTarget()
  {
    GameObject first = Game.CurrentTarget;
    Host.Swipe(360, 192, 360, 700, 0.1f);
    Host.Wait(0.7f);

    Assert.Equal("1", Game.scoreInGame.text);
    Assert.Contains("sound: targetCracked", Printed);
    Assert.Contains(Game.scoreArray, popup => popup.transform.parent.gameObject.activeSelf && popup.text == "+1");
    Assert.True(first.GetComponent<TargetScript>().brokenTarget.activeSelf);
    Assert.NotSame(first, Game.CurrentTarget);
    Assert.True(Game.CurrentTarget.activeSelf);
    Host.Wait(0.5f);
    Assert.False(first.activeSelf);
  }

  [Fact]
  public void ThirdMissAfterAGoalEndsTheGameAndANewRoundFollows()
  {
    // A goal comes first, since misses before the first goal cost no life (see RuleTests).
    KickAt(Game.CurrentTarget.transform.position);

    for (int lives = 2; lives >= 0; lives--)
    {
      // Each kick at (3, -1) is a miss, so the shown life icons drop 2, 1, 0 and the third miss
      // ends the game.
      KickAt(new Vector3(3, -1, 0));
      Assert.Equal(lives, Array.FindAll(UI.activeBall, life => life.activeSelf).Length);
    }

    Assert.True(Game.GameOver);
    Assert.Equal(1, PlayerPrefs.GetInt("BestMode1"));
    Assert.Contains("Game Center: free_kick_best best 1", Printed);
    Assert.Contains("ad: an interstitial shows", Printed);
    Assert.True(UI.startMenuAnim.gameObject.activeSelf);
    Assert.Equal("1", UI.bestScoreText.text);
    Host.Wait(1);
    Assert.False(Game.GameOver);
    Assert.Equal(3, Array.FindAll(UI.activeBall, life => life.activeSelf).Length);
  }

  [Fact]
  public void TimeChallengeRunsTheClockFromTheFirstKickAndSavesTheBest()
  {
    SwitchMode();
    Assert.Equal(-1.45f, Game.CurrentTarget_1.transform.position.x, 3);
    Assert.Equal(1.45f, Game.CurrentTarget_2.transform.position.x, 3);
    Assert.True(Game.goalKeeper.activeSelf);
    Assert.False(Game.RunTimer);

    KickAt(Game.CurrentTarget_2.transform.position);

    Assert.Equal("1", Game.scoreInGame.text);
    Assert.True(Game.RunTimer);
    // The test expects the clock between 17.5 and 18 s here: 17.5 s more leaves the round running,
    // and 18 s ends it with 00:00 shown.
    Assert.Equal("18", Game.secondText.text);
    Assert.Contains(Game.ballsArray, ball => ball.activeSelf && !ball.GetComponent<BallScript>().IsThrowing);

    Host.Wait(17.5f);
    Assert.False(Game.GameOver);
    Host.Wait(0.5f);
    Assert.True(Game.GameOver);
    Assert.Equal("00:00", Game.secondText.text + ":" + Game.milisecondText.text);
    Assert.Equal(1, PlayerPrefs.GetInt("BestMode2"));
  }

  [Fact]
  public void PauseStopsTimeAndBackResumes()
  {
    Host.Swipe(360, 192, 360, 700, 0.1f);
    Host.Click("PauseBtn_Onclick");
    Vector3 paused = Game.CurrentBall.transform.position;
    Host.Wait(1);

    Assert.True(UI.pauseMenu.activeSelf);
    Assert.Equal(paused.y, Game.CurrentBall.transform.position.y);
    Host.Click("BackBtn_Onclick");
    Host.Wait(0.1f);
    Assert.False(UI.pauseMenu.activeSelf);
    Assert.True(Game.CurrentBall.transform.position.y > paused.y);
  }

  [Fact]
  public void SwitchingModeReloadsTheSceneAndTheSameModeResumes()
  {
    GameController before = Game;
    SwitchMode();

    // The old controller was destroyed with the scene, and a destroyed UnityEngine.Object compares
    // equal to null.
    Assert.True(before == null);
    Assert.Equal(2, Game.ModeInGame);
    Assert.False(UI.startMenuAnim.gameObject.activeSelf);

    GameController reloaded = Game;
    // Choosing the mode already in play only closes the menu: the controller is the same object,
    // so no reload happened, and time runs at scale 1.
    Host.Click("GameModesBtn2_Onclick");
    Host.Click("TimeChallengeBtn_Onclick");
    Assert.Same(reloaded, Game);
    Assert.False(Game.Paused);
    Assert.Equal(1, Time.timeScale);
    Assert.False(UI.gameModesMenu.activeSelf);
  }

  [Fact]
  public void AnUnlockedItemIsChosenSavedAndPutOnTheGame()
  {
    // Status keys are 0-based while the buttons take 1-based numbers, so Ball 6 is statusBall5
    // with sprite Ball5, Keeper 3 is statusKeeper2 with goalkeeperObject2, and Net 4 is statusNet3
    // with net3.
    PlayerPrefs.SetInt("statusBall5", 1);
    PlayerPrefs.SetInt("statusKeeper2", 1);
    PlayerPrefs.SetInt("statusNet3", 1);
    Host.Click("PauseBtn_Onclick");
    Host.Click("CustomizeBtn_Onclick");
    Host.Click("TabKeepers_Onclick");

    Assert.True(UI.tabKeepers.activeSelf);
    Assert.False(UI.tabBalls.activeSelf);
    Assert.Equal(UI.colorChangeTab[0], UI.tabsInCustomizeMenu[1].color);
    Host.Click("BallBtn_Onclick", 6);
    Host.Click("KeeperBtn_Onclick", 3);
    Host.Click("NetBtn_Onclick", 4);
    Assert.Equal(6, PlayerPrefs.GetInt("ChooseBall"));
    Assert.Equal("Ball5", Game.ballsArray[2].GetComponent<SpriteRenderer>().sprite.name);
    Assert.True(UI.ballsInTabBalls[5].transform.GetChild(0).gameObject.activeSelf);
    Assert.Equal(3, PlayerPrefs.GetInt("ChooseKeeper"));
    Assert.Equal("goalkeeperObject2", Game.goalKeeper.GetComponent<SpriteRenderer>().sprite.name);
    Assert.Equal(4, PlayerPrefs.GetInt("ChooseNet"));
    Assert.Equal("net3", Game.net.sprite.name);
  }

  [Fact]
  public void TheWheelSpendsAHundredStarsOnANewItemThatPlayNowChooses()
  {
    Host.Click("GetItemsBtn_Onclick");
    Assert.True(Game.Paused);
    Host.Wait(0.6f);
    Host.Swipe(360, 100, 360, 100, 0.1f);
    Assert.Same(UI.questionsSprite[2], UI.wheelObjs[0].sprite);
    Host.Swipe(360, 400, 360, 900, 0.1f);
    // 4.5 s lets the wheel stop and pay out; the spin costs 100 stars, taking 1000 to 900.
    Host.Wait(4.5f);

    Sprite prize = UI.wheelObjs[0].sprite;
    Assert.Equal(900, PlayerPrefs.GetInt("StarAmount"));
    Assert.Equal("x 900", UI.starTextArray[0].text);
    Assert.Equal("NEW!", UI.notifyText.text);
    Assert.Same(prize, UI.giftImage.sprite);
    Assert.Equal(1, PlayerPrefs.GetInt("status" + prize.name));
    Host.Click("PLayBtnInPopup_Onclick");
    Assert.False(UI.fortuneWheelMenu.activeSelf);
    Assert.False(Game.Paused);
    Assert.Equal(1, Time.timeScale);
    // The prize must now be the chosen ball, keeper or net; keeper and net names are rebuilt from
    // the 1-based choice, as Keeper2 for ChooseKeeper 3.
    Assert.Contains(prize.name, new[] { Game.ballsArray[0].GetComponent<SpriteRenderer>().sprite.name, "Keeper" + (PlayerPrefs.GetInt("ChooseKeeper") - 1), "Net" + (PlayerPrefs.GetInt("ChooseNet") - 1) });
  }

  [Fact]
  public void TheSoundButtonCyclesMusicAndSoundOffAndSavesThem()
  {
    // Music and Sound after each click: starting from both on, the cycle is sound only, music
    // only, neither, then both again; a 0 mutes the matching audio source.
    int[,] states = { { 0, 1 }, { 1, 0 }, { 0, 0 }, { 1, 1 } };

    for (int i = 0; i < 4; i++)
    {
      Host.Click("SoundBtn_Onclick");
      Assert.Equal(states[i, 0], PlayerPrefs.GetInt("Music"));
      Assert.Equal(states[i, 1], PlayerPrefs.GetInt("Sound"));
      Assert.Equal(states[i, 0] == 0, SoundManager.Instance.sunBG.mute);
      Assert.Equal(states[i, 1] == 0, SoundManager.Instance.kick.mute);
    }
  }
}
