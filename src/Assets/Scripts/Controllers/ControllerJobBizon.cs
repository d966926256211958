/*
 * Schedules bizon appearances. Each Bizon registers itself through Add. Once play has started, the
 * level has bizons and the train is stopped, Update counts down a random delay and activates one
 * random registered bizon. Only one bizon shows at a time, and Del clears the showing flag when
 * that bizon deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerJobBizon : MonoBehaviour
{
	public BalanceGame balance;
	float timerToShow;
	bool showing;
	Train train;

	List<Bizon> listBizon = new List<Bizon>();
	static ControllerJobBizon _this;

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
		timerToShow = Random.Range(balance._timerToShowBizonFrom, balance._timerToShowBizonTo);
		train = Train.Get();
    }

	void Update()
	{
		if(!showing && BalanceLevel._this.isBizon && !train.IsMoving() && GUILevelTimer.ClickToStart && listBizon.Count > 0)
		{
			if((timerToShow -= Time.deltaTime) <= 0)
			{
				showing = true;
				// The integer Random.Range excludes its upper bound, so the index stays within 0
				// to Count-1.
				listBizon[Random.Range(0,listBizon.Count)].ActivateBizon = true;

				timerToShow = Random.Range(balance._timerToShowBizonFrom, balance._timerToShowBizonTo);

			}
		}
	}

	public static void Add(Bizon b)
	{
		_this.listBizon.Add(b);
	}

	public static void Del()
	{
		_this.showing = false;
	}
}
