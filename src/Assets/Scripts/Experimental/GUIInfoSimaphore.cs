/*
 * Info element for a semaphore job that shows the rent amount in cash and a rent-rate bar scaled
 * every frame from ControllerRent.GetRate. When the train is not moving or the stopper holds no
 * train, it swaps in the no-train icon, description and background 2.
 */
using UnityEngine;

public class GUIInfoSimaphore : GUIInfoElement
{
	public GUIElementBank ico = null;
	public Mesh icoNoTrain = null;
	public Mesh desNoTrain = null;
	public Renderer lineRender = null;
	public Transform line = null;
	//internal value
	Train train;

	void Start()
	{
		train = Train.Get();
	}

	public override void Activate(GUIInfo info, Job job)
	{
		base.Activate(info, job);
		ico.Set(Goods.Cash, BalanceLevel._this.GetRentOnLevel());
		// The stopper check is reached only while the train moves, and then the job must be a
		// JobSimaphore.
		if (!train.IsMoving() || !(job as JobSimaphore).stopper.IsTrain)
		{
			info.SetIcoAndDescription(icoNoTrain, desNoTrain);
			info.SetFone(2);//red fone
		}
		UpdateNumberRent();
	}

	public override bool Show
	{
		set
		{
			base.Show = value;
			if (!value)
			{
				ico.Clear();
			}
		}
	}

	override protected void Update()
	{
		base.Update();
		if (showing)
		{
			SetLineRent = ControllerRent.GetRate;
		}
	}

	public bool ShowLine
	{
		set
		{
			lineRender.enabled = value;
		}
	}

	public float SetLineRent
	{
		set
		{
			line.localScale = new Vector3(value, 1.0f, 1.0f);
		}
	}

	public void UpdateNumberRent()
	{
		// Refreshed only while BalanceLevel reports isRent.
		if (BalanceLevel._this.isRent)
		{
			ico.Set(Goods.Cash, BalanceLevel._this.GetRentOnLevel());
		}
	}
}
