/*
 * Exposes this scene's soundBase clip table through the static _this.
 */
using UnityEngine;

public class ControllerSound : MonoBehaviour
{
	public AudioClip[] soundBase;

	public static ControllerSound _this;
	void Awake()
	{
		_this = this;
	}
	
	void OnDestroy()
	{
		_this = null;
	}
}
