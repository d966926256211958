/*
 * Shows a loading screen with animated dots and, after a delay, loads the scene held in Level.
 * Setting Level from elsewhere unpauses, stores the name and opens the "Loading" scene that runs
 * this script.
 */
using UnityEngine;

// скрипт загрузки с прогрессом
public class Loading : MonoBehaviour 
{
	//===========================================================
	public Renderer[] dots;
	public Renderer[] fones;
	public TextMesh ver;

	private static string levelName = string.Empty;
	private static bool firstLoading = true;
	
	//===========================================================
	private float timer;
	private int countDot;
	private bool load;
	private float timerToLoading = 2;
	
	//===========================================================
	private void Start()
	{
		// fones needs at least four entries: 0 and 1 are shown on the first load only, and 2 and 3
		// on later loads.
		for (int i = 0; i < 4; i++) fones[i].enabled = false;

		if (firstLoading == true)
		{
			for (int i = 0; i < 2; i++) fones[i].enabled = true;
			timerToLoading = 3;
			firstLoading = false;
		}
		else
		{
			ver.text = string.Empty;
			for (int i = 2; i < 4; i++) fones[i].enabled = true;
		}
	}

	// обновление
	private void Update()
	{
		if (load == false)
		{
			// The delay uses TimePause.deltaTime, so it still counts while the game is paused.
			timerToLoading -= TimePause.deltaTime;
			if (timerToLoading <= 0)
			{
				if (Level != string.Empty) 
					Application.LoadLevelAsync(Level);

				load = true;
			}
		}
		
		// проигрывание точек	
		timer += TimePause.deltaTime;
		if (timer >= 0.2f)
		{
			timer = 0;
			countDot++;
			// countDot cycles 0, 1, 2, 3 every 0.2 s and dots below it are lit; for example,
			// countDot 2 lights dots 0 and 1.
			if (countDot > 3) countDot = 0;
			for (int i = 0; i < dots.Length; i++)
			{
				dots[i].enabled = i < countDot;
			}
		}
	}
	
	//===========================================================
	public static string Level
	{
		get 
		{ 
			if (levelName == string.Empty) levelName = Scenes.NameMenu;
			return levelName; 
		}
		
		set
		{
			TimePause.Pause = false;
			levelName = value;
			Application.LoadLevel("Loading");
		}
	}
}
