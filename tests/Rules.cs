/*
 * Checks the edge cases that play depends on: time-based easing, a full fish pool, the life
 * display floor, a tied high score, a mushroom during the shrink, several touches at once, and the
 * buttons that are ignored in each state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that play rests on, grouped by part.</summary>
public class Rules
{
	[Fact]
	public void LinearEasingRisesFallsAndHoldsAfterItsDuration()
	{
		// linearEasing goes from the first value to the second by GloVar.currentTime over the
		// duration. 15 of 60 s gives 130 for 120 to 160, 30 of 60 gives 1.3 for 2 to 0.6, and past
		// 60 it holds 160; no scene is loaded.
		GloVar.currentTime = 15;
		Assert.Equal(130, GameManager.linearEasing(120, 160, 60), 3);
		Assert.Equal(0.1f + 0.4f * 15 / 300, GameManager.linearEasing(0.1f, 0.5f, 300), 5);
		GloVar.currentTime = 30;
		Assert.Equal(1.3f, GameManager.linearEasing(2, 0.6f, 60), 3);
		GloVar.currentTime = 90;
		Assert.Equal(160, GameManager.linearEasing(120, 160, 60));
	}

	[Fact]
	public void AFullPoolSkipsTheSpawn()
	{
		Play();
		Fish[] fish = Enumerable.Range(0, 40).Select(i => Spawn<Fish>(0, 600)).ToArray();
		Do("wait 0.02");
		// The 40 spawns are meant to fill the pool. A frame later every fish is still on the
		// angle-0 line, so the manager placed no new one.
		Assert.All(fish, f => Assert.True(f._active && System.Math.Abs(f._position.y) < 0.01f));
	}

	[Fact]
	public void LifeShownStopsAtZeroAndATiedHighScoreIsNotSaved()
	{
		Play();
		// Four lost lives from 3 still show 0, and a final score of 0 only ties the high score of
		// 0, so nothing is saved or flagged for upload.
		LoseLives(4);
		Assert.Equal("0", Text("/Game/UI/FontLife"));
		Do("wait 0.6");
		Assert.Equal(-1, Pref("HighScoreNeedUpload"));
		Assert.Equal("0", Text("/Game/UIMenuResult/FontHighscore"));
	}

	[Fact]
	public void AMushroomDuringTheShrinkKeepsThePenguinBig()
	{
		Play();
		Spawn<Mushroom>(90, 150);
		Do("wait 7.2");
		Spawn<Mushroom>(90, 150);
		Do("wait 0.6");
		Assert.Equal(40, PenguinCollider.radius);
		Assert.Equal(1, Get<exSprite>("/Game/GamePlay/Player/Penguin").scale.x);
	}

	[Fact]
	public void TouchesTheLastLiveOneWinsAndTheMiddleTurnsLeft()
	{
		Play();
		Application.platform = RuntimePlatform.Android;
		// Touches at x 100 and 1000 are both held, and the later one wins, turning right (-1).
		// Ending the touches stops the turn without moving, and x 568 in the middle turns left
		// (1).
		Do("touch 100 300", "touch 1000 300", "wait 0.02");
		Assert.Equal(-1, PlayerController.MoveDirection);
		float angle = Angle("/Game/GamePlay/Player");
		Do("touch end", "wait 0.02");
		Assert.Equal(0, PlayerController.MoveDirection);
		Assert.Equal(angle, Angle("/Game/GamePlay/Player"));
		Do("touch 568 300", "wait 0.02");
		Assert.Equal(1, PlayerController.MoveDirection);
	}

	[Fact]
	public void ClickSoundDecidesByTheButtonsName()
	{
		Play();
		Do("click /Game/UI/BtnPause", "click /Game/UIMenuPause/BtnSoundOn");
		Assert.Equal(0, Pref("Sound"));
		Assert.True(Shown("/Game/UIMenuPause/BtnSoundOff") && !Shown("/Game/UIMenuPause/BtnSoundOn"));
		Do("click /Game/UIMenuPause/BtnSoundOff");
		Assert.Equal(1, Pref("Sound"));
	}

	[Fact]
	public void TutorialPauseAndBackKeepToTheirGuards()
	{
		Play();
		// The tutorial button does nothing while paused, pause does nothing while the tutorial is
		// open, and neither the tutorial button nor Escape acts after game over.
		Do("click /Game/UI/BtnPause", "click /Game/UI/BtnTutorial");
		Assert.False(Shown("/Game/UIMenuTutorial"));
		Do("click /Game/UIMenuPause/BtnResume", "click /Game/UI/BtnTutorial", "click /Game/UI/BtnPause");
		Assert.False(Shown("/Game/UIMenuPause"));
		Do("click /Game/UIMenuTutorial/BtnOK");
		LoseLives(3);
		Do("wait 0.6", "click /Game/UI/BtnTutorial");
		Assert.False(Shown("/Game/UIMenuTutorial"));
		Application.platform = RuntimePlatform.Android;
		Do("key Escape", "wait 0.02");
		Assert.False(AdManager.Esc);
	}
}
