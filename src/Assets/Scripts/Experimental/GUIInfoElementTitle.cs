/*
 * Picks the title mesh paired by index with a Jobs value; with no match the current mesh stays.
 */
using UnityEngine;

public class GUIInfoElementTitle : MonoBehaviour
{
	public MeshFilter meshFilter = null;
	public Jobs[] meshesTitleJobs = null;
	public Mesh[] meshesTitle = null;

	public void SetTitle(Jobs job)
	{
		for (int i = 0; i < meshesTitleJobs.Length; i++)
		{
			if (meshesTitleJobs[i] == job)
			{
				meshFilter.mesh = meshesTitle[i];
				return;
			}
		}
	}
}
