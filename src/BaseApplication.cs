using UnityEngine;

/// <summary>
/// The application object of the boot scene. Each frame it runs the Timer and updates the visible
/// windows and the map.
/// </summary>
public class BaseApplication : MonoBehaviour
{
    public static BaseApplication BaseSingleton;

    public GameState mCurGameState;

    protected virtual void Awake()
    {
        BaseSingleton = this;
        Timer.Init();
    }

    public void ChangeState(GameState state)
    {
        mCurGameState = state;
        state.OnEnter();
    }

    protected virtual void Update()
    {
        Timer.Update();
        if (UIWindowManager.Singleton != null)
        {
            UIWindowManager.Singleton.OnUpdate();
        }
        if (MapController.Instance != null)
        {
            MapController.Instance.Update();
        }
    }
}
