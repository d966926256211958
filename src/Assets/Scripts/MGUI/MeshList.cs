/*
 * Sets this object's mesh to the entry at a given frame index and ignores indices past the end of
 * meshes.
 */
using UnityEngine;

public class MeshList : MonoBehaviour {

	public Mesh[] meshes;
	private MeshFilter meshFilter;

	private void Awake(){
		meshFilter=GetComponent<MeshFilter>();
	}

	public void SetFrame(int frame){
		if(frame < meshes.Length){
			meshFilter.mesh=meshes[frame];
		}
	}
}
