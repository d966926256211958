using UnityEngine;

public class ControllerGameInput : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame, before and regardless of the pause check below.
		Cheatcode();

		// Escape is ignored while TimePause.Pause is set.
		if(!TimePause.Pause && Input.GetKeyDown(KeyCode.Escape))
		{
			MGUIPanelLoader.LoadPanel(MGUIPanels.Menu);
		}
	}

	void Cheatcode()
	{
		if( !Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.Alpha1) )
		{
		}
		if( !Input.GetKey(KeyCode.N) && Input.GetKey(KeyCode.Alpha2) )
		{
		}
	}

}
