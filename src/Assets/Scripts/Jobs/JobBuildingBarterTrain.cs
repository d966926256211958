/*
 * A repairable job that, once repaired, serves as a train stop. The stopper holds an arriving
 * train, and the job can be ordered only while the train is in contact. Starting the work releases
 * the stopper and sends the train off. Finishing pays balance.barterCount[0] in cash and blocks
 * new orders until the train has stopped moving. A blinking icon marks a waiting train with no
 * order.
 */
using UnityEngine;

public class JobBuildingBarterTrain : JobRepair
{
    public AudioClip clipWater;
    public Mesh meshInfoWorking;
    public Renderer icoNoWater;
    public AudioClip clipCoins;
    public TrainStopper stopper;
    public AudioClip clipStartJob;
    /// <summary>
    /// True while stopper reports a train; changes are detected edge by edge in Update.
    /// </summary>
    protected bool isContact;
    protected bool working;
    private float timerIcoNoWater;
    /// <summary>
    /// Set after a paid run ends and cleared once Train._this is no longer moving, so one stop pays
    /// once.
    /// </summary>
    protected bool endWorking;

    protected override void Start()
    {
        base.Start();
        // The stopper holds trains only once repaired; during repair it stays open.
        stopper.activate = !repair;
    }

    protected override void Update()
    {
        base.Update();
        if (!repair)
        {
            if (endWorking && !Train._this.IsMoving())
            {
                endWorking = false;
            }
            // On arrival: clears the info panel and plays the arrival clip once.
            if (!isContact && stopper.IsTrain)
            {
                isContact = true;
                GUIInfo.Clear();
                if (clipWater != null)
                {
                    Sound.Play(clipWater);
                }
            }
            // On departure the stopper is re-armed for the next train.
            if (isContact && !stopper.IsTrain)
            {
                isContact = false;
                stopper.activate = true;
            }
            // Toggles the icon every second while the train waits unordered, so it is on for one
            // second and off for the next.
            if (isContact && !endWorking && !working)
            {
                if ((timerIcoNoWater += Time.deltaTime) >= 1f)
                {
                    timerIcoNoWater = 0f;
                    icoNoWater.enabled = !icoNoWater.enabled;
                }
            }
            if (icoNoWater.enabled && endWorking)
            {
                icoNoWater.enabled = false;
            }
        }
    }

    /// <summary>
    /// In work mode, starting the job releases the train and plays its departure sound.
    /// </summary>
    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);
        if (!repair)
        {
            if (clipStartJob != null)
            {
                Sound.Play(clipStartJob);
            }
            stopper.activate = false;
            working = true;
            Train._this.PlaySoundGo();
        }
    }

    /// <summary>
    /// Checks repair before calling the base because JobRepair.WorkerEndJob clears it; that way the
    /// repair-finishing run arms the stopper instead of paying.
    /// </summary>
    public override void WorkerEndJob()
    {
        if (!repair)
        {
            Sound.Play(clipCoins);
            FXGoodsAdd.Add(Goods.Cash, balance.barterCount[0], transform.position + new Vector3(0f, 0.5f, 0f));
            Bank.IncGoods(Goods.Cash, balance.barterCount[0]);
            working = false;
            endWorking = true;
        }
        else
        {
            stopper.activate = true;
        }
        base.WorkerEndJob();
    }

    public override Mesh GetInfoDescriptions
    {
        get
        {
            if (working)
            {
                return meshInfoWorking;
            }
            return base.GetInfoDescriptions;
        }
    }

    /// <summary>
    /// In work mode, clicks pass only while a train is present and the last run is not still
    /// blocking.
    /// </summary>
    public override void ClickOn()
    {
        if (!repair)
        {
            if (isContact)
            {
                if (!endWorking)
                {
                    base.ClickOn();
                }
            }
        }
        else
        {
            base.ClickOn();
        }
    }

    /// <summary>
    /// In work mode, pointer and price info appear only with a train present and no run pending;
    /// otherwise the Logging info is shown for an idle job.
    /// </summary>
    public override void PushingOn()
    {
        if (!repair)
        {
            if (isContact)
            {
                if (!endWorking)
                {
                    bool showRedPointer = BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None || endWorking;
                    if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                    {
                        ShowPointer(true, showRedPointer);
                    }
                    if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                    {
                        GUIInfo.Activate(InfoType.PriceJob, this);
                    }
                }
                else if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                {
                    GUIInfo.Activate(InfoType.Logging, this);
                }
            }
            else if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
            {
                GUIInfo.Activate(InfoType.Logging, this);
            }
        }
        else
        {
            base.PushingOn();
        }
    }
}
