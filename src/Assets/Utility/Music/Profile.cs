/*
 * Stores game settings and per-profile progress in PlayerPrefs. Key names are the Keys enum names;
 * per-profile keys get a "profile#" prefix, with up to MAX_PROFILE profiles. Getters call Default
 * first, which writes a default only for a key that is missing. Setters save at once. Per-level
 * data is kept as strings: bool lines hold one '0' or '1' per level, and int lines hold numbers
 * between 's' separators.
 */
using UnityEngine;
using System.Collections;

public static class Profile
{
	//константы
	private const int MAX_PROFILE = 10; 
	public const int MAX_LEVEL = 40;
	public const string CHEATCODE = "cheatcode";

	//список параметров игры
	public enum Keys 
	{
		FullScreen,
		ResolutionWidth,
		ResolutionHeight,
		VolumeMusic,
		VolumeSound,
		ActiveProfile,
		PlayerName,
		LevelOpen,					//массив открытых уровней
		LevelEnd,					//массив пройденных уровней
		LevelFastEnd, 				//массив уровней пройденных на скорость
		LevelScores, 				//массив очков на уровне
		PlayerScores,				//общее кол-во очков за все времы игры
		FirstShowHistory, 			//первый показ истории великой битвы
		FirstShowHistorySelectLevel, //первый показ истории выбора уровня
		FirstShowOverFastHistory,	//первый показ истории перезадания
		EndGame,					//прошел --- до конца
		GameModeFirstOpenPanel,		//показ панели битвы при неоткрытом уровнеbool
		GameModeMulticlick,			//режим мультиклика
		GameModeNoTime,				//режим без времени
		MultilanguageShowSelectScene, //показывать сцену при входе в игру
		MultilanguageTicLang		//номер языка по умолчанию
	};

	//вывод ключа
	private static string GetKeyName(Keys k, int nomber)
	{
		// Profile 2 with PlayerName gives "2#PlayerName".
		return nomber.ToString() + "#" + k.ToString();
	}

	//вывод ключа			
	private static string GetKeyActive(Keys k, bool activePlayer)
	{
		// Global settings such as VolumeMusic use the bare enum name. Per-player keys use the
		// active profile's number as a prefix, and reading ActiveProfile may itself create profile
		// 0.
		string res = k.ToString();

		if(activePlayer)
			res = ActiveProfile.ToString() + "#" + k.ToString();

		return res;
	}

	//вывод ключа
	private static string GetKeyActive(Keys k, int id)
	{
		return id.ToString() + "#" + k.ToString();
	}	

