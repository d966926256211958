/*
 * Base job: holds a price and work settings (BalanceJob), a status and an optional click icon and
 * pointer. A click asks BuildingWorkCenter to send a worker. Once WorkerStartJob runs, Update
 * drives progress either by time or by counting hits of the worker's animation loop, and both can
 * apply. Completion goes through WorkerEndJob, which subclasses extend: it sets the next status,
 * frees the worker, adds scores and raises eventEndJob.
 */
using UnityEngine;

public class Job : MonoBehaviour
{
    public Jobs typeJob;
    public BalanceJob balance;
    public Renderer icoClick;
    public Transform inMove;
    public bool rotateOnPointIs;
    public float rotateOnPointY;
    public bool rotateOnCenter;
    public JobPointer jobPointer;
    public Mesh infoIconsJob;
    public Mesh infoDescriptionsJob;
    /// <summary>
    /// True from WorkerStartJob until the timer or hit count ends the work; Update only advances
    /// progress while it is set.
    /// </summary>
    private bool startWork;
    protected Worker worker;
    protected float timer;
    private bool fxIsHit;
    /// <summary>
    /// Hits counted in the current work session, reset in WorkerStartJob.
    /// </summary>
    private int countHit;
    /// <summary>
    /// Set when the hit target is reached; WorkerEndJob then runs after hitTimerPastEnd seconds.
    /// </summary>
    private bool hitEndCount;
    private float hitEndTimer;
    public event EventHandlerJob eventEndJob;
    private Transform _tr;
    /// <summary>
    /// Every job starts as Waiting, which is the only status that accepts a new order or queueing.
    /// </summary>
    private JobStatus status = JobStatus.Waiting;

    protected virtual void Awake()
    {
        _tr = transform;
    }
    
    protected virtual void Start()
    { }

    protected virtual void Update()
    {
        if (startWork)
        {
            // Timed mode: reaching timeForJob resets the timer and ends the work at once.
            if (balance.timeForJob > 0f)
            {
                if ((timer += Time.deltaTime) >= balance.timeForJob)
                {
                    timer = 0f;
                    startWork = false;
                    WorkerEndJob();
                }
            }
            // The bar shows the remaining share; with timeForJob 4 and timer 1 it is 0.75. It is
            // skipped on the frame the timer was reset.
            if (balance.timeForJob > 0f && timer > 0f)
            {
                worker.TimerWork.SetSize(1f - timer / balance.timeForJob);
            }
            // One hit per animation cycle. fxIsHit clears while the animation time is below
            // hitLoopMaxTimer and a hit fires on the first frame at or above it. With
            // hitLoopCountToEndJob 3 the bar goes 1, 0.67, 0.33, 0.
            if (balance.hitLoop)
            {
                if (worker.GetAnimTime() < balance.hitLoopMaxTimer)
                {
                    fxIsHit = false;
                }
                if (!(fxIsHit || worker.GetAnimTime() < balance.hitLoopMaxTimer))
                {
                    countHit++;
                    FxLoopHit();
                    fxIsHit = true;
                    if (balance.hitLoopCountToEndJob > 0 && countHit >= balance.hitLoopCountToEndJob)
                    {
                        startWork = false;
                        hitEndCount = true;
                        hitEndTimer = 0f;
                    }
                }
                if (balance.hitLoopCountToEndJob > 0)
                {
                    worker.TimerWork.SetSize(1f - (float)countHit / balance.hitLoopCountToEndJob);
                }
            }
        }
        // Runs outside the startWork block because reaching the hit target has already cleared
        // startWork.
        if (hitEndCount)
        {
            if ((hitEndTimer += Time.deltaTime) > balance.hitTimerPastEnd)
            {
                hitEndCount = false;
                WorkerEndJob();
            }
        }
    }

    public virtual Mesh GetInfoDescriptions
    {
        get
        {
            return infoDescriptionsJob;
        }
    }

    public virtual Mesh GetInfoIcon
    {
        get
        {
            return infoIconsJob;
        }
    }

