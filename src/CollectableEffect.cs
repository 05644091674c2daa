using UnityEngine;

/// <summary>
/// What a collectable does to the car that hits it. PreFinish ends the effect and removes it.
/// </summary>
public abstract class CollectableEffect : MonoBehaviour {
    public abstract CollectableType GetCollectableType();

    public abstract void Hit(GameObject car);

    public void PreFinish() {
        Destroy(gameObject);
    }
}
