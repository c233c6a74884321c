using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the rewards of a box just collected, one slot each (Reward1..Reward4: icon and count).
/// Closing it brings the riddle screens up to date with the collected box.
/// </summary>
public class UIUnlockItem : UIWindow
{
    public override void OnCreate()
    {
        base.OnCreate();
        AddButtonClick("CloseBtn", delegate() { LoginState.Instance.ClosePopUpWindow(true, false); });
    }

    public void SetRewards(List<GameRewards.RewardValue> rewards)
    {
        for (int i = 0; i < 4; i++)
        {
            Transform slot = GetChildComponent<Transform>("Reward" + (i + 1));
            slot.gameObject.SetActive(i < rewards.Count);
            if (i < rewards.Count)
            {
                GameRewards.RewardValue value = rewards[i];
                string img = value.Type == GameRewardType.Item ? value.ItemId.ToString() : value.Type == GameRewardType.Gold ? "BoxGold" : "BoxPetPoint";
                slot.GetComponent<UniIcon>().SetIcon("UISingle:" + img, false);
                slot.GetComponent<UILabel>().text = "x" + value.Value;
            }
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        if (UIWindowManager.Singleton.IsVisible<UIRiddle>())
        {
            UIWindowManager.Singleton.GetUIWindow<UIRiddle>().Refresh();
            UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().Refresh();
        }
    }
}
