/*
 * A Unity panel that shows two 25-player lineups from incoming team data and turns button presses
 * into outgoing cues. It registers for cues on the MySet stream in Start and unregisters in
 * OnDestroy. Incoming cues go through a callback table to handlers that call SetViewData to fill
 * either NowTeamDetail or LoadTeamDetail, then enable the SignUp or Load button from its result. A
 * slot button clears the loaded view, stores the slot number and posts a SelectMySet cue carrying
 * it, and a later FixMySetTeam cue refills that view. The Back button posts PopSceneId and hides
 * the collider that the OpenMainWindow cue shows.
 */
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.Player;
using System;
using System.Collections.Generic;
using Stream = Zentenix.Cue.Stream;
using static Zentenix.Cue;

/// <summary>
/// マイオーダーページ
/// </summary>
namespace Zentenix {
	public class MySetPanel : MonoBehaviourExtends , ICueReceiver<MySetCue>
	{
		/// <summary>
		/// Serializable so the buttons can be assigned in the inspector; Start wires SignUp, Load
		/// and Back to OnClick and the five slot buttons to OnClickMySet.
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{	
			public UIButton SignUp;			// 編成登録
			public UIButton Load;			// 呼出
			public UIButton Back;			// 戻る

			public UIButton MySet1;			// マイオーダー1
			public UIButton MySet2;			//B
			public UIButton MySet3;			//C
			public UIButton MySet4;			//D
			public UIButton MySet5;			//E

			public UIButton Open;			//Open
		}
		public ButtonGroup Buttons;

		[System.Serializable]
		public class MySetDetail
		{
			public UILabel TotalCost;			// 合計コスト
			public UILabel ManagerName;			// 監督名
			public UILabel TotalPower;			// 合計パワー
			public UILabel FielderPower;		// 野手全体パワー
			public UILabel PitcherPower;		// 投手全体パワー
			/// <summary>
			/// SetViewData requires exactly 14 fielder rows, and it writes pitcher rows 0 to 10, so
			/// Pitchers needs at least 11 entries.
			/// </summary>
			public List<PlayerDetailBase> Fielders;
			public List<PlayerDetailBase> Pitchers;

			/// <summary>
			///	全ての表示をクリアする 
			/// </summary>
			public void Clear()
			{
				if(TotalCost != null)
					TotalCost.text = string.Empty;
				if(ManagerName != null)
					ManagerName.text = string.Empty;
				if(TotalPower != null)
					TotalPower.text = string.Empty;
				if(FielderPower != null)
					FielderPower.text = string.Empty;
				if(PitcherPower != null)
					PitcherPower.text = string.Empty;

				// Unlike the labels above, the two lists are not null-checked before iterating.
				foreach(var data in Fielders)
					data.Clear();
				foreach(var data in Pitchers)
					data.Clear();
			}
		}
		/// <summary>
		/// SetViewData fills NowTeamDetail when IsMySet is false and LoadTeamDetail when it is
		/// true.
		/// </summary>
		public MySetDetail NowTeamDetail;
		public MySetDetail LoadTeamDetail;

		/// <summary>
		/// 型
		/// </summary>
		[System.Serializable]
		public class PlayerDetailBase
		{
			public UILabel Position;			// ポジション
			public UILabel PlayerName;			// プレイヤー名
			public PlayerStatusBase Status;		// 状態

			/// <summary>
			///	全ての表示をクリアする 
			/// </summary>
			public void Clear()
			{
				if(Position != null)
					Position.text = string.Empty;
				if(PlayerName != null)
					PlayerName.text = string.Empty;
				if(Status != null)
					Status.Clear();
			}
		}

		[System.Serializable]
		public class PlayerStatusBase
		{
			/// <summary>
			/// SetPlayerStatus turns on only Studing and ContractOut; Trading is only ever switched
			/// off in this class.
			/// </summary>
			public GameObject Studing;				// 研修中
			public GameObject Trading;				// トレード中
			public GameObject ContractOut;			// 契約満了

			/// <summary>
			///	全ての表示をクリアする 
			/// </summary>
			public void Clear()
			{
				if(Studing != null)
					NGUITools.SetActive(Studing, false);
				if(Trading != null)
					NGUITools.SetActive(Trading, false);
				if(ContractOut != null)
					NGUITools.SetActive(ContractOut, false);
			}
		}
		
		public UILabel MySetTitle;
		public GameObject MySetParent;
		public GameObject NotUseMess;

		public BoxCollider BackCollider;

		private CallBackTable<MySetCue> callBackTable;

		/// <summary>
		/// Starts at 1 to match slot 1 being the toggle that FirstUpdate turns on, and is
		/// overwritten on each slot click.
		/// </summary>
		private int m_cureentMySetNo = 1;
		
