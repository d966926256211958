/*
 * Post office that must first be repaired through JobRepair. It keeps itself in a static field so
 * mail jobs can ask whether it is working and get it as their worker's next target.
 */
using UnityEngine;
//---------------------------------------------------
public class JobPostOffice: JobRepair
{
public AudioClip clipMail;

protected override void Awake()
{
_this=this;
base.Awake();
}
void OnDestroy () 
{
_this=null;
}
public override void WorkerStartJob(Worker worker)
{
base.WorkerStartJob(worker);
}
protected override void EndRepair()
{
 base.EndRepair();
}
public override void ClickOn()
{
 if(repair)
  base.ClickOn();
}

/// <summary>
/// Set in Awake and cleared on destroy. IsWorking and GetJob report false or null while it is empty
/// or the building is still under repair.
/// </summary>
static JobPostOffice _this;
public static bool IsWorking()
{
if(_this!=null && !_this.repair)return true;
return false;
}
public static Job GetJob()
{
if(_this!=null && !_this.repair)return _this;
return null;
}

public override void PushingOn()
{
// Once repaired, pushing opens the post office info panel instead of the base repair handling.
if(!repair)GUIInfo.Activate(InfoType.PatOffice,this);
else  base.PushingOn();
}
}
