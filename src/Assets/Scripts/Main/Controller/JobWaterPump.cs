/*
 * Water pump repaired through JobRepair. Once repaired, it runs its mesh animation and screw
 * renderer, and every timerWorkingFactory seconds adds barterCount[0] water to the bank. Workers,
 * clicks and pushes reach the base only during repair; after it, pushing opens the price panel.
 */
using UnityEngine;
//------------------------------------------------
public class JobWaterPump: JobRepair
{
public AudioClip clipWorking;
public MeshListAnimation meshListAnim;
public Renderer renderVint;
float timerWorking;
protected override void Start()
{
base.Start();
if(repair==true)
  {
   renderVint.enabled=false;
   meshListAnim.Play=false;
  }
else 
  {
   meshListAnim.Play=true;
   renderVint.enabled=true;
  }
}
protected override void Update()
{
 base.Update();
 if(!repair)
  {
  // With timerWorkingFactory 5 and barterCount[0] 2, two water are added every 5 seconds.
  // Resetting to 0 drops any overshoot past the limit.
  if((timerWorking+=Time.deltaTime)>=balance.timerWorkingFactory)
    {
	timerWorking=0;
    FXGoodsAdd.Add(Goods.Water,balance.barterCount[0],transform.position+new Vector3(0,0.5f,0));
	Bank.IncGoods(Goods.Water,balance.barterCount[0]);
    }
  }
}
public override void WorkerStartJob(Worker worker)
{
if(repair==true)base.WorkerStartJob(worker);
}
protected override void EndRepair()
{
base.EndRepair();
meshListAnim.Play=true;
renderVint.enabled=true;
Sound.Play(clipWorking);
}
public override void ClickOn()
{
 if(repair)
  base.ClickOn();
}
public override void PushingOn()
{
if(!repair)GUIInfo.Activate(InfoType.PriceJob,this);
else  base.PushingOn();
}
}
