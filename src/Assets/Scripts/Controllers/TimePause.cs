/*
 * Pauses the game by setting Time.timeScale, and provides a deltaTime that keeps counting real
 * time while paused, when Unity's own Time.deltaTime is zero. Update measures that real time
 * between its own calls, so readers get the interval ending at its last run.
 */
using UnityEngine;

public class TimePause : MonoBehaviour 
{
	//===========================================================
	private static bool pause;
	private static float _deltaTime;
	private float ltime;
	private float dtime;

	//===========================================================
	public static float deltaTime
	{
		get
		{
			// отдаем врямя из статики
			if (pause) return _deltaTime;
			// если на паузе отдаем деллу или 0
			return Time.deltaTime; // время симулируется
		}
	}
	
	//===========================================================
	public static bool Pause
	{
		get { return pause; }
		
		set 
		{ 
			// установка паузы
			if (value) Time.timeScale = 0; 
			else Time.timeScale = 1;
			
			pause = value; 
		}
	}
	
	//===========================================================
	private void Awake()
	{
		_deltaTime = 0;
		Pause = false;
		useGUILayout = false;
	}
	
	//===========================================================
	private void Update()
	{
		
		
		// ltime starts at 0, so the first measured interval is the whole time since startup.
		dtime = Time.realtimeSinceStartup - ltime;
		ltime = Time.realtimeSinceStartup;
		
		// сохраняем время при паузе
		_deltaTime = dtime;
	}
}
