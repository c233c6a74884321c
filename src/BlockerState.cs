/// <summary>
/// The three states a map blocker is in: UnAvailable, Available or Passed.
/// </summary>
public enum BlockerState
{
    UnAvailable,
    Available,
    Passed,
}
