/*
 * Stores only a public array of Vector3 points and has no behaviour of its own.
 */
using UnityEngine;

public class PointsCollection : MonoBehaviour 
{
	//===========================================================
    public Vector3[] vectors;
}
