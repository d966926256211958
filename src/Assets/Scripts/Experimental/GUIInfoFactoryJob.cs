/*
 * Info element for factory jobs that scales a progress line on x from the job's GetTimeWorking,
 * once on Activate and then every frame while shown.
 */
using UnityEngine;

public class GUIInfoFactoryJob : GUIInfoElement
{
	public Renderer lineRender = null;
	public Transform line = null;
	JobFactory jobFactory;

	public override void Activate(GUIInfo info, Job job)
	{
		base.Activate(info, job);
		// For a job that is not a JobFactory this is null, so the line keeps its last scale.
		jobFactory = job as JobFactory;
		if (jobFactory != null)
		{
			SetLineProgress = jobFactory.GetTimeWorking;
		}
	}

	override protected void Update()
	{
		base.Update();
		if (showing && jobFactory != null)
		{
			SetLineProgress = jobFactory.GetTimeWorking;
		}
	}

	public bool ShowLine
	{
		set
		{
			lineRender.enabled = value;
		}
	}

	public float SetLineProgress
	{
		set
		{
			line.localScale = new Vector3(value, 1.0f, 1.0f);
		}
	}

	public override bool Show
	{
		set
		{
			base.Show = value;
			ShowLine = value;
			if (!value)
			{
				// Dropping the job stops Update from driving the line after hiding.
				jobFactory = null;
			}
		}
	}
}
