/*
 * Drives the train along an animated path. A direction object plays one clip per route, and the
 * locomotive copies its flat position and rotation, while each wagon replays the same clip on its
 * own direction object at a time lag. Go starts a run. Each frame Update lets stoppers within
 * their radius set a target speed, eases the speed toward it, and Moving places the cars, switches
 * the smoke and, when the clip ends, starts the rent timer and hides the train. _this holds the
 * live instance.
 */
using UnityEngine;

public class Train : MonoBehaviour {
	private const string CLIP_NAME = "Direction";

	// Точка движения поезда
	public Transform trDirection;
	// Поезд
	public Transform trTrain;
	// Точка движения вагонов
	public Transform[] vagonsDirection;
	// Вагоны 
	public Transform[] vagons;
	public Transform[] vagonsRnd;

	// Варианты движения
	public AnimationClip[] clipDirections;

	// Трубы, дым чернор и белый
	public ParticleSystem smokeBlack;
	public ParticleSystem smokeWhite;

	public Renderer[] renders;
	
	// Звуки
	public AudioClip[] clipTootSmall;
	public AudioClip[] clipTootWaiting;
	public AudioClip   clipStopVapor;
	public AudioClip   clipTootBig;
	public AudioClip   clipMove;
	public AudioClip   clipStopping;
	
	public float speedTrain              = 1.5f;
	public float distanceVagon           = 0.45f;
	
	// Новый ли поезд?
	private bool newTrain;
	// На какой трассе поезд
	private int pathID;
	// Двигается ли поезд
	private bool moving;
	// Коллбек на виборку связанности
	private ControllerRent rent;
	// Текущая скорость поезда
	private float speed;
	// На какую скорость меняем при торможении
	private float slowSpeedTo;
	// Если истенно - поезд замедляется
	private bool slowSpeed;
	// Скорость замедления
	private float speedStopping;
	// Если истенно - поезд выдет дым
	private bool fxSmokeBlack;
	// Таймер отображения звука остановки
	private float timerStoppingSound;
	// Какой точки поезд касается
	private TrainStopper[] stoppers;
	private System.Collections.Generic.List<Transform> listVagonForRnd = new System.Collections.Generic.List<Transform>();
	
	// Базовый инстанс
	public static Train _this;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	void Start () {
		// Клипы движения поезда
		for(int i = 0; i < clipDirections.Length; i++) {
			trDirection.GetComponent<Animation>().AddClip(
			clipDirections[i], CLIP_NAME + i
			);
			for(int j = 0; j < vagonsDirection.Length; j++) {
				vagonsDirection[j].GetComponent<Animation>().AddClip(
				clipDirections[i], CLIP_NAME + i
				);
			}
		}
		
		rent     = ControllerRent.Get();
		
		// Поиск точек на которых поезд может замедлится
		stoppers  = TrainStopper.GetList();
		
		// Only hides the renderers; Show = true resets the position before showing.
		Show     = false;
	}
	
