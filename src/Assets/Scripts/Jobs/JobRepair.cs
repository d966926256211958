/*
 * Job with an optional repair phase. While repair is set, balance is swapped for balanceRepair and
 * plask shows meshRepair. The first finished job restores the work balance, shows the repaired
 * mesh, plays effects and calls the EndRepair hook for subclasses. Info getters return the
 * post-repair meshes once repair is cleared.
 */
using UnityEngine;

public class JobRepair : Job
{
    public MeshFilter plask;
    public Mesh meshRepair;
    public Mesh meshRepairEnd;
    public BalanceJob balanceRepair;
    public AudioClip clipHitRepair;
    public AudioClip clipRepairEnd;
    public bool repair;
    public Mesh infoIconsPastRepair;
    public Mesh infoDescriptionsPastRepair;
    private BalanceJob balanceWork;

    protected override void Start()
    {
        base.Start();
        if (repair)
        {
            plask.mesh = meshRepair;
            // The work balance is saved only when a repair phase exists; it is restored when the
            // repair ends.
            balanceWork = balance;
            balance = balanceRepair;
        }
        else
        {
            plask.mesh = meshRepairEnd;
        }
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();
        Sound.Play(clipHitRepair);
        ControllerFx.Add(FxType.Dust, transform.position);
    }

    public override void WorkerEndJob()
    {
        // The base runs first, so status and scores for the repair run use balanceRepair before
        // the swap back.
        base.WorkerEndJob();
        if (repair)
        {
            repair = false;
            balance = balanceWork;
            plask.mesh = meshRepairEnd;
            ControllerFx.Add(FxType.Dust, transform.position);
            Sound.Play(clipRepairEnd);
            EndRepair();
        }
    }

    protected virtual void EndRepair()
    { }

    public override Mesh GetInfoDescriptions
    {
        get
        {
            if (!repair)
            {
                return infoDescriptionsPastRepair;
            }
            return base.GetInfoDescriptions;
        }
    }

    public override Mesh GetInfoIcon
    {
        get
        {
            if (!repair)
            {
                return infoIconsPastRepair;
            }
            return base.GetInfoIcon;
        }
    }
}
