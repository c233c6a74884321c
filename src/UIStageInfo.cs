public class UIStageInfo : UIWindow
{
}
