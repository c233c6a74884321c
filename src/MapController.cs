using System;
using System.Collections.Generic;
using UnityEngine;

public class MapController
{
    public enum MoveFlow
    {
        Enter,
    }

    public static MapController Instance;

    public float HeadXOffset;
    public float HeadYOffset;
    public float HeadZOffset;

    protected int m_curMapIndex;
    protected List<Transform> m_mapStages = new List<Transform>();
    protected GameObject m_curMapAreaObj;
    protected GameObject m_map3DObj;

    public void Init() { throw new NotImplementedException("Map and map pop-ups"); }
    public void ShowMapObj() { throw new NotImplementedException("Map and map pop-ups"); }
    public void Show() { throw new NotImplementedException("Map and map pop-ups"); }
    public void Update() { throw new NotImplementedException("Map and map pop-ups"); }
    public bool IsAreaFirstStage() { throw new NotImplementedException("Map and map pop-ups"); }
    public void HideAreaStages() { throw new NotImplementedException("Map and map pop-ups"); }
    public void RefreshStage(int stage) { throw new NotImplementedException("Map and map pop-ups"); }
    public void SetStageHelp(bool show) { throw new NotImplementedException("Map and map pop-ups"); }
    public int GetIndexFromStageNum(int num) { throw new NotImplementedException("Map and map pop-ups"); }
    public virtual void RefreshStageSprites(int stageNum, Transform stageTrans) { throw new NotImplementedException("Map and map pop-ups"); }
    protected virtual void PlayStageDisplayEffect(int stage) { throw new NotImplementedException("Map and map pop-ups"); }
    public virtual void OnChangeMapArea(int index) { throw new NotImplementedException("Map and map pop-ups"); }
    public virtual void OpenBlock() { throw new NotImplementedException("Map and map pop-ups"); }
    protected virtual void RefreshCurrentBlocker(Transform blocktrans, int blockStage, BlockerState state) { throw new NotImplementedException("Map and map pop-ups"); }
    public virtual TimeNumber3D RefreshRiddleStage(Transform parent, int level) { throw new NotImplementedException("Map and map pop-ups"); }
    public virtual void RefreshRiddleFTUE(Transform riddle, int stage) { throw new NotImplementedException("Map and map pop-ups"); }
    public virtual void ShowStageEffect(int num) { throw new NotImplementedException("Map and map pop-ups"); }
    protected virtual void OnUpdate() { throw new NotImplementedException("Map and map pop-ups"); }
}
