using UnityEngine;

/// <summary>
/// Inspector data only; no logic of its own.
/// </summary>
public class BalanceMissionBlock : MonoBehaviour {
	public bool activate;
	public Mesh text;	//описание на актовидеозале

	public Job[] jobs;//задания в блоке

	public bool showLeft;	// активировать картинку указывающую направления на левую стрелку, по умолчанию - правая
	public bool showStadiaOrderInJob;	//активация картинки возвращения заказа возле игрока
	public bool activateGoods;	//активация груза, указаного ниже
	public Goods goods;
	public int goodsCount;
}
