/*
 * Holds localized text fields and exposes the most recently awakened instance through _this, which
 * Multilanguage destroys and replaces when the language changes.
 */
using UnityEngine;

public class Localization : MonoBehaviour 
{
	//===========================================================
	public string _welcome;
	public string _welcomeEnd;
	public string _playerName;
	public string[] _recordsNames;

	//===========================================================
	public static Localization _this;

	//===========================================================
	private void Awake()
	{
		_this = this;
	}
}
