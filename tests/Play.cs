/*
 * Each test resets the game through Open or Play, drives it with typed commands, then checks found
 * objects, static GloVar and PlayerController fields, Time.timeScale, saved preferences and the
 * console lines that sounds and ad calls write into Out. Waits are game seconds added to the 0.02
 * s frame Open already runs, and the assembly runs the tests one at a time because they share
 * static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>One short test for each thing a player does, from the start's scenes.</summary>
public class Play
{
	/// <summary>
	/// Counts loaded objects with a Camera; once the splash is gone, exactly one should remain.
	/// </summary>
	private static int Cameras() { return Engine.All().Count(go => go.GetComponent<Camera>()); }

	private static bool SplashKept() { return Engine.All().Any(go => go.GetComponent<SplashScreensScript>()); }

	[Fact]
	public void SplashShowsBothLogosLoadsMainThenFadesOutAndGoes()
	{
		// The checks below fall at about 7.22, 7.42, 9.52 and 9.77 s of game time.
		Open("Splash", "");
		Do("wait 7.2");
		Assert.False(Shown("/Main"));
		Do("wait 0.2");
		Assert.True(Shown("/Main/BtnPlay"));
		Assert.Contains("[ad network] ready", Out.ToString());
		Do("wait 2.1");
		Assert.True(SplashKept());
		Do("wait 0.25");
		Assert.False(SplashKept());
		Assert.Equal(1, Cameras());
		Assert.NotNull(Camera.main.GetComponent<MainUI>());
	}

	[Fact]
	public void PlayShowsTheGameAndResetsTheRound()
	{
		Play();
		Get<MainUI>("/Main Camera").UpdateScore(90);
		Do("click /Game/UI/BtnPause", "click /Game/UIMenuPause/BtnMenu", "click /Main/BtnPlay");
		Assert.False(Shown("/Main"));
		Assert.Equal("0", Text("/Game/UI/FontScore"));
		Assert.Equal("3", Text("/Game/UI/FontLife"));
		Assert.True(GloVar.isPlaying);
		Assert.EndsWith("[ad network] banner on", Out.ToString().Trim());
	}

	[Fact]
	public void SoundSwitchesOffIsSavedAndReadAtTheNextStart()
	{
		Open("Main");
		// Clicking BtnSoundOn turns sound off and saves Sound=0, so the next button click plays at
		// volume 0.
		Do("click /Main/BtnSoundOn", "click /Main/BtnFreeGames");
		Assert.Equal(0, Pref("Sound"));
		Assert.Contains("sound: button (volume 0)", Out.ToString());
		Open("Main", null);
		Assert.False(Shown("/Main/BtnSoundOn"));
		Do("click /Main/BtnSoundOff");
		Assert.Equal(1, Pref("Sound"));
		Assert.True(Shown("/Main/BtnSoundOn"));
	}

	[Fact]
	public void FreeGamesAsksForTheMoreGamesPage()
	{
		Open("Main");
		Do("click /Main/BtnFreeGames");
		Assert.Contains("[ad network] more-games page", Out.ToString());
	}

	[Fact]
	public void SteeringByAxisAndByTheControls()
	{
		Play();
		Do("axis Horizontal 1", "wait 1");
		Assert.InRange(Angle("/Game/GamePlay/Player"), 155, 165);
		// Down sets the direction, moving onto the other control while held switches it, and Up
		// clears it; right gives -1, left gives 1.
		Do("mouse Down /Game/UI/RightControl");
		Assert.Equal(-1, PlayerController.MoveDirection);
		Do("mouse Exit /Game/UI/RightControl", "mouse Enter /Game/UI/LeftControl");
		Assert.Equal(1, PlayerController.MoveDirection);
		Do("mouse Up /Game/UI/LeftControl");
		Assert.Equal(0, PlayerController.MoveDirection);
	}

	[Fact]
	public void FishFlyInAndAreEatenOrCostALife()
	{
		Play();
		Do("wait 0.02");
		Fish spawned = Engine.All().Select(go => go.GetComponent<Fish>()).First(f => f && f._active);
		// After two frames a fish is active near radius 600, and one second later it is near 478,
		// about 120 units per second.
		Assert.InRange(spawned._position.magnitude, 597, 600);
		Do("wait 1");
		Assert.InRange(spawned._position.magnitude, 475, 481);
		Fish fish = Spawn<Fish>(90, 150);
		// Spawned at 90° and radius 150, the fish is eaten on the next frame, and its points
		// follow its animation frame (frame 3 gives 100); the score starts at 0, so the display
		// shows just that value.
		int score = new[] { 120, 90, 75, 100, 150, 135, 60 }[fish._animation.frame];
		Do("wait 0.02");
		Assert.Equal("" + score, Text("/Game/UI/FontScore"));
		Assert.Equal("PenguinEat", Get<exSpriteAnimation>("/Game/GamePlay/Player/Penguin").clip);
		Assert.Contains("sound: eat", Out.ToString());
		Assert.Equal(new[] { "EatEffect1", "EatEffect2" }, Engine.All().Select(go => go.GetComponent<exSpriteAnimation>()).Where(a => a && a.enabled && a.GetComponent<exSprite>().enabled && a.clip != null && a.clip.StartsWith("Eat")).Select(a => a.clip).OrderBy(c => c));
		// A fish landing at 270°, away from the penguin, takes lives from 3 to 2; the damage
		// effects are found by name.
		LoseLives(1);
		Assert.Equal("2", Text("/Game/UI/FontLife"));
		Assert.Contains("sound: damage", Out.ToString());
		Assert.True(Shown("DamageEffect1") && Shown("DamageEffect2"));
	}

	[Fact]
	public void ObstacleTouchingThePenguinCostsALife()
	{
		Play();
		Spawn<Obstacle>(90, 150);
		Do("wait 0.02");
		Assert.Equal("2", Text("/Game/UI/FontLife"));
		Assert.Equal("PenguinEat", Get<exSpriteAnimation>("/Game/GamePlay/Player/Penguin").clip);
	}

	[Fact]
	public void MushroomMakesThePenguinBigForSevenSeconds()
	{
		Play();
		Spawn<Mushroom>(90, 150);
		Do("wait 0.6");
		Assert.Contains("sound: grow", Out.ToString());
		// The penguin is grown within 0.6 s (radius 40, scale 1), is still big at 7.4 s and is
		// back to radius 25 and scale 0.7 by 7.7 s.
		Assert.Equal(40, PenguinCollider.radius);
		Assert.Equal(1, Get<exSprite>("/Game/GamePlay/Player/Penguin").scale.x);
		Do("wait 6.8");
		Assert.Equal(40, PenguinCollider.radius);
		Do("wait 0.3");
		Assert.Equal(25, PenguinCollider.radius);
		Assert.Equal(0.7f, Get<exSprite>("/Game/GamePlay/Player/Penguin").scale.x, 3);
	}

	[Fact]
	public void PauseMenuResumesRestartsAndGoesBack()
	{
		Play();
		Do("click /Game/UI/BtnPause");
		Assert.Equal(0, Time.timeScale);
		// The interstitial comes before the banner is hidden; removing carriage returns makes the
		// check independent of line endings.
		Assert.Contains("[ad network] interstitial (pause)\n[ad network] banner off", Out.ToString().Replace("\r", ""));
		Do("click /Game/UIMenuPause/BtnResume");
		Assert.True(GloVar.isPlaying && Time.timeScale == 1 && !Shown("/Game/UIMenuPause"));
		LoseLives(1);
		Do("click /Game/UI/BtnPause", "click /Game/UIMenuPause/BtnRestart");
		Assert.Equal("3", Text("/Game/UI/FontLife"));
		Assert.True(GloVar.isPlaying && !Shown("/Game/UIMenuPause"));
		Do("click /Game/UI/BtnPause", "click /Game/UIMenuPause/BtnMenu");
		Assert.True(Shown("/Main/BtnPlay") && !Shown("/Game"));
	}

	[Fact]
	public void GameOverShowsTheResultAndSavesAHigherScore()
	{
		// Each preferences line is one key=value entry. 50 is below every fish value (the least is
		// 60), so the first eaten fish sets a new high score.
		Play("IsTutorial=1\nPlayer HighScore=50");
		Spawn<Fish>(90, 150);
		Do("wait 0.02");
		string score = Text("/Game/UI/FontScore");
		// The third lost life stops play at once, but the result menu comes only within the next
		// half second, under a screen fade that is gone 0.6 s later.
		LoseLives(3);
		Assert.False(GloVar.isPlaying);
		Assert.False(Shown("/Game/UIMenuResult"));
		Do("wait 0.5");
		Assert.True(Shown("/Game/UIMenuResult"));
		Assert.True(Shown("/ScreenFade"));
		Assert.Equal(score, Text("/Game/UIMenuResult/FontScore"));
		Assert.Equal(score, Text("/Game/UIMenuResult/FontHighscore"));
		Assert.Equal(int.Parse(score), Pref("Player HighScore"));
		Assert.Equal(1, Pref("HighScoreNeedUpload"));
		Do("wait 0.6");
		Assert.False(Shown("/ScreenFade"));
		Do("click /Game/UIMenuResult/BtnPlay");
		Assert.True(GloVar.isPlaying && !Shown("/Game/UIMenuResult"));
		LoseLives(3);
		Do("wait 0.6", "click /Game/UIMenuResult/BtnMenu");
		Assert.True(Shown("/Main"));
	}

	[Fact]
	public void TutorialOpensOnTheFirstRoundAndFromItsButton()
	{
		Play("");
		// With no IsTutorial saved, the first round opens the tutorial with time stopped.
		Assert.True(Shown("/Game/UIMenuTutorial"));
		Assert.Equal(0, Time.timeScale);
		Do("click /Game/UIMenuTutorial/BtnOK");
		Assert.Equal(1, Pref("IsTutorial"));
		Assert.True(GloVar.isPlaying);
		Do("click /Game/UI/BtnTutorial");
		Assert.True(Shown("/Game/UIMenuTutorial") && !GloVar.isPlaying);
		// Null keeps the IsTutorial=1 that BtnOK saved, so this round skips the tutorial.
		Play(null);
		Assert.False(Shown("/Game/UIMenuTutorial"));
	}

	[Fact]
	public void BackgroundTurnsWhileTimeRuns()
	{
		Play();
		float planet = Angle("/Background/Planet");
		Do("wait 1");
		// The planet turns 1.2° per second of scaled time and stays put while pause holds
		// timeScale at 0.
		Assert.Equal(planet - 1.2f, Angle("/Background/Planet"), 2);
		Do("click /Game/UI/BtnPause", "wait 1");
		Assert.Equal(planet - 1.2f, Angle("/Background/Planet"), 2);
	}

	[Fact]
	public void AndroidBackOpensTheExitDialogOnce()
	{
		Open("Main");
		Application.platform = RuntimePlatform.Android;
		// A second Escape while the exit dialog is up opens no other dialog, and AdManager.Esc
		// stays true until it is answered.
		Do("key Escape", "wait 0.02", "key Escape", "wait 0.02");
		Assert.Equal(1, Count("[ad network] dialog \"Exit Game\" Confirm? [Yes] [No]"));
		Assert.True(AdManager.Esc);
		Do("answer No");
		Assert.False(AdManager.Esc);
		Assert.Equal(1, Time.timeScale);
		Do("key Escape", "wait 0.02", "answer Yes");
		// Count matches the text anywhere in the console, so 2 means a second dialog came up
		// before Yes quit.
		Assert.Equal(2, Count("dialog"));
		Assert.True(Engine.quit);
	}
}
