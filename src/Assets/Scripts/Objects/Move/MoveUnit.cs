using UnityEngine;

// Юнит, который ходит по земле (y = 0) по прямой к точке со скоростью speed.
// Путь закрыт (WorkerMessages.NoPath), если луч от юнита к цели на высоте земли (y = 0, чуть приподнят)
// задевает включённый коллайдер на слое "Block" (Physics.Raycast с маской этого слоя).
public class MoveUnit : MonoBehaviour {

	const float RAY_HEIGHT = 0.1f;	//подъём луча над землёй

	public float speed = 1.5f;	//скорость ходьбы

	protected Transform _transform;

	bool moving;
	Vector3 target;	//точка, куда идём
	int maskBlock;	//маска слоя препятствий

	protected virtual void Awake()
	{
		_transform = transform;
		maskBlock = 1 << LayerMask.NameToLayer("Block");
	}

	protected virtual void Start()	//ставим юнит на землю в точке появления
	{
		_transform.position = new Vector3(_transform.position.x, 0, _transform.position.z);
	}

	//Worker занимает Update, поэтому ходьба здесь
	void LateUpdate()
	{
		if(moving)
		{
			Vector3 p = Vector3.MoveTowards(_transform.position, target, speed * Time.deltaTime);
			_transform.position = p;
			if(p == target)
				MoveFinished();
		}
	}

	protected virtual void MoveFinished()	//юнит пришёл в точку
	{
		moving = false;
	}

	public bool MoveTo(Vector3 to)	//начинает путь к точке, false - пути нет
	{
		if(!IsPathToV3(to))
			return false;

		target = new Vector3(to.x, 0, to.z);
		moving = true;

		//поворачиваемся по ходу движения
		float a = Mathf.Atan2(target.x - _transform.position.x, target.z - _transform.position.z) * 57.29578f;
		_transform.eulerAngles = new Vector3(_transform.eulerAngles.x, a, _transform.eulerAngles.z);
		return true;
	}

	public bool IsPathToV3(Vector3 to)	//свободен ли путь по прямой до точки
	{
		Vector3 from = new Vector3(_transform.position.x, RAY_HEIGHT, _transform.position.z);
		Vector3 way = new Vector3(to.x, RAY_HEIGHT, to.z) - from;
		RaycastHit hit;
		return !Physics.Raycast(new Ray(from, way), out hit, way.magnitude, maskBlock);
	}

	public bool IsMoving
	{
		get{return moving;}
	}

	public float GetDistanceTo(Vector3 to)	//расстояние по земле до точки
	{
		return Vector3.Distance(new Vector3(_transform.position.x, 0, _transform.position.z), new Vector3(to.x, 0, to.z));
	}
}
