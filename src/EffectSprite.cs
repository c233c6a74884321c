/// <summary>
/// The sprite kind AddFlyEffect takes; the HUD's flying rewards use UISingleSpriteOnUI.
/// </summary>
public enum EffectSprite
{
    UISingleSpriteOnUI,
}