		private UIToggle ToggleMySet1;
		private UIToggle ToggleMySet2;
		private UIToggle ToggleMySet3;
		private UIToggle ToggleMySet4;
		private UIToggle ToggleMySet5;
		
		/// <summary>
		/// Starts this instance.
		/// </summary>
		private void Start () 
		{
			AddCueReceiver(Stream.MySet, this);
			UIButtonDelegater.DelegateAddAll(OnClick,Buttons.SignUp,Buttons.Load,Buttons.Back);
			UIButtonDelegater.DelegateAddAll(OnClickMySet, Buttons.MySet1,Buttons.MySet2,Buttons.MySet3,Buttons.MySet4,Buttons.MySet5);

			// Each slot button must carry a UIToggle, because FirstUpdate writes to these fields
			// without null checks.
			ToggleMySet1 = Buttons.MySet1.gameObject.GetComponent<UIToggle>();
			ToggleMySet2 = Buttons.MySet2.gameObject.GetComponent<UIToggle>();
			ToggleMySet3 = Buttons.MySet3.gameObject.GetComponent<UIToggle>();
			ToggleMySet4 = Buttons.MySet4.gameObject.GetComponent<UIToggle>();
			ToggleMySet5 = Buttons.MySet5.gameObject.GetComponent<UIToggle>();

			// Empties both views so no leftover label text shows before the first data cue
			// arrives.
			if(NowTeamDetail != null)
				NowTeamDetail.Clear();
			if(LoadTeamDetail != null)
				LoadTeamDetail.Clear();
		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		/// <summary>
		/// 専用 Cue 告知ハンドラ.
		/// </summary>
		public void OnReceivedCue(MySetCue cue)
		{
			// The table is built once, on the first cue, and reused; it maps four cue ids to their
			// handlers.
			if (callBackTable == null)
			{
				callBackTable = new CallBackTable<MySetCue>
				{
					{MySetCue.Id.FirstUpdate,OnReceivedCue_FirstUpdate},
					{MySetCue.Id.OpenMainWindow,OnReceivedCue_OpenMainWindow},
					{MySetCue.Id.FixNowTeam,OnReceivedCue_FixNowTeam},
					{MySetCue.Id.FixMySetTeam,OnReceivedCue_FixMySetTeam},
				};
			}
			callBackTable.Execute(cue);
		}

		public void OnReceivedCue_FirstUpdate(MySetCue cue)
		{
			// scene_idを登録すれば、up bottonを登録できます。
			PostCue(new TeamOrganizationCue(Category.UI, TeamOrganizationCue.Id.PushSceneId)
			        .With(UnifiedUrl.Id.SceneId_MySet));	
			// Fills LoadTeamDetail. The callback that may start the secretary description runs
			// whether or not the data is valid, because SetViewData calls the action on every
			// return path.
			bool isMyset = SetViewData((MySetWorker.OrganizationData)cue.parameter
			                           ,() => {
				//秘書のmessage
				if(FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.MySet))
				{
					FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.MySet,
					                                             ()=> { return; });

				}
			} 
			                           ,true);
			// Load is enabled only when a full 25-player slot was displayed; otherwise the slot
			// area is hidden and NotUseMess is shown.
			Buttons.Load.isEnabled = isMyset;
			FixUsingMySetMess(isMyset);	
			ToggleMySet1.value = true;
			ToggleMySet2.value = false;
			ToggleMySet3.value = false;
			ToggleMySet4.value = false;
			ToggleMySet5.value = false;
		}

		public void OnReceivedCue_OpenMainWindow(MySetCue cue)
		{
			NGUITools.SetActive(BackCollider.gameObject, true);
		}

		public void OnReceivedCue_FixNowTeam(MySetCue cue)
		{
			// Fills NowTeamDetail; if the lineup is not a full 25 players, SignUp is disabled.
			bool isUse = SetViewData((MySetWorker.OrganizationData)cue.parameter,
			                 ()=>{return;},false);
			Buttons.SignUp.isEnabled = isUse;
		}

		public void OnReceivedCue_FixMySetTeam(MySetCue cue)
		{
			var table = (MySetWorker.OrganizationData)cue.parameter;
			// IsMySet defaults to true, so this fills LoadTeamDetail and the title.
			bool isUse = SetViewData(table,
			                 ()=>{return;});
			Buttons.Load.isEnabled = isUse;
			// トグルで変更したとき 呼び出し 可能か 呼び出し不可能か
			FixUsingMySetMess(isUse);
		}

