using UnityEngine;

public class Statistic : MonoBehaviour
{

    private static Statistic _instance;

    public int countMission;

    public static Statistic Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject g = new GameObject("Statistic");
                _instance = g.AddComponent<Statistic>();
            }
            return _instance;
        }
    }
}
