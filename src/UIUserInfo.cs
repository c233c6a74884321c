/// <summary>
/// Another player's details: name and head, shown over the window that asked for them.
/// </summary>
public class UIUserInfo : UIWindow
{
    public void ShowDetailsByUserId(string userId, string userName, string head)
    {
        GetChildComponent<UILabel>("Name").text = userName;
        GetChildComponent<SocialHeadTexture>("SocialHead").TryDisplayHead(head);
        LoginState.Instance.PopUpSubWindow(this);
    }
}
