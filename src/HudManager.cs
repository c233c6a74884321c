using System;
using UnityEngine;

/// <summary>
/// The map's heads-up display: the player's coins and hearts, where rewards fly to.
/// </summary>
public class HudManager : UIWindow
{
    public static HudManager Instance;

    private Transform m_mapItems;
    private UILabel m_coins;
    private UILabel m_hearts;

    public override void OnCreate()
    {
        base.OnCreate();
        Instance = this;
        m_mapItems = GetChildComponent<Transform>("MapItems");
        m_coins = GetChildComponent<UILabel>("Coins");
        m_hearts = GetChildComponent<UILabel>("Hearts");
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        m_coins.text = PaymentManager.GetInstance().Coins.ToString();
        m_hearts.text = HeartManager.HeartCount.ToString();
    }

    public void HideAllItem(bool playEffect)
    {
        m_mapItems.gameObject.SetActive(false);
    }

    public void ShowMapItems()
    {
        m_mapItems.gameObject.SetActive(true);
    }

    /// <summary>
    /// Gives the rewards and flies each one from the given place to the coin counter; onDone runs
    /// when the last one lands.
    /// </summary>
    public void PlayFlyRewards(GameRewards rewards, Transform from, Action onDone, float delay)
    {
        LocalUser.Current.AddRewards(rewards);
        float time = delay;
        foreach (GameRewards.RewardValue value in rewards.Items)
        {
            string img = value.Type == GameRewardType.Item ? value.ItemId.ToString() : value.Type == GameRewardType.Gold ? "BoxGold" : "BoxPetPoint";
            time = Mathf.Max(time, FlyEffectManager.Singleton.AddFlyEffect(EffectSprite.UISingleSpriteOnUI, img, "FlyRewards", UIToolkits.GetUIObjectScreenPos(from, CurCamera), UIToolkits.GetUIObjectScreenPos(m_coins.transform, CurCamera), delay, 0f, null));
        }
        Timer.AddDelayFunc(time, onDone);
    }

    /// <summary>
    /// Plays the praise effect on the like button, then calls onDone.
    /// </summary>
    public void PraiseUser(string userId, UIButton button, Action onDone)
    {
        FlyEffectManager.Singleton.AddTweenerAnim("Praise", button.transform, onDone);
    }
}
