/*
 * Shows a titled row of goods icons with counts. Set clears every icon, then fills the first
 * goods.Length of them, so icons and nums must be at least that long; hiding clears all icon
 * texts.
 */
using UnityEngine;

public class GUIInfoElementLineIco : MonoBehaviour
{
	public GUIElementBank[] icons = null;
	public Transform trIcons = null;
	public Renderer titleRender = null;
	public MeshFilter titleMeshFilter = null;
	public Mesh[] listTitleMesh = null;

	void Start()
	{
		Show = false;
	}

	public void Set(Goods[] goods, int[] nums, MGUINumberColor numCol, int textTitleID)
	{
		Show = true;
		SetTitle(textTitleID);
		ClearText();
		for (int i = 0; i < goods.Length; i++)
		{
			icons[i].Set(goods[i], nums[i], numCol);
		}
	}

	public void SetTitle(int id)
	{
		titleMeshFilter.mesh = listTitleMesh[id];
	}

	public bool Show
	{
		set
		{
			titleRender.enabled = value;
			if (!value)
			{
				ClearText();
			}
		}
	}

	void ClearText()
	{
		for (int i = 0; i < icons.Length; i++)
		{
			icons[i].Clear();
		}
	}
}
