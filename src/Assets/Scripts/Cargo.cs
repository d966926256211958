/*
 * Declares a value type with one AddToWarehouse method whose body is empty.
 */
using UnityEngine;

public struct Cargo
{
    public void AddToWarehouse()
    {
    }
}
