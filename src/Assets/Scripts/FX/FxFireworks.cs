/*
 * Plays a start sound, then every 0.3 seconds spawns a firework prefab with a boom sound near its
 * own position. It destroys itself after the third burst.
 */
using UnityEngine;

public class FxFireworks : MonoBehaviour
{
    private const float TIMER_TO_NEXT = 0.3f;
    private const int COUNT_FIREWORKS = 3;

    public GameObject prefFireworks;

    public AudioClip clipStart;

    public AudioClip[] clipBoom;

    private float timer;
    private int count;

    private Transform _transform;

    void Start()
    {
        _transform = transform;
        Sound.Play(clipStart);
    }

    void Update()
    {
        // The timer starts at zero, so the first burst happens on the first frame.
        if ((timer -= Time.deltaTime) <= 0)
        {
            Add(GetRnd());
            timer = TIMER_TO_NEXT;
            if ((count += 1) >= COUNT_FIREWORKS)
            {
                Destroy(gameObject);
            }
        }
    }

    private Vector3 GetRnd()
    {
        float w = 3;
        // The position gets a random offset within a unit sphere; the height is then fixed at 3
        // and z is shifted back by 3.
        Vector3 v = _transform.position + Random.insideUnitSphere;
        return new Vector3(v.x, w, v.z - w);
    }

    private void Add(Vector3 pos)
    {
        Sound.Play(clipBoom);
        Instantiate(prefFireworks, pos, new Quaternion());
    }
}
