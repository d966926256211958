/*
 * Central office that owns the workers and routes job orders to them. In direct mode a click sends
 * the nearest idle worker at once and pays the job price. In multi-click mode clicks pay up front
 * and queue jobs, and Update hands queued jobs to workers as they become free. The office is
 * itself an upgradeable job: each finished upgrade swaps its model, unlocks one more usable worker
 * and ends at BalanceLevel's officeMaxLevel. Other jobs reach it through the static _this.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingWorkCenter : Job
{
    /// <summary>
    /// Static instance set in Awake and cleared in OnDestroy; Job.ClickOn and PushingOn call
    /// through it.
    /// </summary>
    public static BuildingWorkCenter _this;
    /// <summary>
    /// Spawn and return points; GetMovePoint returns the one at index ticMovePoint, which an
    /// upgrade sets to 1.
    /// </summary>
    public Transform[] movePoint;
    public int ticMovePoint;
    public GameObject prefWorker;
    public BalanceJob balanceUpdate;
    public Renderer[] workerIcons;
    public Renderer[] rendersOffice;
    public AudioClip clipHitUpdate;
    public AudioClip clipEndUpdate;
    public Renderer updateArrow;
    /// <summary>
    /// Three workers are created in Start, but searches and counts only look at the first
    /// countWorkers of them.
    /// </summary>
    private List<Worker> workers = new List<Worker>();
    /// <summary>
    /// Number of usable workers; starts at 1 and grows by one per finished upgrade.
    /// </summary>
    private int countWorkers = 1;
    private bool multiClickMode = true;
    /// <summary>
    /// Jobs already paid for and waiting for a free worker, served first-in first-out.
    /// </summary>
    private List<Job> multiClickList = new List<Job>();
    /// <summary>
    /// Current upgrade level; indexes both halves of rendersOffice.
    /// </summary>
    private int level;
    private Transform _trUpdateArrow;
    private float timerUpdateArrow;

    protected override void Awake()
    {
        base.Awake();
        _this = this;
    }

    private void OnDestroy()
    {
        _this = null;
    }

    protected override void Start()
    {
        base.Start();
        multiClickMode = Profile.GetBool(Profile.Keys.GameModeMulticlick, true);

        // All three workers exist from the start; the ones beyond countWorkers sit unused until
        // upgrades raise the count.
        for (int i = 0; i < 3; i++)
        {
            AddWorker();
        }

        updateArrow.enabled = false;
        // At the last level the office is marked JobEnd so it cannot be upgraded again, and the
        // arrow stays hidden.
        if (level + 1 == BalanceLevel._this.officeMaxLevel)
        {
            Status = JobStatus.JobEnd;
        }
        else
        {
            updateArrow.enabled = true;
        }
        _trUpdateArrow = updateArrow.transform;
        UpdateCountWorkers();
    }

    public int GetLevel
    {
        get
        {
            return level;
        }
    }

    protected override void Update()
    {
        base.Update();
        // Every 2 seconds the arrow snaps to scale 0.3 and then eases toward 0.5 by 4×deltaTime
        // per frame. At 60 fps that is about 6.7% of the gap per frame, so 0.3 first becomes about
        // 0.313.
        if ((timerUpdateArrow += Time.deltaTime) > 2f)
        {
            timerUpdateArrow = 0f;
            _trUpdateArrow.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }
        _trUpdateArrow.localScale = Vector3.Lerp(_trUpdateArrow.localScale, new Vector3(0.5f, 0.5f, 0.5f), 4f * Time.deltaTime);
        // In multi-click mode the queue is polled every frame.
        if (multiClickMode)
        {
            MultiClickCikl();
        }
    }

    /// <summary>
    /// Finishes an upgrade. rendersOffice holds two renderers per level, at level and 3+level, so
    /// going from level 0 to 1 hides 0 and 3 and shows 1 and 4. It then adds a usable worker,
    /// switches balance to balanceUpdate for later upgrades and rechecks the maximum level.
    /// </summary>
    public override void WorkerEndJob()
    {
        base.WorkerEndJob();

        // Update building
        rendersOffice[level].enabled = rendersOffice[3 + level].enabled = false;
        level++;
        rendersOffice[level].enabled = rendersOffice[3 + level].enabled = true;
        // Effect
        ticMovePoint = 1;
        countWorkers++;
        UpdateCountWorkers();
        ControllerFx.Add(FxType.Dust, transform.position);
        balance = balanceUpdate;
        Sound.Play(clipEndUpdate);
        updateArrow.enabled = false;
        if (level + 1 == BalanceLevel._this.officeMaxLevel)
        {
            Status = JobStatus.JobEnd;
        }
        else
        {
            updateArrow.enabled = true;
        }
        GUIInfo.UpdateEvent();
    }

    /// <summary>
    /// Hides the upgrade arrow while a worker is upgrading the office.
    /// </summary>
    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);
        updateArrow.enabled = false;
    }

    /// <summary>
    /// Shows office info when idle or maxed. The pointer appears only below the maximum level, and
    /// it is red when TestWorkerTo reports any problem.
    /// </summary>
    public override void PushingOn()
    {
        if (Status == JobStatus.Waiting || Status == JobStatus.JobEnd)
        {
            GUIInfo.Activate(InfoType.Office, this);
            if (level + 1 < BalanceLevel._this.officeMaxLevel)
            {
                ShowPointer(true, _this.TestWorkerTo(this) != WorkerMessages.None);
            }
        }
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();
        Sound.Play(clipHitUpdate);
        ControllerFx.Add(FxType.Dust, transform.position);
    }

    public Vector3 GetMovePoint
    {
        get
        {
            return movePoint[ticMovePoint].position;
        }
    }

    /// <summary>
    /// Routes an order by mode: dispatch now, or queue and toggle. The final return is reached only
    /// if neither branch runs.
    /// </summary>
    public WorkerMessages NewJob(Job job)
    {
        if (!multiClickMode)
        {
            return SendWorkerTo(job);
        }
        if (multiClickMode)
        {
            return MultiClickAdd(job);
        }
        return WorkerMessages.None;
    }

    /// <summary>
    /// Needs the job to be affordable, to be Waiting or queued, to have an idle worker and to have
    /// a reachable path. Only when all hold does it pay, mark the job WorkerMove, notify the job
    /// and refresh the icons. A job in any other status returns None with nothing done.
    /// </summary>
    private WorkerMessages SendWorkerTo(Job job)
    {
        WorkerMessages m = WorkerMessages.None;
        if (job.balance.IsPrice())
        {
            if (job.Status == JobStatus.Waiting || job.Status == JobStatus.WaitingOrderMultiClick)
            {
                Worker w = GetWorkerMinDistance(job);
                if (w != null)
                {
                    bool pathExist = w.MoveToJob(job);
                    if (pathExist)
                    {
                        job.Status = JobStatus.WorkerMove;
                        job.balance.PayDec();
                        job.WorkerGoToJob();
                        UpdateCountWorkers();
                    }
                    else
                    {
                        m = WorkerMessages.NoPath;
                    }
                }
                else
                {
                    m = WorkerMessages.NoWorker;
                }
            }
        }
        else
        {
            m = WorkerMessages.NoGoods;
        }
        return m;
    }

    /// <summary>
    /// Picks the nearest idle worker among the first countWorkers. Workers 1000 or more units away
    /// are never chosen. For example, idle workers at distances 5 and 12 give the one at 5, and
    /// none idle gives null.
    /// </summary>
    private Worker GetWorkerMinDistance(Job job)
    {
        Worker minW = null;
        float minDist = 1000f;
        for (int i = 0; i < countWorkers; i++)
        {
            if (!workers[i].IsJob)
            {
                float distFromWorkerToJob = workers[i].GetDistanceTo(job.GetPointForMove());
                if (distFromWorkerToJob < minDist)
                {
                    minDist = distFromWorkerToJob;
                    minW = workers[i];
                }
            }
        }
        return minW;
    }

    /// <summary>
    /// Runs the same checks as an order without moving anyone or paying. In direct mode it tests
    /// the path from the last idle worker in the list, not the nearest. In multi-click mode it
    /// tests only workers[0], since the job would be queued whatever the worker state.
    /// </summary>
    public WorkerMessages TestWorkerTo(Job job)
    {
        WorkerMessages m = WorkerMessages.None;
        if (job.balance.IsPrice())
        {
            if (job.Status == JobStatus.Waiting || job.Status == JobStatus.WaitingOrderMultiClick)
            {
                if (!multiClickMode)
                {
                    Worker w = null;
                    for (int i = 0; i < countWorkers; i++)
                    {
                        if (!workers[i].IsJob)
                        {
                            w = workers[i];
                        }
                    }
                    if (w != null)
                    {
                        bool pathExist = w.IsPathToJob(job);
                        if (!pathExist)
                        {
                            m = WorkerMessages.NoPath;
                        }
                    }
                    else
                    {
                        m = WorkerMessages.NoWorker;
                    }
                }
                else
                {
                    bool pathExist2 = workers[0].IsPathToJob(job);
                    if (!pathExist2)
                    {
                        m = WorkerMessages.NoPath;
                    }
                }
            }
        }
        else
        {
            m = WorkerMessages.NoGoods;
        }
        return m;
    }

    /// <summary>
    /// A click on a Waiting job that is affordable and reachable queues it and takes the price now.
    /// A click on a queued job removes it and refunds through PayIncNoFX. Jobs in other statuses
    /// are ignored and None is returned.
    /// </summary>
    private WorkerMessages MultiClickAdd(Job job)
    {
        WorkerMessages m = WorkerMessages.None;
        if (job.Status == JobStatus.Waiting)
        {
            if (job.balance.IsPrice())
            {
                bool pathExist = workers[0].IsPathToJob(job);
                if (pathExist)
                {
                    multiClickList.Add(job);
                    job.Status = JobStatus.WaitingOrderMultiClick;
                    job.balance.PayDec();
                }
                else
                {
                    m = WorkerMessages.NoPath;
                }
            }
            else
            {
                m = WorkerMessages.NoGoods;
            }
        }
        else
        {
            if (job.Status == JobStatus.WaitingOrderMultiClick)
            {
                multiClickList.Remove(job);
                job.Status = JobStatus.Waiting;
                job.balance.PayIncNoFX();
            }
        }
        return m;
    }

    /// <summary>
    /// Runs every frame in multi-click mode. The foreach with break just takes the first queued
    /// job. Because IsFreeWorker checked the same worker range, GetWorkerMinDistance finds an idle
    /// worker unless all are 1000 or more units away. Payment already happened at queue time, so
    /// success only marks the job as moving. A missing path sets the job back to Waiting and
    /// refunds it.
    /// </summary>
    private void MultiClickCikl()
    {
        if (IsFreeWorker)
        {
            Job j = null;
            if (multiClickList.Count > 0)
            {
                foreach (Job m in multiClickList)
                {
                    j = m;
                    break;
                }
            }
            if (j != null)
            {
                multiClickList.Remove(j);
                Worker w = GetWorkerMinDistance(j);
                bool pathExist = w.MoveToJob(j);
                if (pathExist)
                {
                    j.Status = JobStatus.WorkerMove;
                    j.WorkerGoToJob();
                    UpdateCountWorkers();
                }
                else
                {
                    j.Status = JobStatus.Waiting;
                    j.balance.PayIncNoFX();
                }
            }
        }
    }

    /// <summary>
    /// True if any of the first countWorkers workers is not on a job.
    /// </summary>
    public bool IsFreeWorker
    {
        get
        {
            for (int i = 0; i < countWorkers; i++)
            {
                if (!workers[i].IsJob)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Counts idle usable workers, turns all three icons off and then turns on that many from the
    /// start. For example, two idle workers light icons 0 and 1.
    /// </summary>
    public void UpdateCountWorkers()
    {
        int countFreeWorkers = 0;
        for (int i = 0; i < countWorkers; i++)
        {
            if (!workers[i].IsJob)
            {
                countFreeWorkers++;
            }
        }
        for (int j = 0; j < 3; j++)
        {
            workerIcons[j].enabled = false;
        }
        for (int k = 0; k < countFreeWorkers; k++)
        {
            workerIcons[k].enabled = true;
        }
    }

    /// <summary>
    /// Spawns a worker at the current move point and links it back to this office.
    /// </summary>
    private void AddWorker()
    {
        GameObject g = Instantiate(prefWorker);
        g.transform.position = GetMovePoint;
        Worker w = g.GetComponent<Worker>();
        workers.Add(w);
        w.SetBuildingWorkCenter(this);
    }
}
