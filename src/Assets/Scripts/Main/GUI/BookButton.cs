/*
 * Level-select book. At start it picks a material from saved profile flags at its ButtonID index.
 * Each frame it slides the book toward an offset position while hovered or selected, and back to
 * its start position otherwise.
 */
using UnityEngine;
//-------------------------------
  
public class BookButton : MGUIButton
{
    public Transform bookTransform;
    public Material matEndLevel;
	public Material matMaxEndLevel;
    public Material matCloseLevel;
    public Material matNotEndLevel;
    public Renderer metka;

  Vector3 startPosition;

  protected override void Start()
  {
  base.Start();
  startPosition=bookTransform.localPosition;
  // A closed level gets the closed material. An open one gets the max or normal end material by
  // its fast-end flag, then the not-ended material overrides both when the level is unfinished.
  if(Profile.GetLineBool(Profile.Keys.LevelOpen,true)[ButtonID])
   {
	if(Profile.GetLineBool(Profile.Keys.LevelFastEnd,true)[ButtonID])
      bookTransform.GetComponent<Renderer>().material=matMaxEndLevel;
	else
      bookTransform.GetComponent<Renderer>().material=matEndLevel;
   if(Profile.GetLineBool(Profile.Keys.LevelEnd,true)[ButtonID]==false)
       bookTransform.GetComponent<Renderer>().material=matNotEndLevel;
   }
  else
  bookTransform.GetComponent<Renderer>().material=matCloseLevel;
  }
  protected override void Update()
  {
  base.Update();
  if(cursorOver)
	{
	 bookTransform.localPosition=Vector3.Lerp(bookTransform.localPosition,startPosition+moveStep,3*Time.deltaTime);
	}
  else 
    {
     // GetSelectBook is one higher than ButtonID, so book 0 matches a selection of 1. The selected
     // book is not pulled back when the cursor leaves.
     if(SceneSelectLevel._this.GetSelectBook-1!=ButtonID)
	    bookTransform.localPosition=Vector3.Lerp(bookTransform.localPosition,startPosition,4*Time.deltaTime);
	}
  // Keeps the selected book out even when the cursor is elsewhere; when it is also hovered, both
  // slides run that frame.
  if(SceneSelectLevel._this.GetSelectBook-1==ButtonID)
	bookTransform.localPosition=Vector3.Lerp(bookTransform.localPosition,startPosition+moveStep,3*Time.deltaTime);
  }
  /// <summary>
  /// Offset from startPosition: 0.02 on x and 0.01 on z.
  /// </summary>
  Vector3 moveStep=new Vector3(0.02f,0,0.01f);

  bool cursorOver;

  public override void CursorOnButton()
  {
  base.CursorOnButton();
  cursorOver=true;
  }
  public override void CursorOutButton()
  {
  base.CursorOutButton();
  cursorOver=false;
  }
  public bool ShowMetka
  {
	  set{metka.enabled=value;}
  }
 }
