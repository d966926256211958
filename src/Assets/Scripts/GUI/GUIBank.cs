/*
 * Routes goods count changes to the matching on-screen element through a static instance set in
 * Awake.
 */
using UnityEngine;

public class GUIBank : MonoBehaviour
{
    public GUIElementBank[] listElements;

    static private GUIBank _this;

    private float lineX;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    static public void UpdateValue(Goods goods, int num)
    {
        _this.SetValue(goods, num);
    }

    void SetValue(Goods goods, int num)
    {
        // Goods values are one-based: goods value 1 uses listElements[0]. Each update also plays
        // that element's effect.
        listElements[(int)goods - 1].SetNumber(num);
        listElements[(int)goods - 1].PlayFX();
    }

    /// <summary>
    /// Flashes the red effect on each listed goods.
    /// </summary>
    static public void PlayFXNotGoods(Goods[] goods)
    {
        foreach (Goods g in goods)
            _this.listElements[(int)g - 1].PlayRedFX();
    }
}
