/*
 * Multi-stage repair shown through a row of renderers. Each finished job toggles the previous and
 * current stage renderers, advances repair and puts the job back to Waiting until the last stage.
 * After the last stage it marks the repair done and opens the optional stopper.
 */
using UnityEngine;

public class JobCollectionRepair : Job
{
    public MeshRenderer[] repairPlask;
    public AudioClip[] soundHit;
    public GameObject fxRepair;
    public AudioClip clipEndStadia;
    public TrainStopper stopper;
    public int repair;
    private bool endRepair;
    
    protected override void FxLoopHit()
    {
        base.FxLoopHit();
        Sound.Play(soundHit);
        Instantiate(fxRepair, transform.position, default(Quaternion));
    }

    public override void WorkerEndJob()
    {
        // Toggles the previous renderer as well. From repair 1, renderers 0 and 1 flip; from
        // repair 0, only renderer 0 flips.
        if (repair > 0)
        {
            repairPlask[repair - 1].enabled = !repairPlask[repair - 1].enabled;
        }
        repairPlask[repair].enabled = !repairPlask[repair].enabled;
        repair++;
        if (repair < repairPlask.Length)
        {
            Status = JobStatus.Waiting;
        }
        
        Sound.Play(clipEndStadia);
        
        base.WorkerEndJob();
        
        // Base WorkerEndJob may set JobEnd for non-looping jobs, so Waiting is set again while
        // stages remain.
        if (repair < repairPlask.Length)
        {
            Status = JobStatus.Waiting;
        }
        else
        {
            endRepair = true;
            NowEndRepair();
        }
    }

    protected virtual void NowEndRepair()
    {
        if (stopper != null)
        {
            stopper.activate = false;
        }
    }

    /// <summary>
    /// Stages left; for example 3 renderers with repair 1 gives 2.
    /// </summary>
    public override int GetStadiaOrder
    {
        get
        {
            return repairPlask.Length - repair;
        }
    }

    public bool EndRepair
    {
        get
        {
            return endRepair;
        }
    }
}
