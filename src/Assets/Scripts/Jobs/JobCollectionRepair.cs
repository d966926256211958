using UnityEngine;

public class JobCollectionRepair : Job
{
    public MeshRenderer[] repairPlask;
    public AudioClip[] soundHit;
    public GameObject fxRepaer;
    public AudioClip clipEndStadia;
    public TrainStopper stoper;
    public int repair;
    private bool endRepaer;
    
    protected override void FxLoopHit()
    {
        base.FxLoopHit();
        Sound.Play(soundHit);
        Instantiate(fxRepaer, transform.position, default(Quaternion));
    }

    public override void WorkerEndJob()
    {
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
        
        if (repair < repairPlask.Length)
        {
            Status = JobStatus.Waiting;
        }
        else
        {
            endRepaer = true;
            NowEndRepaer();
        }
    }

    protected virtual void NowEndRepaer()
    {
        if (stoper != null)
        {
            stoper.activate = false;
        }
    }

    public override int GetStadiaOrder
    {
        get
        {
            return repairPlask.Length - repair;
        }
    }

    public bool EndRepaer
    {
        get
        {
            return endRepaer;
        }
    }
}
