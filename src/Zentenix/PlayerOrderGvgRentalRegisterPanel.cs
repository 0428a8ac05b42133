/*
 * Shows a dialog for registering this team's guild-battle rental fielder and pitcher, and lets the
 * user swap either one, confirm or cancel. Start wires it up by finding child widgets by path and
 * adding drawer and helper components. An OpenGvgRentalRegister cue stores the team and opens the
 * dialog, and CoOpen then fills both detail areas from the team's current rental entries. The
 * change buttons post cues whose reply reopens this dialog around a change-player panel. Decide or
 * Cancel posts a finish cue, waits for its task and closes, and closing posts a scene-pop cue.
 */
using System.Collections;
using UnityEngine;
using Zentenix;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
public class PlayerOrderGvgRentalRegisterPanel : UIElement
	, ICueReceiver<TeamOrganizationCue>
{
	/// <summary>
	/// Cue dispatch table, built on the first cue received and reused after that.
	/// </summary>
	Cue.CallBackTable<TeamOrganizationCue> callBackTable;

	PrefabGroup prefabs = new PrefabGroup();
	WidgetsGroup widgets = new WidgetsGroup();
	ButtonGroup buttons = new ButtonGroup();

	TeamOrganizationInfo team = null;
	bool isDisplayValue = false;

	int targetIndex;
	PlayerInfoExtends targetPlayer;
	PlayerInfoExtends selectedAfterPlayer;
	/// <summary>
	/// Last fielder shown by UpdateFielderDetail, or null when that slot is empty; ChangeLeader
	/// matches against it.
	/// </summary>
	PlayerInfo fielderInfo;
	/// <summary>
	/// Last pitcher shown by UpdatePitcherDetail; ChangeLeader matches against it.
	/// </summary>
	PlayerInfo pitcherInfo;

	/// <summary>
	/// References to one fielder detail area: ability helper, parameter drawer and the slot that
	/// holds the mini card.
	/// </summary>
	class FielderDetailUI
	{
		public UIAbilityBatterHelper Sense;
		public PlayerParameterDrawer Parameter;
		public GameObject CardPlace;
		public GameObject EmptyArea;
	}

	/// <summary>
	/// Pitcher detail area; besides the fielder's parts it has one rank sprite for each relief role
	/// (SP, MR, SU, CL).
	/// </summary>
	class PitcherDetailUI
	{
		public UIAbilityPitcherHelper Sense;
		public PlayerParameterDrawer Parameter;
		public GameObject CardPlace;
		public GameObject EmptyArea;
		public UISprite AptitudeSP;
		public UISprite AptitudeMR;
		public UISprite AptitudeSU;
		public UISprite AptitudeCL;

	}

	class PrefabGroup
	{
		public GameObject MiniCard;
	}

	class WidgetsGroup
	{
		public FielderDetailUI Fielder = new FielderDetailUI();
		public PitcherDetailUI Pitcher = new PitcherDetailUI();
	}

	class ButtonGroup
	{
		public UIButton ChangeFielder;
		public UIButton ChangePitcher;
		public UIButton Decide;
		public UIButton Cancel;
	}

	/// <summary>
	/// The mini card prefab is borrowed from the main panel, which must already exist. Buttons are
	/// delegated only after InitializeWidgets, because until then the button fields are null.
	/// </summary>
	void Start()
	{
		AddCueReceiver(Cue.Stream.TeamOrganization, this);

		var parent = FindElement<PlayerOrderMainPanel>();
		prefabs.MiniCard = parent.Prefabs.MiniCard;
		DisableControlButton();
		AddLayeredWindow();
		InitializeWidgets();
		UIButtonDelegater.DelegateAddAll(OnClick, buttons.ChangeFielder, buttons.ChangePitcher, buttons.Decide, buttons.Cancel);
	}

	void InitializeWidgets()
	{
		buttons.ChangeFielder = gameObject.Find<UIButton>("Panel_Rental_Registration/Fielder/Button");
		buttons.ChangePitcher = gameObject.Find<UIButton>("Panel_Rental_Registration/Pitcher/Button");
		buttons.Decide = gameObject.Find<UIButton>("Panel_Rental_Registration/Button_Decide");
		buttons.Cancel = gameObject.Find<UIButton>("Panel_Rental_Registration/Button_Cancel");

		attachFielderUI();
		attachPitcherUI();
	}

	void attachFielderUI()
	{
		// Two PlayerParameterDrawer components sit on this same GameObject, one for each area.
		// They are told apart only through the references kept in widgets.
		var param = widgets.Fielder.Parameter = gameObject.AddComponent<PlayerParameterDrawer>();
		attachParameterArea(param, "Panel_Rental_Registration/Fielder/Parameter_Batter");
		var sense = gameObject.AddComponent<UIAbilityBatterHelper>();
		var senseGo = gameObject.FindGo("Panel_Rental_Registration/Fielder/Ability_Batter");
		// Three batting-order aptitude sprites and six position sprites are bound by child path. A
		// renamed prefab node makes Find return nothing for that slot.
		sense.detail = new UIAbilityBatterHelper.FielderDetail();
		sense.detail.orderLevelTop = senseGo.Find<UISprite>("Aptitude/Rank_1");
		sense.detail.orderLevelCleanup = senseGo.Find<UISprite>("Aptitude/Rank_2");
		sense.detail.orderLevelBottom = senseGo.Find<UISprite>("Aptitude/Rank_3");
		sense.detail.position1B = senseGo.Find<UISprite>("Position/Position_1B");
		sense.detail.position2B = senseGo.Find<UISprite>("Position/Position_2B");
		sense.detail.position3B = senseGo.Find<UISprite>("Position/Position_3B");
		sense.detail.positionSS = senseGo.Find<UISprite>("Position/Position_SS");
		sense.detail.positionOF = senseGo.Find<UISprite>("Position/Position_OF");
		sense.detail.positionC = senseGo.Find<UISprite>("Position/Position_C");
		widgets.Fielder.Sense = sense;
		widgets.Fielder.CardPlace = gameObject.FindGo("Panel_Rental_Registration/Fielder/MiniCard_Dummy");
	}

	void attachPitcherUI()
	{
		var param = widgets.Pitcher.Parameter = gameObject.AddComponent<PlayerParameterDrawer>();
		attachParameterArea(param, "Panel_Rental_Registration/Pitcher/Parameter_Pitcher");

		var sense = gameObject.AddComponent<UIAbilityPitcherHelper>();
		var senseGo = gameObject.FindGo("Panel_Rental_Registration/Pitcher/Ability_Pitcher");
		sense.detail = new UIAbilityPitcherHelper.PitcherDetail();
		sense.detail.maxSpeed = new PropertyReference(senseGo.Find<UILabel>("Label_Speed"), "text");
		// Ten pitch-type slots are grouped in pairs into five lists, filled in the order
		// Type_Of_Pitch_1 to Type_Of_Pitch_10.
		sense.detail.typeOfPitcheisLeft = new System.Collections.Generic.List<UIAbilityPitcherHelper.TypeOfPitcheViewData>();
		sense.detail.typeOfPitcheisLeft.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_1")));
		sense.detail.typeOfPitcheisLeft.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_2")));
		sense.detail.typeOfPitcheisLeftDown = new System.Collections.Generic.List<UIAbilityPitcherHelper.TypeOfPitcheViewData>();
		sense.detail.typeOfPitcheisLeftDown.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_3")));
		sense.detail.typeOfPitcheisLeftDown.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_4")));
		sense.detail.typeOfPitcheisRight = new System.Collections.Generic.List<UIAbilityPitcherHelper.TypeOfPitcheViewData>();
		sense.detail.typeOfPitcheisRight.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_5")));
		sense.detail.typeOfPitcheisRight.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_6")));
		sense.detail.typeOfPitcheisRightDown = new System.Collections.Generic.List<UIAbilityPitcherHelper.TypeOfPitcheViewData>();
		sense.detail.typeOfPitcheisRightDown.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_7")));
		sense.detail.typeOfPitcheisRightDown.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_8")));
		sense.detail.typeOfPitcheisDown = new System.Collections.Generic.List<UIAbilityPitcherHelper.TypeOfPitcheViewData>();
		sense.detail.typeOfPitcheisDown.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_9")));
		sense.detail.typeOfPitcheisDown.Add(attachTypeOfPitcheViewData(senseGo.FindGo("Type_Of_Pitch_10")));
		widgets.Pitcher.Sense = sense;
		widgets.Pitcher.AptitudeSP = senseGo.Find<UISprite>("Aptitude/SP/Rank");
		widgets.Pitcher.AptitudeMR = senseGo.Find<UISprite>("Aptitude/MR/Rank");
		widgets.Pitcher.AptitudeSU = senseGo.Find<UISprite>("Aptitude/SU/Rank");
		widgets.Pitcher.AptitudeCL = senseGo.Find<UISprite>("Aptitude/CL/Rank");


		widgets.Pitcher.CardPlace = gameObject.FindGo("Panel_Rental_Registration/Pitcher/MiniCard_Dummy");
	}

	/// <summary>
	/// Pairs the type label and rank sprite found under one pitch-type node.
	/// </summary>
	UIAbilityPitcherHelper.TypeOfPitcheViewData attachTypeOfPitcheViewData(GameObject go)
	{
		return new UIAbilityPitcherHelper.TypeOfPitcheViewData() { label = go.Find<UILabel>("Label_Type"), sprite = go.Find<UISprite>("Rank") };
	}

	/// <summary>
	/// Reads the six children Parameter_1 to Parameter_6 in order. Icons and labels are appended
	/// together, so index i of IconSprites and ValueLabels belong to the same row, and existing
	/// entries are kept.
	/// </summary>
	void attachParameterArea(PlayerParameterDrawer parameterDrawer, string parameterAreaPath)
	{
		var area = gameObject.FindGo(parameterAreaPath);
		for (int i = 1; i <= 6; i++)
		{
			var go = area.FindGo("Parameter_" + i);
			parameterDrawer.IconSprites.Add(go.Find<UISprite>("Icon"));
			parameterDrawer.ValueLabels.Add(go.Find<UILabel>("Label_Parameter"));
		}
			
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		RemoveCueReceiver(this);

		// Drops the reference to the prefab borrowed from the main panel.
		prefabs.MiniCard = null;
	}

	public void OnReceivedCue(TeamOrganizationCue cue)
	{
		if (callBackTable == null)
		{
			callBackTable
				= new Cue.CallBackTable<TeamOrganizationCue>
			{
                { TeamOrganizationCue.Id.OpenGvgRentalRegister, OnReceivedCue_OpenGvgRentalRegister },
				{ TeamOrganizationCue.Id.OpenChangePlayer, OnReceivedCue_OpenChangePlayer },
			};
		}

		callBackTable.Execute(cue);
	}

    /// <summary>
    /// The cue parameter must be a TeamOrganizationInfo; CoOpen, replaceMiniCard and the sense
    /// lookups all read from it.
    /// </summary>
    void OnReceivedCue_OpenGvgRentalRegister(TeamOrganizationCue cue)
    {
		team = (TeamOrganizationInfo)cue.parameter;
		Open();
    }

	/// <summary>
	/// The detail areas are filled before the base open coroutine runs, so the dialog shows current
	/// data as it opens. Each reopen after a player change rebuilds both areas here.
	/// </summary>
	protected override IEnumerator CoOpen(object o)
	{
		SeHandler.Play(SystemSeID.DialogOpen);

		var fielder = new PlayerInfoExtends(team.Gvg.myRentalFielder);
		UpdateFielderDetail(widgets.Fielder, fielder);

		var pitcher = new PlayerInfoExtends(team.Gvg.myRentalPitcher);
		UpdatePitcherDetail(widgets.Pitcher, pitcher);

        yield return StartCoroutine(base.CoOpen(o));
	}

	/// <summary>
	/// The index may arrive alone or as the first element of an object array. Only 25 and 26, the
	/// values this panel's own change buttons post, are handled; any other index belongs to another
	/// panel and is ignored.
	/// </summary>
	void OnReceivedCue_OpenChangePlayer(TeamOrganizationCue cue)
	{
		int index;
		var parambj = cue.parameter;
		if (parambj is object[])
		{
			var param = (object[])parambj;
			index = (int)param[0];
		}
		else
		{
			index = (int)cue.parameter;
		}

		if (index != 25 && index != 26)
		{
			return;
		}

		StartCoroutine(CoOpenChangePlayerPanel(index));
	}

	/// <summary>
	/// Hides this dialog and the main panel while the change panel is open. The pitcher rotation
	/// panel is made invisible by setting alpha to 0.
	/// </summary>
	IEnumerator CoOpenChangePlayerPanel(int index)
	{
		Close();

		var changePanel = FindElement<PlayerOrderChangePlayerPanel>();
		changePanel.Open(index);

		var mainPanel = FindElement<PlayerOrderMainPanel>();
		mainPanel.HideForRentalRegister();

		var pitcherPanel = FindElement<PlayerOrderPitcherRotationPanel>().GetComponent<UIPanel>();
		// Its old alpha is kept so it can be restored afterwards, for example 1 before and 1
		// after.
		var pitcherAlpha = pitcherPanel.alpha;
		pitcherPanel.alpha = 0f;

		// Waits only until the change panel begins closing, so this dialog starts reopening while
		// that panel fades out.
		yield return changePanel.WaitFor(ElementState.Closing);

		Open();
		yield return WaitFor(ElementState.Opened);

		// The main and rotation panels come back only once this dialog is fully open again.
		pitcherPanel.alpha = pitcherAlpha;
		mainPanel.ShowForRentalRegister();
    }

	protected override IEnumerator CoClose(object o)
	{
		// The scene-pop cue is posted before the close animation, on every close, including the
		// one before the change panel opens.
		PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));

		yield return StartCoroutine(base.CoClose(o));
	}

	/// <summary>
	/// isDetect is true for Decide and false for Cancel. The dialog closes only after the task of
	/// the finish cue completes.
	/// </summary>
	IEnumerator CoFinishRentalRegister(bool isDetect)
	{
		var task = PostCue(
            new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.FinishGvgRentalRegister).With(isDetect)
		);
		yield return WaitTask(task);

        Close();
	}

	void OnClick()
	{
		// The change buttons do not open anything directly. They post a request with index 25 or
		// 26, and the resulting OpenChangePlayer cue reaches OnReceivedCue_OpenChangePlayer.
		if (UIButton.current == buttons.ChangeFielder)
		{
			SeHandler.Play(SystemSeID.Click);
			PostCue(
				new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardClickChangePlayer).With(25)
			);
		}
		else if (UIButton.current == buttons.ChangePitcher)
		{
			SeHandler.Play(SystemSeID.Click);
			PostCue(
			    new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardClickChangePlayer).With(26)
			);

		}
		else if (UIButton.current == buttons.Decide)
		{
			SeHandler.Play(SystemSeID.Click);
            StartCoroutine(CoFinishRentalRegister(true));
		}
		else if (UIButton.current == buttons.Cancel)
		{
			SeHandler.Play(SystemSeID.Cancel);
            StartCoroutine(CoFinishRentalRegister(false));
		}
    }

	/// <summary>
	/// Old children are destroyed first, so a null info leaves the slot empty and null is returned.
	/// A double-click on the new card posts its PlayerInfo in a cue.
	/// </summary>
	MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info)
	{
		cardPlace.DestroyChildren();
		if (info == null)
			return null;
        var go = NGUITools.AddChild(cardPlace, prefabs.MiniCard);
        var miniCard = go.GetComponent<MiniCardDrawer>();
		miniCard.TeamOrganizationPlayerMode(team.IsSpecialEffectPlayer(info));
		miniCard.SetPlayerInfo(info);
		miniCard.OnDoubleClickAction = (target) => { OnDoubleClickMiniCard(cardPlace, info); };
		// The clone is renamed with its card id and name to make it easy to find in the hierarchy,
		// for example "MiniCard : [123]Name".
		go.name = go.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, miniCard.Param.Name));

		return miniCard;
	}

	public void OnDoubleClickMiniCard(GameObject cardPlace, PlayerInfo info)
	{
		PostCue(
			new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(info));
	}

	/// <summary>
	/// Keeps fielderInfo in step with what is drawn; a null info clears the parameters and the card
	/// slot.
	/// </summary>
	void UpdateFielderDetail(FielderDetailUI detail, PlayerInfoExtends info)
    {
		detail.Sense.SetData(info, null);
		if (info != null) 
		{
			detail.Parameter.SetProperty(new PlayerListItemProperty(info.playerInfo));
			fielderInfo = info.playerInfo;
		} else {
			detail.Parameter.Clear();
			fielderInfo = null;
		}
		replaceMiniCard(detail.CardPlace, info != null ? info.playerInfo : null);
	}

	void UpdatePitcherDetail(PitcherDetailUI detail, PlayerInfoExtends info)
	{
		detail.Sense.SetData(info, null);
		if (info != null) {
			detail.Parameter.SetProperty(new PlayerListItemProperty(info.playerInfo));
			pitcherInfo = info.playerInfo;
		} else {
			detail.Parameter.Clear();
			pitcherInfo = null;
		}
		// The four role sprites read info.playerInfo directly, unlike the lines above that check
		// info for null.
		widgets.Pitcher.AptitudeSP.spriteName = PitchingSenseSpriteName(info.playerInfo, PitcherPositionPattern.Starting);
		widgets.Pitcher.AptitudeMR.spriteName = PitchingSenseSpriteName(info.playerInfo, PitcherPositionPattern.MiddleRelief);
		widgets.Pitcher.AptitudeSU.spriteName = PitchingSenseSpriteName(info.playerInfo, PitcherPositionPattern.Setupman);
		widgets.Pitcher.AptitudeCL.spriteName = PitchingSenseSpriteName(info.playerInfo, PitcherPositionPattern.Closer);

		replaceMiniCard(detail.CardPlace, info != null ? info.playerInfo : null);
	}

	/// <summary>
	/// Turns the team's sense value for one pitcher role into a sense id, then into the name of a
	/// rank sprite.
	/// </summary>
	string PitchingSenseSpriteName(PlayerInfo info, PitcherPositionPattern positon)
	{
		var rankValue = team.GetPitcherSenseValueByPosition(info, (int)positon);
		var rankNo = CardDefines.GetPitchingSenseId(rankValue);
		return PlayerDefines.rankSpriteSelector.Rank(rankNo);
	}

    /// <summary>
    /// Players are matched by playerId against both shown slots, so both branches run if the same
    /// player fills both. Each match marks the stored info as leader, writes it back to the team
    /// and redraws that area.
    /// </summary>
    public void ChangeLeader(Zentenix.ProtocolService.Param.PlayerInfo playerInfo)
    {
		if (fielderInfo != null && fielderInfo.playerId == playerInfo.playerId)
		{
			fielderInfo.isLeader = 1;
			team.SetPlayerInfoTable(fielderInfo);
            team.SetLeader(fielderInfo, true);
			UpdateFielderDetail(widgets.Fielder, new PlayerInfoExtends(fielderInfo));
		}
		if (pitcherInfo != null && pitcherInfo.playerId == playerInfo.playerId)
		{
			pitcherInfo.isLeader = 1;
			team.SetPlayerInfoTable(pitcherInfo);
            team.SetLeader(pitcherInfo, true);
			UpdatePitcherDetail(widgets.Pitcher, new PlayerInfoExtends(pitcherInfo));
		}
    }
}
}
