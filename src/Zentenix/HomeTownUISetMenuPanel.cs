/*
 * Drives the town's context menu for laying roads, removing roads, and selecting, moving, placing
 * or restoring buildings, tracked as a SetMenuState value. Button clicks and cues from the
 * HomeTownUI and TownDraw streams move that state. Each assignment of a state other than None
 * blocks input, lets ChangeViewData pick the tween groups and texts for the new state, then plays
 * them one after another in ContinuityTween before input is allowed again. Clicks mostly post cues
 * back to the town drawing and the bottom menu bar rather than acting directly. Facility data that
 * arrives with cues is kept in fields for later clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	public class HomeTownUISetMenuPanel : UIElement, ICueReceiver<HomeTownUICue>, ICueReceiver<TownDrawCue> {
		public enum SetMenuState {
			None,
			SelectBuildRoadStart,
			SelectBuildRoadEnd,
			SelectRoad,
			SelectRemoveRoadStart,
			SelectRemoveRoadEnd,
			SelectBuilding,
			MoveBuilding,
			CreateBuilding,
			SelectBuildFromDepot,
		}
#region Param.

		/// <summary>
		/// Serializable group of inspector-assigned widgets for one menu section; the Open and
		/// Close tween groups are what ChangeViewData and the close paths queue to show or hide the
		/// section.
		/// </summary>
		[System.Serializable]
		public class RoadItemBase {
			public GameObject Parent;
			public UILabel Mess;
			public GameObject Icon;
			public UIButtonCustom Ok;
			public UIButtonCustom Cancel;
			public UIPlayTween OpenGroup;
			public UIPlayTween CloseGroup;
		}
		[System.Serializable]
		public class RemoveRoadStartItem {
			public GameObject StartPanel;
			public UIButtonCustom Ok;
			public UIButtonCustom Cancel;
			public UIPlayTween OpenGroup;
			public UIPlayTween CloseGroup;
		}
		[System.Serializable]
		public class BuildingSelectItem {
			public GameObject Parent;
			public UIButtonCustom Detail;
			public UIButtonCustom LevelUp;
			public GameObject LevelUpMax;
			public UIButtonCustom Move;
			public UIButtonCustom Depot;
			public UIButtonCustom Close;
			public UILabel Mess;
			public UIPlayTween OpenGroup;
			public UIPlayTween CloseGroup;
		}
		[System.Serializable]
		public class BuildingBaseItem {
			public GameObject Parent;
			public UIButtonCustom Rotation;
			public UIButtonCustom Ok;
			public UIButtonCustom Cancel;
			public UIPlayTween OpenGroup;
			public UIPlayTween CloseGroup;
		}
#endregion
		public static bool IsPlayingAnimation = false;
        /// <summary>
        /// Static, so every instance of the panel reads and writes the same state, and its value
        /// outlives a destroyed panel unless OnDestroy resets it.
        /// </summary>
        public static SetMenuState _State;
        public SetMenuState MenuState {
			get { return _State; }
			set {
				_State = value;
				// None only records the state: no tweens play and Basic.AllowInput is left
				// untouched, so callers that need input back must set it themselves, as
				// CancelRemovePathWait does.
				if ( value == SetMenuState.None ) {
					return ;
				}
				// Input stays blocked from here until the last queued tween finishes and the
				// completion callback re-enables it.
				Basic.AllowInput = false;
				// ChangeViewData calls back synchronously with the tweens for the new state, which
				// ContinuityTween then plays in sequence.
				ChangeViewData( ( actionTweens ) => {
					StartCoroutine( ContinuityTween( actionTweens, ()=> {
						Basic.AllowInput = true;
					}));
				});
			}
		}
		public RoadItemBase BuildRoadItem;
		public RemoveRoadStartItem RemoveRoadSelect;
		public RoadItemBase RemoveRoadItem;
		public BuildingSelectItem BuildingSelect;
		public BuildingBaseItem BuildingItem;
		Cue.CallBackTable<HomeTownUICue> callBackTableUI;
		Cue.CallBackTable<TownDrawCue> callBackTableTD;
		GetFacilityDetail facilityDetail;
		FacilityList facilityList;
		InstitutionFinishedListItem.FacilityItem facilityItem;
		ApplicationModel model;
        /// <summary>
        /// Shared by every ContinuityTween coroutine; each coroutine adds its current tween and
        /// waits only until that same tween has been removed again.
        /// </summary>
        List<UIPlayTween> playingTweens = new List<UIPlayTween>();
		void Start() {
			// Registers for both cue streams; the callback tables that route their ids are built
			// lazily on the first cue of each type.
			AddCueReceiver( Cue.Stream.HomeTownUI, this );
			AddCueReceiver( Cue.Stream.TownDraw, this );
			model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			// Every button in this array routes to the single OnClick handler, which tells them
			// apart through UIButton.current.
			UIButton[] buttons = {
				BuildRoadItem.Ok,
				BuildRoadItem.Cancel,
				RemoveRoadItem.Ok,
				RemoveRoadItem.Cancel,
				RemoveRoadSelect.Ok,
				RemoveRoadSelect.Cancel,
				BuildingSelect.Detail,
				BuildingSelect.LevelUp,
				BuildingSelect.Move,
				BuildingSelect.Depot,
				BuildingSelect.Close,
				BuildingItem.Rotation,
				BuildingItem.Ok,
				BuildingItem.Cancel
			};
			UIButtonDelegater.DelegateAddAll( OnClick, buttons );
		}
		public override void OnDestroy() {
			base.OnDestroy();
			RemoveCueReceiver( this );
			// Clears the shared static state so a later panel does not start in the state this one
			// was left in.
			MenuState = SetMenuState.None;
		}
		void Update() {
			// 設置 or 移動 ボタンの中でも配置可能かをチェック
			if ( MenuState == SetMenuState.MoveBuilding ||
			     MenuState == SetMenuState.CreateBuilding ||
			     MenuState == SetMenuState.SelectBuildFromDepot ) {
				// Polled every frame because placement validity changes while the building is
				// dragged; Ok stays disabled whenever the town drawing reports the spot as not
				// buildable.
				BuildingItem.Ok.isEnabled = TownDrawSceneWorker.IsBuildOk;
			}
		}
		// ボタン リスナー
		void OnClick() {
			// Exactly one branch runs per click, matched by reference against UIButton.current; a
			// button not listed here does nothing.
			if ( UIButton.current == BuildRoadItem.Ok ) {
				// 道を敷く 確定
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.DecidePutPath )
				         	.With( TownDrawModeType.CreatePath ) );
					
				// ヘルプボタンを表示させる
				TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
				if ( worker != null ) {
					worker.HelpButton.Pop();
				}
				
				// SE
				SeHandler.Instance.Play( 0 );
			} else
			if ( UIButton.current == BuildRoadItem.Cancel ) {
				// 道を敷く キャンセル
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelPutPath ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				
				// SE
				SeHandler.Instance.Play( 1 );
				
				// ヘルプボタンを表示させる
				TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
				if ( worker != null ) {
					worker.HelpButton.Pop();
				}
			} else
			if ( UIButton.current == RemoveRoadSelect.Ok ) {
				// 削除対象の道を選択
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectRemoveRoadButton ) );

				// Moves from the road selection prompt to start-point picking; ChangeViewData
				// closes RemoveRoadSelect and opens RemoveRoadItem with Ok disabled.
				MenuState = SetMenuState.SelectRemoveRoadStart;

				// SE
				SeHandler.Instance.Play( 0 );
			} else
			if ( UIButton.current == RemoveRoadSelect.Cancel ) {
				// パスの削除開始待ち : キャンセルボタンで処理はキャンセル
				CancelRemovePathWait( false );
				
				// SE
				SeHandler.Instance.Play( 1 );
			} else
			if ( UIButton.current == RemoveRoadItem.Ok ) {
				// 道を除去する 確定
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.DecidePutPath )
				         	.With( TownDrawModeType.RemovePath ) );
				SeHandler.Instance.Play( 0 );
			} else
			if ( UIButton.current == RemoveRoadItem.Cancel ) {
				// 道を除去する キャンセル
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelPutPath ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				
				// SE
				SeHandler.Instance.Play( 1 );
			} else
			if ( UIButton.current == BuildingSelect.Detail ) {
				// 施設情報窓を表示
				var sendData = new InstitutionInformationPanel.SendData( InstitutionInformationPanel.WindowType.ToDepot, facilityDetail );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenInstitutionInfo).With(sendData));

                // SE
                SeHandler.Instance.Play( 0 );
			} else
			if ( UIButton.current == BuildingSelect.LevelUp ) {
				// 施設レベルアップ窓を表示
				WindowManager.InputGuard( true );
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.OpenLevelUpInfo )
				         	.With( facilityDetail ) );

				// SE
				SeHandler.Instance.Play( 0 );
			} else
			if ( UIButton.current == BuildingSelect.Move ) {
				// 施設の移動モード開始
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectMoveBuilding )
				         	.With( facilityDetail ) );

				// ChangeViewData for MoveBuilding closes the selection menu and then opens the
				// placement menu, in that order.
				MenuState = SetMenuState.MoveBuilding;
				
				// SE
				SeHandler.Instance.Play( 0 );
			} else
			if ( UIButton.current == BuildingSelect.Depot ) {
				// 本部へ収納
				WindowManager.InputGuard( true );

				// SE
				SeHandler.Instance.Play( 0 );

				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.OpenToDepotPanel )
				         	.With( facilityDetail ) );
			} else
			if ( UIButton.current == BuildingSelect.Close ) {
				// 施設の表示キャンセル
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));

                // SE
                SeHandler.Instance.Play( 1 );
			} else
			if ( UIButton.current == BuildingItem.Ok ) {
				// The confirmation cue depends on which placement state opened this menu:
				// MoveBuilding confirms a move, CreateBuilding sends the stored FacilityList's mp,
				// and SelectBuildFromDepot sends the stored depot item.
				if ( MenuState == SetMenuState.MoveBuilding ) {
					// 施設の移動モード 確定
					PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.DecideMoveBuilding ) );

					// SE
					SeHandler.Instance.Play( 0 );
				} else
				if ( MenuState == SetMenuState.CreateBuilding ) {
					// 施設の配置モード 確定
					PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.DecideCreateBuilding )
					         	.With( facilityList.mp ) );

					// SE
					SeHandler.Instance.Play( 0 );
				} else
				if ( MenuState == SetMenuState.SelectBuildFromDepot ) {
					PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.DecideBuildFromDepot )
					         	.With( facilityItem ) );
					SeHandler.Instance.Play( 0 );
				}

                // Sent for every Ok press, including when the state is none of the three placement
                // states.
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
			} else
			if ( UIButton.current == BuildingItem.Cancel ) {
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.CancelMoveBuilding )
				         	.With( TownDrawModeType.Normal ) );

                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));

				// SE
				SeHandler.Instance.Play( 1 );
			} else
			if ( UIButton.current == BuildingItem.Rotation ) {
				// 施設の移動中 向きを設定
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectBuildingRotation ) );

				// SE
				SeHandler.Instance.Play( 0 );
			}
		}
		public void OnReceivedCue( HomeTownUICue cue ) {
			if ( callBackTableUI == null ) {
				// Maps each cue id to a handler once; ids not in the table are passed to Execute
				// unmatched.
				callBackTableUI = new Cue.CallBackTable<HomeTownUICue>{
					{ HomeTownUICue.Id.SelectRoadButton, OnReceivedCue_SelectRoadButton },
					{ HomeTownUICue.Id.SelectRoad, OnReceivedCue_SelectRoad },
					{ HomeTownUICue.Id.OpenSelectBuilding, OnReceivedCue_OpenSelectBuilding },
					{ HomeTownUICue.Id.OpenCreateBuilding, OnReceivedCue_OpenCreateBuilding },
					{ HomeTownUICue.Id.SelectedBuildingMenuActive, (x) => { bool onOpen = (bool)x.parameter; SelectedBuildingMenuActive( onOpen ); } },
					{ HomeTownUICue.Id.CancelRemovePathWait, (x) => CancelRemovePathWait( true ) },
					{ HomeTownUICue.Id.SelectMoveFacilityToDepot, OnReceivedCue_SelectMoveFacilityToDepot },
					{ HomeTownUICue.Id.CloseUISetMenu, OnReceivedCue_CloseUISetMenu },
				};
			}
			callBackTableUI.Execute( cue );
		}
		void OnReceivedCue_SelectRoad( HomeTownUICue cue ) {
			// Guard so a repeated road selection does not replay the open tween or block input
			// again.
			if ( MenuState == SetMenuState.SelectRoad ) {
				return ;
			}
			MenuState = SetMenuState.SelectRoad;
		}
		void OnReceivedCue_SelectRoadButton( HomeTownUICue cue ) {
			MenuState = SetMenuState.SelectBuildRoadStart;
		}
		void OnReceivedCue_OpenCreateBuilding( HomeTownUICue cue ) {
			MenuState = SetMenuState.CreateBuilding;
			// The cue parameter must be a FacilityList; it is kept for the DecideCreateBuilding
			// cue that the Ok button posts later.
			facilityList = (FacilityList)cue.parameter;
			SetBuildingData( facilityList.facilityId );
		}
		void OnReceivedCue_OpenSelectBuilding( HomeTownUICue cue ) {
			// Stays false unless the parameter is a GetFacilityDetail whose buildStatus is 0; in
			// that case Detail, LevelUp, Move and Depot are all disabled below.
			bool changeLevelUpMode = false;
			if ( cue.parameter is GetFacilityDetail ) {
				facilityDetail = (GetFacilityDetail)cue.parameter;
				SetBuildingData( facilityDetail.response.facilityId );
				
				changeLevelUpMode = (facilityDetail.response.buildStatus == 0);
			}
			
			// Set before the button states below, because the setter runs ChangeViewData
			// synchronously and that writes LevelUp.isEnabled, which the next lines then replace.
			MenuState = SetMenuState.SelectBuilding;

			BuildingSelect.Detail.isEnabled = changeLevelUpMode;
			
			BuildingSelect.LevelUp.isEnabled = changeLevelUpMode;
			bool isLevelUp = false;
			if ( changeLevelUpMode ) {
				// isLevelUp true means the LevelUpMax marker is shown in place of the LevelUp
				// button, which starts out true when levelCost.level is 0.
				isLevelUp = (facilityDetail.response.levelCost.level == 0);
				
				
                // Conditions of type 10 and 11 supply the grade and grade-level thresholds; a
                // missing condition counts as 0, and int.Parse throws if a value is not an
                // integer.
                var condGrade = facilityDetail.response.levelCost.conditions.Find( x => x.type == 10);
                var condLeavel = facilityDetail.response.levelCost.conditions.Find(x => x.type == 11);
                int gradeType = (condGrade != null) ? int.Parse(condGrade.value) : 0;
                int leavelType = (condLeavel != null) ? int.Parse(condLeavel.value) : 0;
                var info = MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo;
                // True if the player's grade is above the threshold, or at least equal with a high
                // enough grade level. Example: thresholds 3 and 5 with grade 3, level 4 give 3>3
                // false and 4>=5 false, so false.
                bool result
                    = (info.grade > gradeType) ||
                         ((info.grade >= gradeType) && (info.grade_level >= leavelType));
				
				// Also switches to LevelUpMax when some type 1 condition has value 0 and the grade
				// requirement above is not met.
				if ( isLevelUp == false ) {
					// 解放条件の中で、使用可能な本部がない状態で、リミットに達している場合は表示制限を掛ける。
					isLevelUp
						= ( facilityDetail.response.levelCost.conditions.FindAll( x => x.type == 1 && int.Parse( x.value ) == 0 ).Count > 0 ) &&
						(!result);
				}
			}
			// LevelUp and LevelUpMax are toggled in opposite directions, so exactly one of the two
			// is active.
			global::NGUITools.SetActive( BuildingSelect.LevelUp.gameObject, !isLevelUp );
			global::NGUITools.SetActive( BuildingSelect.LevelUpMax, isLevelUp );
			
			// 施設移動
			BuildingSelect.Move.isEnabled = changeLevelUpMode;
			
			// 本部に収容
			BuildingSelect.Depot.isEnabled = changeLevelUpMode;
		}
		void OnReceivedCue_SelectMoveFacilityToDepot( HomeTownUICue cue ) {
			// The cue parameter must be an InstitutionFinishedListItem.FacilityItem; it is stored
			// for the DecideBuildFromDepot cue sent when Ok is pressed.
			facilityItem = (InstitutionFinishedListItem.FacilityItem)cue.parameter;
			MenuState = SetMenuState.SelectBuildFromDepot;
		}
		public void OnReceivedCue( TownDrawCue cue ) {
			if ( callBackTableTD == null ) {
				callBackTableTD = new Cue.CallBackTable<TownDrawCue>{
					{ TownDrawCue.Id.SelectedPutPath, OnReceivedCue_SelectedPutPath },
					{ TownDrawCue.Id.SelectedPutPathEnd, OnReceivedCue_SelectedPutPathEnd },
				};
			}
			callBackTableTD.Execute( cue );
		}
		void OnReceivedCue_SelectedPutPath( TownDrawCue cue ) {
			// The parameter is unboxed as int before the enum conversion, so it has to be a boxed
			// int; a boxed TownDrawModeType would fail this cast.
			TownDrawModeType modeType = (TownDrawModeType)(int)cue.parameter;
			if ( modeType == TownDrawModeType.CreatePath ) {
				// 道を敷く : 2点以上が指定された
				MenuState = SetMenuState.SelectBuildRoadEnd;
			} else
			if ( modeType == TownDrawModeType.RemovePath ) {
				// 道を除去する : 2点以上が指定された
				MenuState = SetMenuState.SelectRemoveRoadEnd;
			}
		}
		void OnReceivedCue_SelectedPutPathEnd( TownDrawCue cue ) {
			// Ok was disabled when the start state opened; it becomes pressable only after the
			// drawing reports the path end for the current end state.
			if ( MenuState == SetMenuState.SelectBuildRoadEnd ) {
				// 道を敷く : 確定
				BuildRoadItem.Ok.isEnabled = true;
			} else
			if ( MenuState == SetMenuState.SelectRemoveRoadEnd ) {
				// 道を除去する : 確定
				RemoveRoadItem.Ok.isEnabled = true;
			}
		}
		void OnReceivedCue_CloseUISetMenu( HomeTownUICue cue ) {
			// Closes whichever menu belongs to the current state, cancels the matching town
			// drawing mode and reopens the bottom menu bar.
			if ( _State == SetMenuState.SelectBuildRoadStart || _State == SetMenuState.SelectBuildRoadEnd ) {
				var tweens = new List<UIPlayTween>() { BuildRoadItem.CloseGroup };
				// Input is re-enabled at once and again when the close tween ends, so a state that
				// blocked input does not keep it blocked.
				Basic.AllowInput = true;
				StartCoroutine( ContinuityTween( tweens, ()=> { Basic.AllowInput = true; } ) );
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelPutPath ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				SeHandler.Instance.Play( 1 );
				
				// ヘルプボタンを表示させる
				TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
				if ( worker != null ) {
					worker.HelpButton.Pop();
				}
			} else
			if ( _State == SetMenuState.SelectRoad ) {
				// The road selection prompt closes through the animated path, which also posts the
				// cancel cues and resets the state.
				CancelRemovePathWait( true );
				SeHandler.Instance.Play( 1 );
			} else
			if ( _State == SetMenuState.SelectRemoveRoadStart || _State == SetMenuState.SelectRemoveRoadEnd ) {
				var tweens = new List<UIPlayTween>() { RemoveRoadItem.CloseGroup };
				Basic.AllowInput = true;
				StartCoroutine( ContinuityTween( tweens, ()=> { Basic.AllowInput = true; } ) );
				
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelPutPath ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				SeHandler.Instance.Play( 1 );
			} else
			if ( _State == SetMenuState.SelectBuilding ) {
				// SelectedBuildingMenuActive picks BuildingSelect's close group here because the
				// state is still SelectBuilding.
				SelectedBuildingMenuActive(false);
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				SeHandler.Instance.Play( 1 );
			} else
			if ( _State == SetMenuState.MoveBuilding ||
			     _State == SetMenuState.CreateBuilding ||
			     _State == SetMenuState.SelectBuildFromDepot ) {
				// In these states SelectedBuildingMenuActive closes BuildingItem's group, the
				// placement menu.
				SelectedBuildingMenuActive(false);
			
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.CancelMoveBuilding )
				         	.With( TownDrawModeType.Normal ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				SeHandler.Instance.Play( 1 );
			}
		}
		void ChangeViewData( System.Action<List<UIPlayTween>> action = null ) {
			var actionTweens = new List<UIPlayTween>();
			// Only one branch matches; None falls through and yields an empty list, so no tween
			// plays.
			if ( MenuState == SetMenuState.SelectBuildRoadStart ) {
				// 道を敷く : 始点を選択する
				actionTweens.Add( BuildRoadItem.OpenGroup );
				BuildRoadItem.Mess.text = GetText( TextId.HOMETOWN_BUILD_ROAD_START );
				// Disabled until OnReceivedCue_SelectedPutPathEnd reports a usable end point.
				BuildRoadItem.Ok.isEnabled = false;
			} else
			if ( MenuState == SetMenuState.SelectBuildRoadEnd ) {
				// 道を敷く : 次点を選択する
				actionTweens.Add( BuildRoadItem.CloseGroup );
				// Close then open replays the same group, so the panel visibly refreshes for the
				// new message.
				actionTweens.Add( BuildRoadItem.OpenGroup );
				BuildRoadItem.Mess.text = GetText( TextId.HOMETOWN_BUILD_ROAD_END );
			} else
			if ( MenuState == SetMenuState.SelectRoad ) {
				// 道を除去する : 選択
				actionTweens.Add( RemoveRoadSelect.OpenGroup );
			} else
			if ( MenuState == SetMenuState.SelectRemoveRoadStart ) {
				// 道を除去する : 始点の選択
				actionTweens.Add( RemoveRoadSelect.CloseGroup );
				actionTweens.Add( RemoveRoadItem.OpenGroup );
				RemoveRoadItem.Mess.text = GetText( TextId.HOMETOWN_REMOVE_ROAD_START );
				RemoveRoadItem.Ok.isEnabled = false;
			} else
			if ( MenuState == SetMenuState.SelectRemoveRoadEnd ) {
				// 道を除去する : 終点の選択
				actionTweens.Add( RemoveRoadItem.CloseGroup );
				actionTweens.Add( RemoveRoadItem.OpenGroup );
				RemoveRoadItem.Mess.text = GetText( TextId.HOMETOWN_REMOVE_ROAD_END );
			} else
			if ( MenuState == SetMenuState.SelectBuilding ) {
				// 選択施設
				actionTweens.Add( BuildingSelect.OpenGroup );
				// Replaced by OnReceivedCue_OpenSelectBuilding right after the setter returns.
				BuildingSelect.LevelUp.isEnabled = !(facilityDetail.response.levelCost.level == 0);
			} else
			if ( MenuState == SetMenuState.MoveBuilding ) {
				// 移動施設
				actionTweens.Add( BuildingSelect.CloseGroup );
				actionTweens.Add( BuildingItem.OpenGroup );
			} else
			if ( MenuState == SetMenuState.CreateBuilding ) {
				// 設置施設
				actionTweens.Add( BuildingItem.OpenGroup );
			} else
			if ( MenuState == SetMenuState.SelectBuildFromDepot ) {
				// 逆移動施設
				actionTweens.Add( BuildingItem.OpenGroup );
			}
			
			// Runs synchronously, so the callback receives the list before the setter returns.
			action.Call( actionTweens );
		}
		IEnumerator ContinuityTween( List<UIPlayTween> tweens, System.Action action = null ) {
			// Refers to the shared field, not a copy, so concurrent coroutines add to and remove
			// from the same list.
			var waitTweens = playingTweens;
			foreach ( var tween in tweens ) {
				var current = tween;
				waitTweens.Add( current );
				// The one-shot finish handler removes this tween, which is the signal the wait
				// loop below watches for.
				EventDelegate.Add( current.onFinished, () => waitTweens.Remove( current ), true );
				current.Play( true );
				// Polls once per frame, so the next tween starts only after the previous one
				// finished. Example: [CloseGroup, OpenGroup] plays the close fully, then the open,
				// then action.
				while ( waitTweens.Contains( current ) ) {
					yield return null;
				}
			}
			
			action.Call();
		}
		void SetBuildingData( int facilityId ) {
			// If no spec is found, the label keeps its previous text.
			var buildingSpec = model.GetCapitalizedBuildingSpec( facilityId );
			if ( buildingSpec != null ) {
				// Company name, a space, the localized level text and the level number; a
				// non-empty category name is then prefixed in the gothic parentheses style.
				string buildName = buildingSpec.CompanyName + " " + GetText( TextId.COMM_PARAMETER_LEVEL ) + buildingSpec.Level;
				string categoryName = BuildingUtility.GetCotegoryName( (CommonDefine.TownType)buildingSpec.Category );
				if ( categoryName != string.Empty ) {
					buildName = HomeTownUIUtility.GothicParenthesesStyle( categoryName ) + buildName;
				}
				BuildingSelect.Mess.text = buildName;
			}
		}
		void SelectedBuildingMenuActive( bool onOpen ) {
			// Blocks input until the chosen open or close tween finishes.
			Basic.AllowInput = false;
			
			// UIPlayTweenの2種類があるので、どちらもOKにしています。
			UIPlayTween tween;
			// SelectBuilding uses the selection menu's groups; every other state uses the
			// placement menu's groups.
			if ( MenuState == SetMenuState.SelectBuilding ) {
				tween = onOpen ? BuildingSelect.OpenGroup : BuildingSelect.CloseGroup;
			} else {
				tween = onOpen ? BuildingItem.OpenGroup : BuildingItem.CloseGroup;
			}
			StartCoroutine( ContinuityTween( new List<UIPlayTween>() { tween }, () => { Basic.AllowInput = true; } ) );
		}
		void CancelRemovePathWait( bool isCloseOwn = false ) {
			// true plays RemoveRoadSelect's close tween first and does the cancel work in its
			// completion callback; false cancels at once without animating.
			if ( isCloseOwn ) {
				var tweens = new List<UIPlayTween>();
				tweens.Add( RemoveRoadSelect.CloseGroup );
				StartCoroutine( ContinuityTween( tweens, ()=> {
					PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelPutPath ) );
                    PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
					MenuState = SetMenuState.None;
					// Needed because setting MenuState to None does not touch input.
					Basic.AllowInput = true;
				}));
			} else {
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.CancelPutPath ) );
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
				MenuState = SetMenuState.None;
			}
		}
	}
}
