using UnityEngine;

public class GUIInfoFactoryJob : GUIInfoElement
{
	public Renderer lineRender = null;
	public Transform line = null;
	JobFactory jobFactory;

	public override void Activate(GUIInfo i, Job job)
	{
		base.Activate(i, job);
		jobFactory = job as JobFactory;
		if (jobFactory != null)
		{
			SetLineRent = jobFactory.GetTimeWorking;
		}
	}

	override protected void Update()
	{
		base.Update();
		if (showing && jobFactory != null)
		{
			SetLineRent = jobFactory.GetTimeWorking;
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

	public override bool Show
	{
		set
		{
			base.Show = value;
			ShowLine = value;
			if (!value)
			{
				jobFactory = null;
			}
		}
	}
}
