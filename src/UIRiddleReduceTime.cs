/*
 * Pop-up shown while a riddle box is opening. It shows how much opening time friends remove and
 * offers two ways to speed up: pay gold to open now, or ask friends for help. OnShow reads the
 * helper data and builds one head per helper on the board sized for that count. A successful
 * payment records stats and analytics, grants the reward, closes the popup and refreshes both
 * riddle windows; too little gold opens the coin store. OnHide destroys the built heads and clears
 * the bottom window's dimming.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UIRiddleReduceTime : UIWindow
{
    UIButton m_askFriendBtn;
    /// <summary>
    /// Boards keyed by helper count 2, 4, 6 or 8; any other count shows no board.
    /// </summary>
    Dictionary<int,Transform> m_friendBoard = new Dictionary<int,Transform>();
    /// <summary>
    /// Heads cloned from FriendHead, kept so OnHide can destroy them.
    /// </summary>
    List<GameObject> m_frientHead = new List<GameObject>();
    List<CloudFriendData> m_listFriendData;
    UILabel m_reduceTimePerFriend;
    UILabel m_reduceTimePerFriendEn;
    UILabel m_reduceTime;
    UILabel m_reduceTimeEn;
    public override void OnCreate()
    {
        m_askFriendBtn = GetChildComponent<UIButton>("AskFriendHelpBtn");
        m_reduceTimePerFriend = GetChildComponent<UILabel>("ReduceTimePerFriendTxt");
        m_reduceTimePerFriendEn = GetChildComponent<UILabel>("ReduceTimePerFriendTxtEn");
        m_reduceTime = GetChildComponent<UILabel>("ReduceTimeTxt");
        m_reduceTimeEn = GetChildComponent<UILabel>("ReduceTimeTxtEn");
        AddChildComponentMouseClick("CloseBtn", OnClose);
        AddChildComponentMouseClick("OpenImmediateBtn", OnOpenImmediate);
        AddChildComponentMouseClick("AskFriendHelpBtn", OnAskFriendHelp);
        m_friendBoard.Add(2, GetChildComponent<Transform>("FriendBoard2"));
        m_friendBoard.Add(4, GetChildComponent<Transform>("FriendBoard4"));
        m_friendBoard.Add(6, GetChildComponent<Transform>("FriendBoard6"));
        m_friendBoard.Add(8, GetChildComponent<Transform>("FriendBoard8"));
    }

    public override void OnShow()
    {
        base.OnShow();
        if (GameEnviroment.Instance.OffLineMode)
        {
            // Offline mode always disables asking friends.
            m_askFriendBtn.isEnabled = false;
        }
        else
        {
            m_askFriendBtn.isEnabled = RiddleManager.Singleton.CanAskFriendReduceTime(RiddleManager.Singleton.CurStageNum);
        }
        m_listFriendData = RiddleManager.Singleton.GetHelpedFriends();
        // count sets both the board and the total reduction; 30 per friend with 4 helpers shows
        // 120.
        int count = RiddleManager.Singleton.GetHelpFriendCount();
        Refresh(count);

        int immediateGold = RiddleManager.Singleton.GetImmediateOpenGold();
        GetChildComponent<UILabel>("UnlockGoldTxt").text = immediateGold.ToString();
        GetChildComponent<UILabel>("UnlockGoldHintTxt").text = string.Format(Localization.Get("UIRiddleUnlockGoldHint"), immediateGold);

        var cfg = RiddleManager.Singleton.GetCurrentRuleData();
        // Chinese uses one label pair and every other language uses the En pair, with the same
        // numbers in each.
        if(GameEnviroment.Instance.CurLanguage == Language.Lang_zh)
        {
            m_reduceTimePerFriend.gameObject.SetActive(true);
            m_reduceTimePerFriendEn.gameObject.SetActive(false);
            m_reduceTime.gameObject.SetActive(true);
            m_reduceTimeEn.gameObject.SetActive(false);
            m_reduceTimePerFriend.text = cfg.reduceTimePerFriend.ToString();
            m_reduceTime.text = (cfg.reduceTimePerFriend * count).ToString();
        }
        else
        {
            m_reduceTimePerFriend.gameObject.SetActive(false);
            m_reduceTimePerFriendEn.gameObject.SetActive(true);
            m_reduceTime.gameObject.SetActive(false);
            m_reduceTimeEn.gameObject.SetActive(true);
            m_reduceTimePerFriendEn.text = cfg.reduceTimePerFriend.ToString();
            m_reduceTimeEn.text = (cfg.reduceTimePerFriend * count).ToString();
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnHide()
    {
        base.OnHide();
        // UIRiddle.OnReduceTime dimmed the bottom bar when it opened this window.
        UIRiddle.Back();
        for (int i = 0; i < m_frientHead.Count; i++)
        {
            GameObject.Destroy(m_frientHead[i]);
        }
        m_frientHead.Clear();
    }
    void OnClose()
    {
        LoginState.Instance.ClosePopUpWindow(true, false);
    }

    void OnOpenImmediate()
    {
        int immediateGold = RiddleManager.Singleton.GetImmediateOpenGold();
        // ConsumeCoins returns whether the gold was spent; nothing is granted if it was not.
        if (PaymentManager.GetInstance().ConsumeCoins(immediateGold))
        {
            // Stats index is (stage-1)*4 plus boxes collected, matching the four box slots per
            // stage; stage 2 with 1 collected gives 5.
            int level = (RiddleManager.Singleton.CurStageNum -1) * 4;
            level += RiddleManager.Singleton.GetCurrentRewardProgress();
            LocalUser.Current.GameStatistics.OpenBoxUseGold[level] += immediateGold;

            if (GameEnviroment.Instance.EnableGA)
            {
                GameAnalyticsSDK.Wrapper.GA_Wrapper.AddDesignEvent("Riddle:" + PurchasedItem.Item_OpenRiddle.ToString() + "_Gold");
                GameAnalyticsSDK.Wrapper.GA_Wrapper.AddResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Coins", immediateGold, "Riddle", PurchasedItem.Item_OpenRiddle.ToString());
            }
            TDGAItem.OnPurchase(PurchasedItem.Item_OpenRiddle.ToString(), 1, immediateGold);
            
            // The reward is granted before the popup closes, and both windows are refreshed so the
            // box and slots show the new state.
            RiddleManager.Singleton.ImmediateGetReward();
            LoginState.Instance.ClosePopUpWindow(true, false);
            UIWindowManager.Singleton.GetUIWindow<UIRiddle>().Refresh();
            UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().Refresh();
        }
        else
        {
            if (GameEnviroment.Instance.EnableGA)
            {
                GameAnalyticsSDK.Wrapper.GA_Wrapper.AddDesignEvent("OpenShop:NotEnoughMoney");
            }
            PaymentManager.GetInstance().CartType = "UIRiddle";
            LoginState.Instance.PopUpStoreUI(UIStore.StoreTab.COIN);
        }
    }

    void OnAskFriendHelp()
    {
        // Closes this popup before opening the friend request window in its place.
        LoginState.Instance.ClosePopUpWindow(true, false);
        LoginState.Instance.PopUpSubWindow(UIWindowManager.Singleton.GetUIWindow<UIFriendsRequest>());
    }

    void Refresh(int count)
    {
        // All boards are hidden first, so a count with no board, such as 0 or 3, shows nothing and
        // builds no heads.
        foreach (var item in m_friendBoard.Values)
        {
            item.gameObject.SetActive(false);
        }

        if (!m_friendBoard.ContainsKey(count))
            return;

        var board = m_friendBoard[count];
        board.gameObject.SetActive(true);
        Transform template = GetChildComponent<Transform>("FriendHead");
        for (int i = 0; i < count; i++)
        {
            var tag = board.Find("HeadTag" + (i + 1));
            // Each clone goes under HeadTag1..HeadTagN at the tag's origin and scale 1. Heads are
            // added in order, so m_frientHead[i] is the head RefreshHead(i) fills.
            var head = GameObject.Instantiate(template.gameObject);
            head.transform.parent = tag;
            head.transform.localPosition = Vector3.zero;
            head.transform.localScale = Vector3.one;
            m_frientHead.Add(head);
            RefreshHead(i);
        }
    }

    void RefreshHead(int index)
    {
        var users = RiddleManager.Singleton.GetRecievedHelpFriends(RiddleManager.Singleton.CurStageNum);
        UILabel label = UIToolkits.FindComponent<UILabel>(m_frientHead[index].transform, "NameLabel");
        SocialHeadTexture texture = UIToolkits.FindComponent<SocialHeadTexture>(m_frientHead[index].transform, "SocialHead");
        Transform selected = UIToolkits.FindComponent<Transform>(m_frientHead[index].transform, "Selected");
        m_frientHead[index].gameObject.SetActive(true);
        // Slots past the friend list get the Headunset sprite and a blank name. The Selected mark
        // shows when the friend's id is in this stage's received-help list.
        if (index < m_listFriendData.Count)
        {
            texture.TryDisplayHead(m_listFriendData[index].HeadUrl);
            label.text = m_listFriendData[index].DisplayName;
            selected.gameObject.SetActive(users.Contains(m_listFriendData[index].FriendUserId));
        }
        else
        {
            texture.BeforeLoadingImg.spriteName = "Headunset";
            texture.LoadingImg.gameObject.SetActive(false);
            label.text = string.Empty;
            selected.gameObject.SetActive(false);
        }
    }
}
