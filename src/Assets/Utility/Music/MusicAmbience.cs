/*
 * Plays a looping ambience clip on a lazily created object. Play starts each clip at a random
 * offset. The volume comes from the profile's VolumeMusic setting, and at 0.1 or below the source
 * is also muted.
 */
using UnityEngine;

public class MusicAmbience : MonoBehaviour
{
	bool playing;		
	private static MusicAmbience _instance;
	public static MusicAmbience Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("MusicAmbience").AddComponent<MusicAmbience>();
				_instance.gameObject.AddComponent<AudioSource>();
				_instance.GetComponent<AudioSource>().loop = true;
			}
			return _instance;
		}
	}

	void Awake()
	{
		useGUILayout = false;
	}

	void Start()
	{
		SetVolume = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
	}

	public void Play(AudioClip clip)
	{		
		playing = true;
		GetComponent<AudioSource>().clip = clip;
		GetComponent<AudioSource>().time = Random.Range(0, clip.length);
		GetComponent<AudioSource>().Play();
	}

	public float SetVolume
	{
		set
		{
			if(value <= 1 && value >= 0)
			{
				GetComponent<AudioSource>().volume = value;				
				if(value <= 0.1 && !GetComponent<AudioSource>().mute)
					Mute = true;
				if(value > 0.1 && GetComponent<AudioSource>().mute)
					Mute = false;
			}
		}
	}	
	
	public bool Mute
	{
		set
		{
			GetComponent<AudioSource>().mute = value;
		}
	}

	public bool Playing
	{
		get
		{
			return playing;
		}
	}

	public static bool IsCreated
	{
		get
		{
			if(_instance == null)
				return false;
			return true;
		}
	}
}
