/*
 * Chooses what appears when the player moves on the map. On an Enter move outside the map's
 * first-time flow, with no pop-up open, it shows the next queued window and does nothing else.
 * Otherwise it may offer the gift bag once per instance and grants any pending social-login gold.
 * It then falls through to the base pop-up check.
 */
using UnityEngine;
using System;
using GameAnalyticsSDK.Wrapper;
using GameAnalyticsSDK;

public class CookyMapUI : MapUI
{
    /// <summary>
    /// This flag is set on the first pass through the fallback branch, so the gift bag is
    /// considered at most once per instance.
    /// </summary>
    bool m_checkedGiftBagPop;
    public CookyMapUI()
        : base()
    {

    }

    public override void CheckPopUpWindow(MapController.MoveFlow moveToType)
    {
        if (!GlobalVars.InMapFTUE && (GlobalVars.InMapNeedPopWindowQueue.Count > 0) && (moveToType == MapController.MoveFlow.Enter) && (LoginState.Instance.GetPopUpWindow() == null))
        {
            // Only one queued window is taken per call; the rest wait for later calls.
            LoginState.Instance.PopUpWindow(GlobalVars.InMapNeedPopWindowQueue.Dequeue());
        }
        else
        {
            if (!m_checkedGiftBagPop)
            {
                m_checkedGiftBagPop = true;
                if (FtueManager.Instance == null || !FtueManager.Instance.HasFtue())
                {
                    // The gift bag shows only when no first-time guide is running, more than one
                    // stage is available, and no daily reward can be claimed now.
                    if (LocalUser.Current.StageAvailableCount > 1)
                    {
                        int rewardDay = 0;
                        if (!LocalUser.Current.CanGetDailyReward(out rewardDay))
                        {
                            UIGift.analyticsPosition = "Login";
                            UIGift.PopGitBag(-1, false, true, true);
                        }
                    }
                }
            }

            if (GlobalVars.GiveFacebookGold > 0 && SocialLoginManager.Instance.HasCreatedSocialLoginAdapter() && SocialLoginManager.Instance.CurrentLoginState == SocialLoginState.Success)
            {
                Debug.Log("give facebook 100 gold");
                int givenGold = GlobalVars.GiveFacebookGold;
                PaymentManager.GetInstance().AddCoins(givenGold, true);
                // Zeroing the pending gold makes the grant happen once. The analytics events are
                // sent only when analytics is enabled.
                GlobalVars.GiveFacebookGold = 0;

                if (GameEnviroment.Instance.EnableGA)
                {
                    GA_Wrapper.AddResourceEvent(GAResourceFlowType.Source, "Coins", givenGold, "Func", "BindToFacebook");
                    GA_Wrapper.AddDesignEvent("GetFreeCoins:Connect To Facebook", givenGold);
                }
                TDGAVirtualCurrency.OnReward(givenGold, "BindToFacebook");
            }
            CheckPopUpWindow();
        }
    }
}
