/*
 * Shows the current level number on its number line at Start.
 */
using UnityEngine;

public class GUINumberLevel : MonoBehaviour 
{
	public MGUINumberCollectionLine num;
	//================================
	void Start () 
	{
		num.SetNumber(Scenes.GetNomberLevel());
	}
}
