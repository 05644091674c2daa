using UnityEngine;

/// <summary>
/// Whether a garage car is still locked and what it costs, set per car in the scene.
/// </summary>
public class CarLocked : MonoBehaviour {
    public bool carLocked;
    public int carPrice;
}
