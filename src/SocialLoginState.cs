/// <summary>
/// States of a social login: none yet, or succeeded.
/// </summary>
public enum SocialLoginState
{
    None,
    Success,
}
