// The rules the features rest on, at their boundaries.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks each rule at the values on either side of its boundary: time limits per level, grade
/// thresholds, best-grade saving, level unlocking, the parking wait, the dog's trigger count, the
/// cone penalty and the game-over messages. Every case starts from Game.Boot or Game.Level, except
/// the grade case, which sets GameData directly.
/// </summary>
public class RuleTests
{
	[Theory]
	[InlineData(5, 160)]
	[InlineData(6, 180)]
	[InlineData(11, 200)]
	[InlineData(16, 240)]
	public void TimeLimitByLevel(int level, float seconds)
	{
		// A wait of 0 reads the limit before the countdown has taken any time off.
		Game.Level(level, 0);
		Assert.Equal(seconds, GameData.gameTime);
	}

	/// <summary>
	/// Each threshold counts once it is reached: 40 gives 1, 75 gives 2 and 120 gives 3, while
	/// 39.9, just under 40, gives 0.
	/// </summary>
	[Theory]
	[InlineData(39.9f, 0)]
	[InlineData(40, 1)]
	[InlineData(75, 2)]
	[InlineData(120, 3)]
	public void GradeCountsTheThresholdsReached(float timeLeft, int grade)
	{
		GameData.gameTime = timeLeft;
		Assert.Equal(grade, GameData.GetCurrentGrade());
	}

	[Fact]
	public void WinKeepsTheBestGrade()
	{
		Game.Level(1);
		// A stored 3 outranks the grade 1 earned with 50 seconds left, so the save keeps 3.
		PlayerPrefs.SetInt("Level1", 3);
		Game.Do("set GameData.gameTime 50", "enter StopCube1 Car", "enter StopCube2 Car", "wait 2.1");
		Assert.True(GameData.isWin);
		Assert.Equal(3, PlayerPrefs.GetInt("Level1", -1));
	}

	/// <summary>
	/// Button_5's lock follows Level4's grade: 0 keeps it locked and 1 opens it. In the debug
	/// version even -1 opens it.
	/// </summary>
	[Theory]
	[InlineData(0, false, false)]
	[InlineData(1, false, true)]
	[InlineData(-1, true, true)]
	public void ALevelOpensOnceTheOneBeforeHasAGradeAboveZero(int gradeBefore, bool debug, bool open)
	{
		Game.Boot();
		GameData.isDebugVersion = debug;
		PlayerPrefs.SetInt("Level4", gradeBefore);
		Game.Do("click Play", "wait 0.1");
		var button = Game.Get<LevelButtonControl>("Button_5");
		Assert.Equal(open, button.button.enabled);
		Assert.Equal(!open, button.lockSprte.renderer.enabled);
	}

	[Fact]
	public void ParkingNeedsAnUnbrokenWaitInEveryCube()
	{
		Game.Level(1);
		// One cube alone never wins, however long the wait.
		Game.Do("enter StopCube1 Car", "wait 2.1");
		Assert.False(GameData.isWin);
		// Leaving StopCube1 restarts its count. So 1.5 s after re-entry is short of the 2 s
		// needed, even though StopCube2 has been held for 2.5 s.
		Game.Do("enter StopCube2 Car", "wait 1", "exit StopCube1 Car", "enter StopCube1 Car", "wait 1.5");
		Assert.False(GameData.isWin);
	}

	[Fact]
	public void TheDogWalksOnlyWhenNoSolidBodyIsInItsTrigger()
	{
		Game.Level(1);
		var walker = Game.Get<ObstacleDogControl>("Dog");
		// stopMoving counts the solid bodies inside the trigger: Person and Building make 2, while
		// StopCube1 adds none.
		Game.Do("set Dog.stateLeftTime 100", "enter Dog Person", "enter Dog Building", "enter Dog StopCube1");
		Assert.Equal(2, walker.stopMoving);
		// One body still inside keeps the dog stopped. It walks again only when the count drops to
		// zero.
		Game.Do("exit Dog Person");
		Assert.False(walker.inWalking);
		Game.Do("exit Dog Building");
		Assert.True(walker.inWalking);
	}

	[Fact]
	public void TheConeCostsThreeSecondsOnce()
	{
		Game.Level(1);
		GameData.isStop = true;
		// Hits from three different bodies take 3 seconds off only once, leaving 97 of 100.
		Game.Do("set GameData.gameTime 100", "hit Cone Person", "hit Cone Carrier", "hit Cone Car");
		Assert.Equal(97, GameData.gameTime);
	}

	/// <summary>
	/// The type set on Building, not the object's name, picks the message: Human gives 0, Dog gives
	/// 1 and Building gives 2.
	/// </summary>
	[Theory]
	[InlineData("Human", 0)]
	[InlineData("Dog", 1)]
	[InlineData("Building", 2)]
	public void GameOverMessageByObstacleType(string type, int message)
	{
		Game.Level(1);
		Game.Do("set Building.type " + type, "hit Building Carrier");
		Assert.True(GameData.isGameOver);
		Assert.Equal(GameData.gameOverMsg[message], Game.Get<tk2dTextMesh>("OverTip").text);
	}
}
