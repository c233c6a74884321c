/*
 * Adds to the base notification pop by loading the item into the shared notice alert and queuing
 * that window for the map to show later.
 */
using UnityEngine;

public class CookyNotification : NotificationManager
{
    public CookyNotification()
        : base()
    { }

    protected override void DoPopNotification(NotificationItem item)
    {
        base.DoPopNotification(item);
        UIWindowManager.Singleton.GetUIWindow<UINoticeAlert>().SetPushItem(item);
        GlobalVars.InMapNeedPopWindowQueue.Enqueue(UIWindowManager.Singleton.GetUIWindow<UINoticeAlert>());
    }
}
