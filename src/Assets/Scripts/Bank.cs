/*
 * Keeps a per-goods integer tally in a lazily created singleton component and pushes every change
 * to the bank display and the info panel. IncGoods and DecGoods change the tally, then refresh the
 * GUIBank element for that goods and then GUIInfo. GUIBank.UpdateValue uses the static instance
 * set in GUIBank.Awake, so changing goods needs that display in the scene. GetValue, IsGoods and
 * GetNoGoodsList insert a zero entry for any goods not yet seen, so reading also grows the
 * dictionary.
 */
using UnityEngine;

public class Bank : MonoBehaviour
{
    private static Bank _instance;

    private System.Collections.Generic.Dictionary<Goods, int> listGoods = new System.Collections.Generic.Dictionary<Goods, int>();
    static private Bank Instance
    {
        get
        {
            // Built on first access. OnDestroy clears the reference, so the next access after the
            // bank is destroyed creates a new, empty one.
            if (_instance == null)
            {
                _instance = new GameObject("Bank").AddComponent<Bank>();
            }
            return _instance;
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

	static public void			IncGoods(Goods g, int c)
	{
        if (Instance.listGoods.ContainsKey(g))
        {
            Instance.listGoods[g] += c;

        }
        else
        {
            Instance.listGoods.Add(g, c);
        }

		GUIBank.UpdateValue(g, Instance.listGoods[g]);
		
		GUIInfo.UpdateEvent();
	}
	
	static public void			DecGoods(Goods g, int c)
	{
        if (Instance.listGoods.ContainsKey(g))
        {
            // There is no lower bound, so a balance can go negative.
            Instance.listGoods[g] -= c;
        }
        else
        {
            // A goods with no entry yet is recorded at zero, and the amount is not subtracted.
            Instance.listGoods.Add(g, 0);
        }
		
		GUIBank.UpdateValue(g, Instance.listGoods[g]);
		
		GUIInfo.UpdateEvent();
	}
	
	static public int			GetValue(Goods g)
	{
        if (!Instance.listGoods.ContainsKey(g))
        {
            Instance.listGoods.Add(g, 0);
        }

		return Instance.listGoods[g];
	}
	
	static public bool			IsGoods(Goods g, int c)
	{
		if (!Instance.listGoods.ContainsKey(g)) 
			Instance.listGoods.Add(g, 0);
		if (Instance.listGoods[g] >= c)
		{
			return true;
		}
		return false;
	}

    static public bool IsGoods(Goods[] g, int[] c)
	{
		for(int i = 0; i < g.Length; i++)
		{
			if (!Instance.listGoods.ContainsKey(g[i])) Instance.listGoods.Add(g[i], 0);
			if (Instance.listGoods[g[i]] < c[i])
			{
				return false;
			}
		}
		return true;
	}

    /// <summary>
    /// Works in two passes: the first counts shortfalls to size the output arrays, and the second
    /// fills them with the missing amounts. For example, needing Cash 10 while holding 4 gives g =
    /// {Cash} and c = {6}. needCount must be at least as long as needGoods.
    /// </summary>
    static public void GetNoGoodsList(Goods[] needGoods, int[] needCount, out Goods[] g, out int[] c)
	{
		int count = 0;
		for(int i = 0; i < needGoods.Length; i++)
		{
			if (!Instance.listGoods.ContainsKey(needGoods[i])) Instance.listGoods.Add(needGoods[i], 0);
			if (Instance.listGoods.ContainsKey(needGoods[i]) && Instance.listGoods[needGoods[i]] < needCount[i])
				count++;
		}

        g = new Goods[count];
        c = new int[count];

		int c_id = 0;
		for(int i = 0; i < needGoods.Length; i++)
		{
			if (Instance.listGoods.ContainsKey(needGoods[i]) && Instance.listGoods[needGoods[i]] < needCount[i])
			{
				g[c_id] = needGoods[i];
				c[c_id++] = needCount[i] - Instance.listGoods[needGoods[i]];
			}
		}
	}

    /// <summary>
    /// Returns the live dictionary, so callers see later changes and can change it directly.
    /// </summary>
    static public System.Collections.Generic.Dictionary<Goods, int> GetList
    {
        get
        {
            return Instance.listGoods;
        }
    }
}
