using UnityEngine;

public class BalanceJob : PriceBarter {
	public float timeForJob;

	public bool loopJob;	//работа останавливается таймером при потере интереса

	public bool hitLoop;//таймер останавливается если рабочий влезает на точку
	public float hitLoopMaxTimer;//через сколько время влезашка закончится
	public int hitLoopCountToEndJob;//через сколько влезашек закончится работа
	public float hitTimerPastEnd;//через какое время конец работы считается прохождением

	/// <summary>
	/// With cargo set, Worker credits the barter on the way back rather than when the job ends.
	/// </summary>
	public bool cargo;//имеет ли разгрузку
	public WorkerAnimation animRunToJob = WorkerAnimation.run;//анимация работника, при беге к точке задания
	public WorkerAnimation animRunToHome = WorkerAnimation.run;//при возвращении

	public bool hideInPoint;//прятать рабочего в точке задания
	public bool rotateInPoint;//поворачивать рабочего в точке задания
	/// <summary>
	/// Y angle in degrees, used only when rotateInPoint is set.
	/// </summary>
	public float rotateInPointY;
	/// <summary>
	/// Worker is placed at the job's inMove position with y forced to 0.
	/// </summary>
	public bool setInPoint;//меняем точку работника на точку входа задания 

	public WorkerAnimation animWorking;//анимация работника в точке задания
	public int scores;//получаемые очки за задание

	public bool showTimerWork;//показывать время выполнения задания
	public float timerWorkingFactory;

}
