/*
 * Process-wide game state held in static fields that the other scripts read and write directly;
 * statics are not reset when a scene is reloaded.
 */
using UnityEngine;

[System.Serializable]
public class GloVar : MonoBehaviour
{
	[System.NonSerializedAttribute]
	static public string currentScene = "Main";
	
	[System.NonSerializedAttribute]
	static public bool isPlaying = false;
	
	[System.NonSerializedAttribute]
	static public float currentScore = 0.0f;
	
	[System.NonSerializedAttribute]
	static public float currentLife = 3.0f;
	
	[System.NonSerializedAttribute]
	static public int highScore = 0;
	
	/// <summary>
	/// Seconds of active play; GameManager advances it only while isPlaying and zeroes it for each
	/// game, and linearEasing reads it.
	/// </summary>
	[System.NonSerializedAttribute]
	static public float currentTime = 0.0f;
	
	[System.NonSerializedAttribute]
	static public bool isSoundOn = true;
	
	[System.NonSerializedAttribute]
	static public bool isSoundLoad = false;
	
	[System.NonSerializedAttribute]
	static public bool isLoadAds = false;
	
	[System.NonSerializedAttribute]
	static public bool isTutorialOn = false;
	
	[System.NonSerializedAttribute]
	static public string GCLeaderboardID = "com.syvivex.penguinworld.highscore";
}
