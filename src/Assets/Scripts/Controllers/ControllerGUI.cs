using UnityEngine;

public class ControllerGUI : MonoBehaviour
{
	#region SINGLETON
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	#endregion
}