	//установка дефолтовых параметров
	private static void Default(Keys k, bool activePlayer)
	{
		// Keys without a branch here (EndGame, PlayerName) get no default, so PlayerPrefs returns
		// 0 or an empty string for them.
		if(!PlayerPrefs.HasKey(GetKeyActive(k, activePlayer)))
		{
			if(k == Keys.FullScreen )
				Profile.SetBool(k, true, false);

			if(k == Keys.ResolutionWidth )
				Profile.SetInt(k, Screen.currentResolution.width, false);

			if(k == Keys.ResolutionHeight )
				Profile.SetInt(k, Screen.currentResolution.height, false);

			if(k == Keys.VolumeMusic)
				Profile.SetFloat(k, 1, false);

			if(k == Keys.VolumeSound )
				Profile.SetFloat(k, 1, false);

			if(k == Keys.ActiveProfile)
			{
				// The name is "Player" unless a Localization instance supplies one; CreatePlayer
				// also makes profile 0 active.
				string name = "Player";
				if(Localization._this != null)
					name = Localization._this._playerName;

				CreatePlayer(name, 0);
			}
			if(k == Keys.GameModeFirstOpenPanel)
				Profile.SetBool(k, false, true);

			if(k == Keys.GameModeMulticlick)
				Profile.SetBool(k, true, true);

			if(k == Keys.GameModeNoTime)
				Profile.SetBool(k, false, true);

			if(k == Keys.FirstShowHistory)
				Profile.SetBool(k, false, true);
			
			if(k == Keys.FirstShowHistorySelectLevel)
				Profile.SetBool(k, false, true);

			if(k == Keys.LevelOpen)
			{
				// Only level 0 starts open, in a line of MAX_LEVEL characters.
				Profile.SetLineBool(k, 0, true, MAX_LEVEL, true);
				// SetLineBool goes through DeffaultLineBool rather than Default, so this doesn't
				// re-enter Default.
				if(IsCheatcode())
					Cheatcode();
			}

			if(k == Keys.LevelEnd)
				Profile.SetLineBool(k, 0, false, MAX_LEVEL, true);

			if(k == Keys.LevelFastEnd)
				Profile.SetLineBool(k, 0, false, MAX_LEVEL, true);

			if(k == Keys.LevelScores)
				Profile.SetLineInt(k, 0, 0, MAX_LEVEL, true);

			if(k == Keys.PlayerScores)
				Profile.SetInt(Keys.PlayerScores, 0, true);

			if(k == Keys.FirstShowOverFastHistory)
				Profile.SetBool(k, false, true);

			if(k == Keys.MultilanguageShowSelectScene)
				Profile.SetBool(k, false, false);

			if(k == Keys.MultilanguageTicLang)
				Profile.SetInt(k, 0, false);
		}
	}

	//установка флага
	public static void SetBool(Keys k, bool flag, bool activePlayer)
	{		
		// Flags are stored as the ints 1 and 0.
		if(flag)
			PlayerPrefs.SetInt(GetKeyActive(k, activePlayer), 1);
		else 
			PlayerPrefs.SetInt(GetKeyActive(k, activePlayer), 0);
		PlayerPrefs.Save();
	}

	//получить флаг
	public static bool GetBool(Keys k, bool activePlayer = true)
	{
		Default(k, activePlayer);
		// Any stored value other than 1 reads as false.
		if(PlayerPrefs.GetInt(GetKeyActive(k, activePlayer)) == 1)
			return true;
		return false;
	}

	//установить целочисленное значение
	public static void SetInt(Keys k, int i, bool activePlayer = true)
	{
		PlayerPrefs.SetInt(GetKeyActive(k, activePlayer), i);
		PlayerPrefs.Save();
	}

//получить целочисленное значение
	public static int GetInt(Keys k, bool activePlayer)
	{
		Default(k, activePlayer);
		return PlayerPrefs.GetInt(GetKeyActive(k, activePlayer));
	}

	//получить целочисленное значение
	public static int GetInt(Keys k, int id)
	{
		// No defaults are applied here; a missing key reads as 0.
		string key = GetKeyActive(k, id);
		if(!PlayerPrefs.HasKey(key))
			return 0;
		return PlayerPrefs.GetInt(key);
	}

	//установить не целочисленное значение
	public static void SetFloat(Keys k, float f, bool activePlayer)
	{
		PlayerPrefs.SetFloat(GetKeyActive(k, activePlayer), f);
		PlayerPrefs.Save();
	}

	//получить не целочисленное значение
	public static float GetFloat(Keys k, bool activePlayer)
	{
		Default(k, activePlayer);
		return PlayerPrefs.GetFloat(GetKeyActive(k, activePlayer));
	}

	//активный профиль
	public static int ActiveProfile 
	{ 			
		set
		{
			// Values outside 0 to MAX_PROFILE-1 are ignored without notice.
			if(value >= 0 && value < MAX_PROFILE)
				SetInt(Keys.ActiveProfile, value, false);
		}
		get
		{
			// The first read with nothing stored runs Default, which creates profile 0.
			return GetInt (Keys.ActiveProfile, false);
		}
	}

