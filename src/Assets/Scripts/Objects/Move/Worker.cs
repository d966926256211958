/*
 * A moving unit that walks to a Job, works there and returns to the work center's move point.
 * MoveToJob starts the walk. When a move finishes, MoveFinished either starts the job or, at home,
 * hides the worker, credits any cargo barter and resets state. JobCompleted sends the worker home,
 * with cargo if the job has it. A walk-past move only reaches the job point and turns back. The 3D
 * model and a ground icon swap visibility, and footprints spawn while the worker moves.
 */
using UnityEngine;

public class Worker : MoveUnit {
	
	public MeshRenderer shadow;
	public GameObject prefTimerWork;	//ссылка на префаб иконки таймера работы рабочего
	public GameObject prefIcoRender;	//ссылка на префаб иконки
	public GameObject prefTrace;	//ссылка на префаб следа

	private WorkerThings[] things;

	private SkinnedMeshRenderer[] meshesRenderer;


	#region [] [ANIMATION]

	bool moveToJob;
	bool moveToHome;

	bool isCargo;
	bool isJob;
	Job job;
	//!!! выборка по имени, при инициализации присваивается имя для поиска по ключу в GetAnimTime
	string animKey;
	float animTimeOld;
	
	#endregion

	#region [] [TIMER WORK]
	
	GUITimerWork timerWork;
	Renderer icoRender;

	bool walkPast;	//рабочий проходит мимо задания

	BuildingWorkCenter buildingWorkCenter;
	#endregion

	#region FX
	float timerTrace;
	bool traceP;
	#endregion


	Transform workerIcoTransform;


	protected override void Awake()
	{
		base.Awake();
		things = GetComponentsInChildren<WorkerThings>();
		meshesRenderer = GetComponentsInChildren<SkinnedMeshRenderer>();
	}

	protected override void Start()
	{
		base.Start();

		Show = false;
		Ico = false;
	}

	void Update()
	{
		Traces();
	}

	void Traces()
	{
		if(BalanceLevel._this.isWorkerTrace)
		{
			if(GetComponent<Animation>().isPlaying && IsMoving)
			{
				// A footprint spawns every 0.1 seconds, shifted alternately 0.07 forward and back
				// along the worker's heading.
				if((timerTrace += Time.deltaTime) >= 0.1f)
				{
					timerTrace = 0;
					Transform t = Instantiate(prefTrace).transform;
					t.position = _transform.position;
					t.rotation = Quaternion.Euler(t.eulerAngles.x, _transform.eulerAngles.y, t.eulerAngles.z);
					if(traceP)
					{
						t.Translate(0,0,0.07f);
					}
					else
					{
						t.Translate(0,0,-0.07f);
					}
					traceP = !traceP;
				}
			}
		}
	}

	void GoHome()	//отметка рабочего чтобы вернулся домой
	{
		PlayAnimation(job.balance.animRunToHome);
		MoveTo(BuildingWorkCenter._this.GetMovePoint);	//перемещаемся в точку возвращения вне зависимости от того где точка старта
		moveToHome = true;	//отмечаем что рабочий вернулся с задания
	}

	#region MOVING
	protected override void MoveFinished ()
	{
		base.MoveFinished();

		if(moveToJob)
		{
			StopInPointJob();
			moveToJob = false;
		}

		// On a walk-past arrival GoHome has just set moveToHome, so the walkPast check stops this
		// same call from treating the job point as home. walkPast is then cleared for the return
		// trip.
		if(moveToHome && !walkPast)
			StopInPointHouse();
		walkPast = false;
	}

	void StopInPointJob()	//останавливается в точке задания
	{
		// On a walk-past the worker turns straight back. Carried cargo is credited here, and
		// clearing isCargo stops StopInPointHouse from crediting it twice.
		if(walkPast)
		{
			GoHome();
			if(isCargo)
			{
				job.balance.BarterInc();
				isCargo = false;
				isJob = false;

				if(job.balance.barterGoods.Length == 1)
					FXGoodsAdd.Add(job.balance.barterGoods[0], job.balance.barterCount[0], _transform.position  - new Vector3(0.3f, -0.3f, 0.0f));
			}
		}
		else
		{
			PlayAnimation(job.balance.animWorking);

			job.WorkerStartJob(this);

			if(job.balance.rotateInPoint)
			{
				_transform.eulerAngles = new Vector3(_transform.eulerAngles.x, job.balance.rotateInPointY, _transform.eulerAngles.z);
			}
			if(job.rotateOnPointIs )
			{
				_transform.eulerAngles = new Vector3(_transform.eulerAngles.x, job.rotateOnPointY, _transform.eulerAngles.z);
			}
			if(job.rotateOnCenter)
			{
				//подсмотрено здесь: http://wiki.unity3d.com/index.php/LookAtTarget
				float a = Mathf.Atan2(job.GetPos.x - _transform.position.x, job.GetPos.z - _transform.position.z) * 57.29578f;
				_transform.eulerAngles = new Vector3(_transform.eulerAngles.x, a, _transform.eulerAngles.z);
			}

			if(job.balance.setInPoint)
				_transform.position = new Vector3(job.inMove.position.x, 0, job.inMove.position.z);
		}
	}

