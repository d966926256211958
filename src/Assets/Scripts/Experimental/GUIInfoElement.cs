/*
 * Base for info panel elements. Activate pushes its meshes, arrow and background into GUIInfo,
 * starts the close timer and shows its renderers. Update counts the timer down while showing and
 * calls GUIInfo.Clear when it runs out.
 */
using UnityEngine;

public class GUIInfoElement : MonoBehaviour
{
	const float SIZE_UP_PANEL = 0.6f;
	public bool showArrow = false;
	public int fonID = 0;//номер фона: default
	/// <summary>
	/// A value of 0 or less means no auto-close, because Update only counts a positive timer.
	/// </summary>
	public float timeToClose = 0.0f;
	public Mesh meshIco = null;
	public Mesh meshDescription = null;
	public MeshRenderer[] renders = null;
	protected float timerClose = 0.0f;
	protected bool showing = false;

	void Awake()
	{
	}

	void Start()
	{
		Show = false;
	}

	virtual protected void Update()
	{
		if (showing)
		{
			if (timerClose > 0.0f)
			{
				timerClose -= Time.deltaTime;
				if (timerClose <= 0.0f)
					GUIInfo.Clear();
			}
		}
	}

	virtual public bool Show
	{
		set
		{
			showing = value;
			if (!value)
			{
				foreach (var val in GetComponentsInChildren<MGUINumberCollectionLine>())
				{
					val.Clear();
				}
			}
			foreach (var r in renders)
			{
				r.enabled = value;
			}
		}
	}

	virtual public void Activate(GUIInfo info, Job job)
	{
		//ico && description
		if (meshIco != null || meshDescription != null)
		{
			// Either explicit mesh overrides the job's own meshes, and a null one of the pair
			// hides its renderer.
			info.SetIcoAndDescription(meshIco, meshDescription);
		}
		else
		{
			info.SetIcoAndDescription(job);
		}
		//fone
		info.ShowArrow = showArrow;
		info.SetFone(fonID);
		timerClose = timeToClose;
		Show = true;
	}
}
