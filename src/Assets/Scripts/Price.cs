/*
 * Holds parallel arrays of goods and amounts. Applies them to the Bank as a reward or a payment,
 * or checks that the bank can cover them. Inc plays the cash sound for Cash entries, and IncNoFX
 * does not.
 */
using UnityEngine;

public class Price : MonoBehaviour
{
    public Goods[] payGoods;
    public int[] payCount;

    public void PayInc()
    {
        Inc(payGoods, payCount);
    }

    public void PayIncNoFX()
    {
        IncNoFX(payGoods, payCount);
    }

    public void PayDec()
    {
        Dec(payGoods, payCount);
    }

    public bool IsPrice()
    {
        // Each entry is checked on its own, and payCount must be at least as long as payGoods.
        for (int i = 0; i < payGoods.Length; i++)
            if (!Bank.IsGoods(payGoods[i], payCount[i]))
                return false;
        return true;
    }

    protected void Inc(Goods[] goods, int[] count)
    {
        for (int i = 0; i < goods.Length; i++)
        {
            Bank.IncGoods(goods[i], count[i]);
            if (goods[i] == Goods.Cash)
                Sound.Play(SoundBase.Cash);
        }
    }

    protected void IncNoFX(Goods[] goods, int[] count)
    {
        for (int i = 0; i < goods.Length; i++)
        {
            Bank.IncGoods(goods[i], count[i]);
        }
    }

    protected void Dec(Goods[] goods, int[] count)
    {
        // Dec does not check balances, so calling it without IsPrice can drive counts negative.
        for (int i = 0; i < goods.Length; i++)
            Bank.DecGoods(goods[i], count[i]);
    }
}
