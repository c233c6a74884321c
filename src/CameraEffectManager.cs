/// <summary>
/// Camera effects over the game area; the blur is kept as a state the renderer would draw.
/// </summary>
public class CameraEffectManager
{
    public static CameraEffectManager Singleton = new CameraEffectManager();

    public bool IsGameAreaBlurred;

    public void BlurGameArea(bool blur, bool fade, bool immediately)
    {
        IsGameAreaBlurred = blur;
    }
}
