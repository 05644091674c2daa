/// <summary>
/// Names the kind of collectable a CollectableEffect reports; PowerUp is the sole kind.
/// </summary>
public enum CollectableType {
    PowerUp
}
