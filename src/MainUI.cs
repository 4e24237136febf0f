/*
 * Runs the menus and the state of a game session. Awake finds every menu, button and font by
 * absolute hierarchy path, so renaming or moving those objects breaks it, and Start wires the
 * button callbacks and applies the saved sound setting. Entering the Game scene resets the
 * session. Pause, tutorial and game over each stop play by clearing GloVar.isPlaying and setting
 * Time.timeScale, which the gameplay Update methods check. Fish hits and catches come back in
 * through UpdateLife and UpdateScore, and a life total at or below zero starts the GameOver
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MainUI : MonoBehaviour
{
	// menu main
	private GameObject menuMain;
	private Button btnPlay;
	private Button btnGameCenter;
	private Button btnFreeGames;
	private Button btnSoundOn;
	private Button btnSoundOff;
	
	// menu game
	private GameObject menuGame;
	private Button btnPause;
	private exSpriteFont fontGameScore;
	private exSpriteFont fontGameLife;
	
	// menu pause
	private GameObject menuPause;
	private Button btnResume;
	private Button btnRestart;
	private Button btnMenu;
	private Button btnSoundOn2;
	private Button btnSoundOff2;
	
	// menu result
	private GameObject menuResult;
	private Button btnRestart2;
	private Button btnMenu2;
	private Button btnGameCenter2;
	private exSpriteFont fontScore;
	private exSpriteFont fontHighScore;
	
	// menu tutorial
	private GameObject menuTutorial;
	private Button btnOK;
	private Button btnTutorial;
	
	private GameManager gameManager;
	private PlayerController playerController;
	
	public virtual void Awake()
	{
		menuMain = GameObject.Find("/Main");
		btnPlay = GameObject.Find("/Main/BtnPlay").GetComponent<Button>();
		btnGameCenter = GameObject.Find("/Main/BtnGameCenter").GetComponent<Button>();
		btnFreeGames = GameObject.Find("/Main/BtnFreeGames").GetComponent<Button>();
		btnSoundOn = GameObject.Find("/Main/BtnSoundOn").GetComponent<Button>();
		btnSoundOff = GameObject.Find("/Main/BtnSoundOff").GetComponent<Button>();
		
		gameManager = (GameManager)GetComponent(typeof(GameManager));
		playerController = (PlayerController)GameObject.Find("/Game/GamePlay/Player").GetComponent(typeof(PlayerController));
		
		menuGame = GameObject.Find("/Game");
		fontGameScore = GameObject.Find("/Game/UI/FontScore").GetComponent<exSpriteFont>();
		fontGameLife = GameObject.Find("/Game/UI/FontLife").GetComponent<exSpriteFont>();
		btnPause = GameObject.Find("/Game/UI/BtnPause").GetComponent<Button>();
		menuPause = GameObject.Find("/Game/UIMenuPause");
		menuResult = GameObject.Find("/Game/UIMenuResult");
		menuTutorial = GameObject.Find("/Game/UIMenuTutorial");
		
		btnResume = GameObject.Find("/Game/UIMenuPause/BtnResume").GetComponent<Button>();
		btnRestart = GameObject.Find("/Game/UIMenuPause/BtnRestart").GetComponent<Button>();
		btnMenu = GameObject.Find("/Game/UIMenuPause/BtnMenu").GetComponent<Button>();
		btnSoundOn2 = GameObject.Find("/Game/UIMenuPause/BtnSoundOn").GetComponent<Button>();
		btnSoundOff2 = GameObject.Find("/Game/UIMenuPause/BtnSoundOff").GetComponent<Button>();
		
		btnRestart2 = GameObject.Find("/Game/UIMenuResult/BtnPlay").GetComponent<Button>();
		btnMenu2 = GameObject.Find("/Game/UIMenuResult/BtnMenu").GetComponent<Button>();
		btnGameCenter2 = GameObject.Find("/Game/UIMenuResult/BtnGameCenter").GetComponent<Button>();
		
		btnOK = GameObject.Find("/Game/UIMenuTutorial/BtnOK").GetComponent<Button>();
		btnTutorial = GameObject.Find("/Game/UI/BtnTutorial").GetComponent<Button>();
		
		fontScore = GameObject.Find("/Game/UIMenuResult/FontScore").GetComponent<exSpriteFont>();
		fontHighScore = GameObject.Find("/Game/UIMenuResult/FontHighscore").GetComponent<exSpriteFont>();
		
		// Sound defaults to on when no preference has been saved.
		GloVar.isSoundOn = PlayerPrefs.GetInt("Sound", 1) == 1;
		// The static flag makes the audio load happen once per process, even if this scene is
		// loaded again.
		if(!GloVar.isSoundLoad)
		{
			GloVar.isSoundLoad = true;
			AudioManager.Load(new string[]{"bgm", "eat", "grow", "damage", "button"});
		}
		
		// The tutorial is forced open on the first game until CloseTutorial stores IsTutorial as
		// 1.
		if(PlayerPrefs.GetInt("IsTutorial", 0) == 0)
			GloVar.isTutorialOn = true;
	}
	
	public virtual void Start()
	{
		// Like the audio load, this is guarded by a static flag so it runs once per process.
		if(!GloVar.isLoadAds)
		{
			GloVar.isLoadAds = true;
			AdManager.LoadGame();
		}
		
		AudioManager.PlayMusic("bgm", 0, false);
		btnPlay.AddClickEvent(this.PlayGame);
		btnGameCenter.AddClickEvent(this.ClickGameCenter);
		btnFreeGames.AddClickEvent(this.ClickFreeGames);
		btnSoundOn.AddClickEvent(this.ClickSound);
		btnSoundOn2.AddClickEvent(this.ClickSound);
		btnSoundOff.AddClickEvent(this.ClickSound);
		btnSoundOff2.AddClickEvent(this.ClickSound);
		
		// A missing key reads as 0, so any positive first score becomes the high score.
		GloVar.highScore = PlayerPrefs.GetInt("Player HighScore");
		
		btnPause.AddClickEvent(this.PauseGame);
		btnResume.AddClickEvent(this.ResumeGame);
		btnRestart.AddClickEvent(this.RestartGame);
		btnRestart2.AddClickEvent(this.RestartGame);
		btnMenu.AddClickEvent(this.BackToMenu);
		btnMenu2.AddClickEvent(this.BackToMenu);
		btnGameCenter2.AddClickEvent(this.ClickGameCenter);
		btnOK.AddClickEvent(this.CloseTutorial);
		btnTutorial.AddClickEvent(this.OpenTutorial);
		
		// Restores whichever scene was last set, which is Main on first launch.
		SetScene(GloVar.currentScene);
		
		if(GloVar.isSoundOn)
		{
			AudioManager.SetMusicVolume(1);
			AudioManager.SetSoundVolume(1);
			btnSoundOn.gameObject.SetActive(true);
			btnSoundOn2.gameObject.SetActive(true);
			btnSoundOff.gameObject.SetActive(false);
			btnSoundOff2.gameObject.SetActive(false);
		}
		else
		{
			AudioManager.SetMusicVolume(0);
			AudioManager.SetSoundVolume(0);
			btnSoundOn.gameObject.SetActive(false);
			btnSoundOn2.gameObject.SetActive(false);
			btnSoundOff.gameObject.SetActive(true);
			btnSoundOff2.gameObject.SetActive(true);
		}
		
		// Both leaderboard buttons stay hidden whatever the earlier setup did.
		btnGameCenter.gameObject.SetActive(false);
		btnGameCenter2.gameObject.SetActive(false);
	}	
	
	public virtual void Update()
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (!AdManager.Esc)
			{
				// On the main menu, Back opens a Yes/No exit prompt through AdManager; once
				// AdManager.Esc is set, this block stops opening further prompts.
				if(GameObject.Find("Main") != null && Input.GetKeyDown(KeyCode.Escape))
				{
					print("Back was pressed");
					string[] buttons = {"Yes", "No"};
					AdManager.BuyConsume("Exit Game","Confirm?", buttons,string.Empty);
					AdManager.Esc = true;
					// A tiny but nonzero timeScale nearly halts scaled motion, while
					// MoveBackground, which stops only at exactly 0, keeps its per-frame rotation.
					Time.timeScale = 0.0001f;
				}
			}
		}
	}
	
	public virtual void SetScene(string sceneName)
	{
		GloVar.currentScene = sceneName;
		
		switch(sceneName)
		{
			case "Main":
				menuGame.SetActive(false);
				menuMain.SetActive(true);
				break;
				
			case "Game":
				menuGame.SetActive(true);
				menuMain.SetActive(false);
				
				// Every entry into Game starts a fresh session.
				InitGame();
				break;
				
			// Any unknown scene name behaves like Main.
			default:
				menuGame.SetActive(false);
				menuMain.SetActive(true);
				break;
		}
	}
	
	public virtual void PlayGame(Button btn)
	{
		AudioManager.PlaySound("button");
		SetScene("Game");
	}
	
	public virtual void ClickGameCenter(Button btn)
	{
	}
	
	public virtual void UpdateGameCenterHighscore()
	{
	}
	
	public virtual void ClickFreeGames(Button btn)
	{
		AudioManager.PlaySound("button");
		
		AdManager.FreeGame();
	}
	
	public virtual void ClickSound(Button btn)
	{
		AudioManager.PlaySound("button");
		
		// Both sound-on buttons share the name BtnSoundOn, so clicking either one, in the main or
		// the pause menu, means sound was on and turns it off; the off buttons switch it back on.
		if(btn.name == "BtnSoundOn")
		{
			GloVar.isSoundOn = false;
			PlayerPrefs.SetInt("Sound", 0);
			btnSoundOn.gameObject.SetActive(false);
			btnSoundOn2.gameObject.SetActive(false);
			btnSoundOff.gameObject.SetActive(true);
			btnSoundOff2.gameObject.SetActive(true);
			AudioManager.SetMusicVolume(0);
			AudioManager.SetSoundVolume(0);
		}
		else
		{
			GloVar.isSoundOn = true;
			PlayerPrefs.SetInt("Sound", 1);
			btnSoundOn.gameObject.SetActive(true);
			btnSoundOn2.gameObject.SetActive(true);
			btnSoundOff.gameObject.SetActive(false);
			btnSoundOff2.gameObject.SetActive(false);
			AudioManager.SetMusicVolume(1);
			AudioManager.SetSoundVolume(1);
		}
	}

	public virtual void InitGame()
	{
		AdManager.Banner(true);
		
		// Closing all three overlays lets a restart from the pause or result menu go straight back
		// into play.
		menuPause.SetActive(false);
		menuResult.SetActive(false);
		menuTutorial.SetActive(false);
		
		Time.timeScale = 1;
		
		// isPlaying must be true before the tutorial check, since OpenTutorial returns early when
		// play is stopped.
		GloVar.isPlaying = true;
		GloVar.currentScore = 0;
		GloVar.currentLife = 3;
		fontGameScore.text = "0";
		fontGameLife.text = "3";
		
		// A null button skips the click sound but still pauses for the tutorial.
		if(GloVar.isTutorialOn) OpenTutorial(null);
		
		gameManager.InitGame();
		playerController.InitGame();
	}
	
	public virtual void OpenTutorial(Button btn)
	{
		// Ignored on the result screen or while play is already stopped, such as when paused.
		if(menuResult.activeSelf || !GloVar.isPlaying) return;
		if(btn) AudioManager.PlaySound("button");
		Time.timeScale = 0;
		menuTutorial.SetActive(true);
		GloVar.isPlaying = false;
	}

	public virtual void CloseTutorial(Button btn)
	{
		AudioManager.PlaySound("button");
		Time.timeScale = 1;
		menuTutorial.SetActive(false);
		GloVar.isPlaying = true;
		
		if(GloVar.isTutorialOn)
		{
			GloVar.isTutorialOn = false;
			PlayerPrefs.SetInt("IsTutorial", 1);
		}
	}
	
	public virtual void PauseGame(Button btn)
	{
		// The same guard as OpenTutorial, so a pause cannot stack over the tutorial or the result
		// screen.
		if(menuResult.activeSelf || !GloVar.isPlaying) return;
		
		AdManager.PauseGame();
		AdManager.Banner(false);
		AudioManager.PlaySound("button");
		Time.timeScale = 0;
		menuPause.SetActive(true);
		GloVar.isPlaying = false;
	}
	
	public virtual void ResumeGame(Button btn)
	{
		AdManager.Banner(true);
		AudioManager.PlaySound("button");
		Time.timeScale = 1;
		menuPause.SetActive(false);
		GloVar.isPlaying = true;
	}
	
	public virtual void RestartGame(Button btn)
	{
		AudioManager.PlaySound("button");
		InitGame();
	}
	
	public virtual void BackToMenu(Button btn)
	{
		AdManager.Banner(false);
		AudioManager.PlaySound("button");
		// Restores timeScale 1 so the menu is not left frozen after a pause.
		Time.timeScale = 1;
		GloVar.isPlaying = false;
		SetScene("Main");
	}
	
	public virtual IEnumerator GameOver()
	{
		AdManager.Banner(false);
		AdManager.GameOver();
		// isPlaying is cleared before the half-second wait, so spawning and fish movement stop at
		// once.
		GloVar.isPlaying = false;
		yield return new WaitForSeconds(0.5f);
		
		ScreenFade.Fade(Color.black, 1, 0, 0.5f, 0, false);
		menuPause.SetActive(false);
		menuResult.SetActive(true);
		
		// The float score is truncated to an int for storage, and a score equal to the stored
		// record does not overwrite it.
		if(GloVar.currentScore > GloVar.highScore)
		{
			PlayerPrefs.SetInt("HighScoreNeedUpload", 1);
			PlayerPrefs.SetInt("Player HighScore", (int)GloVar.currentScore);
			GloVar.highScore = (int)GloVar.currentScore;
		}
		
		fontScore.text = ""+Mathf.Floor(GloVar.currentScore);
		fontHighScore.text = ""+Mathf.Floor(GloVar.highScore);
		UpdateGameCenterHighscore();
	}
	
	public virtual void UpdateLife(int num)
	{
		GloVar.currentLife +=  num;
		// The display is clamped at 0, so a life total of -1 still shows 0.
		fontGameLife.text = ""+Mathf.Floor(Mathf.Max(0, GloVar.currentLife));
		
		if(GloVar.currentLife <= 0)
		{
			StartCoroutine(GameOver());
		}
	}
	
	public virtual void UpdateScore(float addScore)
	{
		GloVar.currentScore += addScore;
		fontGameScore.text = ""+Mathf.Floor(GloVar.currentScore);
	}
}
