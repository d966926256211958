using UnityEngine;

public class WorkerThings : MonoBehaviour
{
	public WorkerAnimation[] animations;	//анимации рабочего, при которых вещь видна (инструмент, груз)

	Renderer[] renders;

	void Awake()
	{
		renders = GetComponentsInChildren<Renderer>();
	}

	//показываем вещь только в своих анимациях, speed - скорость анимации рабочего (вещь движется вместе с ним)
	public void Activate(WorkerAnimation anim, float speed)
	{
		bool show = false;
		foreach (WorkerAnimation a in animations) {
			if(a == anim)
				show = true;
		}
		foreach (Renderer r in renders) {
			r.enabled = show;
		}
	}
}
