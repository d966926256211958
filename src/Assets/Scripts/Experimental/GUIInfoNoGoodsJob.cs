/*
 * Lists in red, under title 2, the pay goods the bank lacks for the job, and plays the
 * missing-goods effect for them.
 */
using UnityEngine;

public class GUIInfoNoGoodsJob : GUIInfoElement
{
	public GUIInfoElementLineIco line = null;

	public override void Activate(GUIInfo info, Job job)
	{
		//set
		base.Activate(info, job);
		//create && clear
		line.Show = false;
		Goods[] goOut;
		int[] countOut;
		Bank.GetNoGoodsList(job.balance.payGoods, job.balance.payCount, out goOut, out countOut);
		//new
		line.Set(goOut, countOut, MGUINumberColor.Red, 2);
		//play fx not goods
		GUIBank.PlayFXNotGoods(goOut);
		// With nothing missing, the 0.01 second timer makes the base Update call GUIInfo.Clear on
		// the next frame.
		if (goOut.Length == 0)
		{
			GUIInfo.Clear();
			timerClose = 0.01f;
		}
	}

	public override bool Show
	{
		set
		{
			base.Show = value;
			if (!value)
			{
				line.Show = false;
			}
		}
	}
}
