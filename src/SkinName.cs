/// <summary>
/// The look and name the game is published under; None keeps the default look and versions.
/// </summary>
public enum SkinName
{
    None,
    CandyCrush,
    CandyMania,
    CandyMonsterLegend,
    CandyWorld,
    CookieBlast,
    CookieCrush,
    DessertCrush,
    FarmCrush,
    FishCrush,
    JellyJam,
    JewelMania,
}
