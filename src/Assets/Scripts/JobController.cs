/*
 * Turns pointer input into hover and click events on objects in the Job layer, unless the help
 * system blocks it. In mouse mode, the Job under the cursor gets hover each frame and a click on
 * push. In touch mode, a press held for 0.3 seconds becomes a hover, and a shorter press released
 * becomes a click. GetJobInPoint raycasts from the main camera, then drops hits ruled out by the
 * help system or a GUI contact. ClearPushing lets other code drop the current hover.
 */
using UnityEngine;

public class JobController : MonoBehaviour
{
    private const float PAUSE_STOPING_CURSOR = 0.3f;
    private const float PAUSE_STOPING_TOUCHING = 0.3f;
    private Vector3 cursorStopPosition;
    private Vector3 cursorOldPosition;
    private bool cursorStoping = false;
    private float cursorTimeStoping = 0;

    private Job oldJob;

    private bool touching = false;
    private float touchingTime = 0;

    private int maskJob;

    private Camera _camera;
    private Job jobPush;

    public static JobController _this;

    void OnDestroy()
    {
        _this = null;
    }

    void Awake()
    {
        _this = this;
        // This bit mask covers only the Job layer, so the raycast ignores other colliders.
        maskJob = (1 << LayerMask.NameToLayer("Job"));
        _camera = Camera.main;
    }

    void Update()
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            if (!ControllerInput.TouchMode)
                InputMouse();

            if (ControllerInput.TouchMode)
                InputTouch();
        }
    }

    void InputMouse()
    {
        Job job = GetJobInPoint();

        if (job == null)
            GUIInfo.Clear();

        // The previous job gets PushingOut once the pointer leaves it, whether for empty space or
        // for another job.
        if (oldJob != null && job != oldJob)
        {
            oldJob.PushingOut();
        }

        oldJob = job;

        PushingOnJob(job);

        // Mouse clicks also require GUILevelTimer.ClickToStart.
        if (ControllerInput.Push && GUILevelTimer.ClickToStart)
            CliclOnJob(GetJobInPoint());
    }

    void InputTouch()
    {
        if (!touching && ControllerInput.Pushing)
        {
            touchingTime += Time.deltaTime;
            // Holding past 0.3 seconds switches to hover mode, and that press then ends without a
            // click.
            if (touchingTime >= PAUSE_STOPING_TOUCHING)
            {
                touching = true;
                jobPush = GetJobInPoint();
                PushingOnJob(jobPush);
            }
        }

        if (!touching)
        {
            // A release before the hold threshold counts as a tap and clicks the job under the
            // point.
            if (ControllerInput.PushEnd) 
            {
                CliclOnJob(GetJobInPoint());
                touchingTime = 0;
            }
        }
        else
        if (touching && (!ControllerInput.Pushing || ControllerInput.PushEnd))
        {
            if (jobPush != null)
                jobPush.ShowPointer(false);
            touching = false;
            touchingTime = 0;
            jobPush = null;
            GUIInfo.Clear();
        }
    }

    void PushingOnJob(Job job)
    {
        if (job != null)
            job.PushingOn();
    }

    void CliclOnJob(Job job)
    {
        // If help is waiting on this job, its help step ends before the job gets the click.
        if (HelpController.ClickOnJob() != null && HelpController.ClickOnJob() == job)
            HelpElement.EventEndHelpElement();

        if (job != null)
            job.ClickOn();
    }

    Job GetJobInPoint()
    {
        RaycastHit hit;

        Ray ray = _camera.ScreenPointToRay(ControllerInput.Position);
        Job job = null;
        if (Physics.Raycast(ray, out hit, 100f, maskJob))
            job = hit.collider.GetComponent<Job>();

        // While help targets a specific job, any other hit is dropped.
        if (HelpController.ClickOnJob() != null && HelpController.ClickOnJob() != job)
            job = null;

        if (ControllerInput.IsMGUIContact)
            job = null;

        // When a waiting job type other than None is set, only jobs of that type are kept.
        if (job != null && HelpController.WaitingClickOnJobs != Jobs.None && HelpController.WaitingClickOnJobs != job.typeJob)
            job = null;
        return job;
    }

    public void ClearPushing()
    {
        GUIInfo.Clear();
        if (oldJob != null)
        {
            oldJob.PushingOut();
        }
        oldJob = null;
    }
}
