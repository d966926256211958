/*
 * Well job that plays its working clip each time a worker starts it, on top of the base behaviour.
 */
using UnityEngine;
//-------------------------------------------
public class JobWell: Job
{
public AudioClip clipWorking;
public override void WorkerStartJob(Worker worker)
{
base.WorkerStartJob(worker);
Sound.Play(clipWorking);
}
}
