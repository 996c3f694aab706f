// Stand-in for the Audio Toolkit sound library (a sound device): nothing is heard; what would play,
// pause or change volume is written to the log, so a run shows it.
using System.Collections.Generic;
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour, ISingletonMonoBehaviour where T : MonoBehaviour
{
	static T current;

	public static T Instance
	{
		get
		{
			if(current == null)
			{
				current = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(current.gameObject);
			}
			return current;
		}
	}

	public bool isSingletonObject { get { return (object)this == current; } }
}

public class AudioItem
{
	public float Volume = 1;
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	static Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	public static void Play(string audioID)
	{
		Debug.Log("[Audio] play " + audioID);
	}

	public static void Play(string audioID, float volume, float delay, float startTime)
	{
		Debug.Log("[Audio] play " + audioID + " in " + delay + " s");
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
		Debug.Log("[Audio] " + name + " volume " + volume);
	}

	public static float GetCategoryVolume(string name)
	{
		float volume;
		return categoryVolumes.TryGetValue(name, out volume) ? volume : 1;
	}

	public static void PauseAll(float fadeOut)
	{
		Debug.Log("[Audio] pause all");
	}

	public static void UnpauseAll(float fadeIn)
	{
		Debug.Log("[Audio] unpause all");
	}

	public static void PlayMusicPlaylist()
	{
		Debug.Log("[Audio] music playlist");
	}

	public static AudioItem GetAudioItem(string audioID)
	{
		// Always a new item with volume 1, whatever the ID. The real Audio Toolkit returns the
		// configured item, or null for an unknown ID.
		return new AudioItem();
	}

	public void InitializeAudioItems() { }
}