		/// <summary>
		/// クリック
		/// </summary>
		private void OnClick()
		{
			// Debounce: while an earlier click is still waiting, the click is ignored.
			if (UIButtonCustom.IsWaiting()) { return; }
			UIButtonCustom.ClickWait ();	

			// 登録に関して
			if(UIButton.current == Buttons.SignUp)
			{	
				SeHandler.Play(SystemSeID.Click);
				PostCue(new MySetCue(Category.UI,MySetCue.Id.SelectSave));		
			}
			else if(UIButton.current == Buttons.Load)
			{
				SeHandler.Play(SystemSeID.Click);
				PostCue(new MySetCue(Category.UI,MySetCue.Id.SelectLoad));	
			}
			else if(UIButton.current == Buttons.Back)
			{
				PostCue(new TeamOrganizationCue(Category.UI, TeamOrganizationCue.Id.PopSceneId));
				SeHandler.Play(SystemSeID.Cancel);
				// Turns off the collider that OpenMainWindow turned on.
				NGUITools.SetActive(BackCollider.gameObject, false);
			}
			
		}

		/// <summary>
		///	マイオーダーのボタンが押されたとき
		/// </summary>
		private void OnClickMySet()
		{
			// Starts at 1, so the empty MySet1 branch, and any button that matches nothing, both
			// give slot 1.
			int number = 1;
			if(UIButton.current == Buttons.MySet1)
			{
			}
			else if(UIButton.current == Buttons.MySet2)
			{
				number = 2;
			}
			else if(UIButton.current == Buttons.MySet3)
			{
				number = 3; 
			}
			else if(UIButton.current == Buttons.MySet4)
			{
				number = 4;
			}
			else if(UIButton.current == Buttons.MySet5)
			{
				number = 5;
			}

			SeHandler.Play(SystemSeID.TabSwitch);
			// Clears the loaded lineup and title before the request so the old slot stays hidden
			// until FixMySetTeam arrives.
			ViewClear(LoadTeamDetail);
			MySetTitle.text = string.Empty;

			m_cureentMySetNo = number;
			PostCue(new MySetCue(Category.UI,MySetCue.Id.SelectMySet)
			        .With(number));
		}
		
		
		#region 表示用のもの
		/// <summary>
		/// 表示
		/// </summary>
		private bool SetViewData(MySetWorker.OrganizationData data , Action action = null,bool IsMySet = true)
		{
			MySetDetail detail = IsMySet ? LoadTeamDetail : NowTeamDetail;
			var table = data.team.Player;
	
			// The player table must hold 25 entries: fielders at 0–13 and pitchers at 14–24. On
			// any other count nothing is written, not even the title, and false is returned after
			// the action runs.
			if(table.Count != 25)
			{
				action.Call();
				return false;		
			}

			//メニューバーの表示
			if(IsMySet)
				MySetTitle.text = GetText(TextId.ORGANIZATION_MYSET) + data.mySetNo.ToString();
			// Checked after the title is set, so a short row list leaves the title updated but the
			// rows untouched.
			if(detail.Fielders.Count != 14)
			{
				action.Call();
				return false;
			}
			// Entries 0 and 7 of TotalPower feed the fielder and pitcher labels, and the total
			// shown is their sum, for example 300 + 250 = 550.
			int fPower = data.team.TotalPower[0];
			int pPower = data.team.TotalPower[7];
			int allPower = fPower + pPower;
			detail.TotalCost.text = data.team.CalculateTotalCost(-1,-1,-1).cost.ToString();				// 合計コスト
			detail.ManagerName.text = data.managerInfo.firstManagerData.spec.FullName;				// 監督名	
			detail.TotalPower.text = allPower.ToString();			// 合計パワー	
			detail.FielderPower.text = fPower.ToString();			// 野手全体パワー	
			detail.PitcherPower.text = pPower.ToString();		// 投手全体パワー			

			// 開幕スタメン野手14名の表示
			for (int i = 0; i <=13; ++i) 
			{
				// Fielder rows line up one to one with table entries 0–13.
				var get_pData = table[i];

				PlayerInfo info;
				// A failed lookup falls back to a new PlayerInfo, so the checks below still have a
				// non-null value to read.
				if(!data.team.TryGetValuePlayerInfoTable(get_pData,out info))
					info = new PlayerInfo();
				// Status icons are shown only on the saved-slot view.
				if(IsMySet)
					SetPlayerStatus(info,detail.Fielders[i].Status);
				if(info.playerId == 0)
				{
					// idが０の場合は放出したものなので名前を空白にする
					if(detail.Fielders[i].Position != null)
						detail.Fielders[i].Position.text = string.Empty;
					detail.Fielders[i].PlayerName.text = string.Empty;
				}
				else if(!IsMySet && info.IsStuding())
				{
					// チェックした際に雇用しており、研修終了している場合
					if(detail.Fielders[i].Position != null)
						detail.Fielders[i].Position.text = string.Empty;
					detail.Fielders[i].PlayerName.text = string.Empty;
					// 放出
					data.team.Player[i].playerId = 0;
					data.team.Player[i].teamId = 0;
				}
				else
				{
					var spec = info.GetPlayerSpec();
					string playerName = StringConversion.ToKatakanaHalfFromKatakana(spec.FullName);
					detail.Fielders[i].PlayerName.text = playerName;

					// A negative PositionId leaves the position label's earlier text in place.
					if(detail.Fielders[i].Position != null && get_pData.PositionId >= 0)
					{
						string pos =  PlayerDefines.GetFielderPosition(
							(FielderPositionPattern)get_pData.PositionId,PlayerPositionLinePattern.BeeLine);
						// A null name from the position lookup is shown as empty text.
						if(pos == null)
							pos = string.Empty;
						detail.Fielders[i].Position.text = pos;
						
					}
				}
			}

			// 投手11名 表示
			for (int i = 14; i <=24; ++i)
			{
				// Pitcher rows are offset by 14; for example, table[20] fills Pitchers[6].
				var get_pData = table[i];
				PlayerInfo info;
				if(!data.team.TryGetValuePlayerInfoTable(get_pData,out info))
					info = new PlayerInfo();
				if(IsMySet)
					SetPlayerStatus(info,detail.Pitchers[i-14].Status);
				if(info.playerId == 0)
				{
					// idが０の場合は放出したものなので名前を空白にする
					if(detail.Pitchers[i-14].Position != null)
						detail.Pitchers[i-14].Position.text = string.Empty;
					detail.Pitchers[i-14].PlayerName.text = string.Empty;
				}
				else if(!IsMySet && info.IsStuding())
				{
					// チェックした際に雇用しており、研修終了している場合
					if(detail.Pitchers[i-14].Position != null)
						detail.Pitchers[i-14].Position.text = string.Empty;
					detail.Pitchers[i-14].PlayerName.text = string.Empty;
					// 放出
					data.team.Player[i].playerId = 0;
					data.team.Player[i].teamId = 0;
				}
				else
				{
					var spec = info.GetPlayerSpec();
					string playerName = StringConversion.ToKatakanaHalfFromKatakana(spec.FullName);
					detail.Pitchers[i-14].PlayerName.text = playerName;
						
					if(detail.Pitchers[i-14].Position != null && get_pData.PositionId >= 0)
					{
						string pos =  PlayerDefines.GetPitcherPosition(
							(PitcherPositionPattern)get_pData.PositionId,PlayerPositionLinePattern.BeeLine);
						if(pos == null)
							pos = string.Empty;
						detail.Pitchers[i-14].Position.text = pos;
						
					}
				}
			}
			// The success path also runs the action, so each call to SetViewData runs it exactly
			// once.
			action.Call();
			return true;
		}

