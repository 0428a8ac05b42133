/*
 * Shows which players a team color affects, in separate fielder and pitcher lists with total power
 * for each. The panel registers for TeamColor cues in Start and unregisters in OnDestroy. An
 * OpenEffectPanel cue carries the server response and the player list. The players are split by
 * type, built into rows under each scroll view and slid in from below, and then the panel plays
 * its open animation. The close button and a mini-card double-click each play a sound and post a
 * cue; neither changes the panel itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class TeamColorEffectPanel : MonoBehaviourExtends, ICueReceiver<TeamColorCue>
	{
		public WidgetGroup widgets;
		
		public GameObject effectedTeamColorPlayerListPrefab;

        /// <summary>
        /// Built on the first received cue and reused for every cue after that.
        /// </summary>
        Cue.CallBackTable<TeamColorCue> callBackTable;
		List<GameObject> fielderListObjects;
		List<GameObject> pitcherListObjects;

		private const int OpenTeamColorEffectPanelAnimation = 20;
		private const int playerListHeight = 96;
		private const float playerListFromY = -384;
		private const int playerListMaxCount = 4;

		UIPlayTween playTween;
		
		#region MonobehaviourMethod
		void Start()
		{
			AddCueReceiver(Cue.Stream.TeamColor,this);
			// Added at runtime, so the open animation needs Start to have run before an
			// OpenEffectPanel cue arrives.
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.includeChildren = true;
			// Routes the close button's clicks to OnClick.
			UIButtonDelegater.DelegateAddAll(OnClick, widgets.closeButton);
		}
		
		void Update()
		{
		}

        void OnDestroy()
        {
            RemoveCueReceiver(this);
        }
		#endregion
		#region EventMethod
		void OnClick()
		{
			SeHandler.Instance.Play((int)Define.SoundCommon.MainButton);
			// Hands the close request on as a cue; this method does not hide the panel itself.
			PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.GotoMainNotSelectedColor));
		}
		#endregion
		#region Cue
		public void OnReceivedCue(TeamColorCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<TeamColorCue>()
                {
                    {TeamColorCue.Id.OpenEffectPanel, (c) => OnReceivedCue_OpenEffectPanel(c,c.parameter as TeamColorCue.EffectPlayersAndTeamInfo)},
                };
            }

            callBackTable.Execute(cue);
        }

		private void OnReceivedCue_OpenEffectPanel(TeamColorCue cue,TeamColorCue.EffectPlayersAndTeamInfo info)
        {
            widgets.totalFielderPower.Set(info.response.totalFielderPower);
            widgets.totalPitcherPower.Set(info.response.totalPitcherPower);

            List<TeamColorCue.EffectPlayerInfo> pitcherPlayers = new List<TeamColorCue.EffectPlayerInfo>();
            List<TeamColorCue.EffectPlayerInfo> fielderPlayers = new List<TeamColorCue.EffectPlayerInfo>();
            foreach (TeamColorCue.EffectPlayerInfo player in info.players)
            {
                // Only BATTER goes to the fielder list; every other player type lands in the
                // pitcher list.
                if (player.playerInfo.type == Define.OriginalPlayer.PlayerType.BATTER)
                {
                    fielderPlayers.Add(player);
                }
                else
                {
                    pitcherPlayers.Add(player);
                }
            }

            SetPlayerData(widgets.fielderScrollView, fielderPlayers);
            SetPlayerData(widgets.pitcherScrollView, pitcherPlayers);

            SeHandler.Instance.Play((int)Define.SoundCommon.OpenWindow);

            StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, OpenTeamColorEffectPanelAnimation));
 		}

        void SetPlayerData(UIScrollView scrollView, List<TeamColorCue.EffectPlayerInfo> playerList)
        {
            // Clears the scroll content before new rows are added for this cue.
            scrollView.GetComponent<UIScrollContent>().ClearAll();
            List<GameObject> cardsForSort = new List<GameObject>();
            foreach (TeamColorCue.EffectPlayerInfo effectPlayerInfo in playerList)
			{
                var player = NGUITools.AddChild(scrollView.gameObject,effectedTeamColorPlayerListPrefab);

			    var item = player.GetComponent<TeamColorPlayerListItem>();
				item.SetPlayerInfo( effectPlayerInfo );

				var miniCardDrawer = item.Widgets.MiniCard;
				var pInfo = effectPlayerInfo.playerInfo;
                miniCardDrawer.SetPlayerInfo (pInfo);
                // pInfo is declared inside the loop, so each card's handler captures its own
                // player; cardPlace is passed as null.
                miniCardDrawer.OnDoubleClickAction = (target) => { OnDoubleClickMiniCard(null, pInfo); };

                cardsForSort.Add(player);
             }
            scrollView.GetComponent<UIScrollContent>().SortSimple();

			// Rows are 96 units apart, at most 4 animate, with no start delay and 0.1 s between
			// rows.
			SetupListAnimation(scrollView, cardsForSort, playerListHeight,playerListMaxCount,0,0.1f);

        }

		/// <summary>
		/// Example: 6 rows of height 96 in a 400-high panel are first laid out at 0, -96, …, -480.
		/// Then rows 0–3 start at y = -400 and tween to 0, -96, -192 and -288 with delays 0, 0.1,
		/// 0.2 and 0.3. Rows 4 and 5 lose their TweenPosition and stay at -384 and -480.
		/// </summary>
		private void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
		{
			// リストの座標をページから開始できる位置に設定する
			for (int i = 0; i < itemList.Count; ++i)
			{
				var item = itemList[i].gameObject;
				item.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
			}
			// Runs while every row is at its resting position, before the first page is moved
			// below.
			scrollView.ResetPosition();
			
			// ページ内アイテム数を求める
			int numInPage = Math.Min(itemList.Count, itemCountInPage);
			
			// 初期座標はUIScrollViewの高さ分だけ下
			float fromY = -scrollView.panel.height;
			
			// ページ内アイテムの座標を設定
			for (int i = 0; i < numInPage; ++i)
			{
				var item = itemList[i].gameObject;
				// Each prefab row must carry a TweenPosition; without one, the next line throws.
				var animation = item.GetComponent<TweenPosition>();
				animation.from = new Vector3(0, fromY, 0);
				animation.to = new Vector3(0, -itemHeight * i, 0);
				animation.delay = startDelay + (incrementalDelay * i);
				item.transform.localPosition = new Vector3(0, fromY, 0);
			}
			
			// ページ外アイテムはアニメーションしないのでTweenPositionコンポーネントを削除する
			for (int i = numInPage; i < itemList.Count; ++i)
			{
				var item = itemList[i];
				// Destroy takes effect at the end of the frame, so the tween cannot move rows
				// below the first page.
				GameObject.Destroy(item.GetComponent<TweenPosition>());
				item.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
			}
		}
		
		public void OnDoubleClickMiniCard(GameObject cardPlace, PlayerInfo info)
		{
			SeHandler.Instance.Play((int)Define.SoundCommon.MainButton);
			// Passes the card's player on in a team-organization cue.
			PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(info));
		}
		#endregion

        [Serializable]
        public class WidgetGroup
		{
			public PropertyReference totalFielderPower;
            public PropertyReference totalPitcherPower;
			public UIScrollView fielderScrollView;
			public UIScrollView pitcherScrollView;
			public UIButton closeButton;
		}
	}
}
