/// <summary>
/// Shows the weekly challenge ranking from CloudStore.Instance.ChallengeWeekList and defines a base
/// ad adapter. OnCreate must run first: it clones the single "RankItem1" template into rows
/// RankItem2 to RankItem100 and stores the player's own row and the clip panel. OnShow calls
/// RefreshData, which calls DisplayList, and DisplayList fills each visible row through
/// RefreshRankItem. The player's entry is hidden in the list and drawn instead in a separate row,
/// which OnUpdate moves every frame to follow the scrolled panel. AdsAdapter caches video and
/// gift-ad availability for 30 seconds, limits how often full-screen ads are shown, and leaves the
/// platform work to virtual methods.
/// </summary>
public class UIWeekRankList : UIWindow
{
	/// <summary>
	/// The player's own row. It is filled by DisplayList and positioned every frame by OnUpdate.
	/// </summary>
	private UnityEngine.Transform m_myRankItem;

	private UnityEngine.Transform m_clipPanel;

	public UIWeekRankList()
	{
	}

	public override void OnCreate()
	{
		base.OnCreate();
		UnityEngine.GameObject firstRow = base.GetChildComponent<UnityEngine.Transform>("RankItem1").gameObject;
		// The clones share the template's parent and position, and DisplayList spreads them out
		// later. Their names must match the "RankItem" + (i + 1) lookups in DisplayList.
		for (int i = 2; i <= 100; i++)
		{
			UnityEngine.GameObject row = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(firstRow);
			row.transform.parent = firstRow.transform.parent;
			row.transform.localScale = firstRow.transform.localScale;
			row.transform.localPosition = firstRow.transform.localPosition;
			row.name = "RankItem" + i;
		}
		this.m_myRankItem = base.GetChildComponent<UnityEngine.Transform>("RankItemMySelf");
		this.m_clipPanel = base.GetChildComponent<UnityEngine.Transform>("ClipPanel");
		base.AddChildComponentMouseClick("CancelBtn", delegate
		{
			LoginState.Instance.ClosePopUpWindow(true, false);
		});
	}

