/*
 * Layers this game's map visuals over the base map controller's hooks and registers itself as the
 * shared map controller when it is built. It swaps stage point sprites by star count and
 * hard-stage status, shows or hides blocker markers by blocker state, and builds riddle stage
 * objects from resource prefabs chosen by the riddle's state. It also places a first-time help
 * pointer beside a riddle. An egg particle is created on each map area change and shown in two
 * steps: ShowStageEffect only moves it and sets a flag, and the next OnUpdate shows it for three
 * seconds. If ShowStageEffect runs before any area change has created the particle, OnUpdate logs
 * an error instead.
 */
using UnityEngine;
using System.Linq;
using System;

public class CookyMapController : MapController
{
    GameObject m_stageBrokeEffect;
    GameObject m_eggParticle;
    bool m_isShowStageOpenEffect;
    public CookyMapController()
        : base()
    {
        // The shared MapController.Instance is overwritten here, so the controller built most
        // recently is the one other code reaches through it.
        MapController.Instance = this;
        // These offsets run after base(), so they replace any values the base constructor set.
        HeadYOffset = 6f;
        HeadZOffset = 4f;
        HeadXOffset = 0f;
    }
    public override void RefreshStageSprites(int stageNum, Transform stageTrans)
    {
        base.RefreshStageSprites(stageNum, stageTrans);

        MeshAtlas point = stageTrans.FindComponent<MeshAtlas>("Point");
        // Stage numbers start at 1 while StageStars starts at 0, so stage 1 reads element 0.
        int totalStar = LocalUser.Current.StageStars[stageNum - 1];
        // A stage in the hard list gets the "_hard" sprite variant. For example, 2 stars gives
        // "MapPointStar2_hard" for a hard stage and "MapPointStar2" otherwise.
        if(CapsConfig.HardStages.Count(p=>p.StageNum == stageNum)>0)
        {
            point.spriteName = "MapPointStar" + totalStar + "_hard";
        }
        else
        {
            point.spriteName = "MapPointStar" + totalStar;
        }

    }

    protected override void PlayStageDisplayEffect(int stage)
    {
        base.PlayStageDisplayEffect(stage);
        // The base effect runs at once, and the sound, the stage refresh and the help turn on half
        // a second later.
        Timer.AddDelayFunc(0.5f, ()=> {
            AudioController.Play("BoardOut");
            RefreshStage(stage);
            SetStageHelp(true);
        });
    }

    public override void OnChangeMapArea(int index)
    {
        base.OnChangeMapArea(index);
        var obj = Resources.Load("Effects/EggEffect");
        // A new particle is made on every area change and parented under the 3D map with no offset
        // and unit scale. It stays hidden until OnUpdate shows it.
        m_eggParticle = GameObject.Instantiate(obj) as GameObject;
        m_eggParticle.transform.parent = m_map3DObj.transform;
        m_eggParticle.transform.localScale = Vector3.one;
        m_eggParticle.transform.localPosition = Vector3.zero;
        m_eggParticle.SetActive(false);
    }

    public override void OpenBlock()
    {
        base.OpenBlock();
        // The open pop-up is closed before the flash window is created and shown.
        BaseApplication.BaseSingleton.mCurGameState.ClosePopUpWindow(true, false);

        UIWindow window = UIWindowManager.Singleton.CreateWindow<UIWindow>("UIFlash", UIWindowManager.Anchor.Center, false, true);
        window.ShowWindow();
    }

    protected override void RefreshCurrentBlocker(Transform blocktrans, int blockStage,BlockerState state)
    {
        base.RefreshCurrentBlocker(blocktrans, blockStage, state);
        Transform passedBlocker = null;
        Transform lockBlocker = null;
        lockBlocker = blocktrans.FindComponent<Transform>("Point");
        // FindIndex is zero-based, so adding 1 gives blocker names that start at 1: the first
        // matching entry looks up "Blocker1Passed". A stage that is not in the list gives 0.
        int blockInd = CapsConfig.MapBlockers[m_curMapIndex].FindIndex(p => p.Stage == blockStage)+1;
        passedBlocker = m_curMapAreaObj.transform.FindComponent<Transform>("Blocker" + blockInd + "Passed");
        // UnAvailable hides both markers. Passed shows only the passed marker and hides the whole
        // blocker. Available shows only the lock point. Any other state leaves the markers
        // unchanged.
        if (state == BlockerState.UnAvailable)
        {
            lockBlocker.gameObject.SetActive(false);
            passedBlocker.gameObject.SetActive(false);
        }
        else if (state == BlockerState.Passed)
        {
            lockBlocker.gameObject.SetActive(false);
            passedBlocker.gameObject.SetActive(true);
            blocktrans.gameObject.SetActive(false);
        }
        else if (state == BlockerState.Available)
        {
            passedBlocker.gameObject.SetActive(false);
            lockBlocker.gameObject.SetActive(true);
        }
    }

