using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One-shot sounds on one source. A clip played again within its pause is dropped: with the 0.05 s
/// default, a repeat after 0.03 s is skipped and one after 0.06 s plays.
/// </summary>
public class Sound : MonoBehaviour {
	private const float PAUSE_DEFAULT = 0.05f;//время задержки
	private static float volume;//громкость

	private Dictionary<AudioClip, float> pauseSound = new Dictionary<AudioClip, float>();//список пауз

	private static Sound _instance;//экземпляр класса

	/// <summary>
	/// экземпляр класса
	/// </summary>
	private static Sound instance
	{
		get
		{//просто создаем новый объект в сцене
			// Not kept across scene loads; the next scene makes a new one.
			if (_instance == null)
			{
				GameObject s = new GameObject("Sound");
				_instance = s.AddComponent<Sound>();
				s.AddComponent<AudioSource>();
			}
			return _instance;
		}
	}

	void Awake () {
		useGUILayout = false;		
	}

	void Start()
	{
		// volume is static, so this stored level covers every static Play call.
		volume = Profile.GetFloat(Profile.Keys.VolumeSound, false);
		GetComponent<AudioSource>().volume = volume;
	}

	/// <summary>
	/// проиграть аудио клип
	/// </summary>
	/// <param name="clip">проигрышний клип</param>
	public static void Play(SoundBase clip)
	{
		#region pickClip
		AudioClip audio = ControllerSound._this.soundBase[(int)clip];

		#endregion
		Play(audio, PAUSE_DEFAULT);
	}
	public static void Play(SoundBase[] clips)
	{
		#region pickClip
		// Integer Random.Range excludes the top, so any entry can be picked. clips must not be
		// empty.
		int rnd = Random.Range(0, clips.Length);
		AudioClip audio = ControllerSound._this.soundBase[(int)clips[rnd]];
		
		#endregion
		Play(audio, PAUSE_DEFAULT);
	}
	public static void Play(AudioClip clip)
	{
		Play(clip, PAUSE_DEFAULT);
	}
	public static void Play(AudioClip[] clips)
	{
		#region pickClip
		int rnd = Random.Range(0, clips.Length);
		#endregion
		Play(clips[rnd], PAUSE_DEFAULT);
	}

	/// <summary>
	/// проиграть аудио клип
	/// </summary>
	/// <param name="audio">проигрышний клип</param>
	/// <param name="pause">пауза перед повторением</param>
	public static void Play(AudioClip audio, float pause)
	{
		bool canPlay = false;
		if (instance.pauseSound.ContainsKey(audio))
		{//если в списке пауз присутствует
			if(Time.realtimeSinceStartup > instance.pauseSound[audio] + pause)
			{//если прошла пауза то разрешем проиграть						
				canPlay = true;
				// Removed here and added back below with the new start time.
				instance.pauseSound.Remove(audio);//удаляем из списка паузы
			}
		}
		else
		{//если нету то разрешаем проиграть
			canPlay = true;
		}
		// At 0.1 or lower nothing plays, and the last play time stays as it was.
		if(volume <= 0.1)
			canPlay = false;
		if (canPlay)
		{//если можно то проигрываем
			if (!instance.pauseSound.ContainsKey(audio))
			{//если не ввиде паузы то добавляем
				instance.pauseSound.Add(audio, Time.realtimeSinceStartup);
			}
			else
			{//если ввиде паузы то обновляем
				instance.pauseSound[audio] = Time.realtimeSinceStartup;
			}
			//проигрываем
			instance.GetComponent<AudioSource>().PlayOneShot(audio);
		}		
	}

	/// <summary>
	/// установка громкости
	/// </summary>
	public static float SetVolume
	{
		set
		{
			// Values outside 0..1 are ignored, not clamped.
			if(value <= 1 && value >= 0)
			{
				instance.GetComponent<AudioSource>().volume = value;
				volume = value;
			}
		}
	}

	/// <summary>
	/// получание громкости
	/// </summary>
	public static float GetVolume
	{
		get
		{
			return volume;
		}
	}

	/// <summary>
	/// выключение-включение всех звуков в игре
	/// </summary>
	public static bool Mute
	{
		set
		{
			instance.GetComponent<AudioSource>().mute = value;
		}
	}
}
