/*
 * Every test goes through Launch, which clears the saved prefs, replaces the shared GameManager,
 * restores the time scale and the ads stub's answers, and rebuilds the menu. The test then drives
 * the game with Play lines, direct script calls or single Host.Frame steps and checks the status
 * line or object state. Launch resets no other statics, such as GameOver.game_Over,
 * controller.stop_timer or AudioListener.pause.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Each test launches the example's game on the engine stand-in and plays it as a player would.
public class GameTests
{
	static void Launch(int furthest = 0, int current = 0)
	{
		PlayerPrefs.DeleteAll();
		if (furthest > 0)
		{
			// The "first" key and both levels are written only when furthest is above 0, so
			// Launch() with no arguments plays a first launch.
			PlayerPrefs.SetInt("first", 1);
			prefs1.SetLevelNumber(furthest);
			prefs1.SetLevelNumberCURRENT(current);
		}
		GameManager.Instance = new GameManager();
		Time.timeScale = 1;
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Game.Launch();
	}

	static string Play(params string[] lines)
	{
		string status = null;
		foreach (string line in lines) status = Game.Play(line);
		return status;
	}

	static bool Shown(string name)
	{
		return Game.Get(name).activeInHierarchy;
	}

	static void StartLevel()
	{
		// Loads the level scene straight from the menu with the saved current level, skipping the
		// menu's loading bar; one frame builds it.
		Application.LoadLevel(2);
		Host.Frame(0.02f);
	}

	[Fact]
	public void TheFirstLaunchOpensTheLevelsWithLevel1Unlocked()
	{
		Launch();
		Assert.Equal(1, prefs1.GetLevelNumber());
		Assert.StartsWith("1_levels: canvas |", Game.Status());
		Assert.False(Game.Get("Level1").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Game.Get("Level2").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Game.Get("rightBtn").activeSelf);
	}

	[Theory]
	[InlineData(4, 0)]
	[InlineData(5, 1)]
	[InlineData(9, 2)]
	[InlineData(13, 3)]
	public void TheLevelListOpensOnThePageOfTheCurrentLevel(int current, int page)
	{
		Launch(13, current);
		Assert.Equal(page, Game.Get("levels").GetComponent<ScrollSnapRect>().startingPage);
	}

	[Fact]
	public void AnUnlockedLevelLoadsWithTheBarFollowingProgressAndALockedOneIsIgnored()
	{
		Launch(3, 1);
		// Level 4 is above the furthest level 3, so the status still shows level 1 in the menu.
		Assert.StartsWith("1_levels: canvas | level 1,", Play("level 4"));
		Level_Go levelGo = Game.Get("Level_Go").GetComponent<Level_Go>();
		// Called directly rather than through Play, whose five frames would already finish the
		// load: progress rises 0.25 a frame, so it is done after four frames and the fifth
		// switches scene.
		levelGo.onLevel(2);
		Assert.Equal(2, prefs1.GetLevelNumberCURRENT());
		Assert.StartsWith("1_levels: loading |", Game.Status());
		Host.Frame(0.02f);
		Assert.Equal(0.25f, levelGo.fill.GetComponent<tk2dClippedSprite>().ClipRect.width);
		while (!levelGo.bar.isDone) Host.Frame(0.02f);
		Assert.Equal(1f, levelGo.fill.GetComponent<tk2dClippedSprite>().ClipRect.width);
		// The Host switches scene at the start of the frame after the load is done, so one more
		// frame is needed.
		Host.Frame(0.02f);
		Assert.Equal("2_levels", Host.scene);
	}

	[Fact]
	public void BackAndEscapeLoadSceneZero()
	{
		Launch(1, 1);
		Assert.Equal("0_title", Play("back"));
		// Relaunched because scene 0 accepts only escape and wait.
		Launch(1, 1);
		Assert.Equal("0_title", Play("escape"));
	}

	[Fact]
	public void EscapeIsIgnoredWhileLoading()
	{
		Launch(1, 1);
		Game.Get("Level_Go").GetComponent<Level_Go>().onLevel(1);
		Input.held = KeyCode.Escape;
		// Four frames finish the async load and the fifth switches to the level scene, all with
		// escape held.
		for (int frame = 0; frame < 5; frame++) Host.Frame(0.02f);
		Input.held = KeyCode.None;
		Assert.Equal("2_levels", Host.scene);
	}

	[Fact]
	public void TheArrowsStepTheSkinsAndComeBackAfterAMoment()
	{
		Launch(4, 1);
		Assert.StartsWith("1_levels: goatSelection leftBtn nextBtn |", Play("goat"));
		Assert.StartsWith("1_levels: goatSelection videobtn | level 1, furthest 4 | skin 2 (black)", Play("left"));
		Assert.StartsWith("1_levels: goatSelection leftBtn rightBtn videobtn |", Play("wait 0.3"));
		Assert.StartsWith("1_levels: goatSelection rightBtn carlock2 | level 1, furthest 4 | skin 4 (gold)", Play("left", "wait 0.3", "left", "wait 0.3"));
		Assert.StartsWith("1_levels: goatSelection leftBtn rightBtn nextBtn | level 1, furthest 4 | skin 3 (brown)", Play("right", "wait 0.3"));
		Assert.StartsWith("1_levels: canvas |", Play("select"));
	}

	[Theory]
	[InlineData(3, "carlock", "carlock2")]
	[InlineData(4, "nextBtn", "carlock2")]
	[InlineData(9, "nextBtn", "carlock2")]
	[InlineData(10, "nextBtn", "nextBtn")]
	public void SkinsThreeAndFourOpenAboveLevelsThreeAndNine(int furthest, string skin3, string skin4)
	{
		Launch(furthest, 1);
		// In these expectations each left raises the skin by one, so this ends on skin 3, the next
		// left reaches 4 and the right goes back to 3.
		Play("goat", "left", "wait 0.3", "left");
		Assert.True(Shown(skin3));
		Play("wait 0.3", "left");
		Assert.True(Shown(skin4));
		Play("wait 0.3", "right");
		Assert.True(Shown(skin3));
	}

	[Fact]
	public void AFinishedVideoUnlocksSkinTwo()
	{
		Launch(1, 1);
		Assert.StartsWith("1_levels: goatSelection nextBtn | level 1, furthest 1 | skin 2", Play("goat", "left", "video"));
		Assert.Equal(1, PlayerPrefs.GetInt("ad"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void ASkippedOrFailedVideoLeavesSkinTwoLocked(ShowResult result)
	{
		Launch(1, 1);
		Advertisement.result = result;
		Assert.StartsWith("1_levels: goatSelection videobtn |", Play("goat", "left", "video"));
		Assert.Equal(0, PlayerPrefs.GetInt("ad"));
	}

	[Fact]
	public void WithNoVideoReadyThePopupShowsForAMoment()
	{
		Launch(1, 1);
		Advertisement.ready = false;
		Assert.StartsWith("1_levels: goatSelection videobtn popup |", Play("goat", "left", "wait 0.3", "video"));
		Assert.StartsWith("1_levels: goatSelection leftBtn rightBtn videobtn |", Play("wait 0.3"));
	}

	[Fact]
	public void CompletingTheFurthestLevelShowsThePanelAndUnlocksTheNext()
	{
		Launch(5, 5);
		Play("level 5");
		// Both flags are set before completing so that the test can check that completion clears
		// them.
		GameOver.game_Over = true;
		controller.stop_timer = true;
		Assert.StartsWith("2_levels: smoke | level 5, furthest 5", Play("complete"));
		Assert.False(GameOver.game_Over || controller.stop_timer);
		Assert.StartsWith("2_levels: levelcomplete smoke | level 6, furthest 6", Play("wait 0.5"));
		Assert.Equal(0, Time.timeScale);
		// Launch does not reset AudioListener.pause, so it stays true for the tests that follow.
		Assert.True(AudioListener.pause);
	}

	[Theory]
	[InlineData(12, 12, "levelcomplete15", 13, 13)]
	[InlineData(32, 32, "levelcomplete", 32, 32)]
	[InlineData(7, 3, "levelcomplete", 7, 3)]
	public void TheLevel12PanelTheCapAt32AndAReplay(int furthest, int current, string panel, int newFurthest, int newCurrent)
	{
		Launch(furthest, current);
		StartLevel();
		Play("complete", "wait 0.5");
		Assert.True(Shown(panel));
		Assert.Equal((newFurthest, newCurrent), (prefs1.GetLevelNumber(), prefs1.GetLevelNumberCURRENT()));
	}

	[Fact]
	public void TheArrowTakesTheLastActiveStopAndKeepsItsFacingAboveLevel8()
	{
		Launch(9, 3);
		Assert.Contains("arrow to stop2", Play("level 3", "stop 2"));
		Game.stops[2][0].SetActive(true);
		Assert.Contains("arrow to stop2", Play("wait 0.1"));
		// Game's stops cover levels 1 to 8 only; at level 9 the test expects the arrow to keep
		// facing stop2 even after stop2 is hidden.
		prefs1.SetLevelNumberCURRENT(9);
		Game.stops[2][1].SetActive(false);
		Assert.Contains("arrow to stop2", Play("wait 0.1"));
	}

	[Fact]
	public void ABulletTakesDamageOffTheBarAndOtherHitsDoNot()
	{
		Launch(1, 1);
		// One bullet takes 0.004 off a full bar.
		Assert.Contains("damage 0.996, bar 0.996 |", Play("level 1", "bullet"));
		Game.Get("goat").SendMessage("OnCollisionEnter", new Collision { transform = Game.Get("smoke").transform });
		Assert.Equal(0.996f, GameManager.Instance.damage);
	}

	[Fact]
	public void TheGameEndsOnlyBelowOneHundredthOfTheBar()
	{
		Launch(1, 1);
		StartLevel();
		// At 0.004 a bullet, 0.0141 falls to about 0.0101, not yet below 0.01, and then to about
		// 0.0061, which ends the game.
		GameManager.Instance.damage = 0.0141f;
		Assert.DoesNotContain("GAME OVER", Play("bullet"));
		Assert.Contains("bleat | GAME OVER", Play("bullet"));
	}

	[Fact]
	public void EachWaveSwitchesOnAtMostFiveEnemiesFromTheHitCount()
	{
		Launch(1, 1);
		Play("level 1");
		// Five hits switch on five more enemies beside the first five; after one is hidden, ten
		// hits give 14.
		Assert.Contains("enemies 10 |", Play("hits 5"));
		Assert.True(Game.Get("level1").transform.GetChild(9).gameObject.activeSelf);
		Game.Get("level1").transform.GetChild(9).gameObject.SetActive(false);
		Assert.Contains("enemies 9 |", Play("wait 0.1"));
		Assert.Contains("enemies 14 |", Play("hits 10"));
	}

	[Fact]
	public void TheLightBlinksEveryHalfSecond()
	{
		Launch(1, 1);
		Assert.Contains("light 0 |", Play("level 1"));
		Assert.Contains("light 1 |", Play("wait 0.5"));
		Assert.Contains("light 0 |", Play("wait 0.5"));
	}

	[Fact]
	public void TheSmokeGoesAfterThreeAndAHalfSeconds()
	{
		Launch(1, 1);
		// The level scene is built on the last of the five frames of "level 1", so "wait 3.4" ends
		// 3.4 s after its start and the next 0.1 s passes 3.5.
		Assert.Contains(" smoke |", Play("level 1", "wait 3.4"));
		Assert.DoesNotContain(" smoke |", Play("wait 0.1"));
	}

	[Fact]
	public void NothingWaitingElapsesWhileTimeIsStopped()
	{
		Launch(1, 1);
		StartLevel();
		// With timeScale 0 the Host's clock never advances, so the 250 frames of "wait 5" reach no
		// wait.
		Time.timeScale = 0;
		Assert.Contains(" smoke |", Play("wait 5"));
	}
}
