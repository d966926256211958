/*
 * Repairable factory that, once repaired, runs a production timer of balance.timerWorkingFactory
 * seconds with smoke. While it runs, clicks are ignored and info shows progress. When the timer
 * ends it swaps to factoryWorkEnd, stops the smoke and can be ordered again. Ordering it, or
 * finishing the repair through EndRepair, starts a new production run.
 */
using UnityEngine;

public class JobFactory : JobRepair
{
    public Mesh factoryWorkEnd;
    public AudioClip clipWorking;
    public AudioClip clipWorkEnd;
    public ParticleSystem fxSmoke;
    public Mesh infoDescriptionsProgress;
    private bool working;
    private float timerWorking;

    protected override void Start()
    {
        base.Start();
        if (!repair)
        {
            working = true;
            SmokePlay = true;
        }
    }

    protected override void Update()
    {
        base.Update();
        if (!repair && working)
        {
            // When production ends, the mesh, sound and smoke switch to the idle state and the
            // info panel is cleared.
            if ((timerWorking += Time.deltaTime) >= balance.timerWorkingFactory)
            {
                timerWorking = 0f;
                working = false;
                plask.mesh = factoryWorkEnd;
                Sound.Play(clipWorkEnd);
                SmokePlay = false;
                GUIInfo.Clear();
            }
        }
    }

    public override Mesh GetInfoDescriptions
    {
        get
        {
            if (working)
            {
                return infoDescriptionsProgress;
            }
            return base.GetInfoDescriptions;
        }
    }

    /// <summary>
    /// Production progress from 0 to 1; for example 15 of 60 seconds gives 0.25.
    /// </summary>
    public float GetTimeWorking
    {
        get
        {
            return timerWorking / balance.timerWorkingFactory;
        }
    }

    /// <summary>
    /// Plays or stops the smoke; does nothing without fxSmoke.
    /// </summary>
    bool SmokePlay
    {
        set
        {
            if (fxSmoke != null)
            {
                if (value)
                {
                    fxSmoke.Play();
                }
                else
                {
                    fxSmoke.Stop();
                }
            }
        }
    }

    /// <summary>
    /// In work mode, a worker starting the job restarts production and the repaired mesh.
    /// </summary>
    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);
        if (!repair)
        {
            working = true;
            SmokePlay = true;
            plask.mesh = meshRepairEnd;
            Sound.Play(clipWorking);
            GUIInfo.UpdateEvent();
        }
    }

    /// <summary>
    /// Starts the first production run right after the repair finishes.
    /// </summary>
    protected override void EndRepair()
    {
        base.EndRepair();
        working = true;
        SmokePlay = true;
        Sound.Play(clipWorking);
        GUIInfo.UpdateEvent();
    }

    /// <summary>
    /// In work mode, clicks are ignored while production runs.
    /// </summary>
    public override void ClickOn()
    {
        if (!repair)
        {
            if (!working)
            {
                base.ClickOn();
            }
        }
        else
        {
            base.ClickOn();
        }
    }

    public override void PushingOn()
    {
        if (!repair)
        {
            // The pointer turns red while production runs, even if an order could otherwise go
            // through.
            bool showRedPointer = BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None || working;
            if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
            {
                ShowPointer(true, showRedPointer);
            }
            if (!working)
            {
                if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                {
                    GUIInfo.Activate(InfoType.PriceJob, this);
                }
            }
            else if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
            {
                GUIInfo.Activate(InfoType.Factory, this);
            }
        }
        else
        {
            base.PushingOn();
        }
    }
}