	/// <summary>
	/// ChallengeWeekRank is 1-based, and 0 means the player has no rank, so the player's row is
	/// hidden. Each of the 100 slots is hidden when no entry exists for it. The player's slot is
	/// hidden too, and its data goes to myRankItem. Any other slot is shown and placed at y = 185 -
	/// i * 52, so index 0 sits at 185 and index 3 at 29.
	/// </summary>
	public void DisplayList(System.Collections.Generic.List<CloudChallengeMonthData> list, UnityEngine.Transform myRankItem, UnityEngine.Transform listTrans)
	{
		if (CloudStore.Instance.ChallengeWeekRank == 0)
		{
			myRankItem.gameObject.SetActive(false);
		}
		else
		{
			myRankItem.gameObject.SetActive(true);
		}
		for (int i = 0; i < 100; i++)
		{
			if (i <= 99)
			{
				UnityEngine.Transform row = listTrans.Find("RankItem" + (i + 1));
				if (i > list.Count - 1)
				{
					row.gameObject.SetActive(false);
				}
				else if (i == CloudStore.Instance.ChallengeWeekRank - 1)
				{
					row.gameObject.SetActive(false);
					// For example, rank 5 means list index 4.
					this.RefreshRankItem(myRankItem, CloudStore.Instance.ChallengeWeekRank, list[i].UserName, list[i].Reputation, list[i].Head);
				}
				else
				{
					row.gameObject.SetActive(true);
					UI_Extensions.LocalPositionY(row, 185 - i * 52);
					UIButton goodJobBtn = UIToolkits.FindComponent<UIButton>(row, "GoodJobBtn");
					if (list.Count > i)
					{
						// The index is copied so that each closure keeps its own row index and not
						// the loop variable.
						int rowIndex = i;
						UIToolkits.AddChildComponentMouseClick(row.gameObject, delegate
						{
							UIWindowManager.Singleton.GetUIWindow<UIUserInfo>().ShowDetailsByUserId(list[rowIndex].UserId, list[rowIndex].UserName, list[rowIndex].Head);
						});
						if (LocalUser.Current.CanSentiment(list[rowIndex].UserId))
						{
							goodJobBtn.isEnabled = true;
							goodJobBtn.gameObject.SetActive(true);
							UIToolkits.AddChildComponentMouseClick(goodJobBtn.gameObject, delegate
							{
								// The check is repeated at click time because the like record can
								// change after the button was wired.
								if (!LocalUser.Current.CanSentiment(list[rowIndex].UserId))
								{
									return;
								}
								// Only the other user's public Sentiment waits for the server
								// data. The local statistics and the like record change at once.
								CloudStore.Instance.GetOtherUserInfo(list[rowIndex].UserId, true, delegate(CloudGameUser userdata)
								{
									userdata.PublicData.Sentiment++;
									userdata.PublicData.Save(null);
								});
								LocalUser.Current.GameStatistics.TotalSentiment++;
								LocalUser.Current.SaveSentimentRecord(list[rowIndex].UserId);
								goodJobBtn.isEnabled = false;
								HudManager.Instance.PraiseUser(list[rowIndex].UserId, goodJobBtn, delegate
								{
								});
								// The list is redrawn so the row picks up the recorded like. This
								// adds another click delegate to each row, because the delegates
								// are added again on every DisplayList call; the check above keeps
								// an extra one from liking the player again.
								this.DisplayList(CloudStore.Instance.ChallengeWeekList, this.m_myRankItem, this.m_clipPanel);
							});
						}
						else
						{
							goodJobBtn.isEnabled = false;
						}
						UIButton rowButton = row.GetComponent<UIButton>();
						// Even indices (ranks 1, 3, 5, ...) get the bright background and odd ones
						// the dark background.
						if (i % 2 == 0)
						{
							rowButton.normalSprite = "bg-wt-ranklist_bright";
						}
						else
						{
							rowButton.normalSprite = "bg-wt-ranklist_dark";
						}
						this.RefreshRankItem(row, i + 1, list[i].UserName, list[i].Reputation, list[i].Head);
					}
				}
			}
		}
	}

	/// <summary>
	/// Rank 0 shows "？". Ranks 1 to 3 show the crown sprite "no1" to "no3". Names longer than 8
	/// characters are cut: a 10-character name shows its first 8 characters plus "...".
	/// </summary>
	public void RefreshRankItem(UnityEngine.Transform rankitem, int rank, string name, int reputation, string head)
	{
		UIButton rowButton = rankitem.GetComponent<UIButton>();
		// The sprite changes only on a match, so the row otherwise keeps the sprite it already
		// has.
		if (rank == CloudStore.Instance.ChallengeWeekRank)
		{
			rowButton.normalSprite = "bg-wt-myscroe";
		}
		UISprite uisprite = UIToolkits.FindComponent<UISprite>(rankitem, "crown");
		// A crown is optional, and rows without one skip this step.
		if (uisprite != null)
		{
			if (rank <= 3 && rank > 0)
			{
				uisprite.gameObject.SetActive(true);
				uisprite.spriteName = "no" + rank;
			}
			else
			{
				uisprite.gameObject.SetActive(false);
			}
		}
		if (rank == 0)
		{
			UIToolkits.FindComponent<UILabel>(rankitem, "Rank").text = "？";
		}
		else
		{
			UIToolkits.FindComponent<UILabel>(rankitem, "Rank").text = rank.ToString();
		}
		UIToolkits.FindComponent<UILabel>(rankitem, "Name").text = ( (name.Length <= 8) ? name : (name.Substring(0, 8) + "...") );
		UIToolkits.FindComponent<UILabel>(rankitem, "Score").text = reputation.ToString();
		SocialHeadTexture socialHeadTexture = UIToolkits.FindComponent<SocialHeadTexture>(rankitem, "SocialHead");
		socialHeadTexture.gameObject.SetActive(true);
		socialHeadTexture.TryDisplayHead(head);
	}

