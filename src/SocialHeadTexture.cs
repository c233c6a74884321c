using UnityEngine;

/// <summary>
/// A player's picture, loaded from its address; until it loads, BeforeLoadingImg shows a default
/// head and LoadingImg a spinner.
/// </summary>
public class SocialHeadTexture : MonoBehaviour
{
    public string headUrl = string.Empty;

    public UISprite BeforeLoadingImg
    {
        get { return transform.FindChild<UISprite>("BeforeLoadingImg"); }
    }

    public UISprite LoadingImg
    {
        get { return transform.FindChild<UISprite>("LoadingImg"); }
    }

    public void TryDisplayHead(string url)
    {
        headUrl = url;
    }
}
