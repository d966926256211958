/*
 * Exposes a goods-add effect prefab through a static reference that is set in Awake and cleared in
 * OnDestroy.
 */
using UnityEngine;

public class ControllerGamePref : MonoBehaviour
{
    public GameObject prefFXGoodsAdd;

    public static ControllerGamePref _this;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }
}
