/*
 * Railroad repair job. Each work hit plays a hit sound and spawns the repair effect. Finishing
 * toggles the damaged plank renderer and releases the linked train stopper when one is set.
 */
using UnityEngine;
//------------------------------------------------
public class JobRailroad: Job
{
public MeshRenderer  badPlask;
public AudioClip []soundHit;
public TrainStopper stopper;
public GameObject fxRepair;

protected override void FxLoopHit()
{
base.FxLoopHit();
Sound.Play(soundHit);
GameObject.Instantiate(fxRepair,transform.position,new Quaternion());
}
public override void WorkerEndJob()
{
GUIInfo.UpdateEvent();
badPlask.enabled=!badPlask.enabled;
if(stopper!=null)
  stopper.activate=false;
base.WorkerEndJob();
}
}