    public JobStatus Status
    {
        get
        {
            return status;
        }
        // The click icon shows only while a worker is walking to the job or the job is queued in
        // multi-click mode.
        set
        {
            if (icoClick != null)
            {
                icoClick.enabled = (value == JobStatus.WorkerMove || value == JobStatus.WaitingOrderMultiClick);
            }
            status = value;
        }
    }

    protected virtual void FxLoopHit()
    { }

    /// <summary>
    /// Marks the job as worked on and keeps the worker for Update and WorkerEndJob. It can show the
    /// worker's timer bar or hide the worker, and it resets the hit state so counting starts fresh.
    /// </summary>
    public virtual void WorkerStartJob(Worker worker)
    {
        Status = JobStatus.Worker;
        this.worker = worker;
        if (balance.showTimerWork)
        {
            worker.TimerWork.Activate(worker);
        }
        if (balance.hideInPoint)
        {
            worker.Show = false;
        }
        startWork = true;
        hitEndCount = false;
        countHit = 0;
    }

    public virtual void WorkerGoToJob()
    {
        ShowPointer(false, false);
    }

    /// <summary>
    /// Looping jobs go back to Waiting so they can be ordered again; others become JobEnd.
    /// Subclasses that change status or balance after calling this override its result.
    /// </summary>
    public virtual void WorkerEndJob()
    {
        worker.TimerWork.Show = false;
        GUIInfo.UpdateEvent();
        if (!balance.loopJob)
        {
            Status = JobStatus.JobEnd;
        }
        else
        {
            Status = JobStatus.Waiting;
        }
        worker.JobCompleted();
        if (balance.hideInPoint)
        {
            worker.Show = true;
        }
        Scores.AddOnLevel(balance.scores);
        EventEndJob();
    }

    /// <summary>
    /// Base jobs report no remaining stages.
    /// </summary>
    public virtual int GetStadiaOrder
    {
        get
        {
            return 0;
        }
    }

    protected virtual void EventEndJob()
    {
        if (eventEndJob != null)
        {
            eventEndJob(this);
        }
    }

    /// <summary>
    /// Only Waiting or queued jobs react. The office returns one message, which is shown as info. A
    /// None result while a help step waits for this job type ends that help step, and in
    /// multi-click mode that includes a click that cancels a queued job.
    /// </summary>
    public virtual void ClickOn()
    {
        if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
        {
            // Send worker
            WorkerMessages m = BuildingWorkCenter._this.NewJob(this);
            GUIInfo.Clear();
            if (m == WorkerMessages.NoGoods)
            {
                GUIInfo.Activate(InfoType.NoGoods, this);
            }
            if (m == WorkerMessages.NoWorker)
            {
                GUIInfo.Activate(InfoType.NoWorkers, this);
            }
            if (m == WorkerMessages.NoPath)
            {
                GUIInfo.Activate(InfoType.NoPath, this);
            }
            if (m == WorkerMessages.None && HelpController.WaitingClickOnJobs != Jobs.None && HelpController.WaitingClickOnJobs == typeJob)
            {
                HelpElement.EventEndHelpElement();
            }
        }
    }

    /// <summary>
    /// Hover on an idle job shows its price and a pointer, red when an order would fail.
    /// </summary>
    public virtual void PushingOn()
    {
        if (Status == JobStatus.Waiting)
        {
            GUIInfo.Activate(InfoType.PriceJob, this);
            ShowPointer(true, BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None);
        }
    }

    public virtual void PushingOut()
    {
        ShowPointer(false, false);
    }

    public Vector3 GetPointForMove()
    {
        return inMove.position;
    }

    /// <summary>
    /// Has no effect when no jobPointer is assigned.
    /// </summary>
    public void ShowPointer(bool show, bool redMode = false)
    {
        if (jobPointer != null)
        {
            jobPointer.Show = show;
            jobPointer.RedMode = redMode;
        }
    }

    public Vector3 GetPos
    {
        get
        {
            return _tr.position;
        }
    }
}
