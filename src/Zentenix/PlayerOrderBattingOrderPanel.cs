/*
 * Runs a nine-slot batting order screen where the user taps mini cards, or a card and then an
 * empty slot, to swap or move batters, and sees a linkage graph and per-batter aptitude ranks
 * redrawn after each change. An OpenBattingOrder cue supplies the team data. FillMiniCard then
 * builds the cards and fills dropTable, which maps each card object to its zero-based order. Every
 * move goes through OnDropMiniCard: it updates the team, then dropTable, then the labels, marks,
 * empty areas, board and aptitude icons. Awake must fill the aptitude list before any cue arrives,
 * and closing posts TempPlayOrderUpdate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	/// <summary>
	/// 打順編成パネル
	/// </summary>
	public class PlayerOrderBattingOrderPanel:UIElement,ICueReceiver<TeamOrganizationCue> {
		const int BattingLinkageMin = -50; // 打順連動値 MIN
		const int BattingLinkageMax = 100; // 打順連動値 MAX
		/// <summary>
		/// The linkage scale spans 150 units, from -50 to 100. DrawBattingLinkageBoard divides each
		/// value's offset from the minimum by this span.
		/// </summary>
		const int BattingLinkageRange = BattingLinkageMax - BattingLinkageMin; // 打順連動値 幅

		static readonly Color ActiveRankBgColor = new Color(0.5647059f, 0.007843138f, 0.007843138f);

		[Serializable]
		public class WidgetsGroup {
			public UILineDrawer DrawLineWidget;			// 描画ウィジェット
			public List<UISprite> Pointer = new List<UISprite>();
			/// <summary>
			/// Indexed by zero-based batting order, in step with CardPlaces, ChangeMark and
			/// EmptyArea.
			/// </summary>
			public List<UISprite> Position = new List<UISprite>();
			public BoxCollider BackCollider;			// 背景用のCollider
		}
		public WidgetsGroup Widgets;
	
		[Serializable]
		public class ButtonGroup {
			public UIButton Close;
		}
		public ButtonGroup Buttons;
	
		[Serializable]
		public class PrefabGroup {
			public GameObject SquareMiniCard;
		}
		public PrefabGroup Prefabs;

		// 選手カードを設置する 9箇所のGameObjectのリスト
		public List<GameObject> CardPlaces;
	
		// 空きエリア
		public List<GameObject> EmptyArea;

		// 変更済みマークのリスト
		public List<GameObject> ChangeMark;

		[Serializable]
		public class BattingLinkageBoardCollection {
			public UIWidget BoardWidget;			// ボードのWidget
			public UILineDrawer DrawLineWidget;		// 描画ウィジェット
			/// <summary>
			/// One linkage value per pointer. The list must hold at least as many entries as
			/// Pointer, or the draw loop indexes past its end.
			/// </summary>
			public List<int> Value = new List<int>();
			public List<UISprite> Pointer = new List<UISprite>();
		}
		// 打順連動ボード
		public BattingLinkageBoardCollection BattingLinkageBoard;
		/// <summary>
		/// Holds the values the team had when the panel opened. It is drawn behind the current
		/// board and shown only while the two differ.
		/// </summary>
		public BattingLinkageBoardCollection BattingLinkageBoardFirst;
		[Serializable]
		public class FlashOrderGroup {
			public float Duration = 0.5f;
			public Color FlashColor = new Color32(0xff, 0xff, 0xff, 0x80);
			/// <summary>
			/// Indexed by zero-based order. GetGoodBattingOrder returns one-based orders, so
			/// FlashGoodBattingOrder subtracts one.
			/// </summary>
			public List<GameObject> TargetList;
		}
		// 打順を色で点滅させる設定
		public FlashOrderGroup FlashOrder;

		[Serializable]
		public class SelectCardGroup {
			public GameObject Card;					
			/// <summary>
			/// The order whose card place is pulsing. StopAnimeSelectCard reads it to find the
			/// tween, and it keeps its last value after the selection is cleared.
			/// </summary>
			public int Index;
			public float AnimeDuration = 0.5f;
			public float AnimeScale = 1.2f;
		}
		public SelectCardGroup Select;
	
		/// <summary>
		/// Maps a fielder position to its icon sprite name. replacePositionLabel looks up every
		/// positive id here, so a positive id missing from this table throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<FielderPositionPattern,String> fielderPositionSpriteNameTable = new Dictionary<FielderPositionPattern,String>() {
			{ FielderPositionPattern.Catcher, "UIParts_position_icon_C"},
			{ FielderPositionPattern.FirstBaseman, "UIParts_position_icon_1B"},
			{ FielderPositionPattern.SecondBaseman, "UIParts_position_icon_2B"},
			{ FielderPositionPattern.ThirdBaseman, "UIParts_position_icon_3B"},
			{ FielderPositionPattern.ShortBaseman, "UIParts_position_icon_SS"},
			{ FielderPositionPattern.LeftFielder, "UIParts_position_icon_LF"},
			{ FielderPositionPattern.CenterFielder, "UIParts_position_icon_CF"},
			{ FielderPositionPattern.RightFielder, "UIParts_position_icon_RF"},
			{ FielderPositionPattern.DH, "UIParts_position_icon_DH"},
			{ FielderPositionPattern.Bench, "UIParts_position_icon_B"},
		};

		public BoxCollider BackCollider;	// 背景用のCollider

		/// <summary>
		/// Built lazily on the first cue and reused after that.
		/// </summary>
		Cue.CallBackTable<TeamOrganizationCue> callBackTable; // Cueから内部処理へ分岐テーブル

		TeamOrganizationInfo team;			// 編成中の編成情報
		
		bool isVisible = false ;				// true なら表示中
		
		/// <summary>
		/// Only card objects that are keys here can be selected or moved. FillMiniCard rebuilds the
		/// whole table, and OnDropMiniCard rewrites the entries of the cards it moves.
		/// </summary>
		private Dictionary<GameObject, int> dropTable = new Dictionary<GameObject, int>(); // 要素が誰かのカード、中身は打順。
		/// <summary>
		/// Every running order flash tween, so StopFlash can stop, hide and remove all of them at
		/// once.
		/// </summary>
		private List<TweenColor> flashTweenList = new List<TweenColor>();
	
		void Awake() {
			base.Awake();
			// Building the aptitude list here means it exists before Start registers for cues, and
			// so before UpdateAptitudeInfoList can run.
			CreateAptitudeInfoList();
		}

		// Use this for initialization
		void Start () {
			// Cueのイベントを登録するメソッド指定
			AddCueReceiver(Cue.Stream.TeamOrganization, this);

			
			if(Buttons.Close) {
				EventDelegate.Add(Buttons.Close.onClick, OnClick);
			}

			// Every empty area button goes to the same handler. The handler uses UIButton.current,
			// and OnDropMiniCard finds that object's position in EmptyArea to get the target
			// order.
			var buttons = EmptyArea.Select((GameObject go)=>go.GetComponent<UIButton>()).ToArray();
			UIButtonDelegater.DelegateAddAll(OnClickEmpty, buttons);
		}
			
		public override void OnDestroy() {
			RemoveCueReceiver(this);
			base.OnDestroy();
			Prefabs.SquareMiniCard = null;
		}
	
		public override void OnValidate() {
			base.OnValidate();
			
			// Redraws only while shown, because the board values come from the team set on open.
			if(isVisible) {
				DrawBattingLinkageBoard(BattingLinkageBoard);
			}
		}
	
		#region Cue
	
		public void OnReceivedCue(TeamOrganizationCue cue) {
			if(callBackTable == null) {
				callBackTable = new Cue.CallBackTable<TeamOrganizationCue>() {
					{ TeamOrganizationCue.Id.OpenBattingOrder, OnReceivedCue_OpenBattingOrder },
				};
			}
			callBackTable.Execute(cue);
		}
	
		void OnReceivedCue_OpenBattingOrder(TeamOrganizationCue cue) {
			team = (TeamOrganizationInfo)cue.parameter;
			
			isVisible = true;
			FillMiniCard();
			UpdateEmptyArea();
			// The first-state values must be set before UpdateBattingLinkageBoard, which compares
			// against them.
			BattingLinkageBoardFirst.Value = team.FirstBattingLinkage;
			DrawBattingLinkageBoard(BattingLinkageBoardFirst);
			UpdateBattingLinkageBoard();
			UpdateAptitudeInfoList();
			Open();
		}
		#endregion // Cue
		// 閉じるボタンが押されたらCueを発行して閉じる
		void OnClick() {
			// The selection is cleared before closing so that no flash or pulse tween survives the
			// close. The update cue and close run only if the panel was shown.
			if (UIButton.current == Buttons.Close) {
				// 選択の解除処理
				if ( Select.Card != null ) {
					StopFlash();
					StopAnimeSelectCard();
					Select.Card = null;
				}
				if (isVisible) {
					SeHandler.Play(SystemSeID.Cancel);
					isVisible = false;
					PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TempPlayOrderUpdate));
					Close();
				}
			}
		}

		void OnClickEmpty() {
			if (Select.Card) {
				SeHandler.Play(SystemSeID.Click);
				StopFlash();
				StopAnimeSelectCard();
				// Moves the selected card into the tapped empty slot. The selection is cleared
				// only after the move, because OnDropMiniCard needs the card object.
				OnDropMiniCard(UIButton.current.gameObject, Select.Card);
				Select.Card = null;
			}
			
		}
		
		void UIEOpen() {
			// Pushes a scene id when opening. UIECloseFinished pops it and hides the back collider
			// again, so the two must stay paired.
			PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PushSceneId).With(UnifiedUrl.Id.TeamOrganizationTitle));
			SeHandler.Play(SystemSeID.WindowSlideIn);
			NGUITools.SetActive(BackCollider.gameObject, true);
		}

		// UIEOpenの開始処理が終わったら呼ばれる
		void UIEOpenFinished() {
			FirstDescriptionHelper.StartIfNeeded(CommonDefine.SecretaryDescription.BattingOrder, null);
		}
		
		void UIECloseFinished() {
			PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));
			NGUITools.SetActive(BackCollider.gameObject, false);
		}

		//選手のカードの紐付け
		void FillMiniCard() {
			// For each of the nine orders, a card is built only when playerId is nonzero. The
			// position label and change mark are still set for empty slots, and any card marked as
			// leader is remembered in fielderLeader.
			dropTable.Clear();
			for (int i = 0; i<=8; i++) {
				var idset = team.Player[i];
				
				// 選手が設置されている場合のみカードを作成
				if (idset.playerId != 0) {
					var info = team.GetPlayerInfoTable(idset);
					var draw = replaceMiniCard(CardPlaces[i], info);

					dropTable.Add(draw.gameObject, i);
					if (info.isLeader != 0) {
						fielderLeader = info;
					}
				}
				replacePositionLabel(i, (FielderPositionPattern)idset.PositionId);
				
				NGUITools.SetActive(ChangeMark[i], idset.isChanged);
			}
		}

		MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info) {
			// Destroys any earlier card under this place so that refilling never stacks two cards
			// in one slot.
			foreach (Transform t in cardPlace.transform) {
				if (t.GetComponent<MiniCardDrawer>() != null) {
					UnityEngine.Object.Destroy(t.gameObject);
				}
			}
			var placeGo = NGUITools.AddChild(cardPlace, Prefabs.SquareMiniCard);
			var drawer = placeGo.GetComponent<MiniCardDrawer>();
			drawer.TeamOrganizationPlayerMode(team.IsSpecialEffectPlayer(info));
			drawer.SetPlayerInfo(info);
			// The click passes the card object itself, which is the dropTable key used to find the
			// card's current order.
			drawer.OnClickAction = (target) => OnClickMiniCard(target, info);
			drawer.OnDoubleClickAction = (target) => OnDoubleClickMiniCard(cardPlace, info);
			// Renames the clone in the hierarchy to show the card id and the player name.
			placeGo.name = placeGo.name.Replace("(Clone)", $" : [{info.cardId}]{drawer.Param.Name}");
			return drawer;
		}
		
		void replacePositionLabel(int index, FielderPositionPattern positionId) {
			// Ids of zero or below clear the icon instead of looking up the table.
			Widgets.Position[index].spriteName = (int)positionId > 0 ? fielderPositionSpriteNameTable[positionId] : "";
		}
		
		/// <summary>
		/// Selection takes two taps. The first tap on a known card selects it, flashes the orders
		/// that suit it and pulses its place. The second tap stops those effects and swaps with the
		/// tapped card if it is a different one. Tapping the same card again only deselects it.
		/// </summary>
		public void OnClickMiniCard(GameObject card, PlayerInfo info) {
			if(Select.Card == null) {
				if ( dropTable.TryGetValue(card, out var selectedOrder) ) {
					Select.Card = card;
					var miniCardDrawer = card.GetComponent<MiniCardDrawer>();
					FlashGoodBattingOrder(miniCardDrawer.Info);
					StartAnimeSelectCard( selectedOrder );
				}
			} else {
				StopFlash();
				StopAnimeSelectCard();

				if(Select.Card != card) {
					OnDropMiniCard(card, Select.Card);
				}
				Select.Card = null;
			}
		}
		
		public void OnDoubleClickMiniCard(GameObject cardPlace, PlayerInfo info) {
			StopAnimeSelectCard();
			StopFlash();

			PostCue( new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(info) );
		}

		/// <summary>
		/// Returns false, changing nothing, if the dragged object is not a card or the target is
		/// neither a card nor an empty area. For example, dragging the card at order 2 onto the
		/// card at order 5 calls ChangeBattingOrder(5, 2) and records the dragged card as 5 and the
		/// other as 2.
		/// </summary>
		public bool OnDropMiniCard(GameObject dropTargetObject, GameObject draggedObject) {
			
			if ( ! dropTable.TryGetValue(draggedObject, out var draggedOrder) ) {
				return false;
			}

			bool isDropTargetEmpty = false;
			if ( ! dropTable.TryGetValue(dropTargetObject, out var dropOrder) ) {
				dropOrder = EmptyArea.IndexOf(dropTargetObject);
				if ( dropOrder < 0 ) {
					return false;
				}
				isDropTargetEmpty = true;
			}

			if ( isDropTargetEmpty ) {
				var miniCardDrawer = draggedObject.GetComponent<MiniCardDrawer>();
				team.ChangeBattingOrder(dropOrder, draggedOrder);
				dropTable[draggedObject] = dropOrder;
				// The card is reparented to the empty area's parent, which is the slot for
				// dropOrder.
				UnityExtention.JoinPlace(dropTargetObject.transform.parent.gameObject, draggedObject);
			} else {
				var minicardDrawer = draggedObject.GetComponent<MiniCardDrawer>();
				var dropMiniCardDrawer = dropTargetObject.GetComponent<MiniCardDrawer>(); 
				team.ChangeBattingOrder(dropOrder, draggedOrder);
				dropTable[dropTargetObject] = draggedOrder;
				dropTable[draggedObject] = dropOrder;

				UITeamOrganizationDragDropItem.SwapPlace(dropTargetObject, draggedObject);
			}

			// Both affected orders get their position icon reread from the team after the change.
			replacePositionLabel(draggedOrder, (FielderPositionPattern)team.Player[draggedOrder].PositionId);
			replacePositionLabel(dropOrder, (FielderPositionPattern)team.Player[dropOrder].PositionId);

			// ドロップ後の状態時に変更済みマーク等の表示・非表示を処理する。
			UpdateChangeMark();
			UpdateEmptyArea();
			UpdateBattingLinkageBoard();
			
			// ドロップ後は最初の状態のボードを表示する
			NGUITools.SetActive(BattingLinkageBoardFirst.BoardWidget.gameObject, true);
			
			UpdateAptitudeInfoList();
			
			return true;
		}
	
		// 選択状態開始
		void StartAnimeSelectCard(int order) {
			Select.Index = order;
			GameObject cardPlace = CardPlaces[order];
			// PingPong makes the place scale back and forth to AnimeScale until
			// StopAnimeSelectCard resets it and removes it.
			var tween = TweenScale.Begin(cardPlace, Select.AnimeDuration, new Vector3(Select.AnimeScale, Select.AnimeScale, Select.AnimeScale));
			tween.style = TweenScale.Style.PingPong;
		}

		// 選択状態解除
		void StopAnimeSelectCard(){
			// Stops and removes the pulse tween at the stored order. A later TweenScale.Begin
			// therefore starts from the reset scale.
			if (Select == null) return;
			var go = CardPlaces[Select.Index];
			if (go == null) return;
			var tween = go.GetComponent<TweenScale>();
			if(tween != null) {
				// 停止と初期化
				tween.StopAndReset ();

				// 最後に強制的に削除
				GameObject.Destroy(tween);
			}
		}

		// 打順連動ボードを表示
		void DrawBattingLinkageBoard(BattingLinkageBoardCollection board) {
			// Pointers move over 119 pixels, from -59.5 to 59.5. For a value of 25, the offset is
			// 75, so pixelY is 119 × 75 / 150 = 59.5 and the pointer sits at y = 0.
			float min = -59.5f, max = 59.5f;
			float rangePixel = max - min;
			var drawer = board.DrawLineWidget;
			var points = new List<Vector2>();

			for(int i=0; i<board.Pointer.Count; i++) {
				int value = board.Value[i]-BattingLinkageMin;
				float pixelY = rangePixel*value/BattingLinkageRange;
				var tf = board.Pointer[i].transform;
				tf.localPosition = new Vector3(tf.localPosition.x, min+pixelY, tf.localPosition.z);
				points.Add(new Vector2(tf.localPosition.x, min+pixelY));
			}
			drawer.SetPosition(points);
		}

		// 表示更新
		void UpdateBattingLinkageBoard() {
			// 最初の状態と比較して最初の状態のボードを表示するかを判定する
			bool isUpdated = System.Linq.Enumerable.SequenceEqual(BattingLinkageBoard.Value, BattingLinkageBoardFirst.Value);

			NGUITools.SetActive(BattingLinkageBoardFirst.BoardWidget.gameObject, !isUpdated);
			
			// The current values are recomputed from the team's present order, and the board is
			// redrawn from them.
			BattingLinkageBoard.Value = team.CalculateBattingLinkage();

			DrawBattingLinkageBoard(BattingLinkageBoard);
		}

		void FlashGoodBattingOrder(PlayerInfo info) {
			var positionList = team.GetGoodBattingOrder(info);
			foreach (var i in positionList) {
				FlashOrderIcon(i-1);
			}
		}

		void FlashOrderIcon(int order) {
			GameObject Target = FlashOrder.TargetList[order];
			NGUITools.SetActive(Target, true);
			TweenColor tween = TweenColor.Begin(Target, FlashOrder.Duration, FlashOrder.FlashColor);
			tween.style = TweenColor.Style.PingPong;
			flashTweenList.Add(tween);
		}

		/// <summary>
		/// Hides each flashed target and removes its tween, then empties the list so the next
		/// selection starts clean.
		/// </summary>
		void StopFlash() {
			foreach (var v in flashTweenList) {
				v.StopAndReset();
				NGUITools.SetActive(v.gameObject, false);
				UnityEngine.Object.Destroy(v);
			}
			flashTweenList.Clear();
		}

		// 変更済みマークの表示を更新する
		void UpdateChangeMark() {
			for (int i=0; i<9; i++) {
				var idset = team.Player[i];
				NGUITools.SetActive(ChangeMark[i], idset.isChanged);
			}
		}
	
		// 空きエリアの表示を更新する
		void UpdateEmptyArea() {
			for (int order=0; order<9; order++) {
				var idset = team.Player[order];
				// Shows the empty area, which is also a drop target, only for orders with no
				// player.
				NGUITools.SetActive(EmptyArea[order], idset.playerId == 0);
			}
		}

		/// <summary>
		/// Holds the icon sprites for one order's aptitude in the three bands: top, cleanup and
		/// bottom.
		/// </summary>
		class AptitudeInfo {
			public GameObject parent;
			public UISprite top;
			public UISprite cleanup;
			public UISprite bottom;
			public UISprite rankTop;
			public UISprite rankCleanup;
			public UISprite rankBottom;
		}
		
		List<AptitudeInfo> aptitudeInfoList = new List<AptitudeInfo>();
		/// <summary>
		/// Entry 0 matches child Aptitude_1. An entry is added even when its object is not found,
		/// so list positions always line up with orders.
		/// </summary>
		void CreateAptitudeInfoList() {
			// 中身は打順
			for(int i = 1; i <= 9; i++) {
				var aptitudeInfo = new AptitudeInfo();

				// 見つからない場合は設定しない
				var aptitudeObject = UnityExtention.FindChildPath(gameObject, "Aptitude/Aptitude_"+i);
				if(aptitudeObject != null) {
					aptitudeInfo.parent = aptitudeObject;
					aptitudeInfo.top = UnityExtention.FindChildPath(aptitudeObject, "Top").GetComponent<UISprite>();
					aptitudeInfo.cleanup = UnityExtention.FindChildPath(aptitudeObject, "Cleanup").GetComponent<UISprite>();
					aptitudeInfo.bottom = UnityExtention.FindChildPath(aptitudeObject, "Bottom").GetComponent<UISprite>();
					aptitudeInfo.rankTop = UnityExtention.FindChildPath(aptitudeObject, "Top/Rank").GetComponent<UISprite>();
					aptitudeInfo.rankCleanup = UnityExtention.FindChildPath(aptitudeObject, "Cleanup/Rank").GetComponent<UISprite>();
					aptitudeInfo.rankBottom = UnityExtention.FindChildPath(aptitudeObject, "Bottom/Rank").GetComponent<UISprite>();
				}
				
				aptitudeInfoList.Add(aptitudeInfo);
			}
		}
		
		void UpdateAptitudeInfoList() {
			for (int order=0; order<9; order++) {
				// Shows the aptitude block for filled orders and hides it for empty ones.
				var idset = team.Player[order];
				
				if(idset.playerId != 0) {
					var info = team.GetPlayerInfoTable(idset);
					UpdateAptitudeInfo(order, info, aptitudeInfoList[order]);
					aptitudeInfoList[order].parent.SetActive(true);
				}
				else {
					aptitudeInfoList[order].parent.SetActive(false);
				}
			}
		}
		
		void UpdateAptitudeInfo(int order, PlayerInfo info, AptitudeInfo aptitudeInfo) {
			// 上位 / 中堅 / 下位
			SetAptitudeRankIcon(aptitudeInfo.rankTop, team.CalculateBattingLinkageRank(PlayerInfoExtends.PlayerParamSum(info.battingOrderAptitude.top)));
			SetAptitudeRankIcon(aptitudeInfo.rankCleanup, team.CalculateBattingLinkageRank(PlayerInfoExtends.PlayerParamSum(info.battingOrderAptitude.cleanup)));
			SetAptitudeRankIcon(aptitudeInfo.rankBottom, team.CalculateBattingLinkageRank(PlayerInfoExtends.PlayerParamSum(info.battingOrderAptitude.bottom)));
		}
		
		void SetAptitudeRankIcon(UISprite sprite, TeamOrganizationInfo.BattingLinkageRank rank) {
			// Ranks other than S, A, B and C clear the icon.
			if(rank == TeamOrganizationInfo.BattingLinkageRank.S) {
				sprite.spriteName = "UIParts_icon_parameter_S";
			}
			else if(rank == TeamOrganizationInfo.BattingLinkageRank.A) {
				sprite.spriteName = "UIParts_icon_parameter_A";
			}
			else if(rank == TeamOrganizationInfo.BattingLinkageRank.B) {
				sprite.spriteName = "UIParts_icon_parameter_B";
			}
			else if(rank == TeamOrganizationInfo.BattingLinkageRank.C) {
				sprite.spriteName = "UIParts_icon_parameter_C";
			}
			else {
				sprite.spriteName = "";
			}
		}
		
		void SetAptitudeRankBgColor(UISprite sprite, bool active) {
			if(active) {
				sprite.color = ActiveRankBgColor;
			}
			else {
				sprite.color = Color.black;
			}
		}

		private PlayerInfo fielderLeader;	// 野手キャプテン

	/// <summary>
	/// Marks the given player as leader and stores that in the team. It clears the flag on the
	/// previous leader only when remaining is positive and a previous leader was recorded.
	/// </summary>
	public void ChangeLeader(PlayerInfo playerInfo) {
		playerInfo.isLeader = 1;
		if ( team != null ) {
			team.SetPlayerInfoTable(playerInfo);
			team.SetLeader(playerInfo, playerInfo.isLeader == 1);
		}
		if ( playerInfo.remaining > 0 && fielderLeader != null ) {
			fielderLeader.isLeader = 0;
			if ( team != null ) {
				team.SetPlayerInfoTable(fielderLeader);
				team.SetLeader(fielderLeader, fielderLeader.isLeader == 1);
			}
		}
		if ( team != null ) {
			// Rebuilds all cards so flags show; dropTable is cleared and filled again with the new
			// card objects.
			FillMiniCard();
		}
	}
	}
}
