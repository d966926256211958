/*
 * Stone clearing job. Each work hit spawns dust and plays a hit sound. Finishing shows a random
 * stump, hides the stone and turns off its collider.
 */
using UnityEngine;
//-------------------------------------------
public class JobStone: Job
{
public MeshRenderer [] stumps;
public Transform plask;
public MeshRenderer plaskRender;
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
// The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
// picked.
stumps[Random.Range(0,stumps.Length)].enabled=true;
plaskRender.enabled=false;
GetComponent<Collider>().enabled=false;
}
}
