/*
 * Spawns effect prefabs by type from a scene instance registered in Awake.
 */
using UnityEngine;

public class ControllerFx : MonoBehaviour
{
    public FxType[] listType;

    public GameObject[] listPref;
    static private ControllerFx _this;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    static public void Add(FxType t, Vector3 pos)
    {
        // The enum value indexes listPref directly, so the prefab order must match FxType's
        // numbering; listType is not read here.
        Instantiate(_this.listPref[(int)t], pos, new Quaternion());
    }
}
