/*
 * Shows one tournament's registered team for a possible re-entry: manager, team power, total cost
 * and each player slot. CoOpen takes a TournamentInfo, awaits GetTeamMemberList, which copies a
 * successful GetTournamentEntryOrder response into textdata, and only then fills the labels and
 * opens. Start must run before opening, because it creates textdata and wires both buttons to
 * OnClickButton. Pressing re-entry hands the same tournament to the caution window and closes this
 * view.
 */
namespace Zentenix
{
	using System.Collections;
	using System.Collections.Generic;
	using ProtocolService;
	using ProtocolService.Param;
	using UnityEngine;
	using System.Linq;

	// トーナメント第1回大会前日チームエントリー
	public class TournamentReEntry : UIElement
	{
		// 注意事項Panel
		public UIElement cautionPanel;

		// ボタンパック
		[System.Serializable]
		public class ButtonGroup
		{
			// エントリー
			public UIButton ReEntry;
			// 閉じる
			public UIButton Close;
		}

		// ラベルパック
		[System.Serializable]
		public class LabelGroup
		{
			//対象PlayerView
			public UILabel ManagerName;
			public UILabel TeamPower;
			public UILabel Cost;
			public List<GameObject> MemberListFielder;
			public List<GameObject> MemberListBench;
			public List<GameObject> MemberListPitcher;
			public List<GameObject> MemberListReliever;
			public GameObject MemberSetUpper;
			public GameObject MemberCloser;
		}

		/// <summary>
		/// Holds the last successful entry-order response; SetLabelText reads it only after
		/// GetTeamMemberList has filled it.
		/// </summary>
		private class TextDatas
		{
			public int teamPower;
			public int teamCost;
			public int managerId;
			public List<TournamentPlayerOrder> fielderInfoList;			// チームメンバ情報野手
			public List<TournamentPlayerOrder> benchInfoList;			// チームメンバ情報ベンチ
			public List<TournamentPlayerOrder> pitcherInfoList;			// チームメンバ情報投手
			public List<TournamentPlayerOrder> releeverInfoList;		// チームメンバ情報リリーバ―
			public TournamentPlayerOrder setUpper;			// チームメンバ情報セットアッパー
			public TournamentPlayerOrder closer;			// チームメンバ情報クローザー
		}
		private TextDatas textdata = null;
		// ボタン
		public ButtonGroup Buttons;
		// ラベル
		public LabelGroup Labels;

		private TournamentInfo tournamentInfo;

		// 選手情報
		private TeamInfo userInfo;

		// Set until the entry order is answered with status 0.
		private bool isError;
		/// <summary>
		/// 開始処理
		/// </summary>
		private void Start()
		{
			// CoOpen and SetLabelText depend on textdata being created here.
			textdata = new TextDatas();
			EventDelegate.Add(Buttons.ReEntry.onClick, OnClickButton);
			EventDelegate.Add(Buttons.Close.onClick, OnClickButton);

			userInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;

		}

		// 解放
		public override void OnDestroy()
		{
			// Only the row lists are dropped; the button delegates added in Start are detached
			// next.
			Labels.MemberListBench = null;
			Labels.MemberListFielder = null;
			Labels.MemberListPitcher = null;
			Labels.MemberListReliever = null;
			Labels.MemberSetUpper = null;
			Labels.MemberCloser = null;
			EventDelegate.Remove(Buttons.Close.onClick, OnClickButton);
			EventDelegate.Remove(Buttons.ReEntry.onClick, OnClickButton);
			base.OnDestroy();
		}

		// 毎Updateでの処理
		private void Update()
		{
		}

		/// <summary>
		/// オープン
		/// </summary>
		/// <returns></returns>
		protected override IEnumerator CoOpen(object o)
		{
			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}

			// The argument must be a TournamentInfo, because its id is used for the request.
			tournamentInfo = (TournamentInfo)o;
			yield return StartCoroutine(GetTeamMemberList());
			// On an error the view is neither filled nor opened.
			if (isError) yield break;

			SetLabelText();
			yield return StartCoroutine(base.CoOpen(o));
		}

		// チームメンバ一覧要求
		private IEnumerator GetTeamMemberList()
		{
			GetTournamentEntryOrder order = new GetTournamentEntryOrder();
			// The request is for the tournament given to CoOpen, so CoOpen must set tournamentInfo
			// before this runs.
			order.request.tournamentId = tournamentInfo.tournamentId;
			// RequestUsual calls back only on status 0; on any other status it shows the shared
			// error dialog itself, textdata keeps what it held and isError stays set.
			isError = true;
			ProtocolManager.RequestUsual(order, (s) =>
			{
				GetTournamentEntryOrder.Response rs = order.response;
				if (rs.status == 0)
				{
					isError = false;
					textdata.managerId = rs.managerCardId;
					textdata.teamPower = rs.teamPower;
					textdata.teamCost = rs.totalCost;
					textdata.fielderInfoList = rs.starterFielders;
					textdata.benchInfoList = rs.benchFielders;
					textdata.pitcherInfoList = rs.starterPitchers;
					textdata.releeverInfoList = rs.relayPitchers;
					textdata.setUpper = rs.setupPitcher;
					textdata.closer = rs.closingPitcher;
				}
				else
				{

				}
			});

			yield return WaitTask(order);
		}

