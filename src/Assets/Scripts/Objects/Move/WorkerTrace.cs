using UnityEngine;

public class WorkerTrace : MonoBehaviour
{
	Transform _transform;
	// Use this for initialization
	void Start ()
	{
		_transform = transform;
		// Each footprint lives one second.
		Destroy(gameObject, 1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Scale shrinks by half its current size per second until destruction.
		_transform.localScale -= (_transform.localScale / 2f) * Time.deltaTime;
	}
}
