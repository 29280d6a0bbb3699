/// <summary>
/// Scene gives one drop prefab of each kind: COIN to object_demo, HEARTH to object_hearth.
/// </summary>
public enum DropItemType
{
    COIN, HEARTH
}
