public class UIFriendsRequest : UIWindow
{
}
