/*
 * Drives the train's rent cycle. After play starts, a random wait runs first, then a timeline
 * grows each frame up to balance._rentTimeLine. A horn sounds five seconds before the end, and
 * then GoTrain sends the train off. rate exposes progress from 0 to 1. A broken semaphore or a
 * finished level freezes the cycle, and StartTimer begins a new random wait that resets the
 * timeline and rate.
 */
using UnityEngine;


public class ControllerRent : MonoBehaviour
{
	public BalanceGame balance;

	public AudioClip clipCoins;//звук оплаты ренты
	public AudioClip clipTootBig;
	float timeLine;	// время до оплаты железнодорожной ренты
	float timerRndToMove;	//рандомное ожидание перед движением локомотива

	bool finished;
	bool isRndToMove;

	public static ControllerRent _this;

	bool isRent;
	bool soundDistance;

	Train train;

	void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    void Start ()
	{
		train = Train.Get();
		isRent = BalanceLevel._this.isRent;

		if(isRent)
		{
			GenerateRndTimeToMove();
		}

    }

	float rate;
	
	public static float GetRate {get{return _this.rate;}}

	bool finishedLevel;

	void Update ()
	{
		if(GUILevelTimer.ClickToStart && isRent && !BalanceLevel._this.SimaphoreRepair && !finishedLevel)
		{
			// finished stays true after GoTrain until the next random wait begins, so the train is
			// not sent again every frame.
			if(!finished && !isRndToMove)
			{
				if((timeLine += Time.deltaTime) >= balance._rentTimeLine)
				{
					GoTrain();
				}
				else if(timeLine >= balance._rentTimeLine - 5 && !soundDistance)
				{
					soundDistance = true;
					Sound.Play(clipTootBig);
				}

				// With a 30-second timeline, rate is 0.5 after 15 seconds.
				rate = timeLine / balance._rentTimeLine;
			}

			if(isRndToMove)
			{
				if((timerRndToMove -= Time.deltaTime) <= 0)
				{
					isRndToMove = false;
					finished = false;
					rate = 0;
					timeLine = 0;
				}
			}
		}
	}
	
	public  void EndRepairSimaphore()
	{
		BalanceLevel._this.SimaphoreRepair = false;
		// Places the timeline two seconds before its end, so an unfinished cycle sends the train
		// about two seconds after the repair.
		timeLine = balance._rentTimeLine - 2;
		rate = timeLine / balance._rentTimeLine;
		isRndToMove = false;
	}
	
	public void ActivateRent()
	{
		BalanceLevel._this.isRent = true;
		isRent = true;
		// A full timeline makes the next running frame call GoTrain at once, unless a random wait
		// is active.
		timeLine = balance._rentTimeLine;
	}

	public void GoTrain()
	{
		finished = true;
		soundDistance = false;
		train.Go();
    }

	public bool Stop()
	{
		return finished;
	}

	public void FinishedLevel()//при достижении счета, переходим на карту и блокируем дальшнейшее действие
	{
		finishedLevel = true;
	}

	public bool IsFinishedLevel()
	{
		return finishedLevel;
	}

	public void StartTimer()
	{
        GenerateRndTimeToMove();
	}

	void GenerateRndTimeToMove()
	{
		timerRndToMove = Random.Range(balance._rentMinRndTimeToMove, balance._rentMaxRndTimeToMove);

		isRndToMove = true;
		finished = false;
	}

	public void StartMoveTrainOnLevel()
	{


	}


    public void PayRent()
    {
        Sound.Play(clipCoins);
        Bank.IncGoods(Goods.Cash, BalanceLevel._this.GetRentOnLevel());
    }


	public static ControllerRent Get()
	{
		return GameObject.FindGameObjectWithTag("Rent").GetComponent<ControllerRent>();
	}
}
