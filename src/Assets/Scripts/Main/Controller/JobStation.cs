/*
 * Station repaired as a collection job. When the repair ends, the stopper is armed and the station
 * balance takes over. Each time a train first touches the stopper, the station pays barterCount[0]
 * cash with a coin sound and a floating figure. After repair, the info meshes switch to their
 * post-repair versions and pushing opens the price panel.
 */
using UnityEngine;
//-------------------------------------------
public class JobStation: JobCollectionRepair
{
public AudioClip clipCoins;
public Mesh infoIconsPastRepair;
public Mesh infoDescriptionsPastRepair;

public BalanceJob balanceStation;

/// <summary>
/// Edge latch: pays once per contact and resets when the stopper loses contact.
/// </summary>
bool contact;

protected override void NowEndRepair()
{
 stopper.activate=true;
 balance=balanceStation;
}
protected override void Update()
{
base.Update();
if(stopper.GetFirstContact)
 {
  if(!contact)
  {
	contact=true;
	Sound.Play(clipCoins);
    FXGoodsAdd.Add(Goods.Cash,balanceStation.barterCount[0],transform.position+new Vector3(0,0.5f,0));
	Bank.IncGoods(Goods.Cash,balanceStation.barterCount[0]);
  }
 }
else
 {
 if(contact)contact=false;
 }
}
public override Mesh GetInfoDescriptions
{
 get
  {
  if(EndRepair)
	  return infoDescriptionsPastRepair;
   return base.GetInfoDescriptions;
  }
}
public override Mesh GetInfoIcon
{
 get
  {
  if(EndRepair)
	  return infoIconsPastRepair;
   return base.GetInfoIcon;
  }
}


public override int GetStadiaOrder 
{
 get
  {
  return base.GetStadiaOrder;
  }
}
public override void PushingOn()
{
if(EndRepair)
	GUIInfo.Activate(InfoType.PriceJob,this);
 else
   base.PushingOn();
}
}
