using UnityEngine;

public class GUIInfoOffice : GUIInfoPriceJob
{
	public Mesh[] stadiaStop = null;
	public Mesh[] stadiaUpgrade = null;
	public Mesh[] stadiaIcons = null;

	public override void Activate(GUIInfo info, Job job)
	{
		//call methiod from parent class
		base.Activate(info, job);
		// The job must be a BuildingWorkCenter. The stadia arrays need an entry for every level.
		BuildingWorkCenter office = job as BuildingWorkCenter;
		if (office.Status == JobStatus.JobEnd)
		{
			info.SetIcoAndDescription(stadiaIcons[office.GetLevel], stadiaStop[office.GetLevel]);
		}
		else
		{
			info.SetIcoAndDescription(stadiaIcons[office.GetLevel], stadiaUpgrade[office.GetLevel]);
		}
		//check on last level (no nessesary item for upgrade)
		if (office.GetLevel + 1 == BalanceLevel._this.officeMaxLevel)
		{
			ClearLines();
			info.ShowArrow = false;
		}
	}
}