	void StopInPointHouse()	//останавливается в точке своего дома 
	{
		PlayAnimation(WorkerAnimation.None);
		Show = false;
		Ico = false;

		if(isCargo)
		{
			job.balance.BarterInc();

			if(job.balance.barterGoods.Length == 1)
				FXGoodsAdd.Add(job.balance.barterGoods[0], job.balance.barterCount[0], _transform.position - new Vector3(0.3f, -0.3f, 0.0f));
		}
		Clear();

		buildingWorkCenter.UpdateCountWorkers();
	}
	#endregion

	#region JOB

	public bool MoveToJob(Job j)	//заглушка
	{
		return MoveToJob(j, j.balance.animRunToJob, false);
	}

	public bool MoveToJob(Job j, WorkerAnimation anim, bool past)	//перемещяется к своей работе, при выполнении работы возвращаемся домой
	{
		// A walk-past keeps the current job and state and changes only the destination.
		if(!past) Clear();

		walkPast = past;

		// State changes only when MoveTo accepts the point, and the result goes back to the
		// caller.
		bool b = MoveTo( j.GetPointForMove());
		if(b)
		{
			if(!past)job = j;
			PlayAnimation(anim);
			moveToJob = true;
			isJob = true;
			Show = true;
		}
		return b;
	}
	public void JobCompleted()	//задание выполнено, возвращаемся домой
	{
		isCargo = job.balance.cargo;
		// A cargo job keeps isJob true until the cargo is delivered.
		if(!isCargo)isJob = false;
		GoHome();
	}
	void Clear()
	{
		walkPast = false;
		isJob = false;
		moveToHome = false;
		moveToJob = false;
		isCargo = false;
		job = null;
	}

	public bool IsJob
	{
		get{return isJob;}
	}
	#endregion

	#region Anim

	public bool Show
	{
		set
		{
			// The ground icon shows exactly when the model is hidden.
			Ico = !value;
			shadow.enabled = value;
			foreach (SkinnedMeshRenderer s in meshesRenderer) {
				s.enabled = value;
			}
		}
	}
	
	void PlayAnimation(WorkerAnimation anim)
	{
		float speed = 2.5f;
		animTimeOld = 0;

		foreach (WorkerThings t in things) {
			t.Activate(anim, speed);
		}

		if(anim != WorkerAnimation.None)
		{
			string key = anim.ToString();

			animKey = key;
			GetComponent<Animation>()[key].time = 0;
			GetComponent<Animation>()[key].speed = speed;
			GetComponent<Animation>().Play(key);
		}
		else
		{
			GetComponent<Animation>().Stop();
		}
	}

	public float GetAnimTime()
	{
		if(GetComponent<Animation>().isPlaying)
		{
			// Returns the time within the current loop of the clip. With length 1, time 2.3 and
			// animTimeOld 1, a is 1.3, so animTimeOld becomes 2 and 0 is returned.
			float a = GetComponent<Animation>()[animKey].time - animTimeOld;
			if(a >= GetComponent<Animation>()[animKey].length)
			{
				animTimeOld += GetComponent<Animation>()[animKey].length;
				a = 0;
			}
			return a;
		}
		return 0;
	}
	
	#endregion
	
	#region TIMER WORK
	
	public GUITimerWork TimerWork
	{
		get{
			// The timer is created on first access and starts hidden.
			if(timerWork == null)
			{
				timerWork = Instantiate(prefTimerWork).GetComponent<GUITimerWork>();
				timerWork.Show = false;
			}
			return timerWork;}
	}

	public bool Ico
	{
		set
		{
			// The icon is created on first use, and each set moves it under the worker at ground
			// height.
			if(icoRender == null)
			{
				workerIcoTransform = Instantiate(prefIcoRender).transform;
				icoRender = workerIcoTransform.GetComponentInChildren<Renderer>();
			}

			Vector3 v = base.transform.position;
			workerIcoTransform.position = new Vector3(v.x, 0, v.z);

			icoRender.enabled = value;
		}
	}


	#endregion

	public bool IsPathToJob(Job j)
	{
		return IsPathToV3(j.GetPointForMove());
	}

	public void SetBuildingWorkCenter(BuildingWorkCenter center)
	{
		buildingWorkCenter = center;
	}
}
