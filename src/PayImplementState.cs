/// <summary>
/// States a payment binding's initialisation can be in: none yet, succeeded or failed.
/// </summary>
public enum PayImplementState
{
    None,
    InitSuccess,
    InitFailed,
}
