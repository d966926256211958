/*
 * River wall repaired in stages. Each finished job shows the next plank in repairPlask and hides
 * the previous one, and the job is held in Waiting until the last plank is shown.
 */
using UnityEngine;
//----------------------------------------------
public class JobRiverWall: Job
{
public MeshRenderer [] repairPlask;
public AudioClip []soundHit;
public GameObject fxRepair;

int repair;
public AudioClip clipEndStadia;
protected override void Start()
{
base.Start();
for(int i=0;i<repairPlask.Length;i++)
 repairPlask[i].enabled=false;
}

protected override void FxLoopHit()
{
base.FxLoopHit();
Sound.Play(soundHit);
GameObject.Instantiate(fxRepair,transform.position,new Quaternion());
}
public override void WorkerEndJob()
{
// With three planks, the first end shows plank 0, the second hides 0 and shows 1, and the third
// shows 2. The counter then reaches 3, so Waiting is no longer forced.
if(repair>0)repairPlask[repair-1].enabled=false;
repairPlask[repair++].enabled=true;
 if(repair<repairPlask.Length)Status=JobStatus.Waiting;

Sound.Play(clipEndStadia);
base.WorkerEndJob();
 if(repair<repairPlask.Length)Status=JobStatus.Waiting;
}
/// <summary>
/// Stages still left, for example 3, 2, 1 and then 0 for three planks.
/// </summary>
public override int GetStadiaOrder 
{
 get{return ((repairPlask.Length)-repair);}
}
}
