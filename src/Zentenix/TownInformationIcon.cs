/*
 * Drives a single floating icon over a town facility: one component holds a set of alternative
 * widget groups, and assigning Type hides them all and activates the one that matches. Callers
 * place and configure it through SetIcon, SetIconParameterUp or SetTrainingIcon, which store the
 * facility id, kind and point amounts that later go into a PostData payload. A tap routed from the
 * buttons wired in Start to OnClick, or an outside DigestionAction call, posts a HomeTownCue or
 * HomeTownUICue for the icon and then either calls Close or plays a type-specific tween list
 * through ActionTween. The isAnimationPlaying and onClicked flags are shared by these paths and
 * make later taps and digestion calls return early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Zentenix;
using Zentenix.HomeTown;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix {

// 町の情報表示アイコン.
public class TownInformationIcon : UIElement
{
	/// <summary>
	/// 施設イベントの種類.
	/// </summary>
	public enum EventStatus
	{
		None,       // 該当施設なし.
		Facility,   // 施策.
		Sponsor,    // 企業.
		Mini,       // おこづかい.
		Rare,	    // 珍しい施設.
	}

	/// <summary>
	/// 種類
	/// </summary>
	public enum IconType
	{
		/// <summary>
		/// Every member carries an explicit number, so the values stay fixed if members are
		/// reordered or added in the middle.
		/// </summary>
		None = 0,
		InstEvent = 1,		// 施設イベント.
		SponsorEvent = 2,	// 企業イベント.
		MiniEvent = 3,		// おこづかい.
		RareEvent = 4,		// 珍しい施設.
		LevelUp = 5,		// クラブ強化.
		Yp = 6,				// Yp獲得.
		Mp = 7,				// Mp獲得.
		Sp = 8,				// 現在未使用.
		CompatibilityGood = 9,
		CompatibilityBad = 10,
		Yp_Mp = 11,			// YpとMp獲得合同
		Completion = 12,    // 施設完成確認.
		ParameterUp1 = 13,  // 指定件数獲得(パラ上昇1件)
		ParameterUp2 = 14,  // 指定件数獲得(パラ上昇2件)
		ParameterUp3 = 15,  // 指定件数獲得(パラ上昇3件)
		ParameterUp4 = 16,  // 指定件数獲得(パラ上昇4件)
		CampCountDown = 17, // 遠征予告
		CampOn = 18, // 遠征
		CampInvitation = 19, // 遠征オファー
	}

	#region アイコン種類単位クラス
	/// <summary>
	/// Serializable so each group's parent, labels and button can be assigned in the Unity
	/// inspector as one field.
	/// </summary>
	[System.Serializable]
	public class IconBase
	{
		/// <summary>
		/// The object ClearIcon deactivates and ChangeIcon activates when this group's type is
		/// selected.
		/// </summary>
		public GameObject Parent;
		public UILabel GetPoint;
		/// <summary>
		/// Second amount label: SetIcon writes the Mp amount here for Yp_Mp, and SetTrainingIcon
		/// copies the invitation text into it for CampInvitation.
		/// </summary>
		public UILabel GetPointSub;
		/// <summary>
		/// OnClick compares this button against UIButton.current to decide which branch runs.
		/// </summary>
		public UIButtonCustom Selecter;
	}
	#endregion

	/// <summary>
	/// Payload attached with With(...) to the HomeTownCue requests posted by OnClick and
	/// DigestionAction.
	/// </summary>
	public class PostData
	{
		public PostData(long townItemId, IconType type)
		{
			this.townItemId = townItemId;
			this.type = type;
		}

		public PostData(long townItemId, IconType type, FacilityKind kind)
		{
			this.townItemId = townItemId;
			this.type = type;
			this.kind = kind;
		}

	    public PostData(long townItemId, IconType type, long followTeamId)
	    {
	        this.townItemId = townItemId;
	        this.type = type;
	        this.followTeamId = followTeamId;
	    }

		public long townItemId;
		public IconType type;
		public FacilityKind kind;
	    /// <summary>
	    /// Stays -1 unless the followTeamId constructor sets it.
	    /// </summary>
	    public long followTeamId = -1;
		public int facilityId;
		/// <summary>
		/// Filled only for Mp and Yp_Mp requests, copied from getMp.
		/// </summary>
		public int pointMp;
	}

	/// <summary>
	/// Only TweenAlpha components tagged with this tweenGroup are toggled by
	/// ChangeVanishEventAnimation; tweens in other groups are left alone.
	/// </summary>
	private const int VANISH_EVENT_TWEEN_GROUP = -5; // 消滅イベント用Tween識別子

	#region 表示用アイコン定義
	public IconBase CompatibilityGood;
	public IconBase CompatibilityBad;
	public IconBase InstEvent;		// 施策.
	public IconBase SponsorEvent;	// 企業.
	public IconBase LevelUp;		// クラブレベル.
	public IconBase Yp;				// Yp.
	public IconBase Mp;				// Mp.
	public IconBase Sp;				// Sp.
	public IconBase RareEvent;		// 珍しい施設.
	public IconBase Yp_Mp;			// Yp, Mp複合.
	public IconBase Completion;     // 完成.
	public IconBase ParameterUp1;	// 指定件数獲得(パラ上昇1件)
	public IconBase ParameterUp2;	// 指定件数獲得(パラ上昇2件)
	public IconBase ParameterUp3;	// 指定件数獲得(パラ上昇3件)
	public IconBase ParameterUp4;	// 指定件数獲得(パラ上昇4件)
	#endregion

	#region アニメーションTweenList
	/// <summary>
	/// Played through ActionTween for the matching type in OnClick, DigestionAction and
	/// CloseAfterAnimation, in place of Close.
	/// </summary>
	public List<Tween> YpCloseTween;
	public List<Tween> MpCloseTween;
	public List<Tween> SponsorCloseTween;
	public List<Tween> InstEventCloseTween;
	public List<Tween> YpMpCloseTween;
	public List<Tween> ParameterUp1Tween;
	public List<Tween> ParameterUp2Tween;
	public List<Tween> ParameterUp3Tween;
	public List<Tween> ParameterUp4Tween;
	#endregion

	/// <summary>
	/// Backing field; IsMiniEvent and IsCompanyEvent read it directly, while writes go through Type
	/// so the visible widget follows.
	/// </summary>
	private IconType _Type = IconType.None;

	/// <summary>
	/// アイコンタイプ
	/// </summary>
	public IconType Type
	{
		get
		{
			return _Type;
		}
		set
		{
			_Type = value;
			ChangeIcon();
		}
	}
	public int facilityId;
	public long townItemId;
	public FacilityKind facilityKind;
    /// <summary>
    /// Read by ChangeVanishEventAnimation during ChangeIcon, so it has to be set before Type for
    /// the vanish tweens to match the new icon.
    /// </summary>
    public bool isNextVanishEvent;
	/// <summary>
	/// Amounts given to SetIcon; getMp is later copied into PostData.pointMp when the icon is
	/// collected.
	/// </summary>
	public int getYp;
	public int getMp;
	/// <summary>
	/// Filled in Start from this object's UIPlayTween component.
	/// </summary>
	public UIPlayTween tween;
	/// <summary>
	/// True while ActionTween runs, or from UIEClose until UIECloseFinished; OnClick and
	/// DigestionAction return early while it is set.
	/// </summary>
	public bool isAnimationPlaying = false;
	/// <summary>
	/// Private and never cleared in this class, so once a branch sets it the icon ignores every
	/// later tap and DigestionAction call.
	/// </summary>
	private bool onClicked = false;

    #region 遠征
    public IconBase CampCountDown;
    public IconBase CampOn;
    public IconBase CampInvitation;
    #endregion

    /// <summary>
    /// 子供としてアイコン達を持っているルートのオブジェクトのUIPanelのStartが呼ばれないとStart呼ばれない.
    /// </summary>
    void Start()
	{
		// Fourteen buttons are wired to OnClick; the ParameterUp groups are not in this list, so
		// their buttons do not reach OnClick through this registration.
		var selecters = new[]{
			CompatibilityGood.Selecter,
			CompatibilityBad.Selecter,
			InstEvent.Selecter,
			SponsorEvent.Selecter,
			LevelUp.Selecter,
			Yp.Selecter,
			Mp.Selecter,
			Sp.Selecter,
			RareEvent.Selecter,
			Yp_Mp.Selecter,
			Completion.Selecter,
            CampCountDown.Selecter,
            CampOn.Selecter,
            CampInvitation.Selecter
        };
		UIButtonDelegater.DelegateAddAll(OnClick, selecters);
		tween = GetComponent<UIPlayTween>();
	}
    #region 遠征
    public List<Tween> CampCountCloseDownTween;
    /// <summary>
    /// CampOnCloseTween serves the countdown endings of both CampOn and CampInvitation in
    /// SetTrainingIcon.
    /// </summary>
    public List<Tween> CampOnCloseTween;
    public List<Tween> CampInvitationCloseTween;
    #endregion

    /// <summary>
    /// Releases the references to the widget groups once the base class has torn down.
    /// </summary>
    public override void OnDestroy()
	{
		base.OnDestroy();
		CompatibilityGood = null;
		CompatibilityBad = null;
		InstEvent = null;
		SponsorEvent = null;
		LevelUp = null;
		Yp = null;
		Mp = null;
		Sp = null;
		RareEvent = null;
		Yp_Mp = null;
		Completion = null;
	}

	/// <summary>
	/// Hides every group, turns off the WindowManager input guard that the InstEvent, SponsorEvent
	/// and RareEvent branches raise before Close, and clears isAnimationPlaying.
	/// </summary>
	void UIECloseFinished()
	{
		ClearIcon();
		WindowManager.InputGuard (false);
		isAnimationPlaying = false;
	}

	/// <summary>
	/// Marks a close in progress so OnClick and DigestionAction stop acting until UIECloseFinished.
	/// </summary>
	void UIEClose()
	{
		isAnimationPlaying = true;
	}

	/// <summary>
	/// Re-enables global input once the open animation has finished.
	/// </summary>
	void UIEOpenFinished()
	{
		Basic.AllowInput = true;
	}

	void OnClick()
	{
		// Each guard returns with no sound and no effect: not in the home town scene, menu panel
		// closed, MP shortage panel open, event player scene running, zoom being edited, or this
		// icon already animating or collected.
		if (!HomeTownSceneWorker.isHomeTown) {
			return;
		}

		if (!HomeTownUIMenuPanel.IsOpen) {
			return;
		}

		if (HomeTownShortageMpPanel.isOpen) {
			return;
		}

		EventPlayerSceneWorker eventPlayerWorker = SceneManager.FindWorker<EventPlayerSceneWorker>();
		if (eventPlayerWorker) {
			return;
		}

		if (ZoomController.isEditingZoom) {
			return;
		}

		if (isAnimationPlaying || onClicked) {
			return;
		}

		// The click sound plays for every button that passes the guards, including ones whose
		// branch below is empty.
		SeHandler.Instance.Play (SE_SETTING.TYPE.BUTTON_01); 
		// Branches compare the tapped button against each group's Selecter; the compatibility and
		// Sp buttons do nothing beyond the sound.
		if (UIButton.current == CompatibilityGood.Selecter) {

		} else if (UIButton.current == CompatibilityBad.Selecter) {

		} else if (UIButton.current == InstEvent.Selecter) {

			// Input stays blocked until the guard is turned off again; UIECloseFinished is the
			// method in this class that does so.
			WindowManager.InputGuard (true);
			// Your own town asks for the facility event check; a visited town asks for the
			// followed town's event info instead, with the same payload.
			bool isOwnTown = HomeTownSceneWorker.IsHomeTownViewTypeOwn ();
			if (isOwnTown) {
				var data = new PostData (townItemId, Type);

				this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));
			} else {
				var data = new PostData (townItemId, Type);
				this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestFollowTownEventInfo).With (data));
			}

			Close();
			onClicked = true;
		} else if (UIButton.current == SponsorEvent.Selecter) {

			WindowManager.InputGuard (true);

			var data = new PostData(townItemId, Type);
			this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With(data));
			Close ();
			onClicked = true;
		} else if (UIButton.current == LevelUp.Selecter) {

			WindowManager.InputGuard (true);

			// Level-up sends only the item id and neither sets onClicked nor closes, so the icon
			// can be tapped again.
			this.PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectLevelUpBallClub).With(townItemId));

		} else if (UIButton.current == Yp.Selecter) {

			// Yp collection posts the check request and then plays the Yp close tween instead of
			// Close, so no input guard is raised.
			var data = new PostData (townItemId, Type);
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));

			onClicked = true;
			StartCoroutine (ActionTween(YpCloseTween, null));

		} else if (UIButton.current == Mp.Selecter) {

			var data = new PostData (townItemId, Type);
			// The Mp amount travels with the request: an icon set with mp = 50 posts pointMp = 50.
			data.pointMp = getMp;
			SeHandler.Instance.Play (SE_SETTING.TYPE.YT07_G_ADV_COINGET);
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));

			onClicked = true;
			StartCoroutine (ActionTween(MpCloseTween, null));

		} else if (UIButton.current == Sp.Selecter) {

		} else if (UIButton.current == RareEvent.Selecter) {

			// Sets onClicked before posting, then ends like InstEvent with the guard raised and
			// Close.
			onClicked = true;
			WindowManager.InputGuard (true);

			var data = new PostData (townItemId, Type);
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));

			Close ();

		} else if (UIButton.current == Yp_Mp.Selecter) {

			onClicked = true;

			var data = new PostData (townItemId, Type);
			data.pointMp = getMp;
			SeHandler.Instance.Play (SE_SETTING.TYPE.YT07_G_ADV_COINGET);
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));

			StartCoroutine (ActionTween(YpMpCloseTween, null));

		} else if (UIButton.current == Completion.Selecter) {

			// Carries facilityKind through the three-argument constructor and asks for build-state
			// confirmation; the icon is neither closed nor tweened.
			onClicked = true;
			var data = new PostData(townItemId, Type, facilityKind);
            this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetConfirmBuildState).With(data));
        }
        // 遠征ボタン.
        else if (UIButton.current == CampCountDown.Selecter) {
            // 遠征開始告知画面へ移動.
            this.PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.GoToTrainingCamp).With(true));
        }
        // 遠征ボタン.
        else if (UIButton.current == CampOn.Selecter) {
            // 遠征開始告知画面へ移動.
            this.PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.GoToTrainingCamp).With(true));
		}
        // 遠征オファーボタン.
        else if (UIButton.current == CampInvitation.Selecter) {
            onClicked = true;
            // 遠征オファー詳細情報取得開始.
            var data = new PostData(-1, Type);
            // The invitation is not tied to a facility, so -1 is sent as the item id.
            this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestFollowTownEventInfo).With(data));

            // After the close tween the whole icon object is destroyed and the invitation card
            // count on ApplicationModel's follow-hometown info is reset to 0.
            StartCoroutine(ActionTween(CampInvitationCloseTween, () => {
                GameObject.Destroy(gameObject);
                MonoBehaviourSingleton<ApplicationModel>.Instance.followHometownInfo.invitationCard = 0;
            }));
        }

		return;
	}

	/// <summary>
	/// Raises isAnimationPlaying, waits for CoActionTween to finish with the list, waits one more
	/// frame, lowers the flag and then runs the optional callback, so the callback always sees the
	/// flag cleared.
	/// </summary>
	IEnumerator ActionTween(List<Tween> tweens, System.Action action=null)
	{
		isAnimationPlaying = true;

		yield return StartCoroutine (CoActionTween (tweens));

		yield return null;

		isAnimationPlaying = false;

		if (action != null) {
			action ();
		}
	}

    /// <summary>
    /// Rebuilds the visible icon from Type: ClearIcon hides every group, then the matching group's
    /// parent is activated. MiniEvent shows the Yp group; Yp and Sp have no branch, so those types
    /// leave every group hidden. Event and coin icons also pass their button to
    /// ChangeVanishEventAnimation.
    /// </summary>
    void ChangeIcon()
	{
		ClearIcon ();

		if (Type == IconType.None) {
			return;
		}

		if (Type == IconType.CompatibilityGood) {
			NGUITools.SetActive (CompatibilityGood.Parent, true);
		} else if (Type == IconType.CompatibilityBad) {
			NGUITools.SetActive (CompatibilityBad.Parent, true);
		} else if (Type == IconType.InstEvent) {
			NGUITools.SetActive (InstEvent.Parent, true);
            ChangeVanishEventAnimation(InstEvent.Selecter.gameObject);
        } else if (Type == IconType.SponsorEvent) {
			NGUITools.SetActive (SponsorEvent.Parent, true);
            ChangeVanishEventAnimation(SponsorEvent.Selecter.gameObject);
        } else if (Type == IconType.LevelUp) {
			NGUITools.SetActive (LevelUp.Parent, true);
		} else if (Type == IconType.MiniEvent) {
			NGUITools.SetActive (Yp.Parent, true);
            ChangeVanishEventAnimation(Yp.Selecter.gameObject);
        } else if (Type == IconType.Mp) {
			NGUITools.SetActive (Mp.Parent, true);
            ChangeVanishEventAnimation(Mp.Selecter.gameObject);
        } else if (Type == IconType.RareEvent) {
			NGUITools.SetActive (RareEvent.Parent, true);
            ChangeVanishEventAnimation(RareEvent.Selecter.gameObject);
        } else if (Type == IconType.Yp_Mp) {
			NGUITools.SetActive (Yp_Mp.Parent, true);
            ChangeVanishEventAnimation(Yp_Mp.Selecter.gameObject);
        } else if (Type == IconType.Completion) {
			NGUITools.SetActive (Completion.Parent, true);
		} else if (Type == IconType.ParameterUp1) {
			NGUITools.SetActive (ParameterUp1.Parent, true);
		} else if (Type == IconType.ParameterUp2) {
			NGUITools.SetActive (ParameterUp2.Parent, true);
		} else if (Type == IconType.ParameterUp3) {
			NGUITools.SetActive (ParameterUp3.Parent, true);
		} else if (Type == IconType.ParameterUp4) {
			NGUITools.SetActive (ParameterUp4.Parent, true);
		} else if (Type == IconType.CampCountDown) {
			NGUITools.SetActive (CampCountDown.Parent, true);
		} else if (Type == IconType.CampOn) {
			NGUITools.SetActive (CampOn.Parent, true);
		} else if (Type == IconType.CampInvitation) {
			NGUITools.SetActive (CampInvitation.Parent, true);
		}
	}

    /// <summary>
    /// 消滅イベントに必要なスクリプトをON/OFFにする.
    /// </summary>
    /// <param name="go"></param>
    void ChangeVanishEventAnimation(GameObject go)
    {
        // Only TweenAlpha components on the button object itself are checked, not those on its
        // children.
        var tweens = go.GetComponents<TweenAlpha>();
        foreach (var tween in tweens)
        {
            // 消滅イベントのTweenのみを対象とする.
            if (tween.tweenGroup != VANISH_EVENT_TWEEN_GROUP)
            {
                continue;
            }

            // Enabled when isNextVanishEvent is true and disabled otherwise, so each call brings
            // the tweens in line with the current flag.
            tween.enabled = isNextVanishEvent;
        }
    }

	/// <summary>
	/// Deactivates all eighteen group parents; ChangeIcon starts from this blank state and
	/// UIECloseFinished ends in it.
	/// </summary>
	void ClearIcon()
	{
		NGUITools.SetActive (CompatibilityGood.Parent, false);
		NGUITools.SetActive (CompatibilityBad.Parent, false);
		NGUITools.SetActive (InstEvent.Parent, false);
		NGUITools.SetActive (SponsorEvent.Parent, false);
		NGUITools.SetActive (LevelUp.Parent, false);
		NGUITools.SetActive (Yp.Parent, false);
		NGUITools.SetActive (Mp.Parent, false);
		NGUITools.SetActive (Sp.Parent, false);
		NGUITools.SetActive (RareEvent.Parent, false);
		NGUITools.SetActive (Yp_Mp.Parent, false);
		NGUITools.SetActive (Completion.Parent, false);
		NGUITools.SetActive (ParameterUp1.Parent, false);
		NGUITools.SetActive (ParameterUp2.Parent, false);
		NGUITools.SetActive (ParameterUp3.Parent, false);
		NGUITools.SetActive (ParameterUp4.Parent, false);
		NGUITools.SetActive (CampCountDown.Parent, false);
		NGUITools.SetActive (CampOn.Parent, false);
		NGUITools.SetActive (CampInvitation.Parent, false);
	}

    /// <summary>
    /// 遠征のアイコンセット.
    /// </summary>
    /// <param name="pos">座標.</param>
    /// <param name="type">遠征の種類.</param>
    /// <param name="isStartAnimation">アニメーション中かどうか.</param>
    public void SetTrainingIcon(Vector3 pos, IconType type, bool isStartAnimation, int ticket, TimeSpan notAppearanceTime, TimeSpan appearanceTime, System.Action action = null)
    {
        // Camp icons are not tied to a facility, so the facility id and kind are zeroed before the
        // Type assignment runs ChangeIcon.
        townItemId = 0;
        facilityKind = 0;

        gameObject.transform.localPosition = pos;
        isNextVanishEvent = isNextVanishEvent;
        Type = type;

        // A CampOn icon, for example, is named TrainingCamp:CampOn.
        name = "TrainingCamp:" + type.ToString();

        if (CampCountDown.GetPoint != null) {
            CampCountDown.GetPoint.text = string.Empty;
        }

        if (CampOn.GetPoint != null) {
            CampOn.GetPoint.text = GetText(TextId.EVENT_TRAINING_ARRIVAL);
        }

        // A timer left by an earlier call is removed first, so calling this again replaces the
        // countdown instead of running two.
        var timer = gameObject.GetComponent<CountDownTimer>();
        if (timer != null) {
            Destroy(timer);
        }

        // A countdown icon gets a timer only when notAppearanceTime is non-zero; the timer writes
        // into the CampCountDown label and, when it finishes, runs the callback and removes
        // itself.
        if (notAppearanceTime != TimeSpan.Zero && type == IconType.CampCountDown) {
            timer = gameObject.AddComponent<CountDownTimer>();
            timer.SetEndTime(notAppearanceTime, false, true, true);
            timer.labelCountDown = CampCountDown.GetPoint;
            timer.SetFinishCallback(() => {
                if (action != null) {
                    action();
                }
                Destroy(timer);
            });
        } 
        else if (appearanceTime != TimeSpan.Zero && type == IconType.CampOn) {
            // An active camp counts down appearanceTime with no label, then plays CampOnCloseTween
            // and runs the callback once the tween ends.
            timer = gameObject.AddComponent<CountDownTimer>();
            timer.SetEndTime(appearanceTime, false, true, true);
            timer.SetFinishCallback(() => {
                StartCoroutine(ActionTween(CampOnCloseTween, () =>
                {
                    if (action != null)
                    {
                        action();
                    }
                    Destroy(timer);
                }));                
            });
        } 
        else if (type == IconType.CampInvitation && appearanceTime != TimeSpan.Zero) {
            // The ticket count is set as the BattleCount wildcard before the texts are fetched;
            // both labels get the ticket text followed by the item-count text.
            SetWildCard(TextWildCard.BattleCount, ticket.ToString());
            var text = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT);
            var pointText = GetText(TextId.EVENT_TRAINING_TOP_TICKECT);
            CampInvitation.GetPoint.text = pointText + text;
            CampInvitation.GetPointSub.text = pointText + text;
            timer = gameObject.AddComponent<CountDownTimer>();
            timer.SetEndTime(appearanceTime, false, true, true);
            timer.SetFinishCallback(() => {
                StartCoroutine(ActionTween(CampOnCloseTween, () => {
                    if (action != null) {
                        action();
                    }
                    Destroy(timer);
                }));
            });
        }
        else {
            // Any other type, or a zero time for the chosen type, ends here, so the collider
            // update and the open animation are skipped although the icon is already shown.
            return;
        }

        UpdateDisableCollider();

        if (!isStartAnimation) {
            return;
        }
        TownDrawSceneWorker townWorker = 
            SceneManager.FindWorker<TownDrawSceneWorker>();
        // Opens only when the town drawing scene exists and both its root and this icon's parent
        // are active; otherwise nothing more happens.
        if (townWorker != null &&
            townWorker.Root.gameObject.activeSelf &&
            gameObject.transform.parent.gameObject.activeSelf) {
            OnAllowInput();
            Open();
        }
    }

    /// <summary>
    /// アイコンセット.
    /// </summary>
    public void SetIcon(Vector3 pos, IconType type, long townItemId, FacilityKind kind, bool isStartAnimation = false, bool isNextVanishEvent = false, int yp = 0, int mp = 0)
	{
		gameObject.transform.localPosition = pos;
        // isNextVanishEvent is stored before Type so the ChangeIcon run from the setter applies
        // the new vanish setting.
        this.isNextVanishEvent = isNextVanishEvent;
        Type = type;
		this.townItemId = townItemId;
		this.facilityKind = kind;
		this.getYp = yp;
		this.getMp = mp;

		// The amounts can override the requested type. Both positive gives Yp_Mp (yp 30, mp 20
		// shows 30 on the main label, 20 on the sub label). Only yp keeps the given type and
		// writes the Yp label. Only mp gives Mp. Neither writes both single labels, e.g. "0", and
		// keeps the type.
		if (yp > 0 && mp > 0) {
			Type = IconType.Yp_Mp;
			Yp_Mp.GetPoint.text = yp.ToString ();
			Yp_Mp.GetPointSub.text = mp.ToString ();
		} else if (yp > 0) {
			Yp.GetPoint.text = yp.ToString ();
		} else if (mp > 0) {
			Mp.GetPoint.text = mp.ToString ();
			Type = IconType.Mp;
		} else {
			Yp.GetPoint.text = yp.ToString ();
			Mp.GetPoint.text = mp.ToString ();
		}

        UpdateDisableCollider();
        this.isNextVanishEvent = isNextVanishEvent;

        if (!isStartAnimation) {
            return;
        }
        TownDrawSceneWorker townWorker = SceneManager.FindWorker<TownDrawSceneWorker>();

        // Same open check as SetTrainingIcon: scene worker present, its root active and this
        // icon's parent active.
        if (townWorker != null && townWorker.Root.gameObject.activeSelf && gameObject.transform.parent.gameObject.activeSelf)
        {
               OnAllowInput();
               Open();
        }

	}

	/// <summary>
	/// 指定件数獲得アイコン設定
	/// </summary>
	/// <param name="pos">座標</param>
	/// <param name="townItemId">施設の一意な値.</param>
	/// <param name="kind">施設種類.</param>
	public void SetIconParameterUp(Vector3 pos, long townItemId, FacilityKind kind, List<Effects> effects)
	{
		// The widget group is chosen by effect count, 1 to 4; any other count, including an empty
		// list, falls back to ParameterUp1.
		IconType type = IconType.ParameterUp1;
		IconBase tergetWidget = ParameterUp1;
		if (effects.Count == 1) {
			type = IconType.ParameterUp1;
			tergetWidget = ParameterUp1;
		} else if (effects.Count == 2) {
			type = IconType.ParameterUp2;
			tergetWidget = ParameterUp2;
		} else if (effects.Count == 3) {
			type = IconType.ParameterUp3;
			tergetWidget = ParameterUp3;
		} else if (effects.Count == 4) {
			type = IconType.ParameterUp4;
			tergetWidget = ParameterUp4;
		}
		// Children are matched by 1-based index: the first effect fills Label_Plus_1 and Icon_1,
		// the second Label_Plus_2 and Icon_2, and so on; missing children or components are
		// skipped.
		int count = 1;
		GameObject findObj;
		foreach (var effect in effects) {
			// プラス数値書き換え.
			if ((findObj = UnityExtention.FindChild (tergetWidget.Parent, "Label_Plus_" + count.ToString (), true)) != null) {
				var label = findObj.GetComponent<UILabel> ();
				if (label != null) {
					// The effect value fills the Number wildcard of the plus text; a value of 3 is
					// passed as "3".
					var wildCard = new Dictionary<TextWildCard, string> () { { TextWildCard.Number, effect.value.ToString () } };
					label.text = GetText (TextId.HOMETOWN_PARAMETER_PLUS, wildCard);
				}
			}
			// 町パラメータアイコン.
			if ((findObj = UnityExtention.FindChild (tergetWidget.Parent, "Icon_" + count.ToString (), true)) != null) {
				var sprite = findObj.GetComponent<UISprite> ();
				if (sprite != null) {
					// Town types outside these four keep whatever sprite the icon already had.
					switch ((CommonDefine.TownType)effect.type) {
					case CommonDefine.TownType.LIFE:
						sprite.spriteName = "UIparts_icon_under_life";
						break;
					case CommonDefine.TownType.COMMUTE:
						sprite.spriteName = "UIparts_icon_under_traffic";
						break;
					case CommonDefine.TownType.ACTIVITY:
						sprite.spriteName = "UIparts_icon_under_economy";
						break;
					case CommonDefine.TownType.ENTERTAIMENT:
						sprite.spriteName = "UIparts_icon_under_amusement";
						break;
					}
				}
			}
			// 適用数加算.
			count++;
		}
		// Shows the icon with the open animation; no yp or mp is passed, so SetIcon writes 0 into
		// the Yp and Mp labels and keeps the ParameterUp type.
		SetIcon (pos, type, townItemId, kind, true);
	}

	public void OnClose(System.Action action=null)
	{
		// Close gets no callback; action runs straight after Close returns.
		Close(null);
		action.Call();
	}

	/// <summary>
	/// 外部から消化させるメソッド.
	/// </summary>
	public void DigestionAction()
	{
		// Collects the icon as a tap would, but keyed on Type instead of the tapped button and
		// without OnClick's scene checks or sounds. MiniEvent takes the Yp collection path here,
		// and the ParameterUp types only play their tween, posting nothing and leaving onClicked
		// unset.
		if (isAnimationPlaying || onClicked) {
			return;
		}

		if (Type == IconType.InstEvent) {
			WindowManager.InputGuard(true);
			bool isOwnTown = HomeTownSceneWorker.IsHomeTownViewTypeOwn();
			if (isOwnTown) {
				var data = new PostData(townItemId, Type);
				this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With(data));
			} else {
				var data = new PostData(townItemId, Type);
				this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestFollowTownEventInfo).With(data));
			}
			onClicked = true;
			Close();
		} else if (Type == IconType.SponsorEvent) {
			WindowManager.InputGuard(true);
			var data = new PostData(townItemId, Type);
			this.PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With(data));
			onClicked = true;
			Close ();
		} else if (Type == IconType.LevelUp) {
			WindowManager.InputGuard (true);
			// As in OnClick, LevelUp leaves onClicked unset and does not close.
			this.PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectLevelUpBallClub).With(townItemId));
		} else if (Type == IconType.MiniEvent) {
			var data = new PostData (townItemId, Type);
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));
			onClicked = true;
			StartCoroutine (ActionTween(YpCloseTween, null));
		} else if (Type == IconType.Mp) {
			var data = new PostData (townItemId, Type);
			data.pointMp = getMp;
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));
			onClicked = true;
			StartCoroutine (ActionTween(MpCloseTween, null));
		} else if (Type == IconType.RareEvent) {
			WindowManager.InputGuard (true);
			var data = new PostData (townItemId, Type);
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));
			onClicked = true;
			Close ();
		} else if (Type == IconType.Yp_Mp) {
			var data = new PostData (townItemId, Type);
			data.pointMp = getMp;
			this.PostCue (new HomeTownCue (Cue.Category.UI, HomeTownCue.Id.RequestCheckFacilityEvent).With (data));

			onClicked = true;
			StartCoroutine (ActionTween(YpMpCloseTween, null));
		}
		// 獲得数１件
		else if (Type == IconType.ParameterUp1) {
			StartCoroutine (ActionTween(ParameterUp1Tween, null));
		}
		// 獲得数２件
		else if (Type == IconType.ParameterUp2) {
			StartCoroutine (ActionTween (ParameterUp2Tween, null));
		}
		// 獲得数３件
		else if (Type == IconType.ParameterUp3) {
			StartCoroutine (ActionTween (ParameterUp3Tween, null));
		}
		// 獲得数４件
		else if (Type == IconType.ParameterUp4) {
			StartCoroutine (ActionTween (ParameterUp4Tween, null));
		}
	}

	public bool IsMiniEvent()
	{
		// Groups the Yp/Mp collection types; it reads the backing field, so it reflects the type
		// SetIcon settled on after its amount override.
		return _Type == IconType.MiniEvent || _Type == IconType.Yp || _Type == IconType.Mp || _Type == IconType.Yp_Mp;
	}

	public bool IsCompanyEvent()
	{
		// Facility, sponsor and rare event types only; Completion and LevelUp are not included.
		return _Type == IconType.InstEvent || _Type == IconType.SponsorEvent || _Type == IconType.RareEvent;
	}

	public void CloseAfterAnimation()
	{
		// Plays the close without posting any request. InstEvent and RareEvent use Close, the coin
		// types their tween lists, and the ParameterUp types their tweens without setting
		// onClicked; SponsorEvent, LevelUp, Completion and camp types do nothing here.
		if (Type == IconType.InstEvent) {
			onClicked = true;
			Close();
		} else if (Type == IconType.MiniEvent) {
			onClicked = true;
			StartCoroutine (ActionTween(YpCloseTween, null));
		} else if (Type == IconType.Mp) {
			onClicked = true;
			StartCoroutine (ActionTween(MpCloseTween, null));
		} else if (Type == IconType.RareEvent) {
			onClicked = true;
			Close ();
		} else if (Type == IconType.Yp_Mp) {
			onClicked = true;
			StartCoroutine (ActionTween(YpMpCloseTween, null));
		}
		// 獲得数１件
		else if (Type == IconType.ParameterUp1) {
			StartCoroutine (ActionTween(ParameterUp1Tween, null));
		}
		// 獲得数２件
		else if (Type == IconType.ParameterUp2) {
			StartCoroutine (ActionTween (ParameterUp2Tween, null));
		}
		// 獲得数３件
		else if (Type == IconType.ParameterUp3) {
			StartCoroutine (ActionTween (ParameterUp3Tween, null));
		}
		// 獲得数４件
		else if (Type == IconType.ParameterUp4) {
			StartCoroutine (ActionTween (ParameterUp4Tween, null));
		}
	}
}

}
