/*
 * A job that stays hidden until ControllerJobBizon activates it. ActivateBizon switches its
 * collider, attention icon, renderers, train stopper and job status together. While active, Update
 * keeps looping a random stopping clip. When a worker ends the job it deactivates, which lets the
 * controller show another bizon.
 */
using UnityEngine;

public class Bizon : Job {
	bool activate;
	public Animation animBizon;
	public TrainStopper stopper;
	bool Show
	{
		set
		{
			foreach (Renderer r in animBizon.GetComponentsInChildren<Renderer>()) {
				r.enabled = value;
			}
		}
	}

	public AudioClip[] clipBizonShow;
	public AudioClip clipBizonWorker;

	public IcoPingPong icoAttention;

	protected override void Start () {
		base.Start();
		ActivateBizon = false;
		ControllerJobBizon.Add(this);
	}

	public bool ActivateBizon
	{
		set
		{
			GetComponent<Collider>().enabled = value;
			icoAttention.Play = value;
			activate = value;
			Show = value;
			stopper.activate = value;
			Status = value?JobStatus.Waiting:JobStatus.None;
			if(value)
			{
				Sound.Play(clipBizonShow);
				ControllerFx.Add(FxType.Dust, transform.position);
			}
			else
			{
				ControllerJobBizon.Del();
			}
		}
	}


	protected override void Update()
	{
		base.Update();

		if(activate)
		{
			if(!animBizon.isPlaying)
			{
				// The integer Random.Range excludes 5, so one of the clips stoping1 to stoping4 is
				// played.
				animBizon.Play("stoping"+Random.Range(1,5));
			}
		}
	}

	public override void WorkerStartJob(Worker worker)
	{
		base.WorkerStartJob(worker);
		Sound.Play(clipBizonWorker);
		Sound.Play(clipBizonShow);
	}

	public override void WorkerEndJob ()
	{
		base.WorkerEndJob();
		ActivateBizon = false;
		ControllerFx.Add(FxType.Dust, transform.position);
	}

}
