/*
 * Holds the mission's blocks as an inspector-assigned array.
 */
using UnityEngine;

public class BalanceMission : MonoBehaviour {
	public BalanceMissionBlock[] block;
}
