/*
 * Shows the count of one kind of goods beside its icon, with two timed effects: a size pulse when
 * the count changes and a red flash when there is not enough. PlayFX and PlayRedFX only restart
 * their timers, and Update plays both effects down from them independently, each ending back at
 * the starting scale or colour.
 */
using UnityEngine;

public class GUIElementBank : MonoBehaviour
{
	const float TIME_FX = 0.3f;//время пульса
	const float TIME_RED_FX = 0.5f;//время красной вспышки
	public MGUINumberCollectionLine number = null;
	public MeshFilter icoMeshFilter = null;
	public Renderer icoRender = null;
	public Mesh[] icoGoods = null;//иконки товаров по Goods, без Goods.None
	public float scaleFX = 1.3f;//увеличение при пульсе
	Transform _transform = null;
	Vector3 startScale = Vector3.zero;
	Color startColor;
	float timerFX = 0.0f;
	float timerRedFX = 0.0f;

	void Awake()
	{
		_transform = transform;
		startScale = _transform.localScale;
		// The colour is read once here, so the flash always lerps back to the icon's starting
		// colour.
		startColor = icoRender.material.color;
	}

	void Update()
	{
		//пульс: увеличиваемся и возвращаемся к размеру
		if (timerFX > 0.0f)
		{
			timerFX -= Time.deltaTime;
			// k = sin(timer / TIME * π) goes 0 → 1 → 0 over the pulse. With 0.15 s left, k = 1 and
			// the scale is 1.3 times the start; once the timer passes zero, k = 0 and the scale is
			// exactly restored.
			float k = timerFX > 0.0f ? Mathf.Sin(timerFX / TIME_FX * Mathf.PI) : 0.0f;
			_transform.localScale = startScale * (1.0f + (scaleFX - 1.0f) * k);
		}
		//красная вспышка иконки
		if (timerRedFX > 0.0f)
		{
			timerRedFX -= Time.deltaTime;
			float k = timerRedFX > 0.0f ? Mathf.Sin(timerRedFX / TIME_RED_FX * Mathf.PI) : 0.0f;
			icoRender.material.color = Color.Lerp(startColor, Color.red, k);
		}
	}

	public void SetNumber(int num)
	{
		number.SetNumber(num);
	}

	public void PlayFX()//количество изменилось
	{
		timerFX = TIME_FX;
	}

	public void PlayRedFX()//товара не хватает
	{
		timerRedFX = TIME_RED_FX;
	}

	public void Set(Goods goods, int num, MGUINumberColor numCol = MGUINumberColor.Default)
	{
		// The index is goods - 1 because icoGoods has no mesh for Goods.None.
		icoMeshFilter.mesh = icoGoods[(int)goods - 1];
		icoRender.enabled = true;
		number.SetNumber(num, numCol);
	}

	public void Clear()
	{
		icoRender.enabled = false;
		number.Clear();
	}
}