	void Update () {
		bool speedCheckContact = false;
		// Если поезд двигается замедляем при установке пути
		if (moving) {
			// Поиск седла замедления при его наличии - устанавливаем значения
			for (int i = 0; i < stoppers.Length; i++) {
				if (Vector3.Distance(stoppers[i].GetPosition, 
				new Vector3(trDirection.position.x, 0, trDirection.position.z)) <= stoppers[i].radios) {
					stoppers[i].TrainContactOn();
						
						if (stoppers[i].activate) {
							stoppers[i].SetFirstContact = true;
							// speedCheckContact limits this braking sound to the first active
							// stopper of the frame, and only above speed 1.
							if (stoppers[i].playSound && !speedCheckContact && speed > 1) {
								Sound.Play(clipStopping);
							}
							
							if (stoppers[i].speedTrain == 0 && speed != 0) {
								Sound.Play(clipStopping);
							}
							speedCheckContact = true;
							SetSpeedSlow(stoppers[i].speedTrain);
							speedStopping = stoppers[i].speedStopping;
							if (stoppers[i].simaphore) {
								break;
							}
						}
				} else {
					stoppers[i].TrainContactOff();
				}
			}
			
			// Начинаем воспроизведение звука ожидания 
			// если поезд тормажен и седла не установлены
			if (speed == 0 && !ControllerRent._this.IsFinishedLevel()) {
				if ((timerStoppingSound -= Time.deltaTime) <= 0 ) {
					timerStoppingSound = Random.Range(3f, 10f);
					Sound.Play(clipTootWaiting);
				}
			}
				
			// Если поезд не ездит и назначена скоросость, снова пускаем с сигналом
			if (!speedCheckContact && slowSpeedTo != speedTrain) {
				if (speed == 0) {
					Sound.Play(clipMove);
					Sound.Play(clipTootSmall);
				}
				speedStopping = 2;
				SetSpeedSlow();
			}
		}
		
		// Если нужно замедление - замедляем
		if (slowSpeed) {
			// Lerp closes a speedStopping × deltaTime share of the gap: at speed 1.5, target 0,
			// rate 2 and a 0.02 s frame, the next speed is 1.44; once within 0.1 it snaps to the
			// target.
			SetSpeed(Mathf.Lerp(speed, slowSpeedTo, speedStopping * Time.deltaTime));
			
			float speedDiff = speed - slowSpeedTo;
			
			if (speedDiff < 0)
				speedDiff *= -1;
			
			if (speedDiff < 0.1f) {
				SetSpeed(slowSpeedTo);
				slowSpeed = false;
			}
		}
		
		// Расположение и поворот зависят от точки движения поезда и вагонов
		Moving();
	}
	
	void Moving() {
		if (moving) {
			float time    = trDirection.GetComponent<Animation>()[GetClipName()].time;
			
			trTrain.position = 
				new Vector3(trDirection.position.x, 0, trDirection.position.z);
			trTrain.rotation = trDirection.rotation;
			
			// Trace with distanceVagon 0.45 and clip time 2.0: wagon 0 at 1.55, wagon 1 at 1.10,
			// wagon 2 at 0.60, since an extra 0.05 is taken after wagon 1. A wagon whose time is
			// still negative is not moved and stays where the reset left it.
			float vagonTime = time - distanceVagon;
			
			for(int i = 0; i < vagons.Length; i++) {				
				if (vagonTime >= 0) {
					vagonsDirection[i].GetComponent<Animation>()[GetClipName()].time
							= vagonTime;
					
					vagons[i].position = 
						new Vector3(vagonsDirection[i].position.x, 0, 
							vagonsDirection[i].position.z);
					
					vagons[i].rotation 
						= vagonsDirection[i].rotation;
					
					if (i == 1) {
						vagonTime -= 0.05f;
					}
					
					vagonTime -= distanceVagon;
				}
			}
			
			FxSmoke();
			
			// Если поезд приехал
			if (!trDirection.GetComponent<Animation>().isPlaying) {
				rent.StartTimer();
				smokeBlack.Stop();
				smokeWhite.Stop();
				moving = false;
				Show = false;
				for (int i = 0; i < stoppers.Length; i++) {
					stoppers[i].SetFirstContact = false;
				}
			}
		}
	}
	
	// Используется в нажатии кнопки START, проигрывает сигнал
	public void PlaySoundGo() {
		Sound.Play(clipMove);
		Sound.Play(clipTootSmall);
	}
	
	void TrainResetPosition() {
		// Parks the train and wagons at x = -100 and rewinds their path clips to time 0.
		trTrain.position = new Vector3(-100, 0, 0);
		trDirection.GetComponent<Animation>()[GetClipName()].time = 0;
		for(int i = 0; i < vagons.Length; i++) {
			vagons[i].position = new Vector3(-100, 0, 0);
			vagonsDirection[i].GetComponent<Animation>()[GetClipName()].time = 0;
		}
		smokeBlack.Clear(true);
		smokeWhite.Clear(true);
	}

