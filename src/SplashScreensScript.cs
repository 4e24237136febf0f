/*
 * Shows two splash logos in turn with IMGUI, fading each in, holding it and fading it out, then
 * loads levelToLoad. Update moves alpha during the fade states, while OnGUI draws the current logo
 * and changes state once alpha passes 1 or drops below 0. After the first logo fades out, a
 * one-second coroutine starts the fade-in of the second. In LoadNextLevelThenFadeOut mode the
 * script and main camera survive the load, the level loads as soon as the second logo is fully
 * shown, and the old camera is pushed behind and later destroyed.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class SplashScreensScript : MonoBehaviour
{
	public int guiDepth;

	public string levelToLoad;

	private Texture2D splashLogo;

	private Texture2D splashLogo2;

	private float fadeSpeed;

	private float waitTime;

	public bool waitForInput;

	public bool startAutomatically;

	public float timeFadingInFinished;

	public LogoPositioning logoPositioning;

	public SplashType splashType;

	private float alpha;

	private FadeStatus status;

	private Camera oldCam;

	private GameObject oldCamGO;

	private Rect splashLogoPos;

	private bool loadingNextLevel;

	private Texture2D currentLogo;

	public SplashScreensScript()
	{
		levelToLoad = string.Empty;
		fadeSpeed = 0.5f;
		waitTime = 0.3f;
		startAutomatically = true;
		status = FadeStatus.FadeIn;
	}

	public virtual void Awake()
	{
		Application.targetFrameRate = 60;
		splashLogo = (Texture2D)Resources.Load("SplashScreen/TorriNiaSplashScreen", typeof(Texture2D));
		splashLogo2 = (Texture2D)Resources.Load("SplashScreen/GalretixSplashScreen", typeof(Texture2D));
	}

	public virtual void Start()
	{
		AdManager.Init();
		currentLogo = splashLogo;
		if (startAutomatically)
		{
			status = FadeStatus.FadeIn;
		}
		else
		{
			status = FadeStatus.Paused;
		}

		oldCam = Camera.main;
		oldCamGO = Camera.main.gameObject;
		if (logoPositioning == LogoPositioning.Centered)
		{
			// Centered uses the first logo's pixel size: a 512x256 logo on a 1024x768 screen sits
			// at 256,256.
			splashLogoPos.x = Screen.width * 0.5f - splashLogo.width * 0.5f;
			splashLogoPos.y = Screen.height * 0.5f - splashLogo.height * 0.5f;
			splashLogoPos.width = splashLogo.width;
			splashLogoPos.height = splashLogo.height;
		}
		else
		{
			splashLogoPos.x = 0f;
			splashLogoPos.y = 0f;
			splashLogoPos.width = Screen.width;
			splashLogoPos.height = Screen.height;
		}

		if (splashType == SplashType.LoadNextLevelThenFadeOut)
		{
			DontDestroyOnLoad(this);
			DontDestroyOnLoad(Camera.main);
		}

		if (Application.levelCount <= 1 || levelToLoad == string.Empty)
		{
			Debug.LogWarning("Invalid levelToLoad value.");
		}
	}

	public virtual void Update()
	{
		// Moving to FadeWaiting happens in OnGUI. Paused waits for StartSplash, which WaitInterval
		// calls after the pause between the two logos.
		if (status == FadeStatus.FadeIn)
		{
			// At fadeSpeed 0.5 a fade takes about two seconds, as alpha goes from 0 to just past 1
			// or back.
			alpha += fadeSpeed * Time.deltaTime;
		}
		else if (status == FadeStatus.FadeWaiting)
		{
			// Without waitForInput the logo holds for waitTime (0.3 s) after the fade-in ended;
			// with it, holding any key starts the fade-out.
			if (!waitForInput && Time.time >= timeFadingInFinished + waitTime || waitForInput && Input.anyKey)
			{
				status = FadeStatus.FadeOut;
			}
		}
		else if (status == FadeStatus.FadeOut)
		{
			alpha -= fadeSpeed * Time.deltaTime;
		}
	}

	public virtual void OnGUI()
	{
		GUI.depth = guiDepth;
		if (currentLogo != null)
		{
			// Alpha can sit slightly outside 0..1 before the checks below reset it, so it is
			// clamped for drawing.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01(alpha));
			GUI.DrawTexture(splashLogoPos, currentLogo, ScaleMode.ScaleAndCrop);
			if (alpha > 1f)
			{
				status = FadeStatus.FadeWaiting;
				timeFadingInFinished = Time.time;
				alpha = 1f;
				if (splashType == SplashType.LoadNextLevelThenFadeOut && currentLogo == splashLogo2)
				{
					// A depth of -1000 puts the kept camera behind the loaded level's cameras
					// until OnLevelWasLoaded destroys it.
					oldCam.depth = -1000f;
					loadingNextLevel = true;
					if (Application.levelCount >= 1 && levelToLoad != string.Empty)
					{
						Application.LoadLevel(levelToLoad);
					}
				}
			}

			if (alpha < 0f)
			{
				if (currentLogo == splashLogo2)
				{
					if (splashType == SplashType.FadeOutThenLoadNextLevel)
					{
						if (Application.levelCount >= 1 && levelToLoad != string.Empty)
						{
							Application.LoadLevel(levelToLoad);
						}
					}
					else
					{
						// In LoadNextLevelThenFadeOut the level is already loaded, so the end of
						// the fade-out only removes the kept camera object.
						Destroy(oldCamGO);
					}
				}
				else
				{
					currentLogo = splashLogo2;
					StartCoroutine_Auto(WaitInterval(1f));
					// Paused keeps Update from changing alpha during the gap, until WaitInterval
					// sets FadeIn again.
					status = FadeStatus.Paused;
					alpha = 0f;
				}
			}
		}
	}

	public virtual IEnumerator WaitInterval(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		StartSplash();
	}

	public virtual void OnLevelWasLoaded(int lvlIdx)
	{
		if (loadingNextLevel)
		{
			Destroy(oldCam);
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
		Gizmos.DrawCube(transform.position, new Vector3(1f, 1f, 1f));
	}

	public virtual void StartSplash()
	{
		status = FadeStatus.FadeIn;
	}
}

[Serializable]
public enum SplashType
{
	LoadNextLevelThenFadeOut,
	FadeOutThenLoadNextLevel,
}

[Serializable]
public enum LogoPositioning
{
	Centered,
	Stretched,
}

[Serializable]
enum FadeStatus
{
	Paused,
	FadeIn,
	FadeWaiting,
	FadeOut,
}
