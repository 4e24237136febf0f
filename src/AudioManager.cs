using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the clips once onto one object that outlives scene loads, with one source for the music and
/// one for the sounds; an unknown name plays nothing.
/// </summary>
public static class AudioManager
{
	private static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	private static AudioSource music;
	private static AudioSource sound;
	
	public static void Load(string[] names)
	{
		if(!music)
		{
			var go = new GameObject("AudioManager");
			Object.DontDestroyOnLoad(go);
			music = go.AddComponent<AudioSource>();
			sound = go.AddComponent<AudioSource>();
		}
		
		foreach(var name in names)
		{
			if(!clips.ContainsKey(name)) clips[name] = Resources.Load("Sounds/" + name) as AudioClip;
		}
	}
	
	// Unless restart is set, music that is already playing this clip goes on.
	public static void PlayMusic(string name, float delay, bool restart)
	{
		AudioClip clip;
		if(!clips.TryGetValue(name, out clip) || !clip || (music.clip == clip && !restart)) return;
		music.clip = clip;
		music.loop = true;
		music.PlayDelayed(delay);
	}
	
	public static void PlaySound(string name)
	{
		AudioClip clip;
		if(clips.TryGetValue(name, out clip) && clip) sound.PlayOneShot(clip);
	}
	
	public static void SetMusicVolume(float volume)
	{
		music.volume = volume;
	}
	
	public static void SetSoundVolume(float volume)
	{
		sound.volume = volume;
	}
}