	// Раскодим трубу
	void FxSmoke() {
		// Speed above 0.1 gives black smoke; at 0.1 or less white steam with a vapour sound, each
		// started only when not already playing.
		if (speed > 0.1f && !smokeBlack.isPlaying) {
			if (smokeWhite.isPlaying)
				smokeWhite.Stop();
			smokeBlack.Play();
		} 
		if (speed <= 0.1f && !smokeWhite.isPlaying) {
			if (smokeBlack.isPlaying)
				smokeBlack.Stop();
			smokeWhite.Play();
			Sound.Play(clipStopVapor);
		}
	}
	
	// Выпускаем поезд ездить. Animation Vectior3
	public void Go() {
		if (!moving) {
			Sound.Play(clipMove);
			
			newTrain = true;
			moving = true;
			Show = true;
			RandomLastVagon();
			trDirection.GetComponent<Animation>().Play(GetClipName());
			for(int i = 0; i < vagonsDirection.Length; i++) {
				vagonsDirection[i].GetComponent<Animation>().Play(GetClipName());
				// Wagon clips play at speed 0, so only Moving advances them by setting their time.
				vagonsDirection[i].GetComponent<Animation>()[GetClipName()].speed = 0;
			}
			SetSpeed();
		}
	}
	
	void RandomLastVagon() {
		listVagonForRnd.Clear();
		
		foreach(Transform tr in vagonsRnd) {
			listVagonForRnd.Add(tr);
		}
		
		// Wagon 0 is kept; each later slot gets a distinct random pick from vagonsRnd, which needs
		// at least vagons.Length - 1 entries.
		for (int i = 1; i < vagons.Length; i++) {
			vagons[i] = listVagonForRnd[ Random.Range(0, listVagonForRnd.Count) ];
			listVagonForRnd.Remove(vagons[i]);
		}
		
		// With a one-in-two chance, the child renderers of the last wagon are hidden.
		if (Random.Range(0, 2) == 0) {
			Transform tr = vagons[vagons.Length - 1];
			for(int i = 0; i < tr.childCount; i++) {
				tr.GetChild(i).GetComponent<Renderer>().enabled =false;
			}
		}
	}	
	public void SimaphoreOpen() {
		Sound.Play(clipMove);
		Sound.Play(clipTootSmall);
	}
	
	public bool IsMoving() {
		return moving;
	}
	
	public bool NewTrain {
		get {
			return newTrain;
		}
		set {
			newTrain = value;
		}
	}

	// Ускоряем Аниматион поезда и вагонов
	public void SetSpeed() {
		SetSpeed(speedTrain);
	}
	
	public void SetSpeed(float s) {
		speed = s;
		trDirection.GetComponent<Animation>()[GetClipName()].speed = s;
		// The locomotive's own "Moving" clip runs at twice the train speed.
		trTrain.    GetComponent<Animation>()["Moving"].speed      = s * 2;
		for(int i = 0; i < vagons.Length; i++) {
			vagons[i].GetComponent<Animation>()["Take 001"].speed = s;
		}
	}
	
	public void SetSpeedSlow() {
		SetSpeedSlow(speedTrain);
	}
	
	/// <summary>
	/// Only sets the target; Update eases the speed toward it and clears slowSpeed on arrival.
	/// </summary>
	public void SetSpeedSlow(float to) {
		slowSpeed     = true;
		slowSpeedTo   = to;
	}
	
	string GetClipName() {
		return CLIP_NAME + pathID;
	}
	
	public static Train Get() {
		return GameObject.FindGameObjectWithTag("Train").GetComponent<Train>();
	}
	
	public bool Show {
		set {
			// Showing the train first resets it to the parked start position.
			if (value)
				TrainResetPosition();
			foreach(Renderer r in renders) {
				r.enabled = value;
			}
		}
	}
}
