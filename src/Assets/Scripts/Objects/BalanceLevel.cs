using UnityEngine;

public class BalanceLevel : MonoBehaviour {//настройки уровня
	public bool isTimer = true; //считать ли время игры
	public bool isRent; //считать ли аренду и деньги
	public int rentOfLevelOnRailroad1;//размер общей арендной платы
	public int rentOfLevelOnRailroad2;
	public float timer;//время на выполнение миссий
	public int officeMaxLevel = 1;//1 - офис, 2 - портовая контора, 3 - контора проводника
	public Goods[] startGoods;
	/// <summary>
	/// Pairs with startGoods by index; startGoods must be at least as long as startCount.
	/// </summary>
	public int[] startCount;

	public int countMailBox;//максимальное количество одновременно всплывающих конвертов в помощь игроку
	public float timerToShowMailBox;// период отображения конвертов

	public bool SimaphoreRepair;//светофор был сломан, но починился после первойц
	public bool isBizon;//есть ли бизон
	public bool isWorkerTrace;//есть ли в игре следы от рабочих

    [HideInInspector]
	public static BalanceLevel _this;

	void Awake()
	{
		_this = this;
	}

	void OnDestroy()
	{
		_this = null;
	}

	void Start()
	{
		// Starting goods go to the bank once per level load.
		for(int i = 0; i < startCount.Length; i++)
		{
			Bank.IncGoods(startGoods[i], startCount[i]);
		}
	}

	/// <summary>
	/// Without an argument the first railroad's rent is returned.
	/// </summary>
	public int GetRentOnLevel()
	{
		return GetRentOnLevel(1);
	}

	public int GetRentOnLevel(int path)
	{
		// Any path other than 1, such as 0 or 3, gets the second railroad's rent.
		if(path == 1)
			return rentOfLevelOnRailroad1;
		else
			return rentOfLevelOnRailroad2;
	}
}
