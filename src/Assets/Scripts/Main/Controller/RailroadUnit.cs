/*
 * Component with empty Start and Update that adds no behaviour of its own.
 */
using UnityEngine;
//-------------------------------------------
public class RailroadUnit: MonoBehaviour
{
void Start()
{
}
void Update()
{
}
}
