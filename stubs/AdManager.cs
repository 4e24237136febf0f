// Stand-in for AdManager, the ad network and the phone's native dialog: nothing is shown, bought or
// recorded as bought; each call writes one line saying what the network would show.
using System;
using UnityEngine;

public static class AdManager
{
	public static bool Esc;
	internal static bool dialogOpen;

	public static void Init() { Say("ready"); }

	public static void LoadGame() { Say("ads loaded"); }

	public static void Banner(bool show) { Say(show ? "banner on" : "banner off"); }

	public static void PauseGame() { Say("interstitial (pause)"); }

	public static void GameOver() { Say("interstitial (game over)"); }

	public static void FreeGame() { Say("more-games page"); }

	/// <summary>The native dialog: it stays open until the start hands on the player's answer.</summary>
	public static void BuyConsume(string title, string message, string[] buttons, string product)
	{
		dialogOpen = true;
		Say("dialog \"" + title + "\" " + message + " [" + string.Join("] [", buttons) + "]");
	}

	/// <summary>The player's answer: Yes quits; any other closes the dialog, clears Esc and restarts time.</summary>
	public static bool Answer(string button)
	{
		if(!dialogOpen) return false;
		dialogOpen = false;
		if(button == "Yes")
		{
			Application.Quit();
		}
		else
		{
			Esc = false;
			Time.timeScale = 1;
		}
		return true;
	}

	private static void Say(string what) { Console.WriteLine("[ad network] " + what); }
}