		// 自身のボタン押下処理
		public void OnClickButton()
		{
			// 再エントリー
			if (UIButton.current == Buttons.ReEntry)
			{
				SeHandler.Instance.Play((int)Zentenix.Resource.SE.DEC);
				// The caution panel is activated and given the same tournament before this view
				// closes.
				cautionPanel.gameObject.SetActive(true);
				(cautionPanel as TournamentCautionWindow).CheckEntry(tournamentInfo);
				Close();
			}
			// 閉じる
			if (UIButton.current == Buttons.Close)
			{
				SeHandler.Instance.Play((int)Zentenix.Resource.SE.CANCEL);
				Close();
			}
		}

		/// <summary>
		/// 表示対象のテキストを変更
		/// </summary>
		private void SetText(GameObject player, TournamentPlayerOrder playerInfo, string number = null, int type = 0)
		{
			// When no spec exists for the player card, the row is left showing its previous text.
			PlayerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec((int)playerInfo.playerCardId, playerInfo.originalPlayerId);
			if(spec == null)
			{
				return;
			}

			GameObject childObject = UnityExtention.FindChild(player, "Label_Number", true);
			if (childObject != null)
			{
				UILabel field = childObject.GetComponent<UILabel>();
				if (field != null)
				{
					// Defaults to null, so callers that omit number clear the label.
					field.text = number;
				}
			}

			childObject = UnityExtention.FindChild(player, "Label_Position", true);
			if (childObject != null)
			{
				UILabel field = childObject.GetComponent<UILabel>();
				if (field != null)
				{
					string position = string.Empty;
					// Type 0 gives a pitcher position and type 1 a fielder position; any other
					// type, such as the 2 used for the bench, leaves the position text empty.
					if (type == 0) //Pitcher
					{
						position = Zentenix.Define.Player.PlayerDefines.GetPitcherPosition((Define.Player.PitcherPositionPattern)playerInfo.position, Define.Player.PlayerPositionLinePattern.BeeLine);
					}
					else if (type == 1) //Fielder
					{
						position = Zentenix.Define.Player.PlayerDefines.GetFielderPosition((Define.Player.FielderPositionPattern)playerInfo.position, Define.Player.PlayerPositionLinePattern.BeeLine);
					}

					field.text = position;
				}
			}

			childObject = UnityExtention.FindChild(player, "Label_Player_Name", true);
			if (childObject != null)
			{
				UILabel field = childObject.GetComponent<UILabel>();
				if (field != null)
				{
					field.text = spec.FullName;
				}
			}

			childObject = UnityExtention.FindChild(player, "Label_Cost", true);
			if (childObject != null)
			{
				UILabel field = childObject.GetComponent<UILabel>();
				if (field != null)
				{
					field.text = spec.Cost.ToString();
				}
			}

			childObject = UnityExtention.FindChild(player, "Label_Rarity", true);
			if (childObject != null)
			{
				UILabel field = childObject.GetComponent<UILabel>();
				if (field != null)
				{
					field.text = Zentenix.Define.Player.PlayerDefines.GetRarityString((Define.CommonDefine.Rarity)playerInfo.rarity);
				}
			}
		}

		// 出てくる選手の情報
		private void SetLabelText()
		{
			if (textdata == null)
			{
				return;
			}

			Labels.ManagerName.text = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(textdata.managerId).FullName;
			Labels.TeamPower.text = textdata.teamPower.ToString();
			Labels.Cost.text = GetText(TextId.TOURNAMENT_LABEL_COST, new Dictionary<TextWildCard, string>() { { TextWildCard.COST, textdata.teamCost.ToString() } });// コスト

			// Each slot list is filled in order while data remains. For example, nine fielder
			// slots with seven entries get numbers "1" to "7", and the last two slots are left
			// untouched.
			int index = 0;
			foreach(GameObject obj in Labels.MemberListFielder)
			{
				if(index < textdata.fielderInfoList.Count)
				{
					SetText(obj, textdata.fielderInfoList[index], (index + 1).ToString(), 1);	//Fielder
					index++;
				}
			}

			index = 0;
			foreach (GameObject obj in Labels.MemberListBench)
			{
				if (index < textdata.benchInfoList.Count)
				{
					// Bench rows get no number and, with type 2, no position text.
					SetText(obj, textdata.benchInfoList[index], string.Empty, 2);	//Bench
					index++;
				}
			}

			index = 0;
			foreach (GameObject obj in Labels.MemberListPitcher)
			{
				if (index < textdata.pitcherInfoList.Count)
				{
					SetText(obj, textdata.pitcherInfoList[index], (index + 1).ToString(), 0);	//Pitcher
					index++;
				}
			}

			index = 0;
			foreach (GameObject obj in Labels.MemberListReliever)
			{
				if (index < textdata.releeverInfoList.Count)
				{
					SetText(obj, textdata.releeverInfoList[index], (index + 1).ToString(), 0);	//Releever
					index++;
				}
			}

			SetText(Labels.MemberSetUpper, textdata.setUpper, string.Empty, 0);					//Setup
			// Omitting type gives the closer the default 0, so it shows a pitcher position like
			// the setup man.
			SetText(Labels.MemberCloser, textdata.closer, string.Empty);							//Closer
		}
	}
}
