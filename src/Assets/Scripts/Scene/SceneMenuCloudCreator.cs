/*
 * Spawns ten clouds at start, then one more each time over half a second has built up, each moved
 * a random amount up to 3 units left or right of the prefab's position.
 */
using UnityEngine;

public class SceneMenuCloudCreator : MonoBehaviour {
	private const float MAX_TIMER_TO_CREATE = 0.5f;
	
	public GameObject prefCloud;
	float timerToCreate;
	
	// Use this for initialization
	void Start () {
		for(int i = 0; i < 10; i++) {
			Create();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if ((timerToCreate += Time.deltaTime) > MAX_TIMER_TO_CREATE) {
			timerToCreate = 0;
			Create();
		}
	}
	
	void Create() {
		Transform tr = Instantiate(prefCloud).transform;
		tr.position = tr.position + new Vector3(Random.Range(-3f, 3f), 0, 0);
	}
}
