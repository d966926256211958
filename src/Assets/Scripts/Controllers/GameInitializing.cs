/*
 * On every Awake it sets the static isOneLoad flag and calls Display.DoReplaceResolution, then
 * calls Display.UpdateReplaceResolution every frame.
 */
using UnityEngine;

public class GameInitializing : MonoBehaviour 
{
	//===========================================================
	private static bool isOneLoad;
	public static bool firstQuit;
	
	//===========================================================
	private void Awake()
	{				
		if (isOneLoad == false) isOneLoad = true;
		
		Display.DoReplaceResolution();
	}
	
	//===========================================================
	private void Update()
	{
		Display.UpdateReplaceResolution();
	}
}
