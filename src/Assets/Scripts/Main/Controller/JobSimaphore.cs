/*
 * Semaphore that holds the rent train and lets a worker release it for rent. When the level flags
 * it for repair, it starts with the repair mesh and repair balance. The first finished job then
 * restores the working balance and tells ControllerRent that the repair ended. While working,
 * Update arms the stopper whenever rent reports a stop, and turns the signal red when the train
 * first touches it. A worker starting the job opens the signal green and sends the train on, and
 * finishing pays the rent. A static instance backs Get and IsTrain.
 */
using UnityEngine;
//---------------------------------------------
public class JobSimaphore: Job
{
public MeshFilter plask;
public Mesh colorNormal;
public Mesh colorRed;
public Mesh colorGreen;
public TrainStopper stopper;
public Mesh meshRepair;
public BalanceJob balanceRepair;
public AudioClip clipHitUpdate;
public AudioClip clipEndUpdate;
public IcoPingPong icoAttention; 
//...................................
Train train;
ControllerRent rent;
bool showRed;
//------------------------------
protected override void Awake()
{
base.Awake();
_this=this;
}

void OnDestroy () 
{
_this=null;
}

/// <summary>
/// Working balance put aside while the repair balance is active, and restored when the repair job
/// ends.
/// </summary>
BalanceJob balanceWork;
bool repair;
/// <summary>
/// Latch so that the red signal, the attention icon and the GUI event fire once per held train; a
/// worker starting the job clears it.
/// </summary>
bool trainStopping;

protected override void Start()
{
base.Start();
train=Train.Get();
rent=ControllerRent.Get();
repair=BalanceLevel._this.SimaphoreRepair;
if(repair)
  {
   plask.mesh=meshRepair;
   balanceWork=balance;
   balance=balanceRepair;
  }
}

protected override void Update()
{
base.Update();
if(repair==false)
  {
   if(!showRed)
	 {
	  // Arms the stopper on each frame that rent reports a stop, but only while the signal is not
	  // red.
	  if(rent.Stop())stopper.activate=true;
	 }

   if(showRed)
	 {
	  // The red signal goes back to normal once rent no longer reports a stop.
	  if(!rent.Stop())
		{
	     showRed=false;
	     plask.mesh=colorNormal;
		}
	 }
   if(trainStopping==false)
	 {
	  if(stopper.activate && stopper.GetFirstContact)
        {
         trainStopping=true;
		 showRed=true;
		 icoAttention.Play=true;
		 plask.mesh=colorRed;
		 GUIInfo.UpdateEvent();
        }
	 }
  
  }

}
public override void WorkerStartJob(Worker worker)
{
base.WorkerStartJob(worker);
if(repair==false)
  {
   train.SimaphoreOpen();
   rent.StartMoveTrainOnLevel();
   stopper.activate=false;
   trainStopping=false;
   plask.mesh=colorGreen;
   icoAttention.Play=false;
  }
}
protected override void FxLoopHit()
{
base.FxLoopHit();
Sound.Play(clipHitUpdate);
ControllerFx.Add(FxType.Dust,transform.position);
}
public override void WorkerEndJob()
{
 if(repair==false)
 {
  rent.PayRent();
  FXGoodsAdd.Add(Goods.Cash,BalanceLevel._this.GetRentOnLevel(),transform.position+new Vector3(0,0.5f,0));
  plask.mesh=colorNormal;
  train.NewTrain=false;
 }
else 
 {
  repair=false;
  balance=balanceWork;
  rent.EndRepairSimaphore();
  plask.mesh=colorNormal;
  ControllerFx.Add(FxType.Dust,transform.position);

  Sound.Play(clipEndUpdate);
 }
base.WorkerEndJob();
}
public override void ClickOn()
{
 if(repair==false)
   {
	// A click reaches the base only when rent is stopped, the train is new and it touches the
	// stopper, the same three tests as IsTrain.
	if(rent.Stop())
      if(train.NewTrain)
	   if(stopper.GetFirstContact)
         base.ClickOn();
   }
 else 
  {
   base.ClickOn();
  }
}

public static bool IsTrain
{
 get
  { 
  // Reads the instance fields directly, so it needs a live semaphore whose Start has run.
  if(_this.rent.Stop())
   if(_this.train.NewTrain)
    if(_this.stopper.GetFirstContact)return true;
  return false; 
  }
}

public override void PushingOn()
{
if(repair==false)
{
bool badWork=false;
 // badWork is set when the work center rejects a worker, the train is not new, or the stopper has
 // no contact; it only changes how the pointer is drawn.
 if(BuildingWorkCenter._this.TestWorkerTo(this)!=WorkerMessages.None || train.NewTrain==false || stopper.GetFirstContact==false)badWork=true;
 if(rent.Stop())
  if(train.IsMoving())
   if(train.NewTrain)
    if(stopper.GetFirstContact)
      {
       if(Status==JobStatus.Waiting || Status==JobStatus.WaitingOrderMultiClick)
         {
		  GUIInfo.Activate(InfoType.Simaphore,this);
         }
      }
 // Also opens the info panel when the train is not moving or has not reached the stopper, marking
 // the work as bad.
 if(!train.IsMoving() || stopper.GetFirstContact==false)
  {
   badWork=true;
   if(Status==JobStatus.Waiting || Status==JobStatus.WaitingOrderMultiClick)
    {
     GUIInfo.Activate(InfoType.Simaphore,this);
    }
  }
 if(Status==JobStatus.Waiting || Status==JobStatus.WaitingOrderMultiClick)
  {
   ShowPointer(true,badWork);
  }
 }
else
 {
 base.PushingOn();
 }

}
static JobSimaphore _this;
public static JobSimaphore Get()
{
return _this;
}
}
