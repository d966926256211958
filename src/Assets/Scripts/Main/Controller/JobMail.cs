/*
 * Animates a mail box that can be shown on demand and, when a worker finishes it, sends that
 * worker on to the post office if the post office is working. Showing has two stages. Setting Show
 * true zeroes the shadow and box scales and plays "Down" while Update grows them back. Once that
 * clip stops, the loop stage replays "Loop" every two to four seconds and pulses the shadow while
 * it plays. The mail registers with ControllerJobMail at start and is returned to its free list
 * after each finished job.
 */
using UnityEngine;
//-----------------------------------------------------
public class JobMail: Job
{
public Transform shadow;
public Transform box;
public Renderer []renderMail;
public Animation animBox;
public AudioClip clipShow;

/// <summary>
/// Loop-stage shadow scale: it falls from 0.6 until below 0.5, then climbs back to 0.6 at one unit
/// per second, so one pulse takes about 0.2 seconds.
/// </summary>
float shadowSize=0.6f;
bool shadowTo;
/// <summary>
/// Starts at zero, so the first "Loop" plays as soon as the loop stage finds the animation idle.
/// </summary>
float timerToPlay;

public BalanceJob balanceMailToPostOffice;
bool stadiaLoop;
bool stadiaShowing;
protected override void Start()
{
base.Start();
Status=JobStatus.JobEnd;
Show=false;
ControllerJobMail.Add(this);
}
public override void WorkerEndJob()
{
base.WorkerEndJob();
ReplaceBalance();
// The worker is routed to the post office only while it reports working, otherwise it is left
// where it is.
if(JobPostOffice.IsWorking())
	  worker.MoveToJob(JobPostOffice.GetJob(),WorkerAnimation.mail,true);
Show=false;
ControllerJobMail.ToFreeList(this);
}

/// <summary>
/// Makes the balance swap happen once, whether it is first reached from PushingOn or from
/// WorkerEndJob.
/// </summary>
bool replaceBalance;
void ReplaceBalance()
{
if(!replaceBalance && JobPostOffice.IsWorking())
  {
   replaceBalance=true;
   balance=balanceMailToPostOffice;
  }
}
protected override void Update()
{
base.Update();
StadiaShowing();
StadiaLoop();
}
void StadiaShowing()
{
if(stadiaShowing)
  {
   shadow.localScale=Vector3.Lerp(shadow.localScale,new Vector3(0.6f,0.6f,0.6f),2*Time.deltaTime);
   box.localScale=Vector3.Lerp(box.localScale,new Vector3(1,1,1),2*Time.deltaTime);
   // Snaps to the exact target scales when "Down" ends, because the Lerp only approaches them.
   if(!animBox.isPlaying)
     {
		 stadiaShowing=false;
		 shadow.localScale=new Vector3(0.6f,0.6f,0.6f);
         box.localScale=new Vector3(1,1,1);
		 stadiaLoop=true;
     }
  }
}
void StadiaLoop()
{
if(stadiaLoop)
  {
  if(animBox.isPlaying)
	{
	 if(!shadowTo)
	   {
		shadowSize-=Time.deltaTime;
		if(shadowSize<0.5f)shadowTo=!shadowTo;
	   }
	 else
	   {
		shadowSize+=Time.deltaTime;
	    if(shadowSize>=0.6f)shadowTo=!shadowTo;
       }
	 shadow.localScale=new Vector3(shadowSize,shadowSize,shadowSize);
	}
  else
	{
	if((timerToPlay-=Time.deltaTime)<=0)
	  {
		animBox.Play("Loop");
		timerToPlay=Random.Range(2f,4f);
	  }
	}
  }
}

public override void PushingOn()
{
ReplaceBalance();
base.PushingOn();
}

public bool Show
{
get
 {
 if(stadiaLoop || stadiaShowing)return true;
 return false;
 }
 set
  {
   if(value==false)
   {
   // Clearing both stage flags is what makes the getter report false.
   stadiaLoop=stadiaShowing=value;
   }
  else
   {
   stadiaShowing=true;
   shadow.localScale=new Vector3(0.0f,0.0f,0.0f);
   box.localScale=new Vector3(0.0f,0.0f,0.0f);
   Status=JobStatus.Waiting;
   animBox.Play("Down");
   ControllerFx.Add(FxType.Dust,transform.position);
   Sound.Play(clipShow);
   }
   
 // Runs for both branches, so the renderers always follow the assigned value.
 foreach (Renderer r in renderMail)r.enabled=value;
 }
}
}
