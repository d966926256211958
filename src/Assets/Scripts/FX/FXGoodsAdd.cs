using UnityEngine;

public class FXGoodsAdd : MonoBehaviour
{
	public MeshFilter icoMeshFilter;
	/// <summary>
	/// Index is the Goods value minus one, e.g. value 3 uses icoGoods[2].
	/// </summary>
	public Mesh[] icoGoods; // иконки товаров по Goods, без Goods.None
	public TextMesh text; // "+количество"
	public float speed = 0.5f; // скорость подъема
	public float timeLife = 1.5f; // через сколько исчезает

	private Transform _transform;

	void Start()
	{
		_transform = transform;
		// With the defaults it rises 0.75 units before it is destroyed.
		Destroy(gameObject, timeLife);
	}

	void Update()
	{
		_transform.position += new Vector3(0, speed * Time.deltaTime, 0);
	}

	// эффект полученного товара: иконка и "+count" в точке, поднимается и исчезает
	static public void Add(Goods goods, int count, Vector3 pos)
	{
		// Needs ControllerGamePref._this to exist.
		GameObject pref = ControllerGamePref._this.prefFXGoodsAdd;
		FXGoodsAdd fx = ((GameObject)Instantiate(pref, pos, pref.transform.rotation)).GetComponent<FXGoodsAdd>();
		fx.icoMeshFilter.mesh = fx.icoGoods[(int)goods - 1];
		fx.text.text = "+" + count;
	}
}