	public override void OnShow()
	{
		base.OnShow();
		this.RefreshData();
	}

	public void RefreshData()
	{
		this.DisplayList(CloudStore.Instance.ChallengeWeekList, this.m_myRankItem, this.m_clipPanel);
		base.GetChildComponent<UILabel>("WeekRankCount").text = string.Format(Localization.Get("WeekRankCount"), CloudStore.Instance.ChallengeWeekList.Count.ToString());
		// The label shows the year and the week number of the server time.
		base.GetChildComponent<UILabel>("TimeTxt").text = GlobalVars.ServerTime.Year + " Week " + TypeExtend.WeekOfYear(GlobalVars.ServerTime).ToString();
	}

	/// <summary>
	/// The player's row follows the scroll: y = 185 - (row - 1) * 52 + panel y, kept between 185
	/// and -242. For rank 5 with the panel at y 100 this gives 185 - 208 + 100 = 77, which is
	/// inside the range.
	/// </summary>
	public override void OnUpdate()
	{
		base.OnUpdate();
		int row = CloudStore.Instance.ChallengeWeekRank;
		// Ranks above 20 are placed as if they were row 16. Rank 0 gives rowY = 237 plus the panel
		// offset, which the clamp then handles.
		if (CloudStore.Instance.ChallengeWeekRank > 20)
		{
			row = 16;
		}
		float rowY = 185 - (row - 1) * 52 + this.m_clipPanel.localPosition.y;
		float pinnedY = rowY;
		// For example, rank 1 with the panel at y 50 gives 235, which is clamped to 185.
		if (rowY > 185f)
		{
			pinnedY = 185f;
		}
		if (rowY < -242f)
		{
			pinnedY = -242f;
		}
		UI_Extensions.LocalPositionY(this.m_myRankItem, pinnedY);
	}
}

/// <summary>
/// The defaults say a video or gift ad is available, run its callback at once, and never show a
/// full-screen ad. Subclasses override the virtual methods.
/// </summary>
public class AdsAdapter
{
	private bool m_hasRemoveAd;

	protected System.Action m_playVideoCallback;

	public bool HasPopAdsInGameMode;

	private float m_lastCheckCanPlayVideoTime;

	private bool m_canPlayVideo;

	private float m_lastCheckGiftADTime;

	private bool m_canPlayGiftAD;

	private int lastTick;

	/// <summary>
	/// The setter only turns the flag on and stores "RemoveAD" = 1. Setting it to false has no
	/// effect.
	/// </summary>
	public bool HasBuyRemoveAds
	{
		get
		{
			return this.m_hasRemoveAd;
		}
		set
		{
			if (value && !this.m_hasRemoveAd)
			{
				this.m_hasRemoveAd = true;
				DB.SetInt("RemoveAD", 1);
			}
		}
	}

	public AdsAdapter()
	{
		this.Init();
	}

	public virtual void Init()
	{
		this.m_hasRemoveAd = (DB.GetInt("RemoveAD", 0) > 0);
		UnityEngine.Debug.Log("------------ADRemove = " + this.m_hasRemoveAd);
	}

	/// <summary>
	/// The result of DoCanPlayVideo is cached for 30 seconds of Timer.GetSysTimeSinceStartUp. A
	/// check at 10 s is reused for a call at 25 s and made again for a call at 41 s.
	/// </summary>
	public bool CanPlayVideo()
	{
		if (this.m_lastCheckCanPlayVideoTime == 0f || Timer.GetSysTimeSinceStartUp() - this.m_lastCheckCanPlayVideoTime > 30f)
		{
			this.m_lastCheckCanPlayVideoTime = Timer.GetSysTimeSinceStartUp();
		}
		else
		{
			return this.m_canPlayVideo;
		}
		this.m_canPlayVideo = this.DoCanPlayVideo();
		return this.m_canPlayVideo;
	}

	public virtual bool DoCanPlayVideo()
	{
		return true;
	}

