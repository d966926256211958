/*
 * These are event delegate signatures taking no argument, a float, or a Job.
 */
using System;

//=============================================================================
public delegate void EventHandler();
public delegate void EventHandlerFloat(float f);
public delegate void EventHandlerJob(Job j);
