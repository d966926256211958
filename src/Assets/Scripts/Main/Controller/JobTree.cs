/*
 * Tree felling job. Each hit spawns dust, plays a sound and bumps the tree scale to 1.07, which
 * Update eases back to 1. In the last half second of timeForJob the tree falls: its angle grows 40
 * degrees per second while the shadow drifts and shrinks. The job end shows a random stump and
 * hides the tree, its shadow and collider.
 */
using UnityEngine;
//-------------------------------------------
public class JobTree: Job
{
public MeshRenderer [] stumps;
public Transform plaskTree;
public MeshRenderer plaskTreeRender;
public Transform shadow;
public MeshRenderer shadowRender;
public AudioClip []soundHit;
public AudioClip soundFalling;

public GameObject fxDust;

int stumpId;

float fxFallingValue;
bool fxFalling;

float fxScale;

protected override void Update()
{
base.Update();
// With timeForJob 3, the fall starts once timer exceeds 2.5.
if(!fxFalling && timer>balance.timeForJob-0.5f)
  {
   Sound.Play(soundFalling);
   fxFalling=true;
  }
if(fxFalling)
  {
   fxFallingValue+=40*Time.deltaTime;
   plaskTree.eulerAngles=new Vector3(0,fxFallingValue,-fxFallingValue);
   shadow.position+=new Vector3(0.4f*Time.deltaTime,0,0.4f*Time.deltaTime);
   // The shadow shrinks with the fall angle: after 0.5 seconds the angle is 20, giving scale 0.8.
   float size=1-fxFallingValue/100;
   shadow.localScale=new Vector3(size,size,size);
  }
if(fxScale>1)
  {
   fxScale=Mathf.Lerp(fxScale,1,7*Time.deltaTime);
   // While falling, the fall code owns the shadow scale, so the hit bump leaves it alone.
   if(!fxFalling)
		shadow.localScale=new Vector3(fxScale,fxScale,fxScale);
   plaskTree.localScale=new Vector3(fxScale,fxScale,fxScale);
  }
}

protected override void FxLoopHit()
{
base.FxLoopHit();
if(!fxFalling)
  {
   GameObject.Instantiate(fxDust,transform.position,new Quaternion());

   Sound.Play(soundHit);
   fxScale=1.07f;
   plaskTree.localScale=new Vector3(fxScale,fxScale,fxScale);
  }
}
public override void WorkerEndJob()
{
base.WorkerEndJob();
stumpId=Random.Range(0,stumps.Length);

stumps[stumpId].enabled=true;
plaskTreeRender.enabled=false;
shadowRender.enabled=false;
GetComponent<Collider>().enabled=false;
fxFalling=false;
}
}
