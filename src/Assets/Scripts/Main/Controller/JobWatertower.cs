/*
 * Water tower built on the barter-train building. After repair, it spawns dust every half second
 * while working. Pushing shows the worker pointer and price panel while a train is in contact and
 * work has not ended, otherwise the water tower info panel.
 */
using UnityEngine;
//---------------------------------------------
public class JobWatertower: JobBuildingBarterTrain
{
float timerFx;
protected override void Update()
{
base.Update();
if(!repair)
  {
  if(working)
   {
    if((timerFx+=Time.deltaTime)>=0.5f)
      {
	   timerFx=0;
	   ControllerFx.Add(FxType.Dust,transform.position);
      }
   }
  }
}
public override void PushingOn()
{
if(!repair)
{
  if(isContact && !endWorking)
   {
	 bool badWork=false;
	 // endWorking is already false inside this branch, so badWork comes only from the work center
	 // test.
	 if(BuildingWorkCenter._this.TestWorkerTo(this)!=WorkerMessages.None || endWorking)badWork=true;
     if(Status==JobStatus.Waiting || Status==JobStatus.WaitingOrderMultiClick)
       {
         ShowPointer(true,badWork);
        }
	if(Status==JobStatus.Waiting || Status==JobStatus.WaitingOrderMultiClick)
      GUIInfo.Activate(InfoType.PriceJob,this);

   }
 else
   {
    if(Status==JobStatus.Waiting || Status==JobStatus.WaitingOrderMultiClick)
     GUIInfo.Activate(InfoType.Watertower,this);
   }
}
else
 {
 base.PushingOn();
 }
}
}
