/*
 * Shows the stage's reward slots Item1..Item8 as collected, pending (timing) or locked. Refresh
 * splits them using the running reward count per box and the pending icon list that UIRiddle saves
 * in DB. Locked icons are gathered into listToFly, the targets for UIRiddle's reward flights.
 * ShowDark toggles an overlay that the riddle windows use while popups are open.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRiddleBottom : UIWindow
{
    UILabel m_starTxt;
    List<GameRewards.RewardValue> m_rewards;
    UISprite m_progress;
    int[] m_boxRewardCount;
    Transform m_dark;
    Transform[] m_items = new Transform[8];
    /// <summary>
    /// Rebuilt on each Refresh with only the locked slots' icons, in slot order.
    /// </summary>
    public List<Transform> listToFly = new List<Transform>();

    public override UIWindowManager.Anchor GetDefaultAnchor()
    {
        return UIWindowManager.Anchor.Bottom;
    }

    public override void OnCreate()
    {
        base.OnCreate();
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i] = GetChildComponent<Transform>("Item" + (i + 1));
        }
        m_dark = GetChildComponent<Transform>("DarkScreen");
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public void Refresh()
    {
        listToFly.Clear();
        m_rewards = RiddleManager.Singleton.GetStageRewards();
        // Entry i is the running total of rewards through box i+1: boxes with 2, 3 and 3 rewards
        // give 2, 5, 8.
        m_boxRewardCount = new int[RiddleManager.Singleton.GetCurStageRewardCount()];
        int rewardTotal = 0;
        for (int i = 0; i < m_boxRewardCount.Length; i++)
        {
            rewardTotal += RiddleManager.Singleton.GetBoxRewards(i + 1).Count;
            m_boxRewardCount[i] = rewardTotal;
        }
        int unlockedCount = 0;
        if (RiddleManager.Singleton.GetCurrentRewardProgress() == 0)
        {
            unlockedCount = 0;
        }
        else
        {
            // With p boxes collected, the first total[p-1] slots are unlocked; for example, p 2
            // unlocks 5.
            unlockedCount = m_boxRewardCount[RiddleManager.Singleton.GetCurrentRewardProgress() - 1];
        }

        List<string> timingImgs = new List<string>(DB.GetStringArray("RiddleWillGetItems" + RiddleManager.Singleton.CurStageNum));
        int imgIndex = 0;
        for (int i = 0; i < m_items.Length; i++)
        {
            if (i < unlockedCount)
            {
                RefreshUnlocked(i);
            }
            else if(i < unlockedCount + timingImgs.Count)
            {
                RefreshTiming(i, timingImgs[imgIndex]);
                imgIndex++;
            }
            else
            {
                RefreshLocked(i);
            }
        }
    }
    /// <summary>
    /// m_rewards is read by slot index. Reward types other than these three keep the icon the slot
    /// already had.
    /// </summary>
    void RefreshUnlocked(int index)
    {
        var itemIcon = m_items[index].FindChild<UniIcon>("ItemIcon");
        switch (m_rewards[index].Type)
        {
            case GameRewardType.Gold:
                itemIcon.SetIcon("UISingle:BoxGold", false);
                break;
            case GameRewardType.Item:
                itemIcon.SetIcon("UISingle:" + m_rewards[index].ItemId.ToString(), false);
                break;
            case GameRewardType.PetPoint:
                itemIcon.SetIcon("UISingle:BoxPetPoint", false);
                break;
        }
        m_items[index].FindChild<Transform>("Timeing").gameObject.SetActive(false);
        m_items[index].FindChild<Transform>("Done").gameObject.SetActive(true);
    }
    void RefreshTiming(int index,string img)
    {
        var itemIcon = m_items[index].FindChild<UniIcon>("ItemIcon");
        itemIcon.SetIcon("UISingle:" + img, false);
        m_items[index].FindChild<Transform>("Timeing").gameObject.SetActive(true);
        m_items[index].FindChild<Transform>("Done").gameObject.SetActive(false);
    }

    void RefreshLocked(int index)
    {
        var itemIcon = m_items[index].FindChild<UniIcon>("ItemIcon");
        itemIcon.SetIcon("UISingle:BoxNoItem", false);
        // Each locked icon becomes the next flight target.
        listToFly.Add(itemIcon.transform);
        m_items[index].FindChild<Transform>("Done").gameObject.SetActive(false);
        m_items[index].FindChild<Transform>("Timeing").gameObject.SetActive(false);
    }

    public void ShowDark(bool show)
    {
        m_dark.gameObject.SetActive(show);
    }
}