	//получить список имен	
	public static string[] GetNames()
	{
		Default(Keys.ActiveProfile, false);
		// The array index is the profile number; empty slots come back as empty strings.
		string[] names = new string[MAX_PROFILE];
		for(int i = 0; i < names.Length; i++)
			if(!PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, i)))
				names[i] = string.Empty;
			else
				names[i] = PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, i));

		return names;
	}

	//получить имя ддя нужного профиля
	public static string GetName(int nomberProfile)
	{
		return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, nomberProfile));
	}

	//правильность имени игрока
	public static bool NameCorrect(string name)
	{
		if(name != string.Empty && name.Length > 0)
			return true;
		return false;
	}

	//установить активное имя
	public static string Name
	{
		set
		{
			// The name is written under the current ActiveProfile, so CreatePlayer must set the
			// profile first.
			PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, ActiveProfile), value);
			PlayerPrefs.Save();
		}
		get
		{
			return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, ActiveProfile));
		}
	}

	//переименование профиля
	public static void NameRename(int nomberProfile, string newName)
	{
		if(PlayerIs(nomberProfile))
		{
			PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, nomberProfile), newName);
			PlayerPrefs.Save();
		}
	}

	//проверка имени
	public static bool PlayerIs(int nomber)
	{
		return PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, nomber));
	}

	//создать игрока
	public static void CreatePlayer(string name, int nomberProfile)
	{
		ActiveProfile = nomberProfile;		
		Name = name;
	}

	//установка линейного флага
	public static void SetLineBool(Keys k, int numId, bool flag, int lengthLine, bool activePlayer = true)
	{
		string key = GetKeyActive(k, activePlayer);
		// Creates the line as lengthLine zeros if it is missing. An index at or past the stored
		// line's length changes nothing.
		DeffaultLineBool(k, lengthLine, activePlayer);
		string line = PlayerPrefs.GetString(key);
		string newLine = string.Empty;
		// Rebuilds the string with one character swapped: "000" with numId 1 and flag true becomes
		// "010".
		for(int i = 0; i < line.Length; i++)
		{
			if(numId != i)
				newLine += line[i];
			else
			{
				if(flag)
					newLine += "1";
				else 
					newLine += "0";
			}
		}
		PlayerPrefs.SetString(key, newLine);
		PlayerPrefs.Save();
	}

	//взять линейный флаг
	public static bool[] GetLineBool(Keys k, bool activePlayer)
	{
		string key = GetKeyActive(k, activePlayer);
		Default(k, activePlayer);
		string line = PlayerPrefs.GetString(key);
		// The array is as long as the stored line, MAX_LEVEL for the level lines.
		bool[] arr = new bool[line.Length];
		for(int i = 0; i < arr.Length; i++)
		{
			if(line[i].ToString() == "1")
				arr[i] = true;
			else 
				arr[i] = false;
		}
		return arr;
	}	

	//дефаульная установка линейного флага
	private static void DeffaultLineBool(Keys k, int lengthLine, bool activePlayer)
	{
		if(!PlayerPrefs.HasKey(GetKeyActive(k, activePlayer)))
		{
			string res = "0";
			for(int i = 1; i < lengthLine; i++)
			{
				res += "0";
			}
			PlayerPrefs.SetString(GetKeyActive(k, activePlayer), res);
			PlayerPrefs.Save();
		}
	}

	//установка линейного значения(0s0s0s0s0s)
	public static void SetLineInt(Keys k, int numId, int val, int lengthLine, bool activePlayer = true)
	{		
		string key = GetKeyActive(k, activePlayer);
		// DeffaultLineInt writes the key before GetLineInt runs, so the Default call inside it
		// finds the key and doesn't re-enter SetLineInt.
		DeffaultLineInt(k, lengthLine, activePlayer);
		int[] arr = GetLineInt(k, activePlayer);
		// With arr {0,5,0}, numId 2 and val 7, the new line is "s0s5s7s".
		string res = "s";
		for(int i = 0; i < arr.Length; i++)
		{
			if(i != numId)
				res += arr[i].ToString();
			else
				res += val;
			res += "s";
		}
		PlayerPrefs.SetString(key, res);
		PlayerPrefs.Save();
	}

	//взять линейный массив
	public static int[] GetLineInt(Keys k, bool activePlayer = true)
	{
		string key = GetKeyActive(k, activePlayer);
		Default(k, activePlayer);

		string str = PlayerPrefs.GetString(key);		
		ArrayList arr = new ArrayList();
		string add = string.Empty;
		// Each 's' before the last character starts a number that runs to the next 's': "s12s3s"
		// gives {12,3}.
		for(int i = 0; i < str.Length - 1; i++)
		{
			if(str.Substring(i, 1) == "s")
			{
				int nm = 1;
				add = string.Empty;
				while(str.Substring(i + nm, 1) != "s")
				{
					add += str.Substring(i + nm, 1);
					nm++;
				}
				arr.Add(int.Parse(add));
			}
		}
		return  (int[])arr.ToArray(typeof(int));
	}	

	//дефаульная установка линейного массива
	private static void DeffaultLineInt(Keys k, int lengthLine, bool activePlayer)
	{
		if(!PlayerPrefs.HasKey(GetKeyActive(k, activePlayer)))
		{
			// A lengthLine of 3 gives "s0s0s0s".
			string res = "s0s";
			for(int i = 1; i < lengthLine; i++)
			{
				res += "0s";
			}
			PlayerPrefs.SetString(GetKeyActive(k, activePlayer), res);
			PlayerPrefs.Save();
		}
	}

	//можно удалить профиль 
	//удаляется имя игрока и все данные профиля по уровням, истории и режимам игры
	public static void Delete(int nomberProfile)
	{
		// Deletes only a profile whose name key exists, then removes its name and the listed
		// per-profile keys.
		if(PlayerIs(nomberProfile))
		{
			PlayerPrefs.DeleteKey(GetKeyName(Keys.PlayerName, nomberProfile));

			string key = GetKeyName(Keys.LevelOpen, nomberProfile);
			if(PlayerPrefs.HasKey(key))
				PlayerPrefs.DeleteKey(key);
			key = GetKeyName(Keys.LevelEnd, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);

			key = GetKeyName(Keys.FirstShowHistory, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);				

			key = GetKeyName(Keys.FirstShowHistorySelectLevel, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);

			key = GetKeyName(Keys.FirstShowOverFastHistory, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);	

			key = GetKeyName(Keys.EndGame, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);	

			key = GetKeyName(Keys.GameModeFirstOpenPanel, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);

			key = GetKeyName(Keys.GameModeMulticlick, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);	

			key = GetKeyName(Keys.GameModeNoTime, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);		

			key = GetKeyName(Keys.LevelFastEnd, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);

			key = GetKeyName(Keys.LevelScores, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);	

			key = GetKeyName(Keys.PlayerScores, nomberProfile);
			if(PlayerPrefs.HasKey(key))PlayerPrefs.DeleteKey(key);	

			PlayerPrefs.Save();

			// When the active profile is deleted, the lowest named slot becomes active; if none is
			// left, ActiveProfile keeps the deleted number.
			if(ActiveProfile == nomberProfile)
			{
				string[] names = GetNames();
				for(int i = 0; i < MAX_PROFILE; i++)
				{
					if(names[i] != string.Empty)
					{
						ActiveProfile = i;
						break;
					}
				}
			} 
		}
	}

	//открыть все уровни (Профиль называем cheatcode)
	public static bool IsCheatcode()
	{
		// Compares the active profile's name with CHEATCODE.
		if(Name == CHEATCODE)
			return true;
		return false;
	}
	private static void Cheatcode()
	{
		// Starts at 1 because level 0 is already open; each call saves on its own.
		for(int i = 1; i < MAX_LEVEL; i++)
			SetLineBool(Keys.LevelOpen, i, true, MAX_LEVEL, true);
	}
}
