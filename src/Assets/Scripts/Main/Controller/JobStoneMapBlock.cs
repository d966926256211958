/*
 * Stone block job whose only addition is a dust effect and hit sound on each work hit; Update and
 * WorkerEndJob just call the base.
 */
using UnityEngine;
//-------------------------------------------
public class JobStoneMapBlock: Job
{
public AudioClip []soundHit;

public GameObject fxDust;

protected override void Update()
{
base.Update();
}
protected override void FxLoopHit()
{
base.FxLoopHit();
GameObject.Instantiate(fxDust,transform.position,new Quaternion());
Sound.Play(soundHit);
}
public override void WorkerEndJob()
{
base.WorkerEndJob();
}
}