    public override TimeNumber3D RefreshRiddleStage(Transform parent,int level)
    {
        base.RefreshRiddleStage(parent,level);
        RiddleManager.LevelState state = RiddleManager.Singleton.GetLevelState(level);
        // The prefab is picked by the state's integer value, so each state needs its own
        // "Riddle<n>" resource.
        GameObject objRes = Resources.Load("StartObjects/Riddle/Riddle" + state.ToInt()) as GameObject;
        var obj = GameObject.Instantiate(objRes) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
        switch (state)
        {
            case RiddleManager.LevelState.CAN_NOT_OPEN:
                // For a riddle that cannot open yet, this shows the player's total stars against
                // the stars the level needs. It also shows a progress mark read from
                // RiddleProgress at level - 1.
                FractionNumber3D fractNum = obj.transform.FindChild<FractionNumber3D>("NumberStar");
                int star=LocalUser.Current.TotalStar;
                int total=RiddleManager.Singleton.GetTotalStar(level);
                fractNum.SetNumber(star, total);
                int riddleMark = LocalUser.Current.RiddleProgress[level - 1];
                MeshAtlas mark = obj.transform.FindChild<MeshAtlas>("State1");
                mark.spriteName = "MapPuzzleMark" + riddleMark;
                break;
            case RiddleManager.LevelState.OPENING:
                TimeNumber3D num = obj.transform.FindChild<TimeNumber3D>("NumberTime");
                num.SetSecond(RiddleManager.Singleton.GetCountDownLeftTime(level));
                // Only the OPENING state returns its countdown number, so the caller can keep it
                // ticking; every other state returns null.
                return num;
            default:
                break;
        }
        return null;
    }

    public override void RefreshRiddleFTUE(Transform riddle, int stage)
    {
        if (riddle == null)
        {
            return;
        }
        base.RefreshRiddleFTUE(riddle, stage);
        // A stage of -1 removes the first-time help pointer, which sits under the riddle's parent,
        // and draws no new one.
        if (stage == -1)
        {
            Transform ftueHelp = riddle.parent.Find("RiddlePoint");
            if (ftueHelp != null)
            {
                GameObject.Destroy(ftueHelp.gameObject);
            }
            return;
        }
        Transform parent = riddle.parent;
        // An existing pointer is reused. A new one is named "RiddlePoint" so later lookups,
        // including the removal with stage -1, can find it.
        Transform ftuePoint = parent.Find("RiddlePoint");
        if (ftuePoint == null)
        {
            GameObject objRes = Resources.Load("StartObjects/Riddle/RiddlePoint") as GameObject;
            ftuePoint = GameObject.Instantiate(objRes).transform;
            ftuePoint.name = "RiddlePoint";
        }
        // The pointer shares the riddle's parent and copies its local position, scale and
        // rotation, so it sits exactly on the riddle.
        ftuePoint.transform.parent = parent;
        ftuePoint.transform.localPosition = riddle.localPosition;
        ftuePoint.transform.localScale = riddle.localScale;
        ftuePoint.transform.localRotation = riddle.localRotation;
    }

    public override void ShowStageEffect(int num)
    {
        // The flag is set even when the particle is missing, so the next OnUpdate then logs the
        // error.
        m_isShowStageOpenEffect = true;
        int stageIndex = GetIndexFromStageNum(num);
        if (m_eggParticle != null)
        {
            // GetIndexFromStageNum turns the stage number into an index into m_mapStages, and the
            // particle moves to that stage's world position.
            m_eggParticle.transform.position = this.m_mapStages[stageIndex].position;
        }
    }

    protected override void OnUpdate()
    {
        if (m_isShowStageOpenEffect)
        {
            if (m_eggParticle != null)
            {
                m_eggParticle.gameObject.SetActive(true);
                Timer.AddDelayFunc(3.0f, () => {
                    m_eggParticle.gameObject.SetActive(false);
                });
            }
            else

            {
                Debug.LogError("EggParticle is Null");
            }
            // Clearing the flag makes each ShowStageEffect call show the particle once.
            m_isShowStageOpenEffect = false;
        }
    }
}
