/*
 * Runs a twelve-segment prize wheel window. The player picks a 1x or 3x spin and pays with
 * draw-chance items, coins or a rewarded video, and the landing index is chosen before the wheel
 * moves. OnDraw and OnWatchVideo pick that index and call StartDraw, which precomputes a
 * constant-speed phase followed by a braking phase. OnUpdate then advances the wheel every frame
 * along that schedule and calls ShowReward when it ends. OnGet or OnSell pays out the reward or
 * its gold value, scaled by the spin count, and re-enables the buttons StartDraw disabled. Spin
 * counters and the video cooldown tick are read from and written to DB, and the static methods
 * expose the cooldown and the login popup logic.
 */
using GameAnalyticsSDK.Wrapper;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityDraw : UIWindow
{
    /// <summary>
    /// One count label per wheel segment, in segment order. OnCreate adds exactly twelve and
    /// RefreshDrawCoin rewrites indexes 0 to 11, so both loops must stay the same length.
    /// </summary>
    private List<UILabel> m_itemNums = new List<UILabel>();
    /// <summary>
    /// Spin multiplier, set to 1 by OnDraw1 and to 3 by OnDraw3. It scales the item cost, coin
    /// cost, shown counts, granted value and sell price.
    /// </summary>
    private int m_drawMultipleTime = 1;
    /// <summary>
    /// DB key holding the DateTime ticks of the last rewarded-video spin. Once this key exists,
    /// CanWatchVideo also enforces the one-hour cooldown.
    /// </summary>
    private const string LuckyDrawWatchVideoTick = "LuckyDrawWatchVideoTickL";
    /// <summary>
    /// One hour in DateTime ticks.
    /// </summary>
    private const long WatchVideoTime = TimeSpan.TicksPerHour;
    private Transform m_wheel;
    private Transform m_rewardTrans;
    private UIButton m_getBtn;
    private UIButton m_sellBtn;
    private Animation m_bgAnim;
    private GameObject m_effectObj;
    private Transform m_drawTrans;
    private UILabel m_itemNum;
    private UIButton m_drawBtn;
    private UIButton m_cancleBtn;
    private UIButton m_watchVideoBtn;
    private NumberDrawer m_watchVideoNum;
    private UIButton m_draw1;
    private UIButton m_draw3;
    private Transform m_drawByItem;
    private Transform m_drawByCoin;
    private Transform m_sellTrans;
    private UILabel m_worth;
    private UILabel m_watchVideoHint;
    private UILabel m_drawCoin;


    /// <summary>
    /// Reward of the finished spin, set by ShowReward and read by OnGet and OnSell.
    /// </summary>
    private ActivityManager.ActivityLuckyDrawReward m_randReward;
    private bool m_isRotating;
    /// <summary>
    /// Spin schedule filled in by StartDraw. The wheel turns at startSpeed until
    /// m_beginAccelerateTime, by which point it has covered m_accelerateRotate degrees. It then
    /// brakes until m_endTime, where it reaches m_endRotate.
    /// </summary>
    private float m_beginAccelerateTime;
    private float m_curTime;
    private float m_curSpeed;
    private float m_curRotate;
    private float m_accelerateRotate;
    private float m_endRotate;
    private float m_endTime;
    /// <summary>
    /// Index of the segment the wheel stops on, also used by ShowReward to look up the reward.
    /// </summary>
    private int m_rewardIndex;
    /// <summary>
    /// Braking value shared by StartDraw and OnUpdate; StartDraw lowers it as m_drawTotalCount
    /// grows.
    /// </summary>
    private float accelerate;


    private float startSpeed;

    /// <summary>
    /// Total spins on every path, stored in DB. Each spin adds m_drawMultipleTime, and StartDraw
    /// uses the total to choose the braking value.
    /// </summary>
    private int m_drawTotalCount;

    /// <summary>
    /// While true, OnUpdate rewrites the video countdown label every frame. RefreshWatchVideoHint
    /// clears it once the cooldown ends.
    /// </summary>
    private bool m_isRefreshWatchVideoHint;

    /// <summary>
    /// Set when ShowReward plays the celebration effect and cleared when the OnGet callback
    /// finishes.
    /// </summary>
    private bool m_luckyDraw;
    /// <summary>
    /// Startup time of the last full-screen ad attempt made from OnGet, used to keep attempts at
    /// least 30 seconds apart.
    /// </summary>
    private float m_lastShowFullScreenAdTime;

    public override void OnCreate()
    {
        base.OnCreate();
        // Reads the spin speed and the saved spin total once; after this, StartDraw keeps the
        // total current.
        startSpeed = CustomConfig.LukyDrawStartSpeed;
        m_drawTotalCount = DB.GetInt("LukyDrawWithTotalCount");

        m_wheel = GetChildComponent<Transform>("Wheel");
        m_rewardTrans = GetChildComponent<Transform>("RewardTrans");
        m_getBtn = GetChildComponent<UIButton>("GetBtn");
        m_sellBtn = GetChildComponent<UIButton>("SellBtn");
        m_bgAnim = GetChildComponent<Animation>("BG");
        m_drawTrans = GetChildComponent<Transform>("DrawTrans");
        m_cancleBtn = GetChildComponent<UIButton>("CancelBtn");
        m_drawBtn = m_drawTrans.FindChild<UIButton>("DrawBtn");
        m_itemNum = m_drawTrans.FindChild<UILabel>("Item/ItemNum");
        m_watchVideoBtn = m_drawTrans.FindChild<UIButton>("Watch/WatchBtn");
        m_watchVideoNum = m_watchVideoBtn.transform.FindComponent<NumberDrawer>("LuckyDrawCount");
        m_drawByItem = m_drawBtn.transform.Find("ByItem");
        m_drawByCoin = m_drawBtn.transform.Find("ByCoin");
        m_sellTrans = m_rewardTrans.Find("Sell");
        m_worth = m_rewardTrans.FindChild<UILabel>("Sell/WorthGold");
        m_watchVideoHint = m_drawTrans.FindChild<UILabel>("Watch/WatchVideoHint");
        m_drawCoin = m_drawByCoin.FindChild<UILabel>("DrawCoin");
        m_draw1 = m_drawTrans.FindChild<UIButton>("Draw1Btn");
        m_draw3 = m_drawTrans.FindChild<UIButton>("Draw3Btn");
        

        AddChildComponentMouseClick("GetBtn", OnGet);
        AddChildComponentMouseClick("SellBtn", OnSell);
        AddChildComponentMouseClick("DrawBtn", OnDraw);
        AddChildComponentMouseClick("WatchBtn", OnWatchVideo);
        AddChildComponentMouseClick("Draw1Btn", OnDraw1);
        AddChildComponentMouseClick("Draw3Btn", OnDraw3);

        // StartDraw disables Cancel while the wheel spins, and the OnGet and OnSell callbacks
        // enable it again.
        AddChildComponentMouseClick("CancelBtn", () => LoginState.Instance.ClosePopUpWindow(true, false));
          



        List<ActivityManager.ActivityLuckyDrawReward> rewards = ActivityManager.Singleton.GetLuckyDrawRewardData();

        Transform fanTrans = m_wheel.Find("Fan");

        // Builds all twelve 30° segments. The first iteration reuses the template Fan, and later
        // ones clone it under the same parent. Segment i is turned to 180 + 30i degrees, so for
        // example i = 3 sits at 270°.
        for (int i = 0; i < 12; i++)
        {
            Transform trans = fanTrans;
            
            if (i != 0)
            {
                GameObject obj = GameObject.Instantiate<GameObject>(fanTrans.gameObject);
                obj.transform.parent = fanTrans.parent;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                trans = obj.transform;
            }
            trans.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 + 30*i));
          
            UISprite bg = trans.FindChild<UISprite>("BG");
            // Gold-board rewards use their own background, and other segments alternate between
            // two backgrounds by even and odd index.
            if (rewards[i].isGoldBoard)
            {
                bg.spriteName = "ActivityFan3";
            }   
            else
                bg.spriteName = (i % 2 == 0 ? "ActivityFan1" : "ActivityFan2");

            Transform itemTrans = trans.Find("Item");

            // A segment without reward data hides its item, but its count label is still added to
            // m_itemNums.
            if(i < rewards.Count)
            {
                itemTrans.gameObject.SetActive(true);
                RefreshItem(itemTrans, rewards[i]);
            }
            else
            {
                itemTrans.gameObject.SetActive(false);
            }

            UILabel numLbl = itemTrans.FindChild<UILabel>("Count");
            m_itemNums.Add(numLbl);
        }


    }


    /// <summary>
    /// Fills one item slot, either a wheel segment or the result panel, from the first reward
    /// entry. The count shows Value times the multiplier, so 50 at 3x shows 150. Gift rewards hide
    /// the count, and a positive TimeLimit shows the limited-time badge.
    /// </summary>
    private void RefreshItem(Transform trans, ActivityManager.ActivityLuckyDrawReward reward)
    {
        UISprite icon = trans.FindChild<UISprite>("Icon");
        UILabel name = trans.FindChild<UILabel>("ItemName");
        RefreshIcon(icon, name, reward);

        UILabel numLbl = trans.FindChild<UILabel>("Count");
        Transform limitTimeImg = trans.Find("LimitTimeImg");
        if (reward.rewards != null && reward.rewards.Items.Count > 0)
        {
            numLbl.gameObject.SetActive(reward.rewards.Items[0].Type != GameRewardType.Gift);
            limitTimeImg.gameObject.SetActive(reward.rewards.Items[0].TimeLimit > 0);
            numLbl.text = (reward.rewards.Items[0].Value * m_drawMultipleTime).ToString();
        }
        else
        {
            numLbl.gameObject.SetActive(false);
            limitTimeImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the icon, and the name when one is given, from the first reward entry. Only the gold,
    /// pet point and item types are handled; any other type leaves the sprite and name as they
    /// were.
    /// </summary>
    private void RefreshIcon(UISprite icon, UILabel name, ActivityManager.ActivityLuckyDrawReward reward)
    {
        GameRewards.RewardValue value = reward.rewards.Items[0];
        if (value.Type == GameRewardType.Gold)
        {
            icon.spriteName = "BoxGold";
            if (name != null)
            {
                name.text = Localization.Get("GoldStore");
            }
        }
        if (value.Type == GameRewardType.PetPoint)
        {
            icon.spriteName = "BoxPetPoint";
            if (name != null)
            {
                name.text = Localization.Get("PetPoint");
            }
        }
        if (value.Type == GameRewardType.Item)
        {
            icon.spriteName = value.ItemId.ToString();
            if (name != null)
            {
                name.text = Localization.Get("ItemName" + (int)value.ItemId);
            }
        } 
       
    }

    /// <summary>
    /// Resets the window on every show. It hides the last result, checks the activity date, forces
    /// 1x through OnDraw1 (which refreshes costs and the draw panel again) and shows or hides the
    /// multiplier buttons.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        m_rewardTrans.gameObject.SetActive(false);
        ActivityManager.Singleton.CheckLuckyDrawActivityDate();
        RefreshDrawTrans();
        OnDraw1();
        RefreshDrawTimes();
    }

    public override void OnShowEffectPlayOver()
    {
        base.OnShowEffectPlayOver();
    }

    /// <summary>
    /// Starts a spin that lands on segment rewardIndex. The end angle is three turns minus (12 −
    /// index) × 30°, which equals index × 30° modulo 360. The wheel's −Z rotation therefore brings
    /// that segment from 180 + 30·index to 180°. For example, index 3 gives 1080 − 270 = 810°.
    /// </summary>
    private void StartDraw(int rewardIndex)
    {
        // The braking value drops by 30 per earlier spin up to five spins, at most 150 in total.
        // From the sixth spin on it drops by a flat 300.
        if (m_drawTotalCount <= 5)
            accelerate = CustomConfig.LuckyDrawAccelerate - 30 * m_drawTotalCount;
        else
            accelerate = CustomConfig.LuckyDrawAccelerate - 300;
        m_curTime = 0;
        m_curSpeed = startSpeed;
        m_curRotate = 0;
        m_isRotating = true;
        m_rewardIndex = rewardIndex;
        m_endRotate = 360 * 3 - (12 - m_rewardIndex) * 30;
        // With a negative accelerate, braking from startSpeed lasts startSpeed/|accelerate| and
        // covers startSpeed²/(2|accelerate|). Example: speed 720 and accelerate −360 give 2 s and
        // 720°. For an 810° end angle, the constant phase then covers 90° in 0.125 s and the spin
        // ends at 2.125 s.
        float brakeTime = Mathf.Abs(startSpeed / accelerate);
        float brakeRotate = startSpeed * brakeTime + accelerate * brakeTime * brakeTime / 2;
        m_accelerateRotate = m_endRotate - brakeRotate;
        m_beginAccelerateTime = m_accelerateRotate / startSpeed;
        m_endTime = brakeTime + m_beginAccelerateTime;
        // RefreshDrawTrans enables the draw and video buttons and stops the light animation. It
        // must therefore run before the buttons are disabled and the animation is restarted below.
        RefreshDrawTrans();
        m_drawBtn.isEnabled = false;
        m_cancleBtn.isEnabled = false;
        m_draw1.isEnabled = false;
        m_draw3.isEnabled = false;
        m_watchVideoBtn.isEnabled = false;

        // Rewinds and samples the clip so it plays from its first frame.
        m_bgAnim["lucklightrotate"].time = 0.0f;
        m_bgAnim.Sample();
        m_bgAnim.Play("lucklightrotate");

        // The total is updated at spin start, so it changes the braking of the next spin, not this
        // one.
        m_drawTotalCount += m_drawMultipleTime;
        DB.SetInt("LukyDrawWithTotalCount", m_drawTotalCount);
    }

    /// <summary>
    /// Stops any spin in progress and hides the celebration effect; a spin stopped here does not
    /// show its reward.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        m_isRotating = false;
        if(m_effectObj != null)
        {
            m_effectObj.gameObject.SetActive(false);
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Three time-based phases: constant speed, then a snap to m_accelerateRotate on the frame
        // that crosses m_beginAccelerateTime, then the closed-form braking curve. Past m_endTime
        // the wheel is set exactly to m_endRotate, so frame timing cannot leave it between
        // segments.
        if(m_isRotating)
        {
            if (m_curTime > m_endTime)
            {
                m_isRotating = false;
                ShowReward();

                m_curRotate = m_endRotate;
            }
            else if (m_curTime > m_beginAccelerateTime)
            {
                // Evaluates the braking curve at the end of this frame, because m_curTime is
                // advanced only below.
                float brakeTime = m_curTime + Time.deltaTime - m_beginAccelerateTime;
                float brakeRotate = startSpeed * brakeTime + accelerate * brakeTime * brakeTime / 2;
                m_curRotate = m_accelerateRotate + brakeRotate;
            }
            else if(m_curTime + Time.deltaTime > m_beginAccelerateTime)
            {
                m_curRotate = m_accelerateRotate;
            }
            else
            {
                m_curRotate += m_curSpeed * Time.deltaTime;
            }
            m_curTime += Time.deltaTime;
            m_wheel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -m_curRotate));
        }
        // Keeps the video countdown running while the cooldown lasts, even when the wheel is idle.
        if(m_isRefreshWatchVideoHint)
        {
            RefreshWatchVideoHint();
        }
    }

    /// <summary>
    /// Shows the reward at m_rewardIndex and plays the celebration lights. Selling is offered for
    /// every reward except gold and the draw-chance item itself.
    /// </summary>
    private void ShowReward()
    {
        m_rewardTrans.gameObject.SetActive(true);
        m_randReward = ActivityManager.Singleton.GetLuckyDrawRewardData()[m_rewardIndex];

        Transform itemTrans = m_rewardTrans.Find("Item");
        RefreshItem(itemTrans, m_randReward);

        m_bgAnim["lucklightcelebrate"].time = 0.0f;
        m_bgAnim.Sample();
        m_bgAnim.Play("lucklightcelebrate");

        var item = m_randReward.rewards.Items[0];
        // && binds before ||, so the effect plays for gold above 30, or for any non-gold reward
        // whose sell price is above 15.
        if (item.Type == GameRewardType.Gold && item.Value > 30 || item.Type != GameRewardType.Gold && m_randReward.sellPrice > 15)
        {
            RewardEffect();
            m_luckyDraw = true;
        }

        // The shown worth is what OnSell pays: the sell price times the spin count.
        m_worth.text = (m_randReward.sellPrice * m_drawMultipleTime).ToString();

        if (item.Type == GameRewardType.Gold || item.ItemId == PurchasedItem.ItemDrawChance)
        {
            m_sellTrans.gameObject.SetActive(false);
            m_sellBtn.gameObject.SetActive(false);
        }
            
        else
        {
            m_sellTrans.gameObject.SetActive(true);
            m_sellBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Loads and parents the celebration effect on first use. Later calls switch it off and on
    /// again to restart it.
    /// </summary>
    private void RewardEffect()
    {
        if(m_effectObj == null)
        {
            UnityEngine.Object res = Resources.Load("Effects/luckywheelcelebrate");
            m_effectObj = GameObject.Instantiate(res) as GameObject;
            m_effectObj.transform.parent = mUIObject.transform;
            m_effectObj.transform.localScale = Vector3.one;
            m_effectObj.transform.localPosition = Vector3.zero;
            m_effectObj.gameObject.SetActive(true);
        }
        else
        {
            m_effectObj.gameObject.SetActive(false);
            m_effectObj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Pays out the result at the chosen multiplier and logs gold and item sources to analytics.
    /// Both result buttons stay disabled until the fly animation's callback, so the result cannot
    /// be claimed twice.
    /// </summary>
    private void OnGet()
    {
        m_getBtn.isEnabled = false;
        m_sellBtn.isEnabled = false;
        GameRewards rewards = new GameRewards(m_randReward.rewards);
        GameRewards.RewardValue reward = rewards.Items[0];
        // Scales only the first entry, which is the one every other method reads.
        reward.Value *= m_drawMultipleTime;
        if (reward.Type == GameRewardType.Gold)
        {

            if (GameEnviroment.Instance.EnableGA)
            {
                GA_Wrapper.AddDesignEvent("Gamb:GetCion", reward.Value);
                GA_Wrapper.AddResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", reward.Value, "Gamb", "WinCoins");
            }

            TDGAVirtualCurrency.OnReward(reward.Value, "GambWin");
        }
        else if (reward.Type == GameRewardType.Item)
        {
            if (GameEnviroment.Instance.EnableGA)
            {
                // Analytics item names drop underscores from the enum name.
                GA_Wrapper.AddResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, reward.ItemId.ToString().Replace("_", string.Empty), reward.Value, "Gamb", "Rewards");
            }
        }

        HudManager.Instance.PlayFlyRewards(rewards, m_rewardTrans.Find("Item/Icon"), () =>
        {
            m_getBtn.isEnabled = true;
            m_sellBtn.isEnabled = true;
            m_rewardTrans.gameObject.SetActive(false);
            RefreshDrawTrans();
            // Offers a full-screen ad unless ad removal was bought, at most once every 30 s. The
            // time is stored even when no ad is shown, so a failed attempt also waits 30 s.
            if (!PaymentManager.PurchaseCloseAd() && Timer.GetSysTimeSinceStartUp() - m_lastShowFullScreenAdTime > 30f)
            {
                if (GlobalVars.Ads.ShowFullScreenAD(FullScreenADPos.Main))
                {
                    if (GameEnviroment.Instance.EnableGA)
                    {
                        GA_Wrapper.AddDesignEvent("Ads:GambPop");
                    }
                }
                m_lastShowFullScreenAdTime = Timer.GetSysTimeSinceStartUp();
            }
            m_luckyDraw = false;
            // Re-enables what StartDraw disabled; the draw and video buttons come back through
            // RefreshDrawTrans above.
            m_cancleBtn.isEnabled = true;
            m_draw1.isEnabled = true;
            m_draw3.isEnabled = true;
            RefreshDrawTimes();
        }, 0.6f);
        
    }

    /// <summary>
    /// Converts the result into gold worth sellPrice times the multiplier, so 20 at 3x pays 60. The
    /// gold is granted through the same fly animation as OnGet.
    /// </summary>
    private void OnSell()
    {
        m_getBtn.isEnabled = false;
        m_sellBtn.isEnabled = false;
        GameRewards reward = new GameRewards();
        GameRewards.RewardValue value = new GameRewards.RewardValue();
        value.Type = GameRewardType.Gold;
        value.Value = m_randReward.sellPrice * m_drawMultipleTime;
        reward.Items.Add(value);

        if (GameEnviroment.Instance.EnableGA)
        {
            GA_Wrapper.AddDesignEvent("Gamb:SellItem", value.Value);
            GA_Wrapper.AddResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", value.Value, "Gamb", "SellGambItem");
        }

        TDGAVirtualCurrency.OnReward(value.Value, "GambSell");
        HudManager.Instance.PlayFlyRewards(reward, m_rewardTrans.Find("Item/Icon"), () =>
        {
            m_getBtn.isEnabled = true;
            m_sellBtn.isEnabled = true;
            m_draw1.isEnabled = true;
            m_draw3.isEnabled = true;
            m_rewardTrans.gameObject.SetActive(false);
            RefreshDrawTrans();
            m_cancleBtn.isEnabled = true;
            RefreshDrawTimes();
        }, 0.6f);
        
    }

    /// <summary>
    /// Pays for a spin in order of preference: draw-chance items first, then coins, and otherwise
    /// opens the coin store. Both items and coins are charged for the whole multiplier, for example
    /// 3 items or 3 × DrawCoin.
    /// </summary>
    private void OnDraw()
    {
       
        if (GameUserItemManager.Instance.UseItem(PurchasedItem.ItemDrawChance, m_drawMultipleTime))
        {
            if (GameEnviroment.Instance.EnableGA)
            {
                // Free tickets from CheckEnterGame are counted down here only when analytics is
                // enabled. One free ticket is logged per spin, and the rest of the multiplier is
                // logged as paid tickets.
                int freeCount = DB.GetInt("LuckyDrawItemFreeCount");
                if (freeCount > 0)
                {
                    DB.SetInt("LuckyDrawItemFreeCount", freeCount - 1);
                    GA_Wrapper.AddDesignEvent("Gamb:StartWithFreeTicket", 1);
                    if(m_drawMultipleTime > 1)
                    {
                        GA_Wrapper.AddDesignEvent("Gamb:StartWithTicket", m_drawMultipleTime - 1);
                    }
                }
                else
                {
                    GA_Wrapper.AddDesignEvent("Gamb:StartWithTicket", m_drawMultipleTime);
                }
            }
            StartDraw(ActivityManager.Singleton.LuckyDrawRandCooky());
            SaveFreeDrawCount();
        }
        else if(PaymentManager.GetInstance().ConsumeCoins(CustomConfig.DrawCoin * m_drawMultipleTime))
        {
            if (GameEnviroment.Instance.EnableGA)
            {
                // Logs coin-spin milestones: every spin below 10, every tenth from 10 to 99, every
                // hundredth from 100 to 999 and every thousandth after that. The count grows by
                // the multiplier, so a 3x spin moving from 9 to 12 logs nothing at 10.
                if (LocalUser.Current.LukyDrawWithGoldCount >= 1000)
                {
                    if (LocalUser.Current.LukyDrawWithGoldCount % 1000 == 0)
                    {
                        GA_Wrapper.AddDesignEvent("Gamb:CoinStartCount:" + LocalUser.Current.LukyDrawWithGoldCount, m_drawMultipleTime);
                    }
                }
                else if(LocalUser.Current.LukyDrawWithGoldCount >= 100)
                {
                    if (LocalUser.Current.LukyDrawWithGoldCount % 100 == 0)
                    {
                        GA_Wrapper.AddDesignEvent("Gamb:CoinStartCount:" + LocalUser.Current.LukyDrawWithGoldCount, m_drawMultipleTime);
                    }
                }
                else if (LocalUser.Current.LukyDrawWithGoldCount >= 10)
                {
                    if (LocalUser.Current.LukyDrawWithGoldCount % 10 == 0)
                    {
                        GA_Wrapper.AddDesignEvent("Gamb:CoinStartCount:" + LocalUser.Current.LukyDrawWithGoldCount, m_drawMultipleTime);
                    }
                }
                else
                {
                    GA_Wrapper.AddDesignEvent("Gamb:CoinStartCount:" + LocalUser.Current.LukyDrawWithGoldCount, m_drawMultipleTime);
                }
                if(m_drawMultipleTime == 1)
                {
                    GA_Wrapper.AddDesignEvent("Gamb:CoinDraw1Start", m_drawMultipleTime);
                }
                else
                {
                    GA_Wrapper.AddDesignEvent("Gamb:CoinDraw3Start", m_drawMultipleTime);
                }

                GA_Wrapper.AddResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Coins", CustomConfig.DrawCoin * m_drawMultipleTime, "Gamb", "Draw");
            }
            TDGAItem.OnPurchase("ItemDrawChance", m_drawMultipleTime, CustomConfig.DrawCoin * m_drawMultipleTime);
            TDGAItem.OnUse("ItemDrawChance", m_drawMultipleTime);
            // The first sec.Length coin spins land on fixed indexes from the first
            // LuckyDrawRandSec entry, chosen by the coin spin count; after that the index is
            // random. A 3x spin uses one entry but advances the count by three.
            int[] sec = ActivityManager.Singleton.LuckyDrawRandSec[0].sec;
            if (LocalUser.Current.LukyDrawWithGoldCount < sec.Length)
            {
                StartDraw(sec[LocalUser.Current.LukyDrawWithGoldCount]);
            }
            else
            {
                StartDraw(ActivityManager.Singleton.LuckyDrawRandCookyGold());
            }
            // The updated count is stored in DB and then followed by a user-data upload.
            LocalUser.Current.LukyDrawWithGoldCount += m_drawMultipleTime;
            DB.SetInt("LukyDrawWithGoldCount", LocalUser.Current.LukyDrawWithGoldCount);
            CloudLoginManager.Instance.UploadUserData();
        }
        else
        {
            PaymentManager.GetInstance().CartType = "UIGamb";
            LoginState.Instance.PopUpStoreUI(UIStore.StoreTab.COIN);
        }
    }


    /// <summary>
    /// Plays a rewarded video if the cooldown allows. The callback restarts the hour by storing the
    /// current tick, then spins to a random index from the item pool and counts it as a free spin.
    /// </summary>
    private void OnWatchVideo()
    {
        if (CanWatchVideo())
        {
            GlobalVars.Ads.PlayVideo(delegate
            {
                if (GameEnviroment.Instance.EnableGA)
                {
                    GA_Wrapper.AddDesignEvent("Ads:StartGambling");
                    GA_Wrapper.AddDesignEvent("Gamb:StartWithAds", 1);
                }
                DB.SetLong(LuckyDrawWatchVideoTick, DateTime.Now.Ticks);

                StartDraw(ActivityManager.Singleton.LuckyDrawRandCooky());
                SaveFreeDrawCount();
            });
        }
    }

    /// <summary>
    /// Also called by CheckEnterGame. Example: a tick stored 40 minutes ago leaves 20 minutes, so
    /// the result is false whatever the ad state.
    /// </summary>
    public static bool CanWatchVideo()
    {
        // With no stored tick, only ad availability matters. Once a tick exists, the one-hour
        // cooldown must also have passed.
        if (!DB.HasKey(LuckyDrawWatchVideoTick))
            return GlobalVars.Ads.CanPlayVideo();

        long tick = DB.GetLong(LuckyDrawWatchVideoTick);
        long leftTime = tick + WatchVideoTime - DateTime.Now.Ticks;

        return leftTime <= 0 && GlobalVars.Ads.CanPlayVideo();
    }

    /// <summary>
    /// Does nothing until the stage threshold is reached. When LoginCountToday is 0, it gives one
    /// draw-chance item, counted in LuckyDrawItemFreeCount, if the player has fewer than 3 spins in
    /// total and holds none. When LoginCountToday is 1, it queues this window if a video or item
    /// spin is available.
    /// </summary>
    public static void CheckEnterGame()
    {
        if (LocalUser.Current.FinishedStageCount < CustomConfig.OpenLuckyDrawStage)
            return;
        if(LocalUser.Current.LoginCountToday == 0)
        {
            int freeTimes = DB.GetInt("LukyDrawFreeTimes");
            if(LocalUser.Current.LukyDrawWithGoldCount + freeTimes < 3)
            {
                int cookyCount = GameUserItemManager.Instance.GetItemCount(PurchasedItem.ItemDrawChance);
                if(cookyCount == 0)
                {
                    int giveCount = DB.GetInt("LuckyDrawItemFreeCount");
                    DB.SetInt("LuckyDrawItemFreeCount", giveCount + 1);
                    GameUserItemManager.Instance.AddItem(PurchasedItem.ItemDrawChance, 1, 0);
                }
            }
        }
       
        if (LocalUser.Current.LoginCountToday == 1)
        {
            if (CanWatchVideo() || GameUserItemManager.Instance.GetItemCount(PurchasedItem.ItemDrawChance) > 0)
            {

                if (GameEnviroment.Instance.EnableGA)
                {
                    GA_Wrapper.AddDesignEvent("Gamb:Pop");
                }
                GlobalVars.InMapNeedPopWindowQueue.Enqueue(UIWindowManager.Singleton.GetUIWindow<UIActivityDraw>());
            }
        }
        
    }

    /// <summary>
    /// Returns the draw panel to idle. It enables the draw button, shows the item stock, and shows
    /// the item or coin price depending on whether the stock covers the multiplier (2 items at 3x
    /// shows the coin price). It also stops the light animation and either shows the ready text or
    /// starts the per-frame countdown.
    /// </summary>
    private void RefreshDrawTrans()
    {
        m_drawBtn.isEnabled = true;
        int itemCount = GameUserItemManager.Instance.GetItemCount(PurchasedItem.ItemDrawChance);
        m_itemNum.text = "x" + itemCount;
        if (itemCount >= m_drawMultipleTime)
        {
            m_drawByCoin.gameObject.SetActive(false);
            m_drawByItem.gameObject.SetActive(true);
        }
        else
        {
            m_drawByCoin.gameObject.SetActive(true);
            m_drawByItem.gameObject.SetActive(false);
        }
        m_bgAnim["lucklightrotate"].time = 0.0f;
        m_bgAnim.Sample();
        m_bgAnim.Stop();

        if (CanWatchVideo())
        {
            m_watchVideoHint.text = Localization.Get("UIActivityDrawWatchVideo");
        }
        else
        {
            RefreshWatchVideoHint();
            m_isRefreshWatchVideoHint = true;
        }
        // Video spins are offered only at 1x, and the count badge follows the button's state.
        if (m_drawMultipleTime == 1)
            m_watchVideoBtn.isEnabled = CanWatchVideo();
        else
            m_watchVideoBtn.isEnabled = false;
        m_watchVideoNum.gameObject.SetActive(m_watchVideoBtn.isEnabled);
    }


    /// <summary>
    /// Updates the countdown label. When the cooldown ends, it restores the ready text, stops the
    /// per-frame refresh and re-checks the video button, which stays disabled if no ad can play.
    /// </summary>
    private void RefreshWatchVideoHint()
    {
        string str = string.Empty;
        if(!GetLuckyDrawWatchVideoCountDown(ref str))
        {
            m_watchVideoHint.text = string.Format(Localization.Get("UIActivityDrawWatchVideoHint"), str);
        }
        else
        {
            m_watchVideoHint.text = Localization.Get("UIActivityDrawWatchVideo");
            m_isRefreshWatchVideoHint = false;

            if (m_drawMultipleTime == 1)
                m_watchVideoBtn.isEnabled = CanWatchVideo();
            else
                m_watchVideoBtn.isEnabled = false;
            m_watchVideoNum.gameObject.SetActive(m_watchVideoBtn.isEnabled);
        }

     
    }
    /// <summary>
    /// Returns true when no tick is stored or the hour has passed; otherwise timeStr receives the
    /// remaining time as minutes:seconds, so 25 min 7 s left gives 25:07. The string is also
    /// written once the cooldown has passed, but RefreshWatchVideoHint reads it only when the
    /// result is false.
    /// </summary>
    public static bool GetLuckyDrawWatchVideoCountDown(ref string timeStr)
    {
        bool isAllVideoCountDown = false;
        if (DB.HasKey(LuckyDrawWatchVideoTick))
        {
            long tick = DB.GetLong(LuckyDrawWatchVideoTick);
            long leftTime = tick + WatchVideoTime - DateTime.Now.Ticks;
            timeStr = string.Format("{0:D2}:{1:D2}", leftTime / 60 / TimeSpan.TicksPerSecond, (leftTime / TimeSpan.TicksPerSecond) % 60);
            if (leftTime <= 0)
                isAllVideoCountDown = true;
        }
        else
        {
            isAllVideoCountDown = true;
        }
        return isAllVideoCountDown;
    }

    /// <summary>
    /// Adds the multiplier to the DB count of item and video spins. CheckEnterGame and
    /// RefreshDrawTimes add this count to the coin spin count.
    /// </summary>
    private void SaveFreeDrawCount()
    {
        int freeTimes = DB.GetInt("LukyDrawFreeTimes");
        DB.SetInt("LukyDrawFreeTimes", freeTimes + m_drawMultipleTime);
    }

    /// <summary>
    /// Shows the coin cost and every segment count for the current multiplier, so DrawCoin 100 at
    /// 3x shows 300.
    /// </summary>
    private void RefreshDrawCoin()
    {
        m_drawCoin.text = (CustomConfig.DrawCoin * m_drawMultipleTime).ToString();
        List<ActivityManager.ActivityLuckyDrawReward> rewards = ActivityManager.Singleton.GetLuckyDrawRewardData();

        for (int i = 0; i < 12; i++)
        {
            m_itemNums[i].text = (rewards[i].rewards.Items[0].Value * m_drawMultipleTime).ToString();
            
        }
    }

    /// <summary>
    /// Both refreshes read m_drawMultipleTime, so it must be set first.
    /// </summary>
    private void OnDraw1()
    {
        m_drawMultipleTime = 1;
        RefreshDrawCoin();
        RefreshDrawTrans();
    }

    private void OnDraw3()
    {
        m_drawMultipleTime = 3;
        RefreshDrawCoin();
        RefreshDrawTrans();
    }

    /// <summary>
    /// The 1x and 3x buttons appear only after more than 10 spins in total, counting coin spins
    /// plus item and video spins. Until then, spins stay at the 1x that OnShow sets.
    /// </summary>
    private void RefreshDrawTimes()
    {
        int drawValidTimes = DB.GetInt("LukyDrawFreeTimes");
        if (LocalUser.Current.LukyDrawWithGoldCount + drawValidTimes > 10)
        {
            m_draw1.gameObject.SetActive(true);
            m_draw3.gameObject.SetActive(true);
        }
        else
        {
            m_draw1.gameObject.SetActive(false);
            m_draw3.gameObject.SetActive(false);
        }
    }
}
