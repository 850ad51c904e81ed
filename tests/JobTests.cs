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
    Assert.Equal(1, Game.ModeInGame);
    Assert.True(UI.startMenuAnim.gameObject.activeInHierarchy);
    Assert.Equal("x 1000", UI.starTextArray[0].text);
    Assert.Equal(1000, PlayerPrefs.GetInt("StarAmount"));
    Assert.Equal("0", UI.bestScoreMode1Text.text);
    Assert.Equal("0", UI.bestScoreMode2Text.text);
  }
}
