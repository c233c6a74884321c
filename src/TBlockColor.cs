/// <summary>
/// Tile colours; PetManager maps each one to the pet credited with its score.
/// </summary>
public enum TBlockColor
{
    Purple,
    Green,
    Blue,
    Yellow,
}
