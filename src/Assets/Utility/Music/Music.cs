/*
 * Runs a single persistent music player that fades one looping AudioSource in and out. GetMusic
 * creates it lazily on a DontDestroyOnLoad object. PlaySmooth starts a clip at zero volume and
 * fades it up to levelVolume. PlayReplace and StopSmooth fade down; when a replacement is pending,
 * SmoothCikl starts it at zero volume and fades it up. Fades move speedForSmooth volume units per
 * second of TimePause.deltaTime; at speed 0.2 a fade from 1 takes 5 s.
 */
using UnityEngine;

public class Music : MonoBehaviour
{	
	public float volume;
	/// <summary>
	/// Target volume for fade-ins, read from the profile's VolumeMusic setting in Start.
	/// </summary>
	public float levelVolume;
	bool smoothPlay;
	bool playing;
	AudioClip clipForReplace;
	float setTime;
	bool replaceRndTime;
	float speedForSmooth;

	static Music music;

	public static Music GetMusic()
	{		
		if (music == null)
		{
			GameObject m = new GameObject("Music");
			DontDestroyOnLoad(m);
			music = m.AddComponent<Music>();
			m.AddComponent<AudioSource>();
			m.GetComponent<AudioSource>().loop = true;
		}
		
		return music;
	}
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start()
	{
		levelVolume = Profile.GetFloat(Profile.Keys.VolumeMusic, false);
	}
	
	void Update()
	{
		SmoothCikl();
	}

	void SmoothCikl()
	{
		if(smoothPlay)
		{//подключаем
			if(volume < levelVolume)
			{
				volume += TimePause.deltaTime * speedForSmooth;
				if(volume >= levelVolume)volume = levelVolume;
				GetComponent<AudioSource>().volume = volume;
			}
		}
		else
		{//отключаем				
			// Checking clipForReplace keeps the loop running even at volume 0, so a pending clip
			// still starts.
			if(volume > 0 || clipForReplace != null)
			{
				volume -= TimePause.deltaTime * speedForSmooth;
				if(volume <= 0)
				{
					volume = 0;
					//если надо проигрываем заменяемую музыку
					if(clipForReplace != null)
					{
						Play(clipForReplace);
						// Play leaves smoothPlay false, so this flip turns it true and the new
						// clip fades in.
						smoothPlay = !smoothPlay;
						if(replaceRndTime)
						{
							GetComponent<AudioSource>().time = Random.Range(0, clipForReplace.length);
						}
						clipForReplace = null;
					}
				}
				GetComponent<AudioSource>().volume = volume;
			}
		}
	}

	public void PlaySmooth(AudioClip clip, bool rndTimeStart, float speedSmooth)
	{
		speedForSmooth = speedSmooth;
		volume = 0;
		GetComponent<AudioSource>().volume = 0;
		Play(clip);
		smoothPlay = true;
		if(rndTimeStart)
		{
			GetComponent<AudioSource>().time = Random.Range(0, clip.length);
		}
	}

	public void PlayReplace(AudioClip clip, bool rndTimeStart, float speedSmooth)
	{
		// Clamping makes a fade-down start no higher than the target level.
		volume = Mathf.Min(volume, levelVolume);
		speedForSmooth = speedSmooth;
		smoothPlay = false;
		playing = false;
		replaceRndTime = rndTimeStart;
		clipForReplace = clip;
	}

	public void StopSmooth(float speedSmooth)
	{
		volume = Mathf.Min(volume, levelVolume);
		speedForSmooth = speedSmooth;
		smoothPlay = false;
		playing = false;
		clipForReplace = null;
	}

	void Play(AudioClip clip)
	{
		volume = 0;
		smoothPlay = false;
		playing = true;
		GetComponent<AudioSource>().clip = clip;
		GetComponent<AudioSource>().Play();
	}

	public float SetVolume
	{
		set
		{
			if(value <= 1 && value >= 0)
			{
				levelVolume = value;
				volume = value;				
				GetComponent<AudioSource>().volume = value;				
				// At 0.1 or below the source is muted as well.
				if(value <= 0.1 && !GetComponent<AudioSource>().mute)
					Mute = true;
				if(value > 0.1 && GetComponent<AudioSource>().mute)
					Mute = false;
			}
		}
	}
	
	bool Mute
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

	public static bool MuteGlobal
	{
		set
		{
			GetMusic().Mute = value;
		}
	}

	public static bool IsCreated
	{
		get
		{
			if(music == null)
				return false;
			return true;
		}
	}
}
