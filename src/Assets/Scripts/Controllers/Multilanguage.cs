/*
 * Switches the game language by index: Set stores the index in Profile, copies that bank's
 * textures onto its materials and, when loadText is on, replaces the live Localization object with
 * the prefab at the same index. Start reapplies only the text for the stored index, not the bank
 * textures.
 */
using UnityEngine;

public class Multilanguage : MonoBehaviour 
{
	//===========================================================
	public MultilanguageBank[] banks;
	public bool loadText;
	public GameObject[] localizations;

	//===========================================================
	private static Multilanguage _this;

	//===========================================================
	private void Awake()
	{
		_this = this;
	}

	//===========================================================
	private void Start()
	{
		// язык при запуске игры
		UpdateText(Profile.GetInt(Profile.Keys.MultilanguageTicLang, false));
	}

	//===========================================================
	private void OnDestroy()
	{
		_this = null;
	}

	//===========================================================
	// установка текстур на все банки
	public static void Set(int id)
	{
		// With no live instance this does nothing, so the choice is not stored either.
		if (_this != null)
		{
			Profile.SetInt(Profile.Keys.MultilanguageTicLang, id, false);
			_this.banks[id].Set();
			// замена текста
			UpdateText(id);
		}
	}
	
	//===========================================================
	// обновление текста
	private static void UpdateText(int id)
	{
		// замена текста
		if (_this.loadText)
		{
			Destroy(Localization._this.gameObject);
			Instantiate(_this.localizations[id]);
		}
	}
	

}
