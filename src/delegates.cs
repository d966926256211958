using System;

//=============================================================================
public delegate void EventHandler();
public delegate void EventHandlerFloat(float f);
public delegate void EventHandlerJob(Job j);
public delegate void EventHandlerMGUIButtonFloat(MGUIButton mgb, float f);
public delegate void EventHandlerMGUIButton(MGUIButton mgb);
