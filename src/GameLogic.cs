/*
 * Part of the board's game logic. It keeps a per-stage stack of stage snapshots for undo, turns
 * per-cell score into progress with floating numbers and head-UI updates, and records game-flow
 * and special-effect timing. It also builds the board's overlay objects (cage, flower, jet-bottle,
 * rope, portal and transporter visuals) inside the per-cell m_gridBackImage entries, positioned
 * from GetXPos/GetYPos. Grid state comes from m_blockArea and PlayingStageData.
 * CalcRuntimeGameArea has to run before DrawGridImg. ClearPortalGameObject empties the portal and
 * transporter slots that GeneratePortalGameObject fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Clubhouse;
using Clubhouse.GameManager;
using Clubhouse.Loaders;
using Clubhouse.Utils;
using Clubhouse.Extensions;
using CustomLog;

public partial class GameLogic
{
	/// <summary>
	/// Forwards to m_blockArea on every read, so callers always see the block area's current array
	/// rather than a cached copy.
	/// </summary>
	public GameBlock[,] m_blocks
	{
		get { return m_blockArea.GetGameBlocks(); }
		private set { }
	}

	public StageData PlayingStageData
	{
		get { return m_blockArea.PlayingStageData; }
		private set { }
	}

	/// <summary>
	/// Elapsed seconds on the application's play clock since m_gameStartTimeReal was recorded.
	/// </summary>
	public float GetStagePlayTime()
	{
		return BaseApplication.BaseSingleton.GetPlayTime() - m_gameStartTimeReal;
	}

	public Position LastGetProgressPos { get; set; }

	/// <summary>
	/// Pushes a copy of the playing stage data onto m_autoSave. If the newest snapshot belongs to a
	/// different stage than the current one, the whole stack is discarded first, so undo never
	/// restores a snapshot from another stage.
	/// </summary>
	public void AutoSave()
	{
		if (m_autoSave.Count > 0 && m_autoSave.Peek().LoadedStageNum != GlobalVars.CurStageData.LoadedStageNum)
		{
			m_autoSave.Clear();
		}
		StageData stageData = StageData.CreateStageData();
		stageData.CopyStageData(Singleton.PlayingStageData, true);
		m_autoSave.Push(stageData);
	}

	/// <summary>
	/// Undo: performs the same stage-number check as AutoSave, then makes the popped snapshot the
	/// current stage data, tears the game down and re-initialises it with the playing stage's seed
	/// before replaying the start effect. With an empty stack it only logs an error.
	/// </summary>
	public void CtrlZ()
	{
		if (m_autoSave.Count > 0 && m_autoSave.Peek().LoadedStageNum != GlobalVars.CurStageData.LoadedStageNum)
		{
			m_autoSave.Clear();
		}
		if (m_autoSave.Count == 0)
		{
			UnityEngine.Debug.LogError("检测不到快照!");
		}
		else
		{
			GlobalVars.CurStageData = m_autoSave.Pop();
			ClearGame();
			Init(Singleton.PlayingStageData.Seed);

			PlayStartEffect();
		}
	}

	/// <summary>
	/// Template instantiated once per jet-bottle cell by InitJetBottle.
	/// </summary>
	GameObject m_jetbottle;

	public TGameFailReason GetFailReason()
	{
		return m_failReason;
	}

	public void SetGameFailReason(TGameFailReason reason)
	{
		m_failReason = reason;
	}

	public TSpecialEffect GetCurSpecialEffect()
	{
		return m_curSpecialEffect;
	}

	public void StopFTUE()
	{
		m_bStopFTUE = true;
	}

	/// <summary>
	/// Plays the cage particle at the cell, hides the cell's layer2 image and increments
	/// m_eatCageCount.
	/// </summary>
	public void EatCage(int x , int y)
	{
		FlyEffectManager.Singleton.AddPartile("CageEffect", "Stone", (int)GetXPos(x), (int)GetYPos(x, y), m_capsPool.transform, 0, 1);
		m_gridBackImage[x, y].layer2.gameObject.SetActive(false);
		m_eatCageCount++;
	}

	/// <summary>
	/// Accumulates score for a cell without displaying it; ShowProgress later flushes the total in
	/// one call.
	/// </summary>
	public void AddScoreToShow(int score , int x , int y)
	{
		m_scoreToShow[x, y] += score;
	}

	/// <summary>
	/// Queues a flash for a cell that starts delay seconds from now on the game timer. Out-of-range
	/// positions, cells with no grid image and JellyDouble cells are ignored.
	/// </summary>
	public void AddGridFlash(Position pos , float delay = 0f)
	{
		if(pos.x >= BlockCountX || pos.y >= BlockCountY || pos.x<0 ||pos.y < 0)
		{
			return;
		}
		if (m_gridBackImage[pos.x , pos.y] == null)
		{
			return;
		}
		if(PlayingStageData.CheckFlag(pos.x , pos.y , GridFlag.JellyDouble))
		{
			return;
		}
		ShowingGridFlash showingFlash = new ShowingGridFlash();
		showingFlash.pos = pos;
		showingFlash.startTime = Timer.GetGameTimeSinceStartUp() + delay;
		m_showingGridFlashLish.Add(showingFlash);
	}

	public TGameFlow GetGameFlow()
	{
		return m_gameFlow;
	}

	/// <summary>
	/// m_dropEndTime is refreshed every time Playing is set, even when the flow is already Playing.
	/// m_curGameFlowStartTime only resets on an actual change of flow.
	/// </summary>
	public void SetGameFlow(TGameFlow flow)
	{
		if (flow == TGameFlow.EGameState_Playing)
		{
			m_dropEndTime = Timer.GetGameTimeSinceStartUp();
		}
		if (m_gameFlow != flow)
		{
			m_curGameFlowStartTime = Timer.GetGameTimeSinceStartUp();
		}
		m_gameFlow = flow;
	}

	/// <summary>
	/// Enters the effect-time flow for the given duration and resets m_effectStep to 0, so the
	/// effect's steps start from the beginning.
	/// </summary>
	public void SetSpecialEffectState(TSpecialEffect special, float duration)
	{
		SetGameFlow(TGameFlow.EGameState_EffectTime);
		m_effectStateDuration = duration;
		m_curStateStartTime = Timer.GetGameTimeSinceStartUp();
		m_curSpecialEffect = special;
		m_effectStep = 0;
	}

	public void SetSpecialEffectColorAndPos(TBlockColor color, Position pos)
	{
		m_colorToBombLastTime = Timer.GetGameTimeSinceStartUp();
		m_colorToBomb = color;
		m_curSpecialEffectPos = pos;
	}

	/// <summary>
	/// Converts a cell's pending score into progress and zeroes it. For example, AddScoreToShow(60)
	/// then AddScoreToShow(40) on one cell produce a single AddProgress(100).
	/// </summary>
	public void ShowProgress(int x, int y)
	{
		if (m_scoreToShow[x, y] > 0)
		{
			AddProgress(m_scoreToShow[x, y], x, y);
			m_scoreToShow[x, y] = 0;
		}
	}

	public int GetProgress()
	{
		return m_progress;
	}

	/// <summary>
	/// With the extra-score bonus active, progress is multiplied by 1.2 and truncated (7 becomes 8,
	/// 55 becomes 66). The adjusted value is added to m_progress, sent to the challenge or normal
	/// head UI according to the app flow, and shown as a floating number at the cell.
	/// </summary>
	public void AddProgress(int progress , int x , int y)
	{
		if(m_gettingExtraScore)
		{
			progress = (int)(progress * 1.2f);
		}
		m_progress += progress;
		// Challenge mode also adds to the challenge score. App flows other than the three listed
		// only update m_progress.
		if (GlobalVars.CurAppFlow == TAppFlow.GameMode_Challenge)
		{
			ChallengeManager.CurrChallengeScore += progress;
			m_gameChallengeHeadUI.OnChangeProgress(progress);
		}
		else if(GlobalVars.CurAppFlow == TAppFlow.GameMode_Normal)
		{
			m_gameHeadUI.OnChangeProgress(progress);
		}
		else if (GlobalVars.CurAppFlow == TAppFlow.GameMode_Riddle)
		{
			m_gameHeadUI.OnChangeProgress(progress);
		}

		// The number takes the block's colour. A colourless WenXiang or Bee block uses its own
		// colour entry, and an empty cell or any other colourless block stays None.
		TBlockColor color = TBlockColor.None;
		if (m_blocks[x, y] != null)
		{
			color = m_blocks[x, y].color;
			if(color == TBlockColor.None)
			{
				if(m_blocks[x, y].special == TSpecialBlock.WenXiang)
				{
					color = TBlockColor.WenXiang;
				}
				if (m_blocks[x, y].special == TSpecialBlock.Bee)
				{
					color = TBlockColor.Bee;
				}
			}
		}
		AddNumber(progress, (int)GetXPos(x), (int)GetYPos(x, y), color);
		LastGetProgressPos = new Position(x, y);
	}

	/// <summary>
	/// Does nothing until m_bAvailable is set. Pausing is done by zeroing the global game speed.
	/// </summary>
	public void PauseGame()
	{
		if(!m_bAvailable)
		{
			return;
		}

		CapsConfig.Instance.GameSpeed = 0;
	}

	public void ResumeGame(bool needShowUI = true)
	{
		if(!m_bAvailable)
		{
			return;
		}
		if(needShowUI)
		{
			ShowUI();
		}
		CapsConfig.Instance.GameSpeed = 1;
	}
	/// <summary>
	/// Reuses a pooled number effect from m_freeNumberList when one exists. Otherwise it builds a
	/// new one from m_numInstance. Every shown effect is tracked in m_showingNumberEffectList.
	/// </summary>
	void AddNumber(int number , int x , int y , TBlockColor color)
	{
		ShowingNumberEffect showing;
		if(m_freeNumberList.Count == 0)
		{
			showing = new ShowingNumberEffect();
			showing.Init(m_numInstance);
		}
		else
		{
			showing = m_freeNumberList.FirstOrDefault();
			m_freeNumberList.Remove(showing);
		}
		showing.SetNumber(number, x, y, color);
		m_showingNumberEffectList.Add(showing);
	}

	/// <summary>
	/// The flower widget is built lazily once per cell at 68x68, with child sprites Flower0 to
	/// Flower2, and is reused on later refreshes. The grid data's flowerColor needs at least three
	/// entries.
	/// </summary>
	public void RefreshFlowers(int x, int y)
	{

		if (m_gridBackImage[x, y].flowerBg == null)
		{
			m_gridBackImage[x, y].flowerBg = UIToolkits.Instantiate(m_flower).GetComponent<UISprite>();
			m_gridBackImage[x, y].flowerBg.transform.parent = m_gridInstance.transform.parent;
			m_gridBackImage[x, y].flowerBg.transform.localPosition = new Vector3(GetXPos(x), -GetYPos(x, y), 0);
			m_gridBackImage[x, y].flowerBg.transform.localScale = m_gridInstance.transform.localScale;
			m_gridBackImage[x, y].flowerBg.width = 68;
			m_gridBackImage[x, y].flowerBg.height = 68;
			m_gridBackImage[x, y].flowerImgs = new List<UISprite>();
			for (int i = 0; i < 3; i++)
			{
				m_gridBackImage[x, y].flowerImgs.Add(UIToolkits.FindComponent<UISprite>(m_gridBackImage[x, y].flowerBg.transform, "Flower" + i));
			}
		}
		m_gridBackImage[x, y].flowerBg.gameObject.SetActive(true);
		var flowerColorCount = m_blockArea.m_gridDatas[x, y].flowerColor.Count(p => p != TBlockColor.None);
		for (int i = 0; i < 3; i++)
		{
			m_gridBackImage[x, y].flowerImgs[i].gameObject.SetActive(true);
			// Empty slots show FlowerEmpty1 to FlowerEmpty3 by position. Filled slots show Flower
			// followed by the colour's integer value.
			if (m_blockArea.m_gridDatas[x, y].flowerColor[i] == TBlockColor.None)
			{
				m_gridBackImage[x, y].flowerImgs[i].spriteName = "FlowerEmpty" + (i + 1);
			}
			else
			{
 				m_gridBackImage[x, y].flowerImgs[i].spriteName = "Flower" + ((int)m_blockArea.m_gridDatas[x, y].flowerColor[i]).ToInt();
			}
		}
	}

	/// <summary>
	/// Computes the bounding box of all non-zero grid cells. For example, cells (2,3) and (5,1)
	/// give X 2..5 and Y 1..3. The 999/-1 sentinels stay in place when no cell is set, leaving
	/// start greater than end.
	/// </summary>
	private void CalcRuntimeGameArea()
	{
		 BlockXStart = 999;
		 BlockXEnd = -1;
		 BlockYStart = 999;
		 BlockYEnd = -1;
		for (int i = 0; i< BlockCountX; i++)
		{
			for (int j = 0; j< BlockCountY; j++)
			{
				if (PlayingStageData.GridData[i ,j] != 0)
				{
					if (i < BlockXStart)
					{
						BlockXStart = i;
					}
					if (i > BlockXEnd)
					{
						BlockXEnd = i;
					}
					if (j < BlockYStart)
					{
						BlockYStart = j;
					}
					if (j > BlockYEnd)
					{
						BlockYEnd = j;
					}
				}
			}
		}
	}
	/// <summary>
	/// For each jet-bottle entry, the key is decoded to a cell, the bottle widget is created once
	/// per cell, and its sprite is set from the bottle's value. The cell is then given 3 hp and a
	/// grid colour cast from that same value.
	/// </summary>
	void InitJetBottle()
	{
		if (PlayingStageData.JetBottles != null && PlayingStageData.JetBottles.Count > 0)
		{
			foreach (var kv in PlayingStageData.JetBottles)
			{
				var pos = Position.CreatePosition(kv.Key);
				var x = pos.x;
				var y = pos.y;
				try
				{
					if (m_gridBackImage[x,y].bottle == null)
					{
						m_gridBackImage[x, y].bottle = UIToolkits.Instantiate(m_jetbottle).transform;
						m_gridBackImage[x, y].bottle.transform.parent = m_gridInstance.transform.parent;
						m_gridBackImage[x, y].bottle.transform.localPosition = new Vector3(GetXPos(x), -GetYPos(x, y), 0);
						m_gridBackImage[x, y].bottle.transform.localScale = m_gridInstance.transform.localScale;
						m_gridBackImage[x, y].bottleImg = m_gridBackImage[x, y].bottle.FindChild("Body").FindChild<UISprite>("Img");
					}

					m_gridBackImage[x, y].bottleImg.width = 68;
					m_gridBackImage[x, y].bottleImg.height = 68;
					m_gridBackImage[x, y].bottleImg.spriteName = "Bottle" + PlayingStageData.JetBottles[Position.ToInt(x, y)] + "_0";
					m_gridBackImage[x, y].bottleImg.gameObject.SetActive(true);

					m_blockArea.m_gridDatas[x, y].hp = 3;
					m_blockArea.m_gridDatas[x, y].gridColor = (TBlockColor)(PlayingStageData.JetBottles[Position.ToInt(x, y)]);
					m_gridBackImage[x, y].bottle.gameObject.SetActive(true);
				}
				catch
				{
					UnityEngine.Debug.LogError(x + "," + y);
				}

			}
		}

	}
	/// <summary>
	/// Only Down and Right ropes get sprites, and a direction already present on the cell is not
	/// added twice. A cell without a grid image logs a configuration error instead.
	/// </summary>
	void InitRopes()
	{
		if (PlayingStageData.Ropes.Count > 0)
		{
			foreach (var kv in PlayingStageData.Ropes)
			{
				var pos = Position.CreatePosition(kv.Key);
				var x = pos.x;
				var y = pos.y;
				if (m_gridBackImage[pos.x,pos.y] != null)
				{
					foreach (var directions in kv.Value)
					{
						if (m_gridBackImage[x, y].ropes == null)
						{
							m_gridBackImage[x, y].ropes = new Dictionary<TDirection, UISprite>();
						}

						if (directions == TDirection.EDir_Left
							|| directions == TDirection.EDir_Up)
						{
							continue;
						}

						if (m_gridBackImage[x, y].ropes.ContainsKey(directions))
						{

							continue;
						}

						// The rope is placed at the cell centre and then shifted half a block
						// toward its edge. Screen y is negated, so Down subtracts BLOCKHEIGHTHALF.
						// Right is rotated 90 degrees and moved by BLOCKWIDTHHALF.
						UISprite rope = UIToolkits.Instantiate(m_rope).transform.GetComponent<UISprite>();

						rope.transform.parent = m_gridInstance.transform.parent;
						rope.transform.localPosition = new Vector3(GetXPos(x), -GetYPos(x, y), 0);
						rope.transform.localScale = m_gridInstance.transform.localScale;
						rope.transform.localEulerAngles = Vector3.zero;
						m_gridBackImage[x, y].ropes.Add(directions, rope);
						switch (directions)
						{
							case TDirection.EDir_Up:
								{
									
									rope.transform.LocalPositionY( rope.transform.localPosition.y + BLOCKHEIGHTHALF);
								}
								break;
							case TDirection.EDir_Down:
								{
									rope.transform.LocalPositionY(rope.transform.localPosition.y - BLOCKHEIGHTHALF);
								}
								break;
							case TDirection.EDir_Left:
								{
									rope.transform.localEulerAngles = new Vector3(0, 0, 90);
									rope.transform.LocalPositionX(rope.transform.localPosition.x -BLOCKWIDTHHALF);
								}
								break;
							case TDirection.EDir_Right:
								{
									rope.transform.localEulerAngles = new Vector3(0, 0, 90);
									rope.transform.LocalPositionX(rope.transform.localPosition.x + BLOCKWIDTHHALF);
								}
								break;
						}
					}
				}
				else
				{
					UnityEngine.Debug.LogError("(" + pos.x + "," + pos.y + ")的绳子配置错误!");
				}
			}
		}
	}
	/// <summary>
	/// Destroys each cell's portal effect, plus its transporter effect and layer5 sprite, and nulls
	/// the references so GeneratePortalGameObject can recreate them.
	/// </summary>
	public void ClearPortalGameObject()
	{
		for (int i = 0; i < BlockCountX; i++)
		{
			for (int j = 0; j < BlockCountY; j++)
			{
				if (m_gridBackImage[i, j] != null && m_gridBackImage[i, j].portal != null)
				{
					UnityEngine.GameObject.Destroy(m_gridBackImage[i, j].portal);
					m_gridBackImage[i, j].portal = null;
				}
				if (m_gridBackImage[i, j] != null && m_gridBackImage[i, j].transporter != null)
				{
					UnityEngine.GameObject.Destroy(m_gridBackImage[i, j].transporter);
					UnityEngine.GameObject.Destroy(m_gridBackImage[i, j].layer5.gameObject);
					m_gridBackImage[i, j].transporter = null;
					m_gridBackImage[i, j].layer5 = null;
				}
			}
		}
	}
	/// <summary>
	/// The transporter sprite depth is 2, or 0 under the CookieBlast skin. The effect prefabs are
	/// loaded only when the stage has portals or transporters.
	/// </summary>
	public void GeneratePortalGameObject()
	{
		int portalLayerDepth = 2;
		if (GameEnviroment.Instance.CurSkin == SkinName.CookieBlast)
		{
			portalLayerDepth = 0;
		}
		if (PlayingStageData.PortalToMap.Count > 0 || PlayingStageData.TransporterToMap.Count > 0)
		{
			UnityEngine.Object start = UnityEngine.Resources.Load("Effects/PortalStart");
			UnityEngine.Object end = UnityEngine.Resources.Load("Effects/PortalEnd");
			UnityEngine.Object auto = UnityEngine.Resources.Load("Effects/PortalAuto");
			UnityEngine.Object auto1 = UnityEngine.Resources.Load("Effects/PortalAuto1");
			UnityEngine.Object auto2 = UnityEngine.Resources.Load("Effects/PortalAuto2");
			var transporterTemplate = GameObject.Find("Transporter");
			foreach (var p in PlayingStageData.PortalToMap)
			{
				// A flag of 1 marks a paired portal: a start effect at from and an end effect at
				// to, both appended to m_portals.
				if (p.Value.flag == 1)
				{
					m_gridBackImage[p.Value.from.x, p.Value.from.y].portal = UnityEngine.Object.Instantiate(start) as GameObject;
					m_gridBackImage[p.Value.from.x, p.Value.from.y].portal.transform.parent = m_gridInstance.transform.parent;
					m_gridBackImage[p.Value.from.x, p.Value.from.y].portal.transform.localPosition = new UnityEngine.Vector3(GetXPos(p.Value.from.x), -GetYPos(p.Value.from.x, p.Value.from.y), 0);
					m_gridBackImage[p.Value.from.x, p.Value.from.y].portal.transform.localScale = m_gridInstance.transform.localScale;

					m_gridBackImage[p.Value.to.x, p.Value.to.y].portal = UnityEngine.Object.Instantiate(end) as GameObject;
					m_gridBackImage[p.Value.to.x, p.Value.to.y].portal.transform.parent = m_gridInstance.transform.parent;
					m_gridBackImage[p.Value.to.x, p.Value.to.y].portal.transform.localPosition = new Vector3(GetXPos(p.Value.to.x), -GetYPos(p.Value.to.x, p.Value.to.y), 0);
					m_gridBackImage[p.Value.to.x, p.Value.to.y].portal.transform.localScale = m_gridInstance.transform.localScale;

					m_portals.Add(m_gridBackImage[p.Value.to.x, p.Value.to.y].portal);
					m_portals.Add(m_gridBackImage[p.Value.from.x, p.Value.from.y].portal);
				}
			}
			foreach(var p in PlayingStageData.TransporterFromMap)
			{
				// A flag above 1 marks a transporter cell. next is the source cell of the
				// transporter whose destination is from, or from itself when nothing feeds it. The
				// sprite is cloned from the Transporter template and placed at from.
				if(p.Value.flag > 1)
				{
					var from = p.Value.from;
					var to = p.Value.to;
                    Position next;
					Portal prev;
                    if (PlayingStageData.TransporterToMap.TryGetValue(from.ToInt(), out prev))
                    {
						next = PlayingStageData.TransporterToMap[from.ToInt()].from;
                    }
					else
					{
						next = from;
					}

					m_gridBackImage[from.x, from.y].layer5 = GameObject.Instantiate<GameObject>(transporterTemplate).GetComponent<UISprite>();
					m_gridBackImage[from.x, from.y].layer5.transform.parent = transporterTemplate.transform.parent;
					m_gridBackImage[from.x, from.y].layer5.transform.localScale = transporterTemplate.transform.localScale;
					m_gridBackImage[from.x, from.y].layer5.transform.localPosition = new Vector3(GetXPos(p.Value.from.x), -GetYPos(p.Value.from.x, p.Value.from.y), 0);
					
					m_gridBackImage[from.x, from.y].layer5.depth = portalLayerDepth;
					// When next and to differ on both axes, the cell is a corner. Each test
					// matches one turn and picks the auto1/Transporter2 or auto2/Transporter3 pair
					// and a rotation. For example, from (2,2), to (3,2) and next (2,3) match the
					// first test and rotate by -270.
					if (next.x != to.x && next.y != to.y)
					{
						if (from.x + 1 == to.x && from.y + 1 == next.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto1) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter2";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -270);
						}
						if (from.x + 1 == next.x && from.y + 1 == to.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto2) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter3";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -270);
						}

						if (from.x - 1 == next.x && from.y + 1 == to.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto1) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter2";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, 0);
						}
						if (from.x - 1 == to.x && from.y + 1 == next.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto2) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter3";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, 0);
						}
						if (from.x - 1 == to.x && from.y - 1 == next.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto1) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter2";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -90);
						}
						if (from.x - 1 == next.x && from.y - 1 == to.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto2) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter3";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -90);
						}
						if (from.x + 1 == next.x && from.y - 1 == to.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto1) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter2";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -180);
						}
						if (from.x + 1 == to.x && from.y - 1 == next.y)
						{
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto2) as GameObject;
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter3";
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -180);
						}
						// If from is diagonal to next or to to, the corner choice is replaced by
						// the straight sprite. It is then rotated by whichever of next or to is an
						// orthogonal neighbour, with the to-based tests applied last.
						if ((from.x != next.x && from.y != next.y) || (from.x != to.x && from.y != to.y))
						{
							m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter1";
							m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto) as GameObject;
							if (from.x == next.x || from.y == next.y)
							{
								if (from.x == next.x - 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, 0);
								}
								if (from.x == next.x + 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -180);
								}
								if (from.y == next.y + 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -90);
								}
								if (from.y == next.y - 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -270);
								}
							}
							if (from.x == to.x || from.y == to.y)
							{
								if (from.x == to.x - 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, 0);
								}
								if (from.x == to.x + 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -180);
								}
								if (from.y == to.y + 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -90);
								}
								if (from.y == to.y - 1)
								{
									m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -270);
								}
							}
						}
					}
					else
					{
						// Straight run: rotation follows the direction from from to to. Gaps
						// larger than one cell are also rotated by the sign of the difference.
						m_gridBackImage[from.x, from.y].layer5.spriteName = "Transporter1";
						m_gridBackImage[from.x, from.y].transporter = UnityEngine.Object.Instantiate(auto) as GameObject;
						if (from.x == to.x - 1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, 0);
						}
						if (from.x == to.x + 1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -180);
						}
						if (from.y == to.y + 1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -270);
						}
						if (from.y == to.y - 1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -90);
						}
						if (from.x - to.x > 1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, 0);
						}
						if (from.x - to.x < -1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -180);
						}
						if (from.y - to.y > 1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -90);
						}
						if (from.y - to.y < -1)
						{
							m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles = new Vector3(0, 0, -270);
						}
					}
					// The effect object copies the sprite's position and rotation so both line up
					// on the cell.
					if (m_gridBackImage[from.x, from.y].transporter != null)
					{
						m_gridBackImage[from.x, from.y].transporter.transform.parent = m_gridInstance.transform.parent;
						m_gridBackImage[from.x, from.y].transporter.transform.localScale = m_gridInstance.transform.localScale;
						m_gridBackImage[from.x, from.y].transporter.transform.localPosition = m_gridBackImage[from.x, from.y].layer5.transform.localPosition;
						m_gridBackImage[from.x, from.y].transporter.transform.localEulerAngles = m_gridBackImage[from.x, from.y].layer5.transform.localEulerAngles;
					}
					m_blockArea.m_hasAutoPortal = true;
				}
			}
			// Second pass: from each transporter, follows to-links without animating until a link
			// returns to the start or jumps more than one cell (the jump's target becomes the new
			// start). It then animates cells along the chain once each.
			foreach (var p in PlayingStageData.TransporterFromMap)
			{
				if (p.Value.flag > 1)
				{
					int key = p.Key;
					int next = p.Key;
					Portal nextPortal;
					bool bStartIterate = false;
					float nextAnimationInterval = 0f;
					while (true)
					{
						if (!PlayingStageData.TransporterFromMap.TryGetValue(next, out nextPortal))
						{
							var position = Position.CreatePosition(next);
							UnityEngine.Debug.LogError("The PortalAuto breaks at " + position.x + "," + position.y);
							break;
						}
						// bProcessed stops a chain that an earlier start already animated, so each
						// run is animated once.
						if (nextPortal.bProcessed)
						{
							break;
						}
						if(!bStartIterate)
						{
							if (nextPortal.to.ToInt() == key)
							{
								bStartIterate = true;

							}
							if(Mathf.Abs(nextPortal.from.x - nextPortal.to.x) > 1 || Mathf.Abs(nextPortal.from.y - nextPortal.to.y) > 1)
							{
								key = nextPortal.to.ToInt();
								bStartIterate = true;

							}
							next = nextPortal.to.ToInt();
							continue;
						}
						nextPortal.bProcessed = true;
						if (m_gridBackImage[nextPortal.from.x, nextPortal.from.y].transporter != null)
						{

							LoadingAnim loadingAnim = m_gridBackImage[nextPortal.from.x, nextPortal.from.y].transporter.transform.GetComponent<LoadingAnim>();
							// Each successive cell starts 0.6 seconds later (0, 0.6, 1.2, ...),
							// and all cells repeat every 2.4 seconds.
							loadingAnim.Play(nextAnimationInterval);
							loadingAnim.AnimInterval = 2.4f;
						}
						if (nextPortal.to.ToInt() == key)
						{
							bStartIterate = true;
							break;
						}
						nextAnimationInterval += 0.6f;
						next = nextPortal.to.ToInt();
					}
				}
			}
		}
	}
	/// <summary>
	/// A free start item applies only in normal mode and is cleared after use. Each chosen start
	/// item consumes one from inventory when available. Its slot is reset to None whether or not it
	/// was used.
	/// </summary>
	private void AddPreGameItems()
	{
		if (GlobalVars.FreeStartStageItem != PurchasedItem.None && GlobalVars.CurAppFlow == TAppFlow.GameMode_Normal)
		{
			AddPregameItem(GlobalVars.FreeStartStageItem);
			GlobalVars.FreeStartStageItem = PurchasedItem.None;
		}
		for (int i = 0; i < GlobalVars.StartStageItem.Length; i++)
		{
			var count = GameUserItemManager.Instance.GetItemCount(GlobalVars.StartStageItem[i]);
			if (count > 0)
			{
				bool isSuccess = GameUserItemManager.Instance.UseItem(GlobalVars.StartStageItem[i], 1);
				if (isSuccess)
					AddPregameItem(GlobalVars.StartStageItem[i]);
			}
			GlobalVars.StartStageItem[i] = PurchasedItem.None;
		}
	}
	/// <summary>
	/// Iterates only the bounds from CalcRuntimeGameArea and skips cells with no grid data. With
	/// the sentinel bounds of an empty grid the loops run zero times.
	/// </summary>
	private void DrawGridImg()
	{
		for (int x = BlockXStart; x <= BlockXEnd; x++)
		{
			for (int y = BlockYStart; y <= BlockYEnd; y++)
			{
				if (PlayingStageData.GridData[x, y] == 0)
				{
					continue;
				}
				ProcessGridSprites(x, y, true);
			}
		}
	}
}
