/*
 * Spawns firework prefabs with a boom sound at random points without end, waiting a random 0.5 to
 * 1.2 seconds between bursts.
 */
using UnityEngine;

public class FxFireworksOnScreen : MonoBehaviour
{
    public GameObject prefFireworks;

    public AudioClip[] clipBoom;

    private float timer;

    void Update()
    {
        if ((timer -= Time.deltaTime) <= 0)
        {
            Add(GetRnd());
            timer = Random.Range(0.5f, 1.2f);
        }
    }

    private Vector3 GetRnd()
    {
        // Points lie in a fixed box, x in -6..6 and z in -5..5, at height 3, whatever this
        // object's position is.
        return new Vector3(Random.Range(-6.0f, 6.0f), 3, Random.Range(-5.0f, 5.0f));
    }

    private void Add(Vector3 pos)
    {
        Sound.Play(clipBoom);
        Instantiate(prefFireworks, pos, new Quaternion());
    }
}
