/*
 * Shows a scrollable list of retired original players fetched from the server, with a profile and
 * career record for the selected entry. Initialize awaits the request coroutine, whose response
 * callback rebuilds dataList, then replaces earlier list items with one prefab instance per entry
 * and tags each entry with its position. A click reads that position back and passes it to
 * displayCurrentItem, which picks the batter or pitcher layout from the player's main position and
 * fills its labels. drawerList keeps the created items so they can be unhooked and destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// オリジナル選手登録者ログ.
	/// </summary>
	public class PanelOriginalPlayerLog : MonoBehaviourExtends, OriginalPlayerSceneWorker.IInitializable
	{

		#region UI Data

		/// <summary>
		/// Label groups are serializable so they can be assigned in the Unity inspector.
		/// </summary>
		[System.Serializable]
		public class UIElements
		{
			/// <summary>名前ラベル</summary>
			public UILabel labelName;
			/// <summary>カナ名前ラベル</summary>
			public UILabel labelNameKana;
			/// <summary>プロフィールパネル</summary>
			public GameObject panelProfile;
		}

		/// <summary>
		/// Batter record labels, filled only when the selected player's main position maps to the
		/// batter type.
		/// </summary>
		[System.Serializable]
		public class UIElementsFielder
		{
			/// <summary>試合数</summary>
			public UILabel labelGame;
			/// <summary>打率</summary>
			public UILabel labelAvg;
			/// <summary>PA</summary>
			public UILabel labelPA;
			/// <summary>安</summary>
			public UILabel labelH;
			/// <summary>本</summary>
			public UILabel labelHR;
			/// <summary>点</summary>
			public UILabel labelRBI;
			/// <summary>盗塁</summary>
			public UILabel labelSB;
			/// <summary>出塁率</summary>
			public UILabel labelOBP;
			/// <summary>デイリーCount</summary>
			public UILabel labelDailyCount;
			/// <summary>Personal Count</summary>
			public UILabel labelPersonalCount;
			/// <summary>MVP Count</summary>
			public UILabel labelMVPCount;
		}

		[System.Serializable]
		public class UIElementsPitcher
		{
			/// <summary>勝</summary>
			public UILabel labelWin;
			/// <summary>敗</summary>
			public UILabel labelLose;
			/// <summary>S</summary>
			public UILabel labelSave;
			/// <summary>H</summary>
			public UILabel labelHold;
			/// <summary>試合数</summary>
			public UILabel labelGame;
			/// <summary>防御率</summary>
			public UILabel labelERA;
			/// <summary>IP</summary>
			public UILabel labelIP;
			/// <summary>NP</summary>
			public UILabel labelNP;
			/// <summary>SO</summary>
			public UILabel labelSO;
			/// <summary>BB</summary>
			public UILabel labelBB;
			/// <summary>デイリーCount</summary>
			public UILabel labelDailyCount;
			/// <summary>Personal Count</summary>
			public UILabel labelPersonalCount;
			/// <summary>MVP Count</summary>
			public UILabel labelMVPCount;
		}

		public UIElements ui;
		public UIElementsFielder uiFielder;
		public UIElementsPitcher uiPitcher;


		public GameObject resultFielder;
		public GameObject resultPitcher;
		/// <summary>
		/// Parent of the list items; it must carry a UIGrid and a UIScrollView, which Initialize
		/// repositions after adding items.
		/// </summary>
		public GameObject listHolder;
		public GameObject playerListPrefab;
		public OriginalPlayerItemHolder itemHolder;


		/// <summary>
		/// Rebuilt from the players of every response, so it is never null once the request
		/// coroutine has finished, but it may hold no entries.
		/// </summary>
		private List<OldPlayerListDrawerData> dataList;

		/// <summary>
		/// List item objects in the same order as dataList, so an entry's index is also its
		/// position here; null until Initialize first runs.
		/// </summary>
		private List<GameObject> drawerList;

		private readonly int ANIMATION_GROUP_OPENING = 1;

		#endregion

		#region Unity Life cycle

		public override void Awake()
		{
			base.Awake();
		}
		
		private void Start()
		{
		
		}

		private void OnDestroy()
		{
			// Detaches the click handler from each item before clearList destroys the items.
			foreach(GameObject itemData in drawerList)
			{
				itemData.GetComponent<OldPlayerListDrawer>().OnClickAction -= onListItemClick;
			}
			clearList();
		}

		private void onListItemClick(GameObject item)
		{	
			int index = item.GetComponent<OldPlayerListDrawer>().data.index;
			displayCurrentItem(index);
		}

		#endregion

		#region Public

		public IEnumerator Initialize()
		{
			// dataList is rebuilt by the response callback of this request before the list below
			// is cleared and refilled.
			yield return StartCoroutine(GetRetiredOriginalPlayersRequest());
			// Removes items from any earlier call so repeated initialization does not stack
			// duplicates.
			clearList();

			drawerList = new List<GameObject>();
			int index = 0;
			foreach(OldPlayerListDrawerData  data in dataList)
			{
				GameObject item = NGUITools.AddChild(listHolder, playerListPrefab);
				drawerList.Add(item);

				// Position within the list, read back on click to find the item in drawerList.
				data.index = index;
				yield return StartCoroutine(item.GetComponent<OldPlayerListDrawer>().SetData(data, this.itemHolder));
				
				// Removing before adding keeps one subscription even if the prefab already had
				// this handler attached.
				item.GetComponent<OldPlayerListDrawer>().OnClickAction -= onListItemClick;
				item.GetComponent<OldPlayerListDrawer>().OnClickAction += onListItemClick;

				// Only the first three items join the opening group, each through the tween at its
				// own index (item 2 uses tweens[2]); later items keep their groups unchanged.
				var tweens = item.GetComponents<TweenPosition>();
				if (index == 0)
				{
					tweens[0].tweenGroup = ANIMATION_GROUP_OPENING;
				}
				else if (index == 1)
				{
					tweens[1].tweenGroup = ANIMATION_GROUP_OPENING;
				}
				else if (index == 2)
				{
					tweens[2].tweenGroup = ANIMATION_GROUP_OPENING;
				}

				index++;
			}

			listHolder.GetComponent<UIGrid>().Reposition();
			listHolder.GetComponent<UIScrollView>().ResetPosition();

			// Selects the first entry; with no entries the profile panel is hidden instead.
			displayCurrentItem(0);

			yield return new WaitForEndOfFrame();
		}

		#endregion

		#region Private

		/// <summary>
		/// Destroy is deferred to the end of the frame, so the loop still sees every child;
		/// DetachChildren then removes them from listHolder at once so the grid laid out afterwards
		/// does not count them.
		/// </summary>
		private void clearList()
		{
			if(drawerList != null)
			{
				foreach(GameObject item in drawerList)
				{
					DestroyImmediate(item);
				}
				drawerList.Clear ();
			}	
				
			for (int i = 0; i < listHolder.transform.childCount; i++)
			{
				Destroy(listHolder.transform.GetChild(i).gameObject);
			}
			
			listHolder.transform.DetachChildren();
		}

		private void displayCurrentItem(int index)
		{
			// An index past the end, including 0 on an empty list, hides the profile instead of
			// showing stale data.
			if(drawerList.Count <= index)
			{
				NGUITools.SetActive(ui.panelProfile, false);
				return;
			}
			GameObject itemData =  drawerList[index];

			OldPlayerListDrawerData data = itemData.GetComponent<OldPlayerListDrawer>().data;
			// The main position decides the layout: batter type shows the fielder record, any
			// other type the pitcher record.
			var type = Zentenix.Define.OriginalPlayer.PlayerType.GetTypeByPosition(data.ropInfo.playerInfo.mainPosition);
			var isActiveFielderResult = type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER;

			NGUITools.SetActive(resultFielder, isActiveFielderResult);
			NGUITools.SetActive(resultPitcher, !isActiveFielderResult);

			ui.labelName.text			= data.ropInfo.playerInfo.familyName + " " + data.ropInfo.playerInfo.firstName;
			ui.labelNameKana.text		= data.ropInfo.playerInfo.familyNameKana + " " + data.ropInfo.playerInfo.firstNameKana;

			if(isActiveFielderResult)
			{
				uiFielder.labelGame.text = data.ropInfo.record.game.ToString();
				uiFielder.labelAvg.text = data.ropInfo.record.battingAvg.ToString();
				uiFielder.labelPA.text = data.ropInfo.record.atBats.ToString();
				uiFielder.labelH.text = data.ropInfo.record.hit.ToString();
				uiFielder.labelHR.text = data.ropInfo.record.homerun.ToString();
				uiFielder.labelRBI.text = data.ropInfo.record.rbi.ToString();
				uiFielder.labelSB.text = data.ropInfo.record.stolenBase.ToString();
				uiFielder.labelOBP.text = data.ropInfo.record.onBasePer.ToString();
				uiFielder.labelDailyCount.text = data.ropInfo.dailyMvpNum.ToString();
				uiFielder.labelPersonalCount.text = data.ropInfo.personalTitleNum.ToString();
				uiFielder.labelMVPCount.text = data.ropInfo.mvpNum.ToString();
			}
			else
			{
				uiPitcher.labelWin.text = data.ropInfo.record.win.ToString();
				uiPitcher.labelLose.text = data.ropInfo.record.lose.ToString();
				uiPitcher.labelSave.text = data.ropInfo.record.save.ToString();
				uiPitcher.labelHold.text = data.ropInfo.record.holdPoint.ToString();
				uiPitcher.labelGame.text = data.ropInfo.record.game.ToString();
				uiPitcher.labelERA.text = data.ropInfo.record.defencePer.ToString();
				uiPitcher.labelIP.text = data.ropInfo.record.pitchesInningNum.ToString();
				uiPitcher.labelNP.text = data.ropInfo.record.pitchesNum.ToString();
				uiPitcher.labelSO.text = data.ropInfo.record.strike.ToString();
				uiPitcher.labelBB.text = data.ropInfo.record.bbhbp.ToString();
				uiPitcher.labelDailyCount.text = data.ropInfo.dailyMvpNum.ToString();
				uiPitcher.labelPersonalCount.text = data.ropInfo.personalTitleNum.ToString();
				uiPitcher.labelMVPCount.text = data.ropInfo.mvpNum.ToString();
			}
		}

		#endregion
		
		#region Request

		private IEnumerator GetRetiredOriginalPlayersRequest()
		{
			var service = new GetRetireOriginalPlayers();
			// The handler removes itself when called, so each request object is subscribed only
			// once.
			service.onReceiveResponse += this.onReceiveGetRetiredOriginalPlayersResponse;
			yield return ProtocolManager.Request(service);
		}

		private void onReceiveGetRetiredOriginalPlayersResponse(ProtocolServiceBase service)
		{
			service.onReceiveResponse -= this.onReceiveGetRetiredOriginalPlayersResponse;
			var res = (Zentenix.ProtocolService.GetRetireOriginalPlayers.Response)service.responseObject;

			// A fresh list replaces the previous one on every response, with one entry per
			// returned player in response order.
			dataList = new List<OldPlayerListDrawerData>();
			foreach (var player in res.players)
			{
				dataList.Add(new OldPlayerListDrawerData { ropInfo = player });
			}
		}

		#endregion Request
	}
}
