/*
 * Releases help envelopes one at a time. JobMail objects register into a free list. While play
 * runs and the level is not finished, Update waits a random interval, shows a random free envelope
 * and takes it out of the list, keeping at most BalanceLevel.countMailBox shown. ToFreeList
 * returns an envelope and frees a slot, and ShowInHelp shows a given envelope at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerJobMail : MonoBehaviour
{
	List<JobMail> listMail = new List<JobMail>();

	float timerToShow;// период отображения конвертов

	public bool helpMode;

	bool activate;
	int countShow;

	static ControllerJobMail _this;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    void Start()
	{
		// The first envelope comes after half the normal period.
		timerToShow = BalanceLevel._this.timerToShowMailBox/2;
	}

	void Update()
	{
		if(!helpMode && GUILevelTimer.ClickToStart && !ControllerRent._this.IsFinishedLevel())
		{
			if(countShow < BalanceLevel._this.countMailBox)
			{
				if(listMail.Count > 0)
				{
					if((timerToShow -= Time.deltaTime) <= 0)
					{
						JobMail _mail = listMail[Random.Range(0,listMail.Count)];
						_mail.Show = true;
						listMail.Remove(_mail);
						// The float Random.Range includes both ends, so with timerToShowMailBox 4
						// the next wait is between 3 and 6 seconds.
						timerToShow = Random.Range(BalanceLevel._this.timerToShowMailBox - 1, BalanceLevel._this.timerToShowMailBox + 2);
						countShow ++;
					}
				}
			}
		}
	}

	public static void Add(JobMail m)
	{
		_this.listMail.Add(m);
	}

	public static void ToFreeList(JobMail m)
	{
		_this.listMail.Add(m);
		_this.countShow --;
	}

	public static void ShowInHelp(JobMail mail)	//при активации помощи добавить конверт, вытаскиваем конверт и в список для снова
	{
		_this.helpMode = false;
		_this.listMail.Remove(mail);
		_this.countShow ++;
		mail.Show = true;
	}

	public static void HelpModeOff()	//при закрытии помощи позволяем вытаскивать конверты по одному
	{
		_this.helpMode = false;
	}
}
