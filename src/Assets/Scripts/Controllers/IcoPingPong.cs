using UnityEngine;

// меняет иконку задействованную в GUI с заданным интервалом
public class IcoPingPong : MonoBehaviour 
{
	//===========================================================
	public Renderer ico;
	/// <summary>
	/// Running the Play setter below rather than assigning play means a scene that starts with play
	/// false also hides the icon and resets the timer.
	/// </summary>
	public bool play;

	//===========================================================
	private float timerIco;

	//===========================================================
	private void Start()
	{
		Play = play;
	}

	//===========================================================
	private void Update() 
	{
		// пишется значек на табло
		if (play)
		{
			// конец
			timerIco += Time.deltaTime;
			// Toggles every 0.8 s, so one full on/off blink takes 1.6 s.
			if (timerIco >= 0.8f)
			{
				timerIco = 0;
				// стираем значек
				ico.enabled = ! ico.enabled;
			}
		} // конец работы сообщения
	}

	//===========================================================
	//=============== интерфейс  ================================
	//===========================================================
	public bool Play
	{
		get { return play; }
		set
		{
			if (value == false)
			{ // стирание экрана
				// Stopping always leaves the icon hidden, never frozen in whatever state the blink
				// had reached.
				ico.enabled = false;	
			} // конец 
			timerIco = 0;
			play = value;
		}
	}
}
