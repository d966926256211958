/*
 * Extends Price with a second goods list that BarterInc adds to the bank, with sounds.
 */
using UnityEngine;

public class PriceBarter : Price
{
    public Goods[] barterGoods;
    public int[] barterCount;

    public void BarterInc()
    {
        Inc(barterGoods, barterCount);
    }
}
