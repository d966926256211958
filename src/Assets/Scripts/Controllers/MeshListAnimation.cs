/*
 * While play is on, swaps the MeshFilter's mesh to the next entry of listMeshesFrames every
 * timerPauseSpeed seconds, going back to the first entry after the last.
 */
using UnityEngine;

public class MeshListAnimation : MonoBehaviour 
{
	//===========================================================
	public Mesh[] listMeshesFrames;
	public MeshFilter meshFilter;
	public bool play;
	public float timerPauseSpeed = 1.0f;

	//===========================================================
	private float timer;
	private int currentFrame;

	//===========================================================
	private void Update () 
	{
		if (play)
		{
			if ((timer += Time.deltaTime) >= timerPauseSpeed)
			{
				meshFilter.mesh = listMeshesFrames[currentFrame];
				// Resetting to zero drops any time overshoot, so each frame lasts at least
				// timerPauseSpeed.
				timer = 0;

				if (++currentFrame >= listMeshesFrames.Length)
				{
					currentFrame = 0;
				}
			}
		}
	}

	//===========================================================
	public bool Play
	{
		set { play = value; }
	}
}
