/*
 * Runs a support center scene. On start it resets the opening tweens and waits for assets and app
 * data. It then checks the facility with the server and, if allowed, fetches the manager rarity-up
 * costs, the assigned manager, and the fielder, pitcher and manager card lists before opening the
 * side panel and either the active-player window or the revival window. Each server call goes
 * through a private Request method whose response handler stores the result in a field, or shows a
 * status error dialog, and then invokes the caller's callback. The coroutines wait on that
 * callback by polling a local flag once per frame. The stored lists go to the panel components and
 * are read back through the Get and Wait methods; the Reflesh coroutines re-fetch a list and push
 * it to the panel again, and the big card view shows whichever player or manager was set just
 * before that worker is added.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.Define.Support;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using RevivalPlayerInfo = Zentenix.ProtocolService.Param.RevivalPlayerInfo;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;
using Position = Zentenix.Define.CommonDefine.Position;

namespace Zentenix
{
public class SupportSceneWorker : SceneWorker
{
	//------------------------------------------------------
	public enum DefaultPanel
	{
		Revival,	// 復活選手
	}

	//------------------------------------------------------
	public	GameObject			SidePanel;
	/// <summary>
	/// Holds the UIPlayTween components that Start resets to their beginning and later plays as the
	/// slide-in when the revival window is not the default panel.
	/// </summary>
	public	GameObject			OpenWindowObject;
	/// <summary>
	/// Its SupportActivePlayerPanel receives the player and manager lists, both at start and after
	/// each Reflesh call.
	/// </summary>
	public	GameObject			ActivePlayerPanel;
	/// <summary>
	/// Its SupportRevivalPlayerPanel is filled from revivalList, either on its first opening or
	/// after a re-fetch.
	/// </summary>
	public	GameObject			RevivalPlayerPanel;
	/// <summary>
	/// Opened only when the facility check fails and the owner level is below the level the Support
	/// facility needs.
	/// </summary>
	public	SupportCautionPanel	CautionPanel;

	//------------------------------------------------------
	List<PlayerInfo>			batterList					= null;
	/// <summary>
	/// Filled from the mini pitcher list at start; RefleshPlayerList and RefleshPitcherPlayerList
	/// replace entries or the whole list later.
	/// </summary>
	List<PlayerInfo>			pitcherList					= null;
	List<ManagerCard>			managerList					= null;
	/// <summary>
	/// Set only by a successful GetManagerInfo response, so it stays 0 if that call fails; Start
	/// passes it to the active player panel.
	/// </summary>
	int							managerId					= 0;
    List<RevivalPlayerInfo>     revivalList                 = null;
	/// <summary>
	/// Built only on a successful facility response and handed to the side panel even when it is
	/// still null.
	/// </summary>
	SupportCenterInfo			supportCenterInfo			= null;
	/// <summary>
	/// At most one of this and bigCardManagerInfo is non-null, because each setter clears the
	/// other; OnAddedWorker checks the player first.
	/// </summary>
	PlayerInfo					bigCardPlayerInfo			= null;
	ManagerCard					bigCardManagerInfo			= null;
	Camera						defaultCamera				= null;
	/// <summary>
	/// Assigned only on a successful cost response and read by GetManagerRarityUpCostInfo for its
	/// cost tables.
	/// </summary>
	GetManagerRarityUpCostInfo.Response getManagerRarityUpCostInfoResponse;

	//------------------------------------------------------

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		base.Awake();

		// Turns off the UI camera's BlurOptimized effect for this scene; if the camera or the
		// component is absent, nothing changes.
		GameObject uiCamera = Root.gameObject.FindChild("Camera:UI");
		if( uiCamera != null)
		{
			UnityStandardAssets.ImageEffects.BlurOptimized blur = uiCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
			if( blur != null)
			{
				blur.enabled = false;
			}
		}
	}

	/// <summary>
	/// スタート.
	/// </summary>
	IEnumerator Start()
	{
		// Rewinds every tween on the open window so the later slide-in starts from its first
		// frame.
		UIPlayTween[] tweens = OpenWindowObject.GetComponents<UIPlayTween>();
		foreach(UIPlayTween tween in tweens)
		{
			tween.ResetToBeginning(tween.tweenTarget, tween.tweenGroup);
		}
		

		yield return WaitForLoadAsset();

		// Polls once per frame, after assets load, until application data is ready, because the
		// owner level and specs read below come from it.
		while (ApplicationCore.dataReady == false)
		{
			yield return null;
		}

		TopBarSceneWorker topWorker = SceneManager.FindWorker<TopBarSceneWorker>();
		if(topWorker != null)
		{
			// Pushes the help button state and points it at this scene's help page; OnDestroy pops
			// it again, so the two must stay paired.
			topWorker.HelpButton.Push(0);
			topWorker.HelpButton.SetSceneId(UnifiedUrl.Id.CoachingStaffHelp);
		}

		// 設備チェック.
		int res_code = 0;
		{
			bool isLoaded = false;
			// The response handler calls back on every status, so this loop always ends once a
			// response arrives; res_code keeps the server status for the check below.
			RequestGetPreparationTeamfacility((response) =>
			{
				res_code = response.status;
				isLoaded = true;
			});
			while(isLoaded == false)
			{
				yield return null;
			}
		}
		if(res_code != 0)
		{			
			// For a non-zero status, the owner level decides the path. Below the usable level, the
			// caution panel opens and yield break ends Start, so no lists are requested and the
			// side panel never opens. Otherwise the error dialog is shown and setup goes on.
			int usableOwnerLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBallClubBuildingUsableLevel((int)Zentenix.HomeTown.BallClubFacilityType.Support);
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel < usableOwnerLevel)
			{
				SetWildCard(TextWildCard.OWNER_LEVEL, usableOwnerLevel.ToString());
				CautionPanel.SetPanelType(SupportCautionPanel.PanelType.OwnerLvLack,GetText(TextId.SUPPORT_NO_DESTRACTION_TEXT));
				CautionPanel.Open();
				yield break;
			}else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)res_code);
			}
		}

		// 限界突破に必要な野球魂を取得
		{
			bool isLoaded = false;
			// The costs are awaited here, whatever the status, so GetManagerRarityUpCostInfo has
			// its tables before any panel can ask for them.
			RequesGetManagerRarityUpCostInfo((response) =>
			{
				isLoaded = true;
			});
			while(isLoaded == false)
			{
				yield return null;
			}
		}

		//監督情報取得
		{
			bool isLoaded = false;
			// Awaited so that managerId is set before it is passed to SetParameter below.
			RequestGetManagerInfo((response) =>
			{
				isLoaded = true;
			});
			while(isLoaded == false)
			{
				yield return null;
			}
		}
		
		//選手情報取得
		isBatterListEnable = false;
		// The fielder, pitcher and manager card requests all start without waiting. Each flag is
		// cleared just before its request, so the matching Wait method blocks until that callback
		// sets it true.
		ProtocolCommon.GetMiniFieldPlayersList(0, (response) =>
		{
			batterList = MiniCardInfo.ToPlayerInfos(response.fieldPlayers);
			isBatterListEnable = true;
		}, true);

		isPitcherListEnable = false;
		ProtocolCommon.GetMiniPitchersList(0, (response) =>
		{
			pitcherList = MiniCardInfo.ToPlayerInfos(response.pitchers);
			isPitcherListEnable = true;
		}, true);

		//監督情報取得
		isManagerListEnable = false;
		RequestGetManagerCardInfo((response)=>{
			isManagerListEnable = true;
		});

		WindowManager.ChangeTopBarDepth();

		// Closing the side panel ends in OnCloseFinish, which returns to the top scene;
		// supportCenterInfo may still be null here if the facility request failed.
		SidePanel.GetComponent<SupportSidePanel>().onCloseFinish += this.OnCloseFinish;
		SidePanel.GetComponent<SupportSidePanel>().SetSupportCenterInfomation( supportCenterInfo );
		SidePanel.GetComponent<SupportSidePanel>().Open();

		// Only the fielder list is awaited before the panel is set up; the pitcher and manager
		// lists may still be loading, so readers should go through WaitGetPitcherList or
		// WaitGetManagerList.
		yield return WaitGetBatterList();

		yield return StartCoroutine(ActivePlayerPanel.GetComponent<SupportActivePlayerPanel>().SetParameter(batterList,managerId));

		bool revivalOpened = false;
		// The first scene parameter may be a DefaultPanel, which chooses the window to open, or a
		// PlayerInfo, which chooses the player to select below.
		object[] parameters = SceneManager.GetParameter(ScenePattern.SupportCenter_New);
		if(!parameters.IsNullOrEmpty())
		{
			if(parameters[0] is DefaultPanel)
			{
				DefaultPanel defaultPanel = (DefaultPanel)parameters[0];
				if(defaultPanel == DefaultPanel.Revival)
				{
					// The revival path plays the tween on the revival button instead of
					// OpenWindowObject, loads the revival list, then opens the revival panel on
					// the side panel.
					revivalOpened = true;

					SeHandler.Play(SystemSeID.WindowSlideIn);
					GameObject tweenTarget = Root.gameObject.FindChild("Button_WindowOpenRevival");
					yield return StartCoroutine(CoActionTween(tweenTarget));

					yield return StartCoroutine(CoRequestGetRevivalMainInfo());

					SidePanel.GetComponent<SupportSidePanel>().OpenRevivalPanel();
				}
			}
		}
		
		if(!revivalOpened)
		{
			SeHandler.Play(SystemSeID.WindowSlideIn);
			yield return StartCoroutine(CoActionTween(OpenWindowObject));
		}

		// When the first-time description must be shown, the player selection waits until its
		// completion callback; otherwise the player is selected right away.
		if(FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.CoachingStaffRank_2_1))
		{
			FirstDescriptionHelper.FirstDescriptionStart( CommonDefine.SecretaryDescription.CoachingStaffRank_2_1,()=>{
				if(!parameters.IsNullOrEmpty())
				{
					if(parameters[0] is PlayerInfo)
					{
						ActivePlayerPanel.GetComponent<SupportActivePlayerPanel>().SetSelectPlayer((PlayerInfo)parameters[0]);
					}
				}
			});
		}else if(!parameters.IsNullOrEmpty())
		{
			if(parameters[0] is PlayerInfo)
			{
				ActivePlayerPanel.GetComponent<SupportActivePlayerPanel>().SetSelectPlayer((PlayerInfo)parameters[0]);
			}
		}

		// 検診の結果や育成の結果でタウンモデルが非表示にしている可能性がある為シーンが再開する時は表示を戻す.
		if(MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
		{
			// スコープ外でも前景のタウンモデルを表示.
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
		}

		// シーン入った時点でホームタウンは前景で表示する.
		if(MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
		{
			// Restores the home town root display when the prefs flag asks for it, as the camera
			// step above does for the camera.
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
		}

	}

	/// <summary>
	/// マネージャーの限界突破に必要な野球魂を当たしい上限での合計値を取得.
	/// </summary>
	public Zentenix.ProtocolService.Param.RarityUpCostInfo GetManagerRarityUpCostInfo(int rarity,int next_rarity,CommonDefine.ManagerType managerType)
	{
		// Sums the cost of each step from rarity+1 up to next_rarity, but only steps 4 and 5 add
		// anything, taken from index 0 and 1 of the table. For example, rarity 3 and next 5 add
		// entries [0] and [1]; rarity 4 and next 5 add only [1]; when rarity is not below
		// next_rarity, both totals stay 0.
		Zentenix.ProtocolService.Param.RarityUpCostInfo rarityUpCostInfo = new RarityUpCostInfo();
		rarityUpCostInfo.baseball_soul = 0;
		rarityUpCostInfo.yp = 0;
		// Legend managers read legendCostInfo and all others read costInfo; the loop is otherwise
		// the same.
		if(managerType == CommonDefine.ManagerType.Legend)
		{
			for(int i = rarity + 1;i <= next_rarity ; i++)
			{
				if(i == 4)
				{
					rarityUpCostInfo.baseball_soul = rarityUpCostInfo.baseball_soul + getManagerRarityUpCostInfoResponse.legendCostInfo[0].baseball_soul;
					rarityUpCostInfo.yp = rarityUpCostInfo.yp + getManagerRarityUpCostInfoResponse.legendCostInfo[0].yp;
				}
				if(i == 5)
				{
					rarityUpCostInfo.baseball_soul = rarityUpCostInfo.baseball_soul + getManagerRarityUpCostInfoResponse.legendCostInfo[1].baseball_soul;
					rarityUpCostInfo.yp = rarityUpCostInfo.yp + getManagerRarityUpCostInfoResponse.legendCostInfo[1].yp;
				}
			}
		}else
		{
			for(int i = rarity + 1;i <= next_rarity ; i++)
			{
				if(i == 4)
				{
					rarityUpCostInfo.baseball_soul = rarityUpCostInfo.baseball_soul + getManagerRarityUpCostInfoResponse.costInfo[0].baseball_soul;
					rarityUpCostInfo.yp = rarityUpCostInfo.yp + getManagerRarityUpCostInfoResponse.costInfo[0].yp;
				}
				if(i == 5)
				{
					rarityUpCostInfo.baseball_soul = rarityUpCostInfo.baseball_soul + getManagerRarityUpCostInfoResponse.costInfo[1].baseball_soul;
					rarityUpCostInfo.yp = rarityUpCostInfo.yp + getManagerRarityUpCostInfoResponse.costInfo[1].yp;
				}
			}
		}

		return rarityUpCostInfo;
	}

    public override void OnDestroy()
    {
		TopBarSceneWorker topWorker = SceneManager.FindWorker<TopBarSceneWorker>();
		if(topWorker != null)
		{
			// Pops the help button state pushed in Start before the base teardown.
			topWorker.HelpButton.Pop();
		}
        base.OnDestroy();
    }

	//------------------------------------------------------
	///<summary>
	/// チュートリアル用終了
	/// </summary>
	public void GoToShop()
	{
		// Clears the big card player cache, posts the shop menu cue and ends this scene.
		BigCardSceneWorker.ClearCachePlayers();
		PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Shop));
		TerminateScene();
	}

	//------------------------------------------------------
	///<summary>
	/// チュートリアル用終了
	/// </summary>
	public void GoToHomeTown()
	{
		BigCardSceneWorker.ClearCachePlayers();
		// Same as GoToShop but posts the home town menu cue.
		PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
		TerminateScene();
	}


	//------------------------------------------------------
	///<summary>
	/// トップへ戻る
	/// </summary>
	public void GoToMain()
	{
		BigCardSceneWorker.ClearCachePlayers();
		// Ends this scene first and then changes to the top scene.
		TerminateScene();
		SceneManager.ChangeScene(ScenePattern.Top);
	}

	//------------------------------------------------------
	/// <summary>
	/// 閉じるアニメ終了.
	/// </summary>
	/// <param name="element">Element.</param>
	private void OnCloseFinish(UIElement element, object arg)
	{
		// Reached when the side panel's close animation finishes, so closing the panel leaves the
		// scene.
		GoToMain();
	}	

	/// <summary>
	/// Raises the added worker event.
	/// </summary>
	/// <param name="addedWorker">Added worker.</param>
	public override void OnAddedWorker (SceneWorker addedWorker)
	{
		
		base.OnAddedWorker (addedWorker);
		
		if(addedWorker is BigCardSceneWorker)
		{
			//トップバーを画面外に隠す
			WindowManager.ChangeTopBarPosition(new Vector3( 5000f, 0f));
			if(bigCardPlayerInfo != null)
			{
				//選手カード
				BigCardSceneWorker bigCard = addedWorker as BigCardSceneWorker;

				// A playerId of 0 takes the revival-player branch, which uses the Base display;
				// only after that setup is done, and only when rare is 6, is the remaining
				// contract set.
				if(bigCardPlayerInfo.playerId == 0)
				{
					//復活選手用.
					bigCard.SetPlayerInfoExtends(bigCardPlayerInfo, BigCardDispType.Base, ()=>
					{
						if(bigCardPlayerInfo.rare == 6)
						{
							bigCard.SetRemainContract(SupportRevivalPlayerPanel.RevivalContractDays);
						}
					});
				}else
				{
					
					// 通常選手用.
					bigCard.SetPlayerInfoExtends( bigCardPlayerInfo, BigCardDispType.Full);

				}
			}
			else if(bigCardManagerInfo != null)
			{
				//監督カード
				BigCardSceneWorker bigCard = addedWorker as BigCardSceneWorker;
				bigCard.SetManagerInfoExtends( bigCardManagerInfo, BigCardDispType.Full);
			}
		}
	}

	/// <summary>
	/// Raises the removed worker event.
	/// </summary>
	/// <param name="removedWorker">Removed worker.</param>
	public override void OnRemovedWorker (SceneWorker removedWorker)
	{
		base.OnRemovedWorker (removedWorker);
		if(removedWorker is BigCardSceneWorker)
		{
			// Both selections are cleared, so the next big card needs a new setter call before it
			// is added.
			bigCardPlayerInfo = null;
			bigCardManagerInfo = null;
			//トップバーの位置を原点に戻す
			WindowManager.ChangeTopBarPosition(new Vector3( 0f, 0f));
		}
	}
	//------------------------------------------------------
	/// <summary>
	/// 監督指定を要求する.
	/// </summary>
	private void RequestGetManagerInfo(System.Action<GetManagerInfo.Response> onAction)
	{
		GetManagerInfo request = new GetManagerInfo();
		request.request.gameType = 0;
		// Asks for the assigned manager of the current team with gameType 0.
		request.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
		ProtocolManager.Request(request);
		request.onReceiveResponse += (s) =>
		{
			GetManagerInfo.Response response = s.responseObject as GetManagerInfo.Response;
			if(response.status == (int)StatusCode.SUCCESS)
			{
				// On failure managerId keeps its earlier value, and the dialog below reports the
				// status.
				managerId = response.managerId;
			}else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status);
			}

			// The callback runs on success and on failure alike, so waiting callers always resume.
			if (onAction != null) onAction.Invoke(response);
		};
	}

	//------------------------------------------------------
	/// <summary>
	/// 野球魂と現在の限界突破段階で必要になる当たしい上限値を要求する.
	/// </summary>
	private void RequesGetManagerRarityUpCostInfo(System.Action<GetManagerRarityUpCostInfo.Response> onAction)
	{
		GetManagerRarityUpCostInfo request = new GetManagerRarityUpCostInfo();

		ProtocolManager.Request(request);
		request.onReceiveResponse += (s) =>
		{
			GetManagerRarityUpCostInfo.Response response = s.responseObject as GetManagerRarityUpCostInfo.Response;
			if(response.status == (int)StatusCode.SUCCESS)
			{
				// Keeps the whole response so GetManagerRarityUpCostInfo can index its cost tables
				// later.
				getManagerRarityUpCostInfoResponse = response;
			}else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status);
			}

			if (onAction != null) onAction.Invoke(response);
		};
	}

	//------------------------------------------------------
	/// <summary>
	/// 監督カードのリストを要求する.
	/// </summary>
	private void RequestGetManagerCardInfo(System.Action<GetManagerCardInfo.Response> onAction)
	{
		GetManagerCardInfo request = new GetManagerCardInfo();
		request.request.gameType = 0;
		
		ProtocolManager.Request(request);
		request.onReceiveResponse += (s) =>
		{
			GetManagerCardInfo.Response response = s.responseObject as GetManagerCardInfo.Response;
			if(response.status == (int)StatusCode.SUCCESS)
			{ 
				// The list is rebuilt from scratch on each success, and each card is paired with
				// the spec found by its planLineId; on failure the previous list stays as it was.
				managerList = new List<ManagerCard> ();

				foreach (ManagerCardInfo info in response.managerCards) {
					ManagerCard param = new ManagerCard ();
					param.info = info;
					param.spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(info.planLineId);
					managerList.Add (param);;
				}
			}else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status);
			}

			if (onAction != null) onAction.Invoke(response);
		};
	}

	//------------------------------------------------------
	/// <summary>
	/// 復活選手のリストを要求する.
	/// </summary>
	private void RequestGetRevivalMainInfo(System.Action<GetRevivalMainInfo.Response> onAction)
	{
		GetRevivalMainInfo request = new GetRevivalMainInfo();
		request.request.type = (int)Zentenix.Define.RevivalPlayerInfo.Type.Normal; 

		ProtocolManager.Request(request);
		request.onReceiveResponse += (s) =>
		{
			GetRevivalMainInfo.Response response = s.responseObject as GetRevivalMainInfo.Response;
			
			if(response.status == (int)StatusCode.SUCCESS)
			{
				// Replaces the whole revival list with the server's list before the rarity of each
				// entry is rewritten.
				revivalList = response.revivalPlayerInfos;

				foreach(RevivalPlayerInfo revivalPlayerInfo in revivalList)
				{
					// Every revival player is given the revival rarity RS (the one legend cards show), whatever the server sent.
					revivalPlayerInfo.revivalPlayer.rare = (int)CommonDefine.Rarity.RS;
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status);
			}

			if (onAction != null) onAction.Invoke(response);
		};
	}

	//------------------------------------------------------
	/// <summary>
	/// サポートセンターの設備情報を要求する.
	/// </summary>
	private void RequestGetPreparationTeamfacility(System.Action<GetPreparationTeamfacility.Response> onAction)
	{
		GetPreparationTeamfacility request = new GetPreparationTeamfacility();

		request.request.type = (int)Zentenix.HomeTown.BallClubFacilityType.Support;
		
		ProtocolManager.Request(request);
		request.onReceiveResponse += (s) =>
		{
			GetPreparationTeamfacility.Response response = s.responseObject as GetPreparationTeamfacility.Response;
			
			// This handler shows no dialog on failure and leaves supportCenterInfo unchanged;
			// Start reacts to the status through res_code instead.
			if(response.status == (int)StatusCode.SUCCESS)
			{
				supportCenterInfo = new SupportCenterInfo();
				supportCenterInfo.spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSupportCenterLevelSpec(response.level);
				supportCenterInfo.progress = response.conditions;
			}
			else
			{
			}

			if (onAction != null) onAction.Invoke(response);
		};
	}
	//-------------------------------------------
	/// <summary>
	/// サポートセンター情報を返却する.
	/// </summary>
	/// <returns>The supportCenter infomation.</returns>
	public SupportCenterInfo GetSupportCenterInfomation()
	{
		return supportCenterInfo;
	}

	//-------------------------------------------
	/// <summary>
	/// ビックカードのセット（選手）.
	/// </summary>
	public void SetBigCardPlayerInfo(PlayerInfo player)
	{
		// Clears the manager selection so OnAddedWorker shows this player.
		bigCardPlayerInfo = player;
		bigCardManagerInfo = null;
	}

	//-------------------------------------------
	/// <summary>
	/// ビックカードのセット（監督）.
	/// </summary>
	public void SetBigCardManagerInfo(ManagerCard manager)
	{
		// Clears the player selection so OnAddedWorker shows this manager.
		bigCardManagerInfo = manager;
		bigCardPlayerInfo = null;
	}

	/// <summary>
	/// 選手のリストを部分的に取得、差し替える.
	/// </summary>
	public IEnumerator RefleshPlayerList(PlayerInfo player)
	{
		// Fetches one player by id and picks the list by the returned type: Batter goes to
		// batterList, any other type to pitcherList. The first entry with the same playerId is
		// replaced with a deep copy, a missing id leaves the lists unchanged, and both lists are
		// then pushed to the panel.
		List<PlayerInfo> playerInfos = new List<PlayerInfo> ();

		List<long> playerIds = new List<long> ();
		playerIds.Add (player.playerId);

		bool isLoaded = false;
		ProtocolCommon.GetPlayersList(playerIds, (response) =>
		{
			playerInfos = response.players;
			isLoaded = true;
		});
		while(isLoaded == false)
		{
			yield return null;
		}

		// Only the first returned player is used, since a single id was requested.
		if(playerInfos[0].type == (int)Position.Batter)
		{
			for(int i = 0; i < batterList.Count; ++i)
			{
				if(batterList[i].playerId == playerInfos[0].playerId)
				{
					batterList[i] = DeepCopyUtils.DeepCopy(playerInfos[0]) as PlayerInfo;
					break;
				}
			}
		}else
		{
			for(int i = 0; i < pitcherList.Count; ++i)
			{
				if(pitcherList[i].playerId == playerInfos[0].playerId)
				{
					pitcherList[i] = DeepCopyUtils.DeepCopy(playerInfos[0]) as PlayerInfo;
					break;
				}
			}
		}

		yield return StartCoroutine(ActivePlayerPanel.GetComponent<SupportActivePlayerPanel>().RefleshPlayerList(batterList,pitcherList));
	}

	/// <summary>
	/// 野手のみの再取得.
	/// </summary>
	public IEnumerator RefleshFielderPlayerList()
	{
		bool isLoaded = false;
		// Replaces the whole fielder list with a fresh full list rather than mini entries, then
		// pushes both lists to the panel.
		ProtocolCommon.GetFieldPlayerList((response) =>
		{
			batterList = response.fieldPlayers;
			isLoaded = true;
		});
		while(isLoaded == false)
		{
			yield return null;
		}
		yield return StartCoroutine(ActivePlayerPanel.GetComponent<SupportActivePlayerPanel>().RefleshPlayerList(batterList,pitcherList));
	}

	/// <summary>
	/// 投手のみの再取得.
	/// </summary>
	public IEnumerator RefleshPitcherPlayerList()
	{
		bool isLoaded = false;
		// Same as RefleshFielderPlayerList, but it replaces the pitcher list.
		ProtocolCommon.GetPitchersList((response) =>
		{
			pitcherList = response.pitchers;
			isLoaded = true;
		});
		while(isLoaded == false)
		{
			yield return null;
		}
		yield return StartCoroutine(ActivePlayerPanel.GetComponent<SupportActivePlayerPanel>().RefleshPlayerList(batterList,pitcherList));
	}

	/// <summary>
	/// 監督のリストを取得し、差し替える.
	/// </summary>
	public IEnumerator RefleshManagerList()
	{
		bool isLoaded = false;
		// RequestGetManagerCardInfo rebuilds managerList; the wait ends on any status, and the
		// panel then receives whatever list is stored.
		RequestGetManagerCardInfo((response)=>
		{
			isLoaded = true;
		});
		while(isLoaded == false)
		{
			yield return null;
		}
		
		yield return StartCoroutine(ActivePlayerPanel.GetComponent<SupportActivePlayerPanel>().RefleshManagerList(managerList));
	}

	/// <summary>
	/// 復活選手の再取得.
	/// </summary>
	public IEnumerator RefleshRevivalPlayerList()
	{
		bool isLoaded = false;
		// Re-fetches the revival list, even when the panel is already filled, and updates the
		// panel with it.
		RequestGetRevivalMainInfo((response)=>
		{
			isLoaded = true;
		});
		while(isLoaded == false)
		{
			yield return null;
		}
		RevivalPlayerPanel.GetComponent<SupportRevivalPlayerPanel>().UpdateParameter(revivalList);
	}

	//野手情報取得待ち
	public IEnumerator WaitGetBatterList()
	{	
		// Ends once Start's fielder request has called back; since the flag starts false, a caller
		// that arrives before Start waits as well.
		while(isBatterListEnable == false)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Set true only by the fielder callback in Start; the Reflesh methods leave it as it is.
	/// </summary>
	bool isBatterListEnable					= false;
	public List<PlayerInfo> GetBatterList()
	{
		return batterList;
	}

	//投手情報取得待ち
	public IEnumerator WaitGetPitcherList()
	{	
		while(isPitcherListEnable == false)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Set true only by the pitcher callback in Start.
	/// </summary>
	bool isPitcherListEnable					= false;
	public List<PlayerInfo> GetPitcherList()
	{
		return pitcherList;
	}

	//監督情報取得待ち
	public IEnumerator WaitGetManagerList()
	{	
		while(isManagerListEnable == false)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Set true only by the manager card callback in Start.
	/// </summary>
	bool isManagerListEnable				= false;
	public List<ManagerCard> GetManagerList()
	{
		return managerList;
	}
	
    /// <summary>
    /// Null until a revival request has succeeded.
    /// </summary>
    public List<RevivalPlayerInfo> GetRevivalList()
    {
        return revivalList;
    }

	/// <summary>
	/// 復活 - パネルオープン処理.
	/// </summary>
	public IEnumerator OnRevivalListIn(GameObject obj)
	{
		// Loads the revival list if needed, then starts the tween without waiting for it and plays
		// the slide-in sound.
		yield return StartCoroutine(CoRequestGetRevivalMainInfo());
			
		StartCoroutine(CoActionTween(obj));
		SeHandler.Instance.Play(SystemSeID.WindowSlideIn);
	}

	/// <summary>
	/// 復活情報リクエスト.
	/// </summary>
	/// <returns></returns>
	private IEnumerator CoRequestGetRevivalMainInfo()
	{
		SupportRevivalPlayerPanel revivalPlayerPanel = RevivalPlayerPanel.GetComponent<SupportRevivalPlayerPanel>();

		// The request and SetParameter run only while the panel is not open-ready, so reopening a
		// filled panel makes no new request.
		if(!revivalPlayerPanel.IsOpenReady())
		{
			bool isBusy = true;
			RequestGetRevivalMainInfo((response)=>
			{
				isBusy = false;
			});
			while(isBusy)
			{
				yield return null;
			}

			// Fills the panel from revivalList as it stands after the wait; a failed request
			// leaves whatever value it had before.
			yield return StartCoroutine(revivalPlayerPanel.SetParameter(revivalList));
		}
	}
}
}
