/*
 * Progress bar placed at a worker's x and z. Activate shows it at full width and SetSize sets the
 * target width. Update eases the line's x scale toward that target by 3*deltaTime each frame until
 * Show is set false.
 */
using UnityEngine;

public class GUITimerWork : MonoBehaviour 
{
	public Renderer[] renders;
	public Transform line;
	
	bool activate;
	float sizeX;
	
	public void Activate(Worker worker)
	{
		Vector3 workerPosition = worker.transform.position;
		Show = true;
		activate = true;
		sizeX = 1;
		SetSize(1);
		transform.position = new Vector3(workerPosition.x, 0, workerPosition.z);
		line.localScale = new Vector3(1,1,1);
	}
	
	public void SetSize(float size)
	{
		sizeX = size;
	}
	
	void Update () 
	{
		if(activate)
		{
			line.localScale = new Vector3(
			Mathf.Lerp(line.localScale.x, sizeX, 3 * Time.deltaTime)
			, 1, 1);
		}
	}
	
	public bool Show
	{
		set
		{
			foreach (Renderer r in renders)
			{
				r.enabled = value;
			}
			
			if(!value)
			{
				activate = value;
			}
		}
	}
}