	public virtual void PlayVideo(System.Action callBack)
	{
		callBack.Invoke();
	}

	public virtual bool IsFullScreenADReady(FullScreenADPos pos)
	{
		return true;
	}

	/// <summary>
	/// With withInterval false, or when lastTick is 0 on the first show, the ad passes the gate at
	/// once. Otherwise more than ShowFullScreenADInterval * 1000 ms of TickCount must have passed
	/// (60 s gives 60000 ms), and TestAD removes the wait.
	/// </summary>
	public bool ShowFullScreenAD(FullScreenADPos pos, bool withInterval = true)
	{
		UnityEngine.Debug.Log("show ad");
		int tickCount = System.Environment.TickCount;
		bool canShow = false;
		if (!withInterval)
		{
			canShow = true;
		}
		else if (this.lastTick == 0)
		{
			canShow = true;
		}
		else
		{
			int intervalMs = GlobalVars.ShowFullScreenADInterval * 1000;
			if (GameEnviroment.Instance.TestAD)
			{
				intervalMs = 0;
			}
			if (tickCount - this.lastTick > intervalMs)
			{
				canShow = true;
			}
		}
		if (canShow)
		{
			// The countdown restarts before the readiness check, so an attempt that fails as not
			// ready still starts a new interval. An unthrottled show restarts it only while
			// HoldingBannerInGame is set.
			if (withInterval || GameEnviroment.Instance.HoldingBannerInGame)
			{
				this.lastTick = tickCount;
			}
			UnityEngine.Debug.Log("ShowFullScreenAD");
			if (this.IsFullScreenADReady(pos))
			{
				// The base ShowFullScreenADStep1 returns false.
				return this.ShowFullScreenADStep1(pos);
			}
			if (GameEnviroment.Instance.EnableGA)
			{
				GameAnalyticsSDK.Wrapper.GA_Wrapper.AddDesignEvent("Ads:FullScreenAdNotReady_" + pos.ToString());
			}
			return false;
		}
		else
		{
			if (GameEnviroment.Instance.EnableGA)
			{
				GameAnalyticsSDK.Wrapper.GA_Wrapper.AddDesignEvent("Ads:FullScreenAdIntervalFailed");
			}
			return false;
		}
	}

	public virtual bool ShowFullScreenADStep1(FullScreenADPos pos)
	{
		return false;
	}

	public virtual void ShowFullScreenADStep2()
	{
	}

	public virtual void ShowBanner()
	{
	}

	public virtual void HideBanner()
	{
	}

	public virtual void SetLevel(int level)
	{
	}

	/// <summary>
	/// The flag goes to Match3Application.Singleton.SkipNextAdPop.
	/// </summary>
	public virtual void SetResumeAdOff()
	{
		Match3Application.Singleton.SkipNextAdPop = true;
	}

	/// <summary>
	/// This uses the same 30-second cache as CanPlayVideo, with its own timestamp and result.
	/// </summary>
	public bool IsGiftAdAvailable()
	{
		if (this.m_lastCheckGiftADTime == 0f || Timer.GetSysTimeSinceStartUp() - this.m_lastCheckGiftADTime > 30f)
		{
			this.m_lastCheckGiftADTime = Timer.GetSysTimeSinceStartUp();
		}
		else
		{
			return this.m_canPlayGiftAD;
		}
		this.m_canPlayGiftAD = this.DoIsGiftAdAvailable();
		return this.m_canPlayGiftAD;
	}

	public virtual bool DoIsGiftAdAvailable()
	{
		return true;
	}

	/// <summary>
	/// By default the reward callback runs at once, as though the ad had been watched.
	/// </summary>
	public virtual void ShowGiftAd(System.Action callBack)
	{
		callBack.Invoke();
	}

	public virtual bool GetNativeAdLoaded()
	{
		return false;
	}

	public virtual void ShowNativeAD()
	{
	}

	public virtual void HideNativeAD()
	{
	}

	public virtual void SDKExit()
	{
	}
}
