/// <summary>
/// The kind of a reward, parsed from the text before its first ':'.
/// </summary>
public enum GameRewardType
{
    Gold,
    Item,
    PetPoint,
    Gift,
}