		private void SetPlayerStatus(PlayerInfo info,PlayerStatusBase status)
		{
			// The three GameObjects are passed below without null checks, unlike in
			// PlayerStatusBase.Clear.
			if(status == null)
				return;
			// 全部falseにする
			NGUITools.SetActive(status.Studing, false);
			NGUITools.SetActive(status.Trading, false);
			NGUITools.SetActive(status.ContractOut, false);

			// 放出選手
			if(info.playerId == 0)
			{
				NGUITools.SetActive(status.ContractOut, true);
			}
			// 研修中のか判断
			else if(info.studyInfoList.Exists(x => x.status == 0))
			{
				NGUITools.SetActive(status.Studing, true);
			}
		}

		/// <summary>
		///	リストのクリア
		/// </summary>
		private void ViewClear(MySetDetail detail)
		{
			// Unlike MySetDetail.Clear, this neither null-checks the summary labels nor resets the
			// status icons.
			string str = string.Empty;
			detail.TotalCost.text = str; 			// 合計コスト
			detail.ManagerName.text = str;			// 監督名
			detail.TotalPower.text = str;			// 合計パワー
			detail.FielderPower.text = str;			// 野手全体パワー
			detail.PitcherPower.text = str;			// 投手全体パワー
			//野手一覧の表示
			foreach(var data in detail.Fielders)
			{
				if(data.Position != null)
					data.Position.text = str;
				data.PlayerName.text = str;
			}
			foreach(var data in detail.Pitchers)
			{
				if(data.Position != null)
					data.Position.text = str;
				data.PlayerName.text = str;
			}
		}

		/// <summary>
		/// マイオーダーがのっているUIを表示 or 非表示
		/// </summary>
		private void FixUsingMySetMess(bool isUsing)
		{
			// MySetParent and NotUseMess are always set to opposite states.
			NGUITools.SetActive(MySetParent, isUsing);
			NGUITools.SetActive(NotUseMess, !isUsing);
		}

		#endregion
	}
}
