/*
 * Runs the riddle screen for the current stage: three sub-level buttons with pass marks and stars,
 * a reward box whose state comes from RiddleManager, and slots that show how many boxes are
 * collected. Refresh reads that state and sets the table, box sprite, countdown and star total.
 * RefreshButtonState then marks the passed sub-levels and enables only the next one. A box click
 * branches on the level state: it opens the box, pulses a hint about what is missing, or pops up
 * the time-reduction window. Opening a box flies each reward icon into UIRiddleBottom's locked
 * slots and saves the icon names under a per-stage DB key; when the flights end, the window shows
 * the countdown or plays the collect animations that end in the unlock-item popup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UIRiddle : UIWindow
{
    /// <summary>
    /// Set only by RefreshBoxState, and true only while the box is OPENING; OnUpdate rewrites the
    /// countdown label while it is set.
    /// </summary>
    bool m_isUpdateTime = false;
    /// <summary>
    /// Buttons Stage1..Stage3; index i matches a sub-level progress value of i.
    /// </summary>
    UIButton[] m_stageBtn = new UIButton[3];
    UIButton m_currentBox;
    Transform m_ftuePointer;
    UILabel m_totalStar;
    UILabel m_openCountDown;
    UISprite m_boxNo;
    Transform m_boxOpen;
    UISprite m_dark;
    /// <summary>
    /// Slot sprites EmptyBox1..EmptyBox4; Refresh shows slot i once more than i boxes are
    /// collected.
    /// </summary>
    UISprite[] m_emptys = new UISprite[4];
    /// <summary>
    /// Placeholders WaittingBox1..WaittingBox3 for boxes not yet collected.
    /// </summary>
    UISprite[] m_waittings = new UISprite[3];
    int m_progress = 0;
    bool m_isClick = false;

    public override UIWindowManager.Anchor GetDefaultAnchor()
    {
        return UIWindowManager.Anchor.Top;
    }

    public override void OnCreate()
    {
        base.OnCreate();
        m_currentBox = GetChildComponent<UIButton>("BoxCurrent");
        m_totalStar = GetChildComponent<UILabel>("TotalStar");
        m_openCountDown = GetChildComponent<UILabel>("OpenCountDown");
        m_boxOpen = GetChildComponent<Transform>("BoxOpen");
        m_ftuePointer = GetChildComponent<Transform>("FTUEPointer");
        m_boxNo = GetChildComponent<UISprite>("BoxNo");
        m_dark = GetChildComponent<UISprite>("Dark");
        // This loop also fills m_waittings, so both arrays must have the same length (3). Buttons
        // start disabled, and RefreshButtonState enables the current one.
        for (int i = 0; i < m_stageBtn.Length; i++)
        {
            m_stageBtn[i] = GetChildComponent<UIButton>("Stage" + (i + 1));
            m_stageBtn[i].enabled = false;
            UIToolkits.AddChildComponentMouseClick(m_stageBtn[i].gameObject, OnStageBtn);
            m_waittings[i] =GetChildComponent<UISprite>("WaittingBox" + (i + 1));
        }

        for (int i = 0; i < m_emptys.Length; i++)
        {
            m_emptys[i] = GetChildComponent<UISprite>("EmptyBox" + (i + 1));
        }

        this.AddButtonClick("CancelBtn", delegate() { this.HideWindow(true); });

        this.AddButtonClick("BoxCurrent", OnOpenBox);
    }

    /// <summary>
    /// Last step after the collect animations. It re-enables the box and deletes the stage's
    /// pending-icon list, so UIRiddleBottom stops drawing those slots as timing. It then pops up
    /// the rewards from GetNextBoxRewards.
    /// </summary>
    void OnGetReward()
    {
        m_currentBox.isEnabled = true;
        DB.DeleteKey("RiddleWillGetItems" + RiddleManager.Singleton.CurStageNum);

        UIUnlockItem unlockItem = UIWindowManager.Singleton.CreateWindow<UIUnlockItem>();
        unlockItem.SetRewards(RiddleManager.Singleton.GetNextBoxRewards());
        LoginState.Instance.PopUpSubWindow(unlockItem);
    }
    /// <summary>
    /// Dims the bottom window first; UIRiddleReduceTime.OnHide calls Back to clear it.
    /// </summary>
    void OnReduceTime()
    {
        UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().ShowDark(true);
        LoginState.Instance.PopUpSubWindow(UIWindowManager.Singleton.GetUIWindow<UIRiddleReduceTime>());
    }
    void OnOpenBox()
    {
        // Disabled first so repeated taps can't start a second open. The OPENING, LOCKED and
        // CAN_NOT_OPEN branches re-enable the box at once, while CAN_GET and CAN_OPEN re-enable it
        // only when their animations finish.
        m_currentBox.isEnabled = false;
        var state = RiddleManager.Singleton.GetLevelState(RiddleManager.Singleton.CurStageNum);
        if (state == RiddleManager.LevelState.CAN_GET)
        {
            _OnGetReward();
        }
        else if (state == RiddleManager.LevelState.OPENING)
        {
            m_currentBox.isEnabled = true;
            OnReduceTime();
        }
        else if (state == RiddleManager.LevelState.LOCKED)
        {
            // The progress value is the index of the first unpassed sub-level, so that button's
            // NoPass mark is pulsed; for example, progress 1 pulses Stage2's mark.
            int subLevel = LocalUser.Current.RiddleProgress[RiddleManager.Singleton.CurStageNum - 1];
            var tran = UIToolkits.FindComponent<Transform>(m_stageBtn[subLevel].transform, "NoPass");
            FlyEffectManager.Singleton.AddTweenerAnim("RiddleScaleAlert", tran, null);
            m_currentBox.isEnabled = true;
        }
        else if (state == RiddleManager.LevelState.CAN_NOT_OPEN)
        {
            // Pulses the star total to show that more stars are needed.
            FlyEffectManager.Singleton.AddTweenerAnim("RiddleScaleAlert", m_totalStar.transform, null);
            m_currentBox.isEnabled = true;
        }
        else if (state == RiddleManager.LevelState.CAN_OPEN)
        {
            RiddleManager.Singleton.OpenCurrentBox();
            // State is read again after opening: CAN_GET means the rewards can be taken at once,
            // so the flight starts directly; otherwise the RiddleBoxOpen tween plays on the
            // countdown first.
            state = RiddleManager.Singleton.GetLevelState(RiddleManager.Singleton.CurStageNum);
            m_boxOpen.gameObject.SetActive(false);
            m_totalStar.gameObject.SetActive(false);
            m_openCountDown.gameObject.SetActive(false);
            Refresh();
            if (state == RiddleManager.LevelState.CAN_GET)
            {
                OpenBoxFlyTimeingItem(state);
            }
            else
            {
                FlyEffectManager.Singleton.AddTweenerAnim("RiddleBoxOpen", m_openCountDown.transform,
                    () =>
                    {
                        OpenBoxFlyTimeingItem(state);
                    });
            }
        }
    }

    /// <summary>
    /// p is the number of boxes collected, so the box being opened is box p+1. Its rewards fly from
    /// the box to UIRiddleBottom.listToFly, which holds the locked slots in order. The callback
    /// waits for the longest flight: flights of 0.6, 0.8 and 0.7 s give a 0.8 s delay.
    /// </summary>
    void OpenBoxFlyTimeingItem(RiddleManager.LevelState state)
    {
        int p = RiddleManager.Singleton.GetCurrentRewardProgress();
        List<string> willGetItems = new List<string>(DB.GetStringArray("RiddleWillGetItems"));
        Vector2 boxPos = UIToolkits.GetUIObjectScreenPos(m_currentBox.transform, CurCamera);
        var boxReward = RiddleManager.Singleton.GetBoxRewards(p + 1);

        float delayTime = 0f;
        for (int i = 0; i < boxReward.Count; i++)
        {
            float t = 0;
            string img = string.Empty;
            // Reward i lands in listToFly[i], so the bottom window must have at least as many
            // locked slots as this box has rewards.
            Vector2 slotPos = UIToolkits.GetUIObjectScreenPos(UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().listToFly[i], CurCamera);
            if (boxReward[i].Type == GameRewardType.Item)
            {
                img = boxReward[i].ItemId.ToString();
            }
            if (boxReward[i].Type == GameRewardType.Gold)
            {
                img = "BoxGold";
            }
            if (boxReward[i].Type == GameRewardType.PetPoint)
            {
                img = "BoxPetPoint";
            }
            t = FlyEffectManager.Singleton.AddFlyEffect(EffectSprite.UISingleSpriteOnUI, img, "RiddleFlyRewards",
                   boxPos, slotPos, 0f, 0f, null);
            delayTime = Mathf.Max(delayTime, t);
            // Each icon name is an item id, BoxGold or BoxPetPoint; the saved list makes
            // UIRiddleBottom.Refresh draw these slots as timing.
            willGetItems.Add(img);
        }

        DB.SetStringArray("RiddleWillGetItems" + RiddleManager.Singleton.CurStageNum, willGetItems.ToArray());

        Timer.AddDelayFunc(delayTime, () =>
        {
            // state is the value OnOpenBox read after opening, captured by the closure.
            if (state == RiddleManager.LevelState.CAN_GET)
            {
                m_boxOpen.gameObject.SetActive(false);
                _OnGetReward();
            }
            else
            {
                m_openCountDown.gameObject.SetActive(true);
                m_currentBox.isEnabled = true;
            }
            UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().Refresh();
        }
            );
    }
    /// <summary>
    /// p2 is the number of the box being collected. If the stage has another box (box count &gt;=
    /// p2+1), the box turns into that next box and its waiting placeholder is hidden. For example,
    /// with 3 boxes and p 1, the check 3 &gt;= 3 passes and the sprite becomes PuzzleBox3; with p 2
    /// it fails, and the box is hidden. Both paths end in OnGetReward.
    /// </summary>
    void _OnGetReward()
    {
        int p = RiddleManager.Singleton.GetCurrentRewardProgress();
        int p2 = p + 1;
        if (RiddleManager.Singleton.GetStageBoxCount(RiddleManager.Singleton.CurStageNum) >= p2 + 1)
        {
            m_currentBox.normalSprite = "PuzzleBox" + (p2 + 1);
            m_waittings[RiddleManager.Singleton.GetCurrentRewardProgress()].gameObject.SetActive(false);
            FlyEffectManager.Singleton.AddTweenerAnim("NewBoxDisplay", m_currentBox.transform,
                () =>
                {
                    FlyEffectManager.Singleton.AddTweenerAnim("DisplayRiddleEmptyBox", m_emptys[RiddleManager.Singleton.GetCurrentRewardProgress()].transform,
                        () =>
                        {
                            OnGetReward();
                        });
                });
        }
        else
        {
            m_currentBox.gameObject.SetActive(false);
            FlyEffectManager.Singleton.AddTweenerAnim("DisplayRiddleEmptyBox", m_emptys[RiddleManager.Singleton.GetCurrentRewardProgress()].transform,
                      () =>
                      {
                          OnGetReward();
                      });
        }
    }

    public void RefreshButtonState()
    {
        // RiddleProgress is indexed by the stage number minus one because stage numbers start at
        // 1. The pointer goes to the current button even while UIFTUE is visible, and only for
        // values 0..2; a value of 3 means every sub-level is passed.
        int curSubLevel = LocalUser.Current.RiddleProgress[RiddleManager.Singleton.CurStageNum - 1];
        if (curSubLevel >= 0 && curSubLevel < m_stageBtn.Length)
        {
            StageButtonGuide(m_stageBtn[curSubLevel],false);
        }

        int[] starArr = new int[3];
        // Button i shows Star1..Star3 up to its star count; 2 stars light Star1 and Star2.
        RiddleManager.Singleton.GetSubLevelStar(RiddleManager.Singleton.CurStageNum, out starArr[0], out starArr[1], out starArr[2]);
        for (int i = 0; i < m_stageBtn.Length; i++)
        {
            UIToolkits.FindComponent<UISprite>(m_stageBtn[i].transform, "Pass").gameObject.SetActive((curSubLevel > i));

            for (int star = 0; star < 3; star++)
            {
                UIToolkits.FindComponent<UISprite>(m_stageBtn[i].transform, "Star" + (star + 1)).gameObject.SetActive((starArr[i] > star));
            }
            m_stageBtn[i].enabled = false;
        }

        // Only the current sub-level stays clickable; at progress 3 no button is enabled.
        if (curSubLevel < m_stageBtn.Length)
        {
            m_stageBtn[curSubLevel].enabled = true;
        }
    }

    /// <summary>
    /// With ignoreFTUE true, nothing happens while the UIFTUE window is visible.
    /// </summary>
    void StageButtonGuide(UIButton button,bool ignoreFTUE = true)
    {
        if (ignoreFTUE)
        {
            if (UIWindowManager.Singleton.IsVisible<UIFTUE>())
                return;
        }

        m_ftuePointer.position = button.transform.position;
        m_ftuePointer.gameObject.SetActive(true);
    }
    public void Refresh()
    {
        if (RiddleManager.Singleton == null)
        {
            Debug.LogError("RiddleManager.Singleton == null");
            return;
        }
        var state = RiddleManager.Singleton.GetLevelState(RiddleManager.Singleton.CurStageNum);
        // EMPTY swaps the table for TableFinished and shows slots up to the stage's box count. For
        // example, 3 boxes shows EmptyBox1..EmptyBox3 and hides EmptyBox4.
        if (state == RiddleManager.LevelState.EMPTY)
        {
            GetChildComponent<Transform>("Table").gameObject.SetActive(false);
            m_ftuePointer.gameObject.SetActive(false);
            GetChildComponent<Transform>("TableFinished").gameObject.SetActive(true);
            for (int i = 0; i < 4; i++)
            {
                if (i < RiddleManager.Singleton.GetStageBoxCount(RiddleManager.Singleton.CurStageNum))
                {
                    GetChildComponent<Transform>("EmptyBox" + (i + 1)).gameObject.SetActive(true);
                }
                else
                {
                    GetChildComponent<Transform>("EmptyBox" + (i + 1)).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            m_currentBox.gameObject.SetActive(true);
            // The box number and sprite show p+1, where p is the number of boxes collected.
            m_boxNo.spriteName = "TxtBox" + (RiddleManager.Singleton.GetCurrentRewardProgress() + 1);

            GetChildComponent<Transform>("Table").gameObject.SetActive(true);
            GetChildComponent<Transform>("TableFinished").gameObject.SetActive(false);
            m_currentBox.normalSprite = "PuzzleBox" + (RiddleManager.Singleton.GetCurrentRewardProgress() + 1);
            m_totalStar.text = LocalUser.Current.TotalStar + "/" + RiddleManager.Singleton.GetTotalStar();

            // RefreshBoxState and RefreshButtonState may show the pointer again. The button call
            // runs last, so the box pointer stays only when the progress is outside 0..2.
            m_ftuePointer.gameObject.SetActive(false);
            int count = RiddleManager.Singleton.GetStageBoxCount(RiddleManager.Singleton.CurStageNum);
            for (int i = 0; i < m_waittings.Length; i++)
            {
                int p = RiddleManager.Singleton.GetCurrentRewardProgress();
                // With 3 boxes the third placeholder stays hidden. For example, with 4 boxes and p
                // 1, WaittingBox2 and WaittingBox3 show; with 3 boxes only WaittingBox2 does.
                if (i == 2 && count == 3)
                {
                    m_waittings[i].gameObject.SetActive(false);
                }
                else
                {
                    m_waittings[i].gameObject.SetActive(p <= i);
                }
            }

            for (int i = 0; i < m_emptys.Length; i++)
            {
                int p = RiddleManager.Singleton.GetCurrentRewardProgress();
                m_emptys[i].gameObject.SetActive(p > i);
            }

            RefreshBoxState();
        }

        // Runs in both branches, so the buttons stay current behind the finished table.
        RefreshButtonState();

        
    }

    /// <summary>
    /// Static helpers that let other windows toggle the bottom window's dark overlay.
    /// </summary>
    public static void DarkScreen()
    {
        UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().ShowDark(true);
    }

    public static void Back()
    {
        UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().ShowDark(false);
    }

    public override void OnShow()
    {
        base.OnShow();
        MapController.Instance.ShowMapObj();
        GlobalVars.CurAppFlow = TAppFlow.RiddleScreen;
        // OnOpenBox can leave the box disabled, for example while an animation runs, so showing
        // the window enables it again.
        m_currentBox.isEnabled = true;
        Refresh();
        Timer.AddDelayFunc(0.01f, () => { CameraEffectManager.Singleton.BlurGameArea(true, true, false); });

        UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().ShowWindow();
        if (HudManager.Instance != null)
        {
            HudManager.Instance.HideAllItem(false);
        }
        UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().ShowDark(false);
    }

    /// <summary>
    /// Undoes OnShow: blur off, bottom window hidden, app flow back to Map, then the map stages are
    /// refreshed.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();

        CameraEffectManager.Singleton.BlurGameArea(false, false, false);
        UIWindowManager.Singleton.GetUIWindow<UIRiddleBottom>().HideWindow(true);
        GlobalVars.CurAppFlow = TAppFlow.Map;
        MapController.Instance.Show();
        HudManager.Instance.ShowMapItems();
        RiddleManager.Singleton.RefreshStages();
    }

    void OnStageBtn()
    {
        // UIButton.current is the button that raised this click, and its array index is the
        // 0-based sub-level.
        int subLevel = Array.IndexOf(m_stageBtn, UIButton.current);

        RiddleManager.Singleton.EnterSubLevel(subLevel + 1);

        if (RiddleManager.Singleton.IsTestMode())
        {
            int stageNum = RiddleManager.Singleton.CurStageNum;
            int stageIndex = stageNum - 1;
            // RiddleStars is a flat list with three entries per stage; stage 2, sub-level 1 gives
            // index 4.
            int subLevelIndex = stageIndex * 3 + subLevel;
            RiddleManager.Singleton.PassCurrentSubLevel(LocalUser.Current.RiddleStars[subLevelIndex]+10, 99999);
            Refresh();
        }
        else
        {
            if (HeartManager.HeartCount == 0)
            {
                UINoMoreHearts.ClickedStageNumber = -1;
                BaseApplication.BaseSingleton.mCurGameState.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UINoMoreHearts>());
            }
            else
            {
                LoginState.Instance.PopUpWindow(UIWindowManager.Singleton.GetUIWindow<UIStageInfo>());
            }
        }
    }

    /// <summary>
    /// All three elements are shown first, then hidden by state. CAN_OPEN and CAN_GET keep only the
    /// box, and the pointer marks it once all three sub-levels have stars. OPENING keeps only the
    /// countdown and starts its updates. Other states keep only the star total.
    /// </summary>
    void RefreshBoxState()
    {
        var state = RiddleManager.Singleton.GetLevelState(RiddleManager.Singleton.CurStageNum);
        m_openCountDown.gameObject.SetActive(true);
        m_totalStar.gameObject.SetActive(true);
        m_boxOpen.gameObject.SetActive(true);
        if (state == RiddleManager.LevelState.CAN_OPEN ||state == RiddleManager.LevelState.CAN_GET)
        {
            int star1, star2, star3;
            RiddleManager.Singleton.GetSubLevelStar(RiddleManager.Singleton.CurStageNum, out star1, out star2, out star3);
            if (star1 > 0 && star2 >0 && star3 > 0)
            {
                m_ftuePointer.position = m_currentBox.transform.FindChild("BoxImg").position;
                m_ftuePointer.gameObject.SetActive(true);
            }
            m_openCountDown.gameObject.SetActive(false);
            m_totalStar.gameObject.SetActive(false);
            if (state == RiddleManager.LevelState.CAN_GET)
            {
                m_boxOpen.gameObject.SetActive(false);
            }
            m_isUpdateTime = false;
        }
        else if (state == RiddleManager.LevelState.OPENING)
        {
            m_totalStar.gameObject.SetActive(false);
            m_boxOpen.gameObject.SetActive(false);
            m_isUpdateTime = true;
        }
        else
        {
            m_openCountDown.gameObject.SetActive(false);
            m_boxOpen.gameObject.SetActive(false);
            m_isUpdateTime = false;
        }
    }

    float m_lastUpdateTime = 0;
    public override void OnUpdate()
    {
        base.OnUpdate();
        if (m_isUpdateTime && (Timer.GetSysTimeSinceStartUp() - m_lastUpdateTime) > 0.1f)
        {
            m_openCountDown.text = StringHelper.GetTimeCountDownString(RiddleManager.Singleton.GetCountDownLeftTime());
        }

        // The dark overlay follows whether LoginState has a popup open.
        m_dark.gameObject.SetActive(LoginState.Instance.GetPopUpWindow() != null);
    }
}
