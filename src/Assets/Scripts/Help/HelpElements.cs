/*
 * Holds the scene's ordered help steps behind a static reference that HelpController reads; Remove
 * destroys the holder if present.
 */
using UnityEngine;

public class HelpElements : MonoBehaviour 
{
	public  HelpElement[] elements;
	public static HelpElements _this;
	
	void Awake()
	{
		_this=this;
	}
	
	void OnDestroy()
	{
		_this=null;
	}
	
	public static void Remove()
	{
		if(_this!=null)
		{
			Destroy(_this.gameObject);
		}
	}
}
