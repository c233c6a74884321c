using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The map. It shows one area, the prefab "Map/MapArea&lt;n&gt;" that holds the newest open stage,
/// under the 3D map object "Map". An area holds its stages "Stage&lt;stage number&gt;", its
/// blockers "Blocker1", "Blocker2"... in the order of CapsConfig.MapBlockers of the area, the
/// player's head marker "Head", the help marker "Help" and the anchors "Riddle&lt;riddle stage&gt;"
/// of its riddle stages (a click on one opens the riddle screen for it). Subclasses draw the stages, blockers
/// and effects in the virtual methods.
/// </summary>
public class MapController
{
    public enum MoveFlow
    {
        Enter,
    }

    /// <summary>
    /// Saved open stage count when the map was last shown, to tell which stage opened since.
    /// </summary>
    public const string ShownStageCountKey = "MapShownStageCount";

    public static MapController Instance;

    /// <summary>
    /// Offset of the head marker from the newest open stage.
    /// </summary>
    public float HeadXOffset;
    public float HeadYOffset;
    public float HeadZOffset;

    /// <summary>
    /// Index of the current area, 0 for "Map/MapArea1", also its index in CapsConfig.MapBlockers.
    /// </summary>
    protected int m_curMapIndex;
    protected List<Transform> m_mapStages = new List<Transform>();
    protected GameObject m_curMapAreaObj;
    protected GameObject m_map3DObj;
    private Dictionary<int, TimeNumber3D> m_riddleCountDowns = new Dictionary<int, TimeNumber3D>();

    /// <summary>
    /// Loads the area of the newest open stage, or the last area when the open stages run past
    /// the areas.
    /// </summary>
    public void Init()
    {
        int newest = LocalUser.Current.StageAvailableCount;
        int index = 0;
        GameObject area = Resources.Load("Map/MapArea1") as GameObject;
        GameObject next;
        while (area.transform.Find("Stage" + newest) == null && (next = Resources.Load("Map/MapArea" + (index + 2)) as GameObject) != null)
        {
            area = next;
            index++;
        }
        m_curMapIndex = index;
        m_map3DObj = new GameObject("Map");
        m_curMapAreaObj = GameObject.Instantiate(area) as GameObject;
        m_curMapAreaObj.name = area.name;
        m_curMapAreaObj.transform.parent = m_map3DObj.transform;
        m_mapStages.Clear();
        foreach (Transform child in m_curMapAreaObj.transform)
        {
            if (child.name.StartsWith("Stage"))
            {
                m_mapStages.Add(child);
            }
            else if (child.name.StartsWith("Riddle"))
            {
                int level = child.name.Substring("Riddle".Length).ToInt();
                UIToolkits.AddChildComponentMouseClick(child.gameObject, delegate()
                {
                    RiddleManager.Singleton.CurStageNum = level;
                    UIWindowManager.Singleton.GetUIWindow<UIRiddle>().ShowWindow();
                });
            }
        }
        OnChangeMapArea(m_curMapIndex);
    }

    /// <summary>
    /// Shows the map with every stage and blocker drawn, and the head marker over the newest
    /// open stage.
    /// </summary>
    public void ShowMapObj()
    {
        m_map3DObj.SetActive(true);
        foreach (Transform stage in m_mapStages)
        {
            RefreshStageSprites(stage.name.Substring("Stage".Length).ToInt(), stage);
        }
        int available = LocalUser.Current.StageAvailableCount;
        List<CapsConfig.MapBlocker> blockers = CapsConfig.MapBlockers[m_curMapIndex];
        for (int i = 0; i < blockers.Count; i++)
        {
            // A blocker is open while its stage is the newest open one, passed once it is played.
            int stage = blockers[i].Stage;
            BlockerState state = available < stage ? BlockerState.UnAvailable : available == stage ? BlockerState.Available : BlockerState.Passed;
            RefreshCurrentBlocker(m_curMapAreaObj.transform.Find("Blocker" + (i + 1)), stage, state);
        }
        m_curMapAreaObj.transform.Find("Head").position = GetNewestStage().position + new Vector3(HeadXOffset, HeadYOffset, HeadZOffset);
        RefreshRiddleStages();
    }

