/*
 * Shows one job info panel at a time. Activate hides whatever is open, lets the element picked by
 * InfoType fill this object's icon, description, background and arrow through the public setters,
 * then records the job and type. Elements close the panel with the static Clear. Every static
 * member goes through the instance stored in Awake, so one live GUIInfo must exist.
 */
using UnityEngine;

public class GUIInfo : MonoBehaviour
{
	const float TIME_SHOWING = 5.0f;

	public MeshFilter ico = null;
	public MeshFilter description = null;
	public Jobs[] listJobs = null;
	public Mesh[] listIconsJob = null;
	public Mesh[] listDescriptionsJob = null;
	public Mesh[] listFon = null;
	public InfoType[] listType = null;
	public GUIInfoElement[] elements = null;
	public Renderer arrowRender = null;
	public Renderer fonRender = null;
	public Renderer icoRender = null;
	public Renderer descriptionRender = null;
	public MeshFilter fonMeshFilter = null;
	Transform arrowTr = null;
	Vector3 arrowPos = Vector3.zero;
	float arrowX = 0.0f;
	bool arrowShow = false;
	Job showingJob = null;
	InfoType openedInfo = InfoType.None;
	static GUIInfo _this = null;

	void Awake()
	{
		_this = this;
		arrowTr = arrowRender.transform;
		arrowPos = arrowTr.localPosition;
	}

	void OnDestroy()
	{
		_this = null;
	}

	void Start()
	{
		HideAll();
	}

	public static void Activate(InfoType info, Job job)
	{
		// Nothing happens when this job is already showing, even for another InfoType; UpdateEvent
		// clears first to force a rebuild. A null job while nothing is shown is ignored as well.
		if (job != _this.showingJob)
		{
			Clear();//clear last
			// The index is the enum value minus one, so value 1 selects elements[0].
			_this.elements[(int)info - 1].Activate(_this, job);
			_this.showingJob = job;
			_this.openedInfo = info;
		}
	}

	void Update()
	{
		if (arrowShow)
		{
			// arrowX creeps toward 0.3 and snaps back to 0 once it reaches 0.2, so the arrow keeps
			// sliding right from its start position and jumping back.
			arrowX = Mathf.Lerp(arrowX, 0.3f, Time.deltaTime);
			if (arrowX >= 0.2f)
				arrowX = 0.0f;
			arrowTr.localPosition = new Vector3(arrowPos.x + arrowX, arrowPos.y, arrowPos.z);
		}
	}

	public bool ShowArrow
	{
		set
		{
			arrowShow = value;
			arrowRender.enabled = value;
		}
	}

	public void SetFone(int id)
	{
		// 0 hides the background; any other id is shifted down by one, so id 2 uses listFon[1].
		if (id == 0)
		{
			fonRender.enabled = false;
		}
		else
		{
			fonRender.enabled = true;
			fonMeshFilter.mesh = listFon[id - 1];
		}
	}

	public void SetIcoAndDescription(Jobs j)
	{
		icoRender.enabled = true;
		descriptionRender.enabled = true;
		int i = 0;
		// If j is absent from listJobs, i stays 0 and the first icon and description are shown.
		for (int n = 0; n < listJobs.Length; n++)
		{
			if (j == listJobs[n])
			{
				i = n;
				break;
			}
		}
		ico.mesh = listIconsJob[i];
		description.mesh = listDescriptionsJob[i];
	}

	public void SetIcoAndDescription(Mesh icoMesh, Mesh descriptionMesh)
	{
		if (icoMesh != null)
		{
			icoRender.enabled = true;
			ico.mesh = icoMesh;
		}
		else
		{
			icoRender.enabled = false;
		}
		if (descriptionMesh != null)
		{
			descriptionRender.enabled = true;
			description.mesh = descriptionMesh;
		}
		else
		{
			descriptionRender.enabled = false;
		}
	}

	public void SetIcoAndDescription(Job j)
	{
		icoRender.enabled = true;
		descriptionRender.enabled = true;
		ico.mesh = j.GetInfoIcon;
		description.mesh = j.GetInfoDescriptions;
	}

	void Hide()
	{
		foreach (var val in _this.elements)
		{
			val.Show = false;
		}
	}

	void HideAll()
	{
		foreach (var val in _this.elements)
		{
			val.Show = false;
		}
		showingJob = null;
		openedInfo = InfoType.None;
		ShowArrow = false;
		SetFone(1);//белый фон
		icoRender.enabled = false;
		descriptionRender.enabled = false;
	}

	public static void Clear()
	{
		if (_this.showingJob != null)
			_this.HideAll();
	}
	
	public static void UpdateEvent()
	{
		Job jobLast = _this.showingJob;
		InfoType inLast = _this.openedInfo;
		Clear();
		Activate(inLast, jobLast);
	}

	public static InfoType GetOpenInfo
	{
		get
		{
			return _this.openedInfo;
		}
	}
}
