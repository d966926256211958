/*
 * Shows the time since the current scene loaded as minutes and seconds in the top-left corner, and
 * logs it when the application quits.
 */
using UnityEngine;

public class TimerPlaying : MonoBehaviour 
{
	//===========================================================
	private void Start () 
	{
	
	}
	
	//===========================================================
	private void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 70, 20), GetTime());
	}
	
	//===========================================================
	private void OnApplicationQuit()
	{
		Debug.Log("Timer: " + GetTime());
	}
	
	//===========================================================
	// конвертирование времени в строку
	private string GetTime()
	{
		float time = Time.timeSinceLevelLoad;

		int min = (int)(time / 60);
		int sec = (int)time - 60 * min;
		
		// Seconds are padded to two digits; for example, 125.7 s gives min 2, sec 5 and "2:05".
		if (sec < 10) return string.Empty + min + ":0" + sec;
		else return string.Empty + min + ":" + sec;
	}
}