    /// <summary>
    /// Draws each riddle stage of the area again under its anchor, with the first-time pointer
    /// on the first one whose box can be opened or collected.
    /// </summary>
    public void RefreshRiddleStages()
    {
        m_riddleCountDowns.Clear();
        bool pointed = false;
        foreach (Transform anchor in m_curMapAreaObj.transform)
        {
            if (!anchor.name.StartsWith("Riddle"))
            {
                continue;
            }
            foreach (Transform old in anchor)
            {
                GameObject.Destroy(old.gameObject);
            }
            int level = anchor.name.Substring("Riddle".Length).ToInt();
            TimeNumber3D countDown = RefreshRiddleStage(anchor, level);
            if (countDown != null)
            {
                m_riddleCountDowns[level] = countDown;
            }
            RiddleManager.LevelState state = RiddleManager.Singleton.GetLevelState(level);
            bool point = !pointed && (state == RiddleManager.LevelState.CAN_OPEN || state == RiddleManager.LevelState.CAN_GET);
            pointed |= point;
            RefreshRiddleFTUE(anchor.GetChild(0), point ? level : -1);
        }
    }

    /// <summary>
    /// Shows the map again. A stage opened since the map was last shown (in this run or an
    /// earlier one) plays its effects, and a blocker passed since opens; then the map UI checks
    /// its pop-ups.
    /// </summary>
    public void Show()
    {
        ShowMapObj();
        int available = LocalUser.Current.StageAvailableCount;
        if (DB.HasKey(ShownStageCountKey))
        {
            int shown = DB.GetInt(ShownStageCountKey);
            if (available > shown && GetIndexFromStageNum(available) >= 0)
            {
                PlayStageDisplayEffect(available);
                ShowStageEffect(available);
            }
            if (CapsConfig.MapBlockers[m_curMapIndex].Exists(p => p.Stage >= shown && p.Stage < available))
            {
                OpenBlock();
            }
        }
        DB.SetInt(ShownStageCountKey, available);
        MapUI.Instance.CheckPopUpWindow(MoveFlow.Enter);
    }

    /// <summary>
    /// Ticks the countdowns of the opening riddle stages; one that runs out is drawn again.
    /// </summary>
    public void Update()
    {
        foreach (KeyValuePair<int, TimeNumber3D> countDown in m_riddleCountDowns)
        {
            countDown.Value.SetSecond(RiddleManager.Singleton.GetCountDownLeftTime(countDown.Key));
        }
        if (m_riddleCountDowns.Keys.Any(level => RiddleManager.Singleton.GetLevelState(level) != RiddleManager.LevelState.OPENING))
        {
            RefreshRiddleStages();
        }
        OnUpdate();
    }

    /// <summary>
    /// True when the newest open stage is the first stage of its area.
    /// </summary>
    public bool IsAreaFirstStage()
    {
        return GetIndexFromStageNum(LocalUser.Current.StageAvailableCount) == 0;
    }

    /// <summary>
    /// Hides the stages of the area that are not open yet; RefreshStage shows a stage again.
    /// </summary>
    public void HideAreaStages()
    {
        int available = LocalUser.Current.StageAvailableCount;
        foreach (Transform stage in m_mapStages)
        {
            if (stage.name.Substring("Stage".Length).ToInt() > available)
            {
                stage.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the stage and draws it again.
    /// </summary>
    public void RefreshStage(int stage)
    {
        Transform stageTrans = m_mapStages[GetIndexFromStageNum(stage)];
        stageTrans.gameObject.SetActive(true);
        RefreshStageSprites(stage, stageTrans);
    }

    /// <summary>
    /// Shows or hides the help marker on the newest open stage.
    /// </summary>
    public void SetStageHelp(bool show)
    {
        Transform help = m_curMapAreaObj.transform.Find("Help");
        help.position = GetNewestStage().position;
        help.gameObject.SetActive(show);
    }

    /// <summary>
    /// The index of the stage in the current area's stages, -1 when the area does not hold it.
    /// </summary>
    public int GetIndexFromStageNum(int num)
    {
        return m_mapStages.FindIndex(p => p.name == "Stage" + num);
    }

    private Transform GetNewestStage()
    {
        int index = GetIndexFromStageNum(LocalUser.Current.StageAvailableCount);
        return m_mapStages[index < 0 ? m_mapStages.Count - 1 : index];
    }

    public virtual void RefreshStageSprites(int stageNum, Transform stageTrans)
    {
    }

    protected virtual void PlayStageDisplayEffect(int stage)
    {
    }

    public virtual void OnChangeMapArea(int index)
    {
    }

    public virtual void OpenBlock()
    {
    }

    protected virtual void RefreshCurrentBlocker(Transform blocktrans, int blockStage, BlockerState state)
    {
    }

    public virtual TimeNumber3D RefreshRiddleStage(Transform parent, int level)
    {
        return null;
    }

    public virtual void RefreshRiddleFTUE(Transform riddle, int stage)
    {
    }

    public virtual void ShowStageEffect(int num)
    {
    }

    protected virtual void OnUpdate()
    {
    }
}
