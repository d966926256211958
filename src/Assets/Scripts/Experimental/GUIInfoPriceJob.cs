/*
 * Builds up to three icon rows for a job: pay goods under title 0, barter goods under title 1 and,
 * when the bank can't cover the pay, the missing goods in red under title 2. The panel is then
 * raised to fit the rows used. The lines array needs as many entries as rows filled.
 */
using UnityEngine;

public class GUIInfoPriceJob : GUIInfoElement
{
	public GUIInfoElementLineIco[] lines = null;
	Vector3 startPosition = Vector3.zero;

	public override void Activate(GUIInfo info, Job job)
	{
		//set
		base.Activate(info, job);
		//create && clear
		ClearLines();
		// Counts filled rows and points at the next free line.
		int posLine = 0;
		if (job.balance.payGoods.Length > 0)
		{
			lines[posLine++].Set(job.balance.payGoods, job.balance.payCount, MGUINumberColor.Default, 0);
		}
		if (job.balance.barterGoods.Length > 0)
		{
			lines[posLine++].Set(job.balance.barterGoods, job.balance.barterCount, MGUINumberColor.Default, 1);
		}
		if (!Bank.IsGoods(job.balance.payGoods, job.balance.payCount))
		{

			Goods[] goOut;
			int[] countOut;
			Bank.GetNoGoodsList(job.balance.payGoods, job.balance.payCount, out goOut, out countOut);
			//new
			lines[posLine++].Set(goOut, countOut, MGUINumberColor.Red, 2);
		}
		SetSize(posLine);
	}

	public void SetSize(int countLine)
	{
		// The first nonzero position seen becomes the base, so shifts do not pile up.
		if (startPosition == Vector3.zero)
			startPosition = transform.localPosition;
		// Each row beyond the first lifts the panel by 0.13, so three rows give +0.26; a count of
		// 0 leaves it unchanged.
		if (countLine == 1)
			transform.localPosition = startPosition;
		if (countLine == 2)
			transform.localPosition = startPosition + new Vector3(0.0f, 0.13f, 0.0f);
		if (countLine == 3)
			transform.localPosition = startPosition + new Vector3(0.0f, 0.26f, 0.0f);
	}

	public override bool Show
	{
		set
		{
			base.Show = value;
			if (!value)
			{
				ClearLines();
			}
		}
	}

	protected void ClearLines()
	{
		for (int i = 0; i < lines.Length; i++)
		{
			lines[i].Show = false;
		}
	}
}
