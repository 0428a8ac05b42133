/*
 * Runs the skill scene. It loads facility, skill, material, exchange and player data from the
 * server, builds the list of synthesizable skills, and opens the side panel in either the
 * skill-setting or the skill-synthesis layout. Start is a coroutine that drives the whole order.
 * Each request helper stores its result in a field and sets a completion flag from its callback,
 * and the Wait coroutines poll those flags once per frame. CreateSkillDataProperty must run only
 * after the skill, material and exchange lists have all arrived, because it reads the dictionaries
 * they fill. Panels and windows reach the loaded data through the public getters and Wait
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.Skill;
using ItemInfo = Zentenix.ProtocolService.Param.ItemInfo;
using Transition = Zentenix.Define.CommonDefine.Transition;

namespace Zentenix {

public class SkillSceneWorker : SceneWorker
{
	/// <summary>
	/// Start hooks this panel's onCloseFinish event, so closing the panel ends the scene through
	/// GoToMain. Start also reads its SkillSidePanel component for the facility info and the button
	/// states.
	/// </summary>
	[SerializeField] UIElement sidePanel;
	public GameObject openWindowObject;			// サイドパネル展開時のレイアウト
	public SkillSettingPanel settingPanel;			// スキル設定
	public SkillSynthesisListPanel synthesisPanel;		// スキル合成のリストパネル.
	public SkillChangeMaterialSelectWindow ChangeMaterialSelectWindow;	// 素材選択ポップアップ
	public SkillChangeMaterialWindow ChangeMaterialWindow;			// 素材交換ポップアップ
	public SkillChangeMaterialEffectWindow ChangeMaterialEffectWindow;	// 素材交換演出ポップアップ	
	public SkillCautionPanel CautionPanel;
	public GameObject openSynthesisPanel;		// スキル合成のレイアウト.

	/// <summary>
	/// Null until CreateSkillDataProperty finishes. It stays null if the skill list request failed,
	/// because syntheticSkillList is then never set.
	/// </summary>
	private List<SynthesisDataProperty> synthesisDataProperty = null;

	/// <summary>
	/// Filled by RequestGetSkillList with owned skills whose count is above zero, split by
	/// SkillKind. Any kind other than Batter goes to the pitcher list.
	/// </summary>
	private List<SkillDataProperty> batterSkillList = null;
	private List<SkillDataProperty> pitcherSkillList = null;

	/// <summary>
	/// Both maps are keyed by mid. The skill map supplies owned counts for synthesis and for
	/// GetItemInfo. The material map supplies material counts in CreateSynthesisMaterialInfo.
	/// </summary>
	private Dictionary<int, ItemInfo> dicSkillInfo = null;
	private Dictionary<int, ItemInfo> dicMaterialInfo = null;

	/// <summary>
	/// Stored even when its status is nonzero. The GetSkillExchangeInfo overloads read
	/// exchangeInfoList from it, so they need the exchange request to have answered first.
	/// </summary>
	private GetSkillExchangeInfoList.Response getSkillExchangeListResponse = null;

	private List<PlayerInfo> batterList = null;
	private List<PlayerInfo> pitcherList = null;

	/// <summary>
	/// Built only when the facility request returns status 0. CreateSkillDataProperty and the
	/// synthesis panel read its spec for the level cap and the discount.
	/// </summary>
	private SkillFacilityInfo skillFacility = null;
	/// <summary>
	/// Skill ids that may be synthesized, taken from the skill list response.
	/// CreateSkillDataProperty treats null as nothing to build.
	/// </summary>
	private List<int> syntheticSkillList = null;

	/// <summary>
	/// Completion flags set from request callbacks and polled by Start, CreateSkillDataProperty and
	/// the Wait coroutines. The batter and pitcher flags stay false when those requests end in the
	/// error handled by the dialog.
	/// </summary>
	private bool isBatterListEnable = false;
	private bool isPitcherListEnable = false;
	private bool isSkillListEnable = false;
	private bool isMaterialListEnable = false;
	private bool isMaterialExchangeLIstEnable = false;
	/// <summary>
	/// Shared by the batter and pitcher callbacks, so only the first of them shows the error dialog
	/// when both fail.
	/// </summary>
	private bool DailyErrorProcessDialog = false;

	IEnumerator Start()
	{
		// Each popup window is wrapped only when its child object exists under Root. Otherwise the
		// serialized field keeps whatever value it already holds.
		GameObject changeMaterialObject = UnityExtention.FindChild( this.Root.gameObject, "Panel_Set_CahngeMaterial", true );
		if( changeMaterialObject != null ){
			ChangeMaterialWindow = new SkillChangeMaterialWindow( null, changeMaterialObject );
		}
		GameObject changeMaterialSelectObject = UnityExtention.FindChild( this.Root.gameObject, "Panel_Set_ChangeMaterialSelect",	true );
		if( changeMaterialSelectObject != null ){
			ChangeMaterialSelectWindow = new SkillChangeMaterialSelectWindow( null, changeMaterialSelectObject );
		}
		GameObject changeMaterialEffectObject = UnityExtention.FindChild( this.Root.gameObject, "Panel_Set_Event_Material_Get",	true );
		if( changeMaterialEffectObject != null ){
			ChangeMaterialEffectWindow = new SkillChangeMaterialEffectWindow( null, changeMaterialEffectObject );
		}

		UIPlayTween[] updaterArray;
		updaterArray = this.openWindowObject.GetComponents<UIPlayTween>();	// 複数あるので.GetComponents
		foreach(UIPlayTween updater in updaterArray){
			// Puts the opening layout's tweens back at their start state before loading, so the
			// later CoActionTween on openWindowObject plays from the beginning.
			updater. ResetToBeginning(updater.tweenTarget, updater.tweenGroup);
		}

		// Polls once per frame. Nothing below runs until the core data is ready and the assets
		// have loaded.
		while ( !ApplicationCore.dataReady )
		{
			yield return null;
		}

		yield return WaitForLoadAsset();
		TopBarSceneWorker topBar = SceneManager.FindWorker< TopBarSceneWorker >();
		if( topBar != null ){
			// Pushes a help entry onto the top bar. OnDestroy pops it when the scene goes away.
			topBar.HelpButton.Push( UnifiedUrl.Id.Notice );
			topBar.HelpButton.SetSceneId( UnifiedUrl.Id.KitoriSchool );
		}

		//--- 施設情報 ---
		int usableLevel			= 1;			// 育成所の使用開放レベル
		ProtocolStatusCode errorCode	= ProtocolStatusCode.NONE;
		
		bool IsGetPreparationTeamfacilityFinish = false;

		// The callback only records the status. Start blocks on the finish flag below before it
		// decides whether the facility can be used.
		RequestGetPreparationTeamfacility((response) =>
		{
			errorCode = (ProtocolStatusCode)response.status;
			IsGetPreparationTeamfacilityFinish = true;
		});

		while ( !IsGetPreparationTeamfacilityFinish )
		{
			yield return null;
		}

		// Any nonzero status leads here. When the owner's level is below the facility's usable
		// level, the caution panel is shown and Start ends, so no lists are requested; for
		// example, usableLevel 10 with ownerLevel 7 stops here. Otherwise the status error dialog
		// is shown and loading continues.
		if ( errorCode != ProtocolStatusCode.NONE )
		{
			usableLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBallClubBuildingUsableLevel(6);
			if ( MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel < usableLevel )
			{	//施設が開放されていない
				SetWildCard(TextWildCard.Level, usableLevel.ToString());

				// 施設が解放されていないAlert表示
				CautionPanel.SetPanelType(SkillCautionPanel.PanelType.OwnerLvLack, GetText(TextId.SKILL_NOT_INSTITUTION_ERROR_MSG));
				CautionPanel.Open();
				yield break;
			}

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)errorCode, null, false);
		}

		// When a prefs flag is set, a cue carrying false is sent to the town drawing for the
		// camera or for the root.
		if( MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera ){
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
		}
		if( MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot ){
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
		}

		// The three item requests run at the same time. Each callback flips its own flag, and
		// CreateSkillDataProperty waits for all three before it builds the synthesis data.
		isSkillListEnable = false;
		RequestGetSkillList((response) =>
		{
			this.isSkillListEnable = true;
		});

		isMaterialListEnable = false;
		RequestGetMaterialList((response) =>
		{
			this.isMaterialListEnable = true;
		});

		this.isMaterialExchangeLIstEnable = false;
		RequestGetExchangeMaterialList((response) =>
		{
			this.isMaterialExchangeLIstEnable = true;
		});

		// Blocks until the synthesis data is built, so the skill, material and exchange data are
		// in place before the side panel opens.
		yield return StartCoroutine(CreateSkillDataProperty());
		
		isBatterListEnable = false;
		// The player list requests are not awaited here; only the branches below wait for the
		// batter list, and sometimes the pitcher list. A status accepted by
		// IsErrorProcessOutsideTeamOrganization shows one dialog leading to GoToMain and leaves
		// the flag false. Any other status stores the list.
		ProtocolCommon.GetMiniFieldPlayersListNoErrorProcess( 0, ( response ) => {
			if( ProtocolCommon.IsErrorProcessOutsideTeamOrganization( response.status ) ){
				if( !DailyErrorProcessDialog ){
					MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowStatusErrorDialog( ( ClientInnerErrorCode.StatusCode )response.status, ( button ) => {
						GoToMain();
					} );
					DailyErrorProcessDialog = true;
				}
			}else{
				batterList = MiniCardInfo.ToPlayerInfos( response.fieldPlayers );
				isBatterListEnable = true;
			}
		} );

		isPitcherListEnable = false;
		ProtocolCommon.GetMiniPitchersListNoErrorProcess( 0, ( response ) => {
			if( ProtocolCommon.IsErrorProcessOutsideTeamOrganization( response.status ) ){
				if( !DailyErrorProcessDialog ){
					MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowStatusErrorDialog( ( ClientInnerErrorCode.StatusCode )response.status, ( button ) => {
						GoToMain();
					} );
					DailyErrorProcessDialog = true;
				}
			}else{
				pitcherList = MiniCardInfo.ToPlayerInfos( response.pitchers );
				isPitcherListEnable = true;
			}
		} );

		WindowManager.ChangeTopBarDepth(1000);
		//-- サイドパネル生成 --
		sidePanel.onCloseFinish += OnCloseFinish;
		(sidePanel.GetComponent<SkillSidePanel>()).SetSkillCenterInfomation(this.skillFacility);
		// Closing this panel later fires OnCloseFinish, which returns to the top scene.
		sidePanel.Open();

		// The first parameter chooses the layout. Transition.SkillAreaOpen opens synthesis, with
		// an optional player in the second slot. Otherwise a PlayerInfo in the first slot is
		// preselected in skill setting.
		object[] objs = SceneManager.GetParameter(ScenePattern.Skill);
		// スキル選択時にボックスを閉じる.
		if (!(objs.IsNullOrEmpty()) && (objs[0] is Transition) && (Transition)objs[0] == Transition.SkillAreaOpen) {
			// スキル選択前提で設定
			SkillSidePanel sideTmp = sidePanel as SkillSidePanel;
			if( sideTmp != null ){
				sideTmp.Initialize(Transition.SkillAreaOpen);
			}
	
			// スキルの読み込み完全を待ち合わせ
			yield return StartCoroutine(WaitGetSkillList());

			// スキル合成情報のセット
			this.synthesisPanel.SetSkillDataProperty(this.synthesisDataProperty, this.skillFacility.spec.CreatableSkillLevel);

			// The setting panel needs the batter list before it can be filled, so this waits even
			// in synthesis mode.
			yield return StartCoroutine(WaitGetBatterList());
			yield return StartCoroutine(settingPanel.SetParameters(this.batterList));

			//-- サイドパネルボタン状態変更 --
			(sidePanel.GetComponent<SkillSidePanel>()).Buttons.SkillSetting.isEnabled		= true;
			(sidePanel.GetComponent<SkillSidePanel>()).Buttons.SkillSynthesis.isEnabled	= false;

			//-- スキル合成パネル連動展開
			yield return StartCoroutine(CoActionTween( openSynthesisPanel ));		// モーションが終わるまで処理を止める

			// Replaces the help scene id set earlier, because this layout opens on synthesis.
			TopBarSceneWorker topBar2 = SceneManager.FindWorker< TopBarSceneWorker >();
			if( topBar2 != null ){
				topBar2.HelpButton.Push( UnifiedUrl.Id.Notice );
				topBar2.HelpButton.SetSceneId( UnifiedUrl.Id.PlayerBreeding );
			}

			// [Memo]
			// このPanelの生成処理が終わった以降で説明文を出さないと、
			// BackButtonが発生しないので注意.
			if( FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SkillSynthesis) ){
				// When the first-time description is due, player selection is deferred to its
				// completion callback. Otherwise the player is selected at once.
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SkillSynthesis, () => {
					if( !objs.IsNullOrEmpty() && ( 1 < objs.Length ) && ( objs[1] is PlayerInfo ) ){
						settingPanel.SettingSelectPlayer( objs[1] as PlayerInfo );
					}
				} );
			}else if(!objs.IsNullOrEmpty() && 1 < objs.Length && objs[1] is PlayerInfo){
				settingPanel.SettingSelectPlayer(objs[1] as PlayerInfo);
			}
		} else {
			// 通常通り設定
			SkillSidePanel sideTmp = sidePanel as SkillSidePanel;
			if( sideTmp != null ){
				sideTmp.Initialize(Transition.SkillArea);
			}
			
			//-- サイドパネル連動展開 --
			yield return StartCoroutine(CoActionTween( openWindowObject ));

			yield return StartCoroutine(WaitGetBatterList());
			yield return StartCoroutine(settingPanel.SetParameters(this.batterList));

			// A preselected player may be a pitcher, so the pitcher list must be present before
			// SettingSelectPlayer runs.
			if(!objs.IsNullOrEmpty() && objs[0] is PlayerInfo) {
				// ピッチャー一覧を待ち合わせにする
				yield return StartCoroutine(WaitGetPitcherList());
			}

			if( FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SkillSetting) ){
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SkillSetting, () => {
					if( !objs.IsNullOrEmpty() && objs[0] is PlayerInfo ){
						settingPanel.SettingSelectPlayer( objs[0] as PlayerInfo );
					}
				} );
			}else if( !objs.IsNullOrEmpty() && objs[0] is PlayerInfo ){
				settingPanel.SettingSelectPlayer( objs[0] as PlayerInfo );
			}
		}
	}

	/// <summary>
	/// Pops the help entry pushed in Start, then runs the base teardown.
	/// </summary>
	public override void OnDestroy()
	{
		TopBarSceneWorker topBar = SceneManager.FindWorker< TopBarSceneWorker >();
		if( topBar != null ){
			topBar.HelpButton.Pop();
		}
		base.OnDestroy();
	}

	// ショップに移動する
	public void GoToShop()
	{
		BigCardSceneWorker.ClearCachePlayers();
		// Clears the cached player cards and sends a cue asking the main menu to open the shop,
		// then ends this scene.
		PostCue(new MainMenuCue( Cue.Category.UI, MainMenuCue.Id.FuncButton ).With(MainMenuCue.FuncButtonId.Shop) );
		TerminateScene();
	}

	// ホームタウンに移動する
	public void GoToHomeTown()
	{
		BigCardSceneWorker.ClearCachePlayers();
		// Same as GoToShop, except that the cue selects the home town button.
		PostCue(new MainMenuCue( Cue.Category.UI, MainMenuCue.Id.FuncButton ).With(MainMenuCue.FuncButtonId.HomeTown) );
		TerminateScene();
	}

	/// <summary>
	/// Used by the side panel close event and by the error dialogs. It ends this scene and then
	/// changes to the top scene pattern.
	/// </summary>
	public void GoToMain()
	{
		BigCardSceneWorker.ClearCachePlayers();

		TerminateScene();
		SceneManager.ChangeScene( ScenePattern.Top );
	}

	private void OnCloseFinish(UIElement element, object arg)
	{
		GoToMain();
	}

	public override void OnAddedWorker(SceneWorker addedWorker)
	{
		base.OnAddedWorker(addedWorker);
	}

	public override void OnRemovedWorker(SceneWorker removedWorker)
	{
		base.OnRemovedWorker(removedWorker);
	}

	private void RequestGetPreparationTeamfacility( System.Action< GetPreparationTeamfacility.Response > onAction )
	{
		GetPreparationTeamfacility getPreparationTeamfacility = new GetPreparationTeamfacility();

		// The same type value 6 is passed to the usable-level lookup in Start.
		getPreparationTeamfacility.request.type = 6;

		ProtocolManager.Request( getPreparationTeamfacility );
		getPreparationTeamfacility.onReceiveResponse += delegate( ProtocolServiceBase service ) {

			GetPreparationTeamfacility.Response response = service.responseObject as GetPreparationTeamfacility.Response;
			// Only status 0 builds skillFacility, from the spec for the returned level and the
			// progress conditions. The callback runs for every status so that Start can read it.
			if( response.status == 0 )
			{
				//施設が開放待ち中は施設の情報を更新
				skillFacility = new SkillFacilityInfo();
				skillFacility.spec		= MonoBehaviourSingleton< ApplicationModel >.Instance.GetSkillInstitutionSpec( response.level );
				skillFacility.progress	= response.conditions;
			}

			if( onAction != null )
			{
				onAction.Invoke( response );
			}
		};
	}

	private void RequestGetSkillList( System.Action< GetItemInfo.Response > onAction )
	{
		GetItemInfo getItemInfo = new GetItemInfo();
		getItemInfo.request.type = 1;

		ProtocolManager.Request( getItemInfo );
		getItemInfo.onReceiveResponse += delegate( ProtocolServiceBase service ) {

			GetItemInfo.Response response = service.responseObject as GetItemInfo.Response;
			if( response.status == 0 )
			{
				batterSkillList = new List<SkillDataProperty>();
				pitcherSkillList = new List<SkillDataProperty>();

				// Entries whose spec is missing, or whose count is zero or less, are left out of
				// both lists. All entries still go into dicSkillInfo below.
				foreach(var info in response.itemInfoList)
				{
					SkillInfoSpec skillInfoSpec = MonoBehaviourSingleton< ApplicationModel >.Instance.GetSkillInfoSpec( info.mid );
					if(skillInfoSpec != null)
					{
						SkillDataProperty data = SkillDefines.CreateSkillDataProperty( skillInfoSpec );
						
						data.count = info.num;
						if( data.count > 0 )
						{
							if(data.kind == SkillKind.Batter)
							{
								batterSkillList.Add( data );
							}
							else
							{
								pitcherSkillList.Add( data );
							}
						}
					}
				}

				// 持っているスキルの情報を格納する
				dicSkillInfo = FixSkillDataProperty( response.itemInfoList );

				// syntheticSkillList ends up holding the response's list.
				syntheticSkillList = new List<int>();
				syntheticSkillList = response.syntheticSkillList;
			}
			else
			{
				// On failure the lists and maps keep their previous values, which are null on
				// first load. The callback still runs, so the flag is set.
				MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode )response.status, null );
			}

			if( onAction != null )
			{
				onAction.Invoke( response );
			}
		};
	}

	private void RequestGetMaterialList( System.Action< GetItemInfo.Response > onAction )
	{
		GetItemInfo getItemInfo = new GetItemInfo();
		getItemInfo.request.type = 2;

		ProtocolManager.Request( getItemInfo );
		getItemInfo.onReceiveResponse += delegate( ProtocolServiceBase service ) {

			GetItemInfo.Response response = service.responseObject as GetItemInfo.Response;
			// On success the owned materials are mapped by mid. On failure dicMaterialInfo keeps
			// its previous value and the callback still runs.
			if( response.status == 0 )
			{
				// とりあえず、持っている素材の情報を格納する
				dicMaterialInfo = FixSkillDataProperty( response.itemInfoList );
			}
			else
			{
				MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode )response.status, null );
			}

			if( onAction != null )
			{
				onAction.Invoke( response );
			}
		};
	}


	private void RequestGetExchangeMaterialList( System.Action< GetSkillExchangeInfoList.Response > onAction )
	{
		GetSkillExchangeInfoList getSkillExchangeInfoList = new GetSkillExchangeInfoList();

		ProtocolManager.Request( getSkillExchangeInfoList );
		getSkillExchangeInfoList.onReceiveResponse += delegate( ProtocolServiceBase service ) {

			getSkillExchangeListResponse = service.responseObject as GetSkillExchangeInfoList.Response;
			// On success the callback runs at once. On failure it runs only after the error
			// dialog's button is pressed, so CreateSkillDataProperty keeps waiting until the
			// player dismisses the dialog.
			if( getSkillExchangeListResponse.status == 0 )
			{
				if( onAction != null )
				{
					onAction.Invoke( getSkillExchangeListResponse );
				}
			}
			else
			{
				MonoBehaviourSingleton< SystemDialogManager >.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode )getSkillExchangeListResponse.status, ( button ) => {
					if( onAction != null )
					{
						onAction.Invoke( getSkillExchangeListResponse );
					}
				});
			}
		};
	}
	
	private Dictionary<int, ItemInfo> FixSkillDataProperty( List<ItemInfo> infoList )
	{
		Dictionary<int, ItemInfo> tmp = new Dictionary<int, ItemInfo>();

		foreach( var info in infoList )
		{
			// Dictionary.Add throws ArgumentException when two entries share a mid, so each list
			// must carry unique ids.
			tmp.Add( info.mid, info );
		}
		return tmp;
	}

	public List<SynthesisDataProperty> GetSkilSynthesisDataList()
	{
		return this.synthesisDataProperty;
	}

	private IEnumerator CreateSkillDataProperty()
	{
		// Waits for all three item responses, because the loop reads dicSkillInfo, dicMaterialInfo
		// and syntheticSkillList.
		while ( !(isSkillListEnable && isMaterialListEnable && isMaterialExchangeLIstEnable) )
		{
			yield return null;
		}

		if( syntheticSkillList == null )
		{
			yield break;
		}

		List<SynthesisDataProperty> prop = new List<SynthesisDataProperty>();
		SynthesisDataProperty tmp = null;

		// 合成可能なスキルリストをもとに、必要情報を格納する
		List< SkillInfoSpec > skills = MonoBehaviourSingleton< ApplicationModel >.Instance.GetSkillInfoSpecList();
		foreach( var skill in skills )
		{
			// Only skills that the server listed as synthesizable are kept. The result follows the
			// order of the spec list, not the order of syntheticSkillList.
			if( !syntheticSkillList.Contains( skill.SkillId ) )
			{
				continue;
			}

			tmp = new SynthesisDataProperty();
			SkillSyntheticFormulaSpec synthetic = MonoBehaviourSingleton< ApplicationModel >.Instance.GetSkillSyntheticFormulaSpec( skill.SkillId );
			// A skill without a synthetic formula is skipped entirely.
			if( synthetic != null)
			{
				//--スキル情報--
				tmp.skillData = SkillDefines.CreateSkillDataProperty( skill );
				// A skill that is not owned keeps the count set by CreateSkillDataProperty.
				if( this.dicSkillInfo.ContainsKey(tmp.skillData.id) )
				{
					tmp.skillData.count = this.dicSkillInfo[tmp.skillData.id].num;
				}
				tmp.skillData.formulaId = synthetic.FormulaId;

				tmp.materials = new List<SynthesisMaterialParam>();

				//--素材情報--
				tmp.materials.Add( CreateSynthesisMaterialInfo( synthetic.Material1Id, synthetic.Material1Num) );

				// Material 1 is always added. Slots 2 to 4 are added only when their id is
				// nonzero, so a formula with ids A, B, 0, 0 yields two materials.
				if(synthetic.Material2Id != 0)
				{
					tmp.materials.Add( CreateSynthesisMaterialInfo( synthetic.Material2Id, synthetic.Material2Num) );
				}

				if(synthetic.Material3Id != 0)
				{
					tmp.materials.Add( CreateSynthesisMaterialInfo( synthetic.Material3Id, synthetic.Material3Num) );
				}

				if(synthetic.Material4Id != 0)
				{
					tmp.materials.Add( CreateSynthesisMaterialInfo( synthetic.Material4Id, synthetic.Material4Num) );
				}

				//--YP--
				tmp.costYp = synthetic.Yp;
			}
			else
			{
				continue;
			}
			
			// YP不足時は、コストをロック
			tmp.isLessCost = !IsSynthesisCostCheck( tmp.materials, tmp.costYp );

			// スキル合成可能レベル
			tmp.isLessLevel = ( tmp.skillData.level > this.skillFacility.spec.CreatableSkillLevel );				// 最大レベルを超えるスキルの合成不可. 

			// 施設効果に対しての割引.
			int All = tmp.costYp * ( 100 - this.skillFacility.spec.DiscountRate ) / 100;
			// The discount is a percentage and the division truncates toward zero: costYp 1000 with
			// DiscountRate 15 gives 1000 * 0.85 = 850, and 999 with rate 15 gives 849.15, stored
			// as 849. The lock flag above is computed before this, so it uses the undiscounted
			// cost.
			tmp.costYp = All;

			// At this point isLessCost is true when any material's owned count is below the
			// required number. isLessLevel is true when the skill level exceeds
			// CreatableSkillLevel; for example, level 4 against a cap of 3 is locked.
			prop.Add( tmp );
		}

		// The field is assigned only after the whole loop, so readers see either null or the
		// complete list.
		this.synthesisDataProperty = prop;
	}


	private SynthesisMaterialParam CreateSynthesisMaterialInfo(int materialId, int materialNum)
	{
		// The level comes first from the material level spec. If the id is not a material, it
		// falls back to the skill spec. If neither exists, the level stays 0 and the id is handled
		// as a skill.
		int level = 0;
		bool isMaterial = false;

		// レベルの情報を取るには、まず素材のレベル情報から参照する
		SkillMaterialLevelSpec materialLevelSpec = MonoBehaviourSingleton< ApplicationModel >.Instance.GetSkillMaterialLevelSpec( materialId );
		if(materialLevelSpec != null)
		{
			level = materialLevelSpec.Level;
			isMaterial = true;
		}
		else
		{
			//素材に無いのでスキルを検索する
			SkillInfoSpec skillInfoSpec = MonoBehaviourSingleton< ApplicationModel >.Instance.GetSkillInfoSpec( materialId );
			if(skillInfoSpec != null)
			{
				level = skillInfoSpec.Level;
				isMaterial = false;
			}
		}

		// データを取るには、基本素材から取る
		// スキルの方は、ラインナップにスキルが無いと参照できないので、
		// コスト画像とか取れない. なのでmytable内では動かない.
		ItemSpec spec = MonoBehaviourSingleton< ApplicationModel >.Instance.GetItemSpec( materialId );
		if(spec != null)
		{			
			int materialCount = 0;
			// The owned count comes from the material map for materials and from the skill map for
			// skills used as materials. An absent id counts as 0.
			if(isMaterial)
			{
				// dicMaterialInfo stays null when the material list request failed; the material then counts as none owned.
				if(this.dicMaterialInfo != null && this.dicMaterialInfo.ContainsKey(materialId)) 
				{
					materialCount = this.dicMaterialInfo[materialId].num;
				}
			}
			else
			{
				if(this.dicSkillInfo.ContainsKey(materialId)) 
				{
					materialCount = this.dicSkillInfo[materialId].num;
				}
			}

			return new SynthesisMaterialParam( spec.Id, spec.ImageName, spec.Name, level, materialNum, materialCount );
		}

		// Returns null when there is no item spec, and the caller still adds that null to the
		// materials list.
		return null;
	}

	private bool IsSynthesisCostCheck( List< SynthesisMaterialParam > materials, int costYp )
	{
		// Returns true only when every material's owned count reaches its required num, and the
		// loop stops at the first shortfall. For example, owning 2 of 3 needed returns false. An
		// empty list returns true.
		bool isLess = true;
		foreach( var mat in materials )
		{
			if( mat.count < mat.num )
			{
				isLess = false;
				break;
			}
		}
		return isLess;
	}

	public ItemInfo GetItemInfo(int itemId)
	{
		// Looks only in the owned skill map, so materials and unowned ids give null.
		if(dicSkillInfo.ContainsKey(itemId))
		{
			return dicSkillInfo[itemId];
		}

		return null;
	}

	public IEnumerator WaitGetBatterList()
	{
		// Polls once per frame until the batter list callback stores a list. It never finishes if
		// that request ended in the handled error.
		while(isBatterListEnable == false)
		{
			yield return null;
		}
	}

	public List<PlayerInfo> GetBatterList()
	{
		return this.batterList;
	}

	public IEnumerator WaitGetPitcherList()
	{
		while(isPitcherListEnable == false)
		{
			yield return null;
		}
	}

	public List<PlayerInfo> GetPitcherList()
	{
		return this.pitcherList;
	}

	public IEnumerator WaitGetSkillList()
	{
		while(isSkillListEnable == false)
		{
			yield return null;
		}
	}

	public List<SkillDataProperty> GetBatterSkillList()
	{
		return this.batterSkillList;
	}

	public List<SkillDataProperty> GetPitcherSkillList()
	{
		return this.pitcherSkillList;
	}

	public IEnumerator WaitGetMaterialList()
	{
		while(isMaterialListEnable == false)
		{
			yield return null;
		}
	}

	public IEnumerator RefleshGetPlayerInfo( long playerId, System.Action< PlayerInfo > OnAction = null, bool isResetList = true )
	{
		List< PlayerInfo > playerInfos = new List< PlayerInfo >();
		List< long > playerIds = new List< long >();
		int statusCode = 0;

		// Fetches one player by id and waits for the response before touching the cached lists.
		playerIds.Add(playerId);
		var isLoaded = false;
		ProtocolCommon.GetPlayersList( playerIds, delegate(GetPlayersList.Response response) {
			statusCode = response.status;
			playerInfos = response.players;
			isLoaded = true;
		} );

		while ( !isLoaded )
		{
			yield return null;
		}

		// An empty or null player list shows the status error, then closes the scene through
		// OnCloseFinish.
		if ( playerInfos.IsNullOrEmpty() )
		{
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode) statusCode, ( button ) =>
			{
				OnCloseFinish(null, null);
			}, false);
			yield break;
		}

		// 野手に置き換える
		if(playerInfos[0].type == 1)
		{
			// Type 1 is matched against the batter list and anything else against the pitcher
			// list. The matching entry is replaced by a deep copy, and the panel list is refreshed
			// only when isResetList is true. If no entry matches, nothing is replaced, but
			// OnAction still receives the fetched player.
			for(int i = 0 ; i < batterList.Count ; i++)
			{
				if(batterList[i].playerId == playerInfos[0].playerId)
				{
					batterList[i] = ( PlayerInfo ) DeepCopyUtils.DeepCopy(playerInfos[0]);
					if( isResetList ){
						settingPanel.RefleshFielderListParameter(batterList);
					}
					break;
				}
			}
		}
		else
		{
			// 投手に置き換える
			for(int i = 0 ; i < pitcherList.Count ; i++)
			{
				if(pitcherList[i].playerId == playerInfos[0].playerId)
				{
					pitcherList[i] = ( PlayerInfo ) DeepCopyUtils.DeepCopy(playerInfos[0]);
					if( isResetList ){
						settingPanel.RefleshPitcherListParameter(pitcherList);
					}
					break;
				}
			}
		}

		if ( OnAction != null ) {
			OnAction.Invoke(playerInfos[0]);
		}
	}

	public void GotoAnotherScene( CommonDefine.QuestLink link )
	{
		BigCardSceneWorker.ClearCachePlayers();
		// The scene ends before the linked quest scene is opened.
		TerminateScene();
		Zentenix.Quest.QuestDefines.GotoQuestLinkScene( link );
	}

	/// <summary>
	/// 素材交換.
	/// </summary>
	public SkillChangeMaterialWindow GetChagneMaterialWindow()
	{
		return this.ChangeMaterialWindow;
	}

	/// <summary>
	/// 素材選択.
	/// </summary>
	public SkillChangeMaterialSelectWindow GetChagneMaterialSelectWindow()
	{
		return this.ChangeMaterialSelectWindow;
	}

	/// <summary>
	/// 素材交換演出ウィンドウ.
	/// </summary>
	public SkillChangeMaterialEffectWindow GetChagneMaterialEffectWindow()
	{
		return this.ChangeMaterialEffectWindow;
	}


	/// <summary>
	/// 取り込み可能アイテムリスト.
	/// </summary>
	/// <returns>The skill exchange info.</returns>
	public List< SkillExchangeInfo > GetSkillExchangeInfo()
	{
		// Requires the exchange response to have arrived; before that the field is null.
		return getSkillExchangeListResponse.exchangeInfoList;
	}


	/// <summary>
	/// 取り込み可能アイテム一つ.
	/// </summary>
	/// <returns>The skill exchange info.</returns>
	/// <param name="ItemId">Item identifier.</param>
	public List< SkillExchangeInfo > GetSkillExchangeInfo( int ItemId )
	{
		List< SkillExchangeInfo > info = new List< SkillExchangeInfo >();

		// Returns every exchange entry whose itemId matches, or an empty list when none do.
		foreach( SkillExchangeInfo val in this.GetSkillExchangeInfo() )
		{
			if( val.itemId == ItemId )
			{
				info.Add( val );
			}
		}
		return info;
	}

	/// <summary>
	/// 取り込み可能なアイテムをレベルとタイプでとってくる
	/// </summary>
	/// <returns>The skill exchange info.</returns>
	/// <param name="level">Level.</param>
	/// <param name="type">Type.</param>
	public List< SkillExchangeInfo > GetSkillExchangeInfo( int level, int type )
	{
		List< SkillExchangeInfo > info = new List< SkillExchangeInfo >();

		foreach( SkillExchangeInfo val in this.GetSkillExchangeInfo() )
		{
			// Entries without a material level spec are skipped. An entry matches when its level
			// equals level and its category equals type or is 0, so category 0 matches any type.
			SkillMaterialLevelSpec spec = MonoBehaviourSingleton< ApplicationModel >.Instance.GetSkillMaterialLevelSpec( val.itemId );
			if( spec == null )
			{
				continue;
			}

			if( spec.Level == level )
			{
				// カテゴリーは全て0の場合がある...
				if( ( type == val.category) || ( val.category == 0 ) )
				{
					info.Add( val );
				}
			}
		}
		return info;
	}
}

}
