/*
 * Lazily created singleton that holds the shared count of unfinished missions.
 */
using UnityEngine;

public class Statistic : MonoBehaviour
{

    private static Statistic _instance;

    /// <summary>
    /// MissionBlock increments this count for each mission in Start and decrements it for each
    /// completed one.
    /// </summary>
    public int countMission;

    public static Statistic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("Statistic").AddComponent<Statistic>();
            }
            return _instance;
        }
    }
}
