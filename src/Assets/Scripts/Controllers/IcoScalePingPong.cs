/*
 * While play is on, pulses the scale of _trIco: each time timer exceeds timeToReset, the scale
 * snaps to sizeFrom, then each frame eases toward sizeTo by speed times deltaTime.
 */
using UnityEngine;

public class IcoScalePingPong : MonoBehaviour 
{
	//===========================================================
	public Transform _trIco;
	public float sizeFrom = 0.3f;
	public float sizeTo = 0.5f;
	public float timeToReset = 2.0f;
	public float speed = 4.0f;
	public bool play;

	//===========================================================
	private float timer;

	//===========================================================
	private void Update () 
	{
		if (play)
		{
			if ((timer += Time.deltaTime) > timeToReset)
			{
				timer = 0;
				_trIco.localScale = new Vector3(sizeFrom, sizeFrom, sizeFrom);
			}

			_trIco.localScale = Vector3.Lerp(_trIco.localScale, new Vector3(sizeTo, sizeTo, sizeTo), speed * Time.deltaTime);
		}
	}
}
