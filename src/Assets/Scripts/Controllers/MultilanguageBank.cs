using UnityEngine;

public class MultilanguageBank : MonoBehaviour 
{
	//===========================================================
	public Material[] materials;
	public Texture[] textures;

	//===========================================================
	// установка на все материалы банка текстуры с русским текстом
	public void Set()
	{
		// Materials and textures are paired by index, so textures needs at least as many entries
		// as materials.
		for (int i = 0; i < materials.Length; i++)
		{
			materials[i].SetTexture("_MainTex", textures[i]);
		}
	}
}
