/*
 * Info element that closes the panel as soon as the work center reports a free worker.
 */
using UnityEngine;

public class GUIInfoNoWorker : GUIInfoElement
{
	override protected void Update()
	{
		base.Update();
		if (showing && BuildingWorkCenter._this.IsFreeWorker)
		{
			GUIInfo.Clear();
		}
	}
}
