/*
 * Drives one mission panel from the BalanceMission block chosen by blockID. A job mission counts
 * down as its jobs end, or shows a job's stage order instead. A goods mission counts down toward a
 * target stock and takes that stock from the bank when it is reached. Each mission kind registers
 * with Statistic.countMission in Start, and each completion decrements it. The last completion
 * opens the congratulations screen and stops the level timer. Hovering or pressing the panel shows
 * pointers on unfinished jobs.
 */
using UnityEngine;

public class MissionBlock : MonoBehaviour {
	public int blockID;
	
	public MGUINumberCollectionLine num;
	public MeshFilter text;
	public MeshFilter pixel;
	public Mesh pixelGreen;
	public Renderer renderLeft;
	public Renderer lineClose;
	public Renderer[] listRender;

	
	int				count;
	int				oldCountGoods;
	
	public bool			endMission = false;
	
	BalanceMissionBlock	balance;
	MGUIButton			button;

	bool				showingPointers = false;

	void				Awake() {
		button = GetComponent<MGUIButton>();
	}
	
	void				Start () {
		// Requires an object tagged BalanceMission in the scene with a block entry at index
		// blockID.
		balance = GameObject.FindGameObjectWithTag("BalanceMission").GetComponent<BalanceMission>().block[blockID];
		Show = false;
		pixel.GetComponent<Renderer>().enabled = false;
		if (balance.activate)
		{
			Show = balance.activate;
			pixel.GetComponent<Renderer>().enabled = balance.activate;

			button.eventCursorOnButton += CursorOn;
			button.eventCursorOutButton += CursorOut;
			button.eventPushOnButton += CursorOn;

			Statistic.Instance.countMission++;
			count = balance.jobs.Length;
			foreach (Job job in balance.jobs)
				job.eventEndJob += UpdateJob;

			ShowLeft = balance.showLeft;
			if (balance.showLeft)
				SetNumber(balance.jobs.Length);

			if (balance.showStadiaOrderInJob)
				SetNumber(balance.jobs[0].GetStadiaOrder);

			if (balance.text != null)
				SetMeshText(balance.text);
		}

		// A block with both flags set adds two missions to the shared counter.
		if (balance.activateGoods)
		{
			Statistic.Instance.countMission++;
			Show = true;
			pixel.GetComponent<Renderer>().enabled = true;
			ShowLeft = true;

			oldCountGoods = Bank.GetValue(balance.goods);
			// Shows the amount still needed: a target of 10 with 3 in the bank shows 7. This can
			// be negative if the bank already holds more.
			SetNumber(balance.goodsCount - oldCountGoods);

			if (balance.text != null)
				SetMeshText(balance.text);
		}
	}


	void				CursorOn(MGUIButton b)
	{
		if (!showingPointers)
		{
			showingPointers = true;
			foreach (Job job in balance.jobs)
				if (job.Status != JobStatus.JobEnd) 
					job.ShowPointer(true);
		}
	}

	void				CursorOut(MGUIButton b)
	{
		if (!ControllerInput.TouchMode)
		{
			HidePointers();
		}
	}

	void				HidePointers()
	{
		if (showingPointers)
		{
			showingPointers = false;
			foreach (Job job in balance.jobs)
				job.ShowPointer(false);
		}
	}


	void				Update()
	{
		// In touch mode, pointers stay visible while pressed and hide when the press ends.
		if (ControllerInput.TouchMode && ControllerInput.PushEnd && showingPointers)
		{
			HidePointers();
		}

		if (!endMission)
		{
			if (balance.activateGoods)
			{
				if (oldCountGoods != Bank.GetValue(balance.goods))
				{
					oldCountGoods = Bank.GetValue(balance.goods);
					int c = balance.goodsCount - oldCountGoods;
					if (c >= 0)
						SetNumber(c);
				}
				// When the target is reached, the goods are taken from the bank and activateGoods
				// is cleared, so later frames skip this check.
				if (Bank.IsGoods(balance.goods, balance.goodsCount))
				{
					Bank.DecGoods(balance.goods, balance.goodsCount);
					EndMission();
					balance.activateGoods = false;
					ControllerFx.Add(FxType.Framework, BuildingWorkCenter._this.GetPos);
				}
			}
		}
	}

	void				UpdateJob(Job j)
	{
		// Each normal job counts once: the handler unsubscribes and decrements the remaining
		// count.
		if (!balance.showStadiaOrderInJob)
		{
			j.eventEndJob -= UpdateJob;
			count--;
			SetNumber(count);
		}

		// In stage mode, the count mirrors the job's stage order, and the handler stays subscribed
		// until that order reaches zero.
		if (balance.showStadiaOrderInJob)
		{
			SetNumber(j.GetStadiaOrder);
			count = j.GetStadiaOrder;
			if (count <= 0)
			{
				j.eventEndJob -= UpdateJob;		
			}
		}

		if (count <= 0)
		{
			ControllerFx.Add(FxType.Framework, j.transform.position);
			EndMission();
		}
	}

	void				EndMission()
	{
		Finish();
		Statistic.Instance.countMission--;
		endMission = true;

		// countMission is shared by all blocks through the Statistic singleton, so the level
		// finishes only when every registered mission has ended.
		if (Statistic.Instance.countMission <= 0)
		{
			FinishedLevel();
		}
	}

	void				FinishedLevel()
	{
		GUICongratulations.Activate();
		GUILevelTimer.StopTimer();
	}

	void				Finish()
	{
		lineClose.enabled = true;
		pixel.mesh = pixelGreen;
		ShowLeft = false;
	}

	void				SetMeshText(Mesh m)
	{
		text.mesh = m;
	}

	void				SetNumber(int i)
	{
		num.SetNumber(i);
	}

	/// <summary>
	/// Only false has an effect: it hides the remaining counter, and true is ignored.
	/// </summary>
	bool				ShowLeft
	{
		set {
			if (!value)
			{
				renderLeft.enabled = value;
				num.Clear();
				
			}
		}
	}
	
	bool				Show
	{
		set{
			foreach(Renderer r in listRender)
			{
				r.enabled = value;
				
			}
		}
	}
}
