/*
 * Shows a team's pitcher rotation, eleven slots kept at team.Player indices 14 to 24, together
 * with the catcher as mini cards, and lets the user move, swap or replace those pitchers. Cues
 * from the TeamOrganization stream drive it: OpenPitcherRotation stores the TeamOrganizationInfo,
 * builds the cards and opens the panel, and later cues redraw from that same shared team object.
 * In rotation-change mode a first click selects a card and starts a pulsing tween, and a second
 * click on another card or an empty area calls OnDropMiniCard, which writes the new order into
 * team and rearranges the objects. Outside that mode clicks post MiniCardClickChangePlayer cues,
 * and the OpenChangePlayer cue hides this panel while PlayerOrderChangePlayerPanel is open.
 * IsBusy, mirrored on the side bar, blocks clicks while such a request is pending.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

using Zentenix.Define.Player;
using PlayerProto = Zentenix.ProtocolService.Param.PlayerInfo;
using Zentenix.ProtocolService.Param;

namespace Zentenix {

	/// <summary>
	/// Player順.ピッチャーローテーションパネル　コントローラ
	/// </summary>
	public class PlayerOrderPitcherRotationPanel : UIElement, ICueReceiver<TeamOrganizationCue>
	{

        #region Field Structure
        [System.Serializable]
        public class WidgetsGroup
        {
            /// <summary>
            /// One mark per slot for the first six rotation slots; UpdateNextStarterMark indexes it
            /// from 0 to 5.
            /// </summary>
            public List<UISprite> NextStarterMark;
            public BoxCollider BackCollider;
        }
        
        [System.Serializable]
        public class ButtonGroup
        {
            public UIButton Fielder;
            public UIButton RotationChange;
            public UIButton RotationChangeBack;
        }
        
        [System.Serializable]
        public class PrefabGroup
        {
            public GameObject MiniCard;
        }
        
        [System.Serializable]
        public class BatteryFitItem
        {
            public UILabel NameLabel;
            public UIProgressBar Bar;
        }
        
        [System.Serializable]
        public class SelectCardGroup
        {
            public GameObject Card;
            /// <summary>
            /// CardPlaces index (0 to 10) of the place whose tween is running, kept so
            /// StopAnimeSelectCard can find it after Card is cleared.
            /// </summary>
            public int Index;
            /// <summary>
            /// Duration and target scale are passed to TweenScale.Begin with PingPong style, so
            /// with the defaults the place grows to 1.2 times its size over 0.5 seconds and back,
            /// repeating until stopped.
            /// </summary>
            public float AnimeDuration = 0.5f;
            public float AnimeScale = 1.2f;
        }
        
        [System.Serializable]
        public class TweenGroup {
            public List<UIElement.Tween> Hide;
            public List<UIElement.Tween> Show;
        }
        #endregion

        #region Field 
        public WidgetsGroup Widgets;
        public ButtonGroup Buttons;
        public PrefabGroup Prefabs;
        public GameObject CatcherCardPlace;
        public GameObject CatcherChangeMark;
        public GameObject CatcherEmptyArea;
        /// <summary>
        /// Eleven pitcher slot containers; place i shows team.Player[14 + i]. ChangeMark, EmptyArea
        /// and LastPitch are indexed the same way.
        /// </summary>
        public List<GameObject> CardPlaces = new List<GameObject>();
        public List<GameObject> ChangeMark = new List<GameObject>();
        public List<GameObject> EmptyArea = new List<GameObject>();
        public List<UILabel> LastPitch = new List<UILabel>();
        /// <summary>
        /// Walked in order by UpdateBatteryFit, so item n reads team.Player[14 + n] and the n-th
        /// value of CalculateBatteryFitAll.
        /// </summary>
        public List<BatteryFitItem> BatteryFitItemList;
        public SelectCardGroup Select;
        public TweenGroup Tweens;
        /// <summary>
        /// Maps each placed pitcher card object to its team.Player index (14 to 24). Card clicks
        /// and drops use it to tell pitcher cards from anything else, and OnDropMiniCard rewrites
        /// entries after each move so the map stays in step with the layout.
        /// </summary>
        Dictionary<GameObject, int> dropTable = new Dictionary<GameObject, int>();
        /// <summary>
        /// Set when a change-player request is posted; cleared when the panel opens and after the
        /// change panel closes.
        /// </summary>
        public bool IsBusy;
        #endregion

        #region Private Field
        Cue.CallBackTable<TeamOrganizationCue> callBackTable;
        TeamOrganizationInfo team;
        TeamOrganizationSideBar sideBar;
        bool isVisible;
        /// <summary>
        /// Chooses whether card clicks select and swap cards or post a change-player request.
        /// </summary>
        bool isRotationChange;
        /// <summary>
        /// Leaders found by FillMiniCard, remembered so ChangeLeader can clear the previous leader
        /// of the same kind.
        /// </summary>
        private PlayerProto pitcherLeader;
        private PlayerProto fielderLeader;
        #endregion

        #region Lister Method

        void Start()
        {
            // Registers for TeamOrganization cues; OnDestroy removes the receiver again.
            AddCueReceiver(Cue.Stream.TeamOrganization, this);

            // ボタン
            UIButton[] listButton = new UIButton[] {
                Buttons.Fielder,
                Buttons.RotationChange,
                Buttons.RotationChangeBack,
            };
            // ボタンデリゲート
            UIButtonDelegater.DelegateAddAll(this.OnClick, listButton);

            // ボタンデリゲート(放出ゾーン)
            UIButtonDelegater.DelegateAddAll(this.OnClickEmpty, this.EmptyArea.Select(go =>go.GetComponent<UIButton>()).ToArray());

            // The side bar found here is used by most handlers below for its IsBusy flag, its
            // decide button and its tutorial targets.
            sideBar = FindElement<TeamOrganizationSideBar>();
        }
        
        /// <summary>
        /// 開放処理
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
            Prefabs.MiniCard = null;
        }

        #endregion

        #region ICueReceiver<TeamOrganizationCue>

        public void OnReceivedCue(TeamOrganizationCue cue)
        {
            // The dispatch table is built on the first cue and reused for every later one.
            if(this.callBackTable == null)
            {
                this.callBackTable = new Cue.CallBackTable<TeamOrganizationCue>() {
                    {TeamOrganizationCue.Id.OpenPitcherRotation, OnReceivedCue_OpenPitcherRotation},
                    {TeamOrganizationCue.Id.OpenChangePlayer, OnReceivedCue_OpenChangePlayer},
                    {TeamOrganizationCue.Id.TempPlayOrderUpdate, OnReceivedCue_TempPlayOrderUpdate},
                    {TeamOrganizationCue.Id.FinishDecidePlayerOrder, OnReceivedCue_FinishDecidePlayerOrder},
                    {TeamOrganizationCue.Id.GvgRentalRegister, OnReceivedCue_GvgRentalRegister},
                    };
            }
            this.callBackTable.Execute(cue);
        }

        void OnReceivedCue_OpenPitcherRotation(TeamOrganizationCue cue)
        {
            // Announces this panel's scene id before drawing.
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SetSceneId).With(Define.UnifiedUrl.Id.PlayerOrderPitcherRotation));

			// The team stored here is read by every later update; the cue parameter must be a
			// TeamOrganizationInfo or the cast throws InvalidCastException.
			team = (TeamOrganizationInfo)cue.parameter;
			// Busy flags are reset so a panel reopened while a request was pending accepts input
			// again.
			IsBusy = false;
            sideBar.IsBusy = false;
            isVisible = true;
            // FillMiniCard runs first because it rebuilds the cards and dropTable entries; the
            // following updates only read team.
            FillMiniCard();
            UpdateNextStarterMark();
            UpdateEmptyArea();
            UpdateLastPitch();
            this.UpdateBatteryFit();

            Open();
		}

        void OnReceivedCue_OpenChangePlayer(TeamOrganizationCue cue)
        {
            int index;
            Boolean isTournament;
            System.Object _parameter = cue.parameter;
            // The parameter is either object[] { int index, bool isTournament } or a bare int, in
            // which case tournament mode is off.
            if(_parameter is object[])
            {
                object[] objArray = (object[])_parameter;
                index = (int)objArray[0];
                isTournament = (bool)objArray[1];
            }
            else
            {
                index = (int)cue.parameter;
                isTournament = false;
            }
			// Only pitcher slots 14 to 24 open the change panel; for example index 13 or 25 does
			// nothing.
			if (index >= 14 && index < 25)
			{
				StartCoroutine(CoOpenChangePlayerPanel(index, isTournament));
			}
		}

		IEnumerator CoOpenChangePlayerPanel(int index, bool isTournament = false)
		{
            // 入力ガード
            this.UpdateDisableCollider();
			// Input is guarded before hiding; the hide tween is not awaited, so the change panel
			// opens while it plays.
			AllowInput = false;

			StartCoroutine(CoActionTween(Tweens.Hide));

			PlayerOrderChangePlayerPanel panel = FindElement<PlayerOrderChangePlayerPanel>();
            // Tournament mode passes an array and otherwise a bare int, matching the two parameter
            // forms accepted above.
            if(isTournament)
            {
                object[] objects = new object[] { index, isTournament };
                panel.Open(objects);
            }
            else{
                panel.Open(index);
            }
			// Waits until the change panel starts closing, then waits for the show tween before
			// releasing the busy flags and input.
			yield return panel.WaitFor(ElementState.Closing);

			yield return StartCoroutine(CoActionTween(Tweens.Show));
            // In the tutorial the next guide step points at the side bar's Decide button.
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial){
                TutorialUtility.NotifyGuideReady(Define.TutorialScenario.GuideSequence.PitcherRot_DecideButton, sideBar.Buttons.Decide.gameObject);
            }

            IsBusy = false;
            sideBar.IsBusy = false;
			AllowInput = true;
		}

		void OnReceivedCue_TempPlayOrderUpdate(TeamOrganizationCue cue)
		{
            // Skipped while hidden; OpenPitcherRotation redraws everything when the panel is shown
            // again.
            if(isVisible)
            {
                FillMiniCard();
                UpdateEmptyArea();
                UpdateLastPitch();
                this.UpdateBatteryFit();
                // When CurrentTeam is 2 the marks show isMatch instead of isChanged; FillMiniCard
                // and OnDropMiniCard choose the same way.
                if (team.CurrentTeam == 2) {
                    UpdateMatchMark();
                }
                else{
                    UpdateChangeMark();
                }
                sideBar.UpdatePlayerOrderDecideButton(team);
            }
        }

		void OnReceivedCue_FinishDecidePlayerOrder(TeamOrganizationCue cue)
		{
            if(isVisible)
            {
                if (team.CurrentTeam == 2) {
                    UpdateMatchMark();
                }
                else{
                    UpdateChangeMark();
                }
            }
            // The tutorial guide is notified even while the panel is hidden.
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial){
                TutorialUtility.NotifyGuideReady(Define.TutorialScenario.GuideSequence.PitcherRot_MenuButton, sideBar.Buttons.MainMenu.gameObject);
            }
        }

        void OnReceivedCue_GvgRentalRegister(TeamOrganizationCue cue)
        {
            // 入れ替え状態解除
            if(this.isRotationChange){
                this.CancelRotationChange();
            }
        }

        #endregion

        #region Click Method

        /// <summary>
        /// クリック
        /// </summary>
        private void OnClick()
        {
            // While busy none of the three buttons responds.
            if(IsBusy){
                return;
            }

            // isVisible is cleared before posting, so if this panel receives the
            // TempPlayOrderUpdate it posts, its own handler skips the redraw.
            if(UIButton.current == Buttons.Fielder) {
                if(isVisible){
                    SeHandler.Play(SystemSeID.Click);
                    isVisible = false;
                    PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TempPlayOrderUpdate));
                    Close();
                }
            }
            else if(UIButton.current == Buttons.RotationChange) {
                SeHandler.Play(SystemSeID.Click);
                // Entering the mode only sets the flag and plays the button's tweens under a
                // temporary input guard; no card is selected yet.
                isRotationChange = true;
                var playTween = UIButton.current.GetComponents<UIPlayTween>();
                StartCoroutine(playTween.CoPlayTemporaryAllInputGuard());
            }
            else if(UIButton.current == Buttons.RotationChangeBack) {
                SeHandler.Play(SystemSeID.Click);
                CancelRotationChange();
            }
        }

        /// <summary>
        /// クリック(放出ゾーン)
        /// </summary>
        private void OnClickEmpty()
        {
            // With a card selected, a click on an empty area moves that card there through
            // OnDropMiniCard; without one the click does nothing.
            if(isRotationChange)
            {
                if(Select.Card!=null)
                {
                    StopAnimeSelectCard();
                    OnDropMiniCard(UIButton.current.gameObject, Select.Card);
                    Select.Card = null;
                }
            }
            else
            {
                // Area position i maps to slot i + 14, so the third area (index 2) requests slot
                // 16; this posts a bare int, unlike OnClickMiniCard.
                int index = EmptyArea.IndexOf(UIButton.current.gameObject);
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardClickChangePlayer).With(index + 14));
            }

        }

        /// <summary>
        /// 開封終了
        /// </summary>
        void UIEOpenFinished()
        {
            // In the tutorial the guide targets the card in the first rotation slot.
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                MiniCardDrawer drawer = CardPlaces[0].GetComponentInChildren<MiniCardDrawer>();
                TutorialUtility.NotifyGuideReady(Define.TutorialScenario.GuideSequence.PitcherRot_ChangeJudge, drawer.gameObject);
            }
            else
            {
                FirstDescriptionHelper.StartIfNeeded(Define.CommonDefine.SecretaryDescription.GoodConditionToPlayer);
            }
        }

        /// <summary>
        /// ミニカードを表示
        /// </summary>
        void FillMiniCard()
        {
            TeamOrganizationInfo.IdSet set;
            PlayerProto info;
            MiniCardDrawer drawer;

            // A slot whose playerId is 0 is empty: replaceMiniCard removes the old card and places
            // none.
            int catcherIndex = team.GetStartingFielderIndex(FielderPositionPattern.Catcher);

            // キャッチャー
            set = team.Player[catcherIndex];
            if(set.playerId != 0) {
                info = team.GetPlayerInfoTable(set);
                replaceMiniCard(CatcherCardPlace, info, false, this.Prefabs.MiniCard);
                PlayerSpec spec = info.GetPlayerSpec();
                // A leader found here is remembered for ChangeLeader; the field keeps its old
                // value when no leader is found.
                if (info.isLeader != 0)
                {
                    this.fielderLeader = info;
                }
            } else {
                info = null;
                replaceMiniCard(CatcherCardPlace, info, false, this.Prefabs.MiniCard);
            }

            // ピッチャー
            for(int rotationCount=0; rotationCount<11; rotationCount++) {
                set = team.Player[14 + rotationCount];
                if(set.playerId != 0) {
                    info = team.GetPlayerInfoTable(set);
                    drawer = replaceMiniCard(CardPlaces[rotationCount], info, false, Prefabs.MiniCard);
                    this.dropTable.Add(drawer.gameObject, 14 + rotationCount);
                    if (info.isLeader != 0)
                    {
                        this.pitcherLeader = info;
                    }
                } else {
                    info = null;
                    drawer = replaceMiniCard(CardPlaces[rotationCount], info, false, this.Prefabs.MiniCard);
                }
            }
            // When CurrentTeam is 2 the total cost is recalculated before the match marks are
            // drawn.
            if (team.CurrentTeam == 2) {
                team.CalculateTotalCost();
                UpdateMatchMark();
            }
            else{
                UpdateChangeMark();
            }
        }

        /// <summary>
        /// ミニカードを取り替える
        /// </summary>
        /// <returns>置いたカードのMiniCardDrawer(infoがnullならnull)</returns>
        /// <param name="cardPlace">カードのplace</param>
        /// <param name="info">Info.</param>
        /// <param name="draggable">カードがドラッグ可能かどうか</param>
        /// <param name="prefab">呼び出し元のプレハブ</param>
        MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerProto info, bool draggable, GameObject prefab) {
            // 全ての子から、MiniCardDrawerへの参照を持つものを探す。
            foreach(Transform card in cardPlace.transform) {
                // Only children carrying a MiniCardDrawer are removed, so other children of the
                // place stay; Destroy takes effect at the end of the frame.
                if(card.GetComponent<MiniCardDrawer>() != null) {
                    // 参照を持つならそれを削除する。
                    GameObject.Destroy(card.gameObject);
                }
            }
            // infoがnullなら何も置かずに帰る。
            if(info == null) {
                // A null info leaves the place empty and returns null.
                return null;
            }
            GameObject go;
            MiniCardDrawer drawer;
            go = NGUITools.AddChild(cardPlace, prefab);
            drawer = go.GetComponent<MiniCardDrawer>();
            // The special-effect mode and duplicate flag are set before SetPlayerInfo fills the
            // card.
            drawer.TeamOrganizationPlayerMode(team.IsSpecialEffectPlayer(info));
            // When CurrentTeam is 3 the card shows rental team names.
            if(team.CurrentTeam == 3)
            {
                drawer.SetVisibleRental(team.Gvg.rentalTeamNameTable);
            }
            drawer.Param.Status.Duplicate = team.IsDuplicatePlayer(info);
            drawer.SetPlayerInfo(info);

            // The closures capture this card's object and info, so clicks report the card object
            // itself, which is the key dropTable uses.
            drawer.OnDoubleClickAction = delegate (GameObject target) {
                this.OnDoubleClickMiniCard(go, info);
            };
            drawer.OnClickAction = delegate (GameObject target) {
                this.OnClickMiniCard(go, info);
            };

            // The "(Clone)" suffix of the object name is replaced with the card id and player
            // name.
            go.name = go.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, drawer.Param.Name));
            return drawer;
        }

        /// <summary>
        /// 選手情報から,リーダーの設定をする
        /// </summary>
        /// <param name="playerInfo">再設定を行いたいPlayerInfo</param>
        public void ChangeLeader(PlayerProto playerInfo)
        {
            //先にもうリーダーなのがいたらリーダーを解除。
            if(playerInfo.remaining > 0)
            {
                // A pitcher replaces pitcherLeader and anyone else replaces fielderLeader; the old
                // leader is cleared only when remaining is above 0.
                if(playerInfo.IsPitcher())
                {
                    if (this.pitcherLeader != null)
                    {
                        this.pitcherLeader.isLeader = 0;
                        if(this.team != null)
                        {
                            this.team.SetPlayerInfoTable(this.pitcherLeader);
						    this.team.SetLeader(this.pitcherLeader, this.pitcherLeader.isLeader == 1);
                        }
                    }                    
                }else
                {
                    if (this.fielderLeader != null)
                    {
                        this.fielderLeader.isLeader = 0;
                        if(this.team != null)
                        {
                            this.team.SetPlayerInfoTable(this.fielderLeader);
						    this.team.SetLeader(this.fielderLeader, this.fielderLeader.isLeader == 1);
                        }
                    }
                }
            }

            // The new leader is always marked; when team is set, its table entry is written and
            // FillMiniCard redraws the cards and leader references.
            playerInfo.isLeader = 1;
            if(this.team != null)
            {
                this.team.SetPlayerInfoTable(playerInfo);
				this.team.SetLeader(playerInfo, playerInfo.isLeader == 1);
            }
            if(this.team != null)
            {
                FillMiniCard();
            }
            
        }

        public void OnClickMiniCard(GameObject card, PlayerProto info)
        {
            // A busy state on either this panel or the side bar blocks card clicks.
            if(IsBusy || sideBar.IsBusy) {
                return;
            }

            if(isRotationChange)
            {
                // The first click selects only cards found in dropTable, so the catcher card
                // cannot be selected; rotation - 14 gives the place index, for example 17 gives 3.
                if(Select.Card == null){
                    int rotation;
                    if (dropTable.TryGetValue(card, out rotation)) {
                        Select.Card = card;
                        StartAnimeSelectCard(rotation - 14);
                    }
                } else {
                    // The second click always stops the tween and clears the selection; clicking
                    // the same card again deselects it without moving anything.
                    StopAnimeSelectCard();

                    if(Select.Card != card)
                    {
                        OnDropMiniCard(card, Select.Card);
                    }
                    Select.Card = null;
                }
            }
            else
            {
                int rotation;
                if (dropTable.TryGetValue(card, out rotation)) {
                    // Input and both busy flags are locked until CoOpenChangePlayerPanel finishes
                    // or the panel is reopened; the cue carries { rotation, isMatchChange }.
                    AllowInput = false;
                    IsBusy = true;
                    sideBar.IsBusy = true;
                    bool isMatchChange = team.CurrentTeam == 2;
                    object[] objects = new object[] { rotation, isMatchChange };
                    PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardClickChangePlayer).With(objects));
                }
            }
            
        }
        public void OnDoubleClickMiniCard(GameObject cardPlace, PlayerProto info)
        {
            // Stops any selection tween but leaves Select.Card set, then posts the card's info.
            StopAnimeSelectCard();

            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(info));
        }

        public bool OnDropMiniCard(GameObject dropTargetObject, GameObject draggedObject)
        {
            int fromIndex;
            int toIndex;
            bool isEmpty = false;
            // The dragged object must be a pitcher card; the target must be a pitcher card or an
            // empty area (index plus 14), otherwise nothing changes and false is returned.
            if (!dropTable.TryGetValue(draggedObject, out fromIndex)) {
                return false;
            }
            if (!dropTable.TryGetValue(dropTargetObject, out toIndex)) {
                toIndex = EmptyArea.IndexOf(dropTargetObject);
                if (toIndex < 0) {
                    return false;
                }
                toIndex += 14;
                isEmpty = true;
            }

            // Moving into an empty area clears the old slot; for example a card from slot 16
            // dropped on the fourth area (index 3) goes to slot 17 and slot 16 becomes null.
            if (isEmpty) {
                MiniCardDrawer so = draggedObject.GetComponent<MiniCardDrawer>();
                team.ChangePlayerByOrder(toIndex, so.Info);
                team.ChangePlayerByOrder(fromIndex, null);

                // ハッシュの更新
                dropTable[draggedObject] = toIndex;

                // 再配置
                dropTargetObject.transform.parent.gameObject.JoinPlace(draggedObject);
            } else {
                // Two cards swap: both slots are written, their dropTable entries are exchanged
                // and the objects trade places.
                MiniCardDrawer so = draggedObject.GetComponent<MiniCardDrawer>();
                MiniCardDrawer to = dropTargetObject.GetComponent<MiniCardDrawer>();
                team.ChangePlayerByOrder(toIndex, so.Info);
                team.ChangePlayerByOrder(fromIndex, to.Info);

                // ハッシュの更新
                dropTable[dropTargetObject] = fromIndex;
                dropTable[draggedObject] = toIndex;

                // 再配置
                UITeamOrganizationDragDropItem.SwapPlace(dropTargetObject, draggedObject);
            }
            // After either case the dependent displays and the decide button are refreshed, and
            // true is returned.
            this.UpdateBatteryFit();
            UpdateEmptyArea();
            UpdateLastPitch();
            if(team.CurrentTeam == 2){
                UpdateMatchMark();
            }
            else{
                UpdateChangeMark();
            }
            sideBar.UpdatePlayerOrderDecideButton(team);
            return true;
        }

        #endregion
        #region Common Method

        /// <summary>
		/// 選択中カードをアニメさせる
        /// </summary>
        void StartAnimeSelectCard(int rotation)
        {
            // The tween runs on the slot place, not the card, and its index is stored for
            // StopAnimeSelectCard.
            Select.Index = rotation;
            GameObject go = CardPlaces[rotation];
            TweenScale ts = TweenScale.Begin(go, Select.AnimeDuration, new Vector3(Select.AnimeScale, Select.AnimeScale, Select.AnimeScale));
            ts.style = UITweener.Style.PingPong;
        }

        /// <summary>
        ///  選択中カードのアニメを止める
        /// </summary>
        void StopAnimeSelectCard()
        {
            // Select.Index is read even when no card is selected, so the place last animated is
            // checked.
            if(Select == null)
            {
                return;
            }
            GameObject go = CardPlaces[Select.Index];
            if (go == null)
            {
                return;
            }

            // The tween is stopped and reset to the original scale before its component is
            // removed, so the next TweenScale.Begin starts from a clean state.
            TweenScale ts = go.GetComponent<TweenScale>();
            if (ts != null)
            {
                // リセット→削除
                ts.StopAndReset();
                GameObject.Destroy(ts);
            }
        }

        void UpdateNextStarterMark()
        {
            // Only slots 14 to 19 have a mark, and marks show only when CurrentTeam is 0; for
            // example NextStartPitcher 16 lights mark 2.
            if (team.NextStartPitcher < 14 || 19 < team.NextStartPitcher) {
                return;
            }

            bool isVisible = team.CurrentTeam == 0;
            int P_index = team.NextStartPitcher - 14;
            for(int index = 0; index < 6; ++index) {
                NGUITools.SetActive(Widgets.NextStarterMark[index].gameObject, isVisible && index == P_index);
            }
        }

        /// <summary>
        /// Pitcher marks follow isChanged; the catcher mark follows the entry with PositionId 1
        /// among the first eight, and if several match the last one wins.
        /// </summary>
        void UpdateChangeMark()
        {
            //ピッチャー
            for (int index = 0; index < 11; ++index)
            {
                global::Zentenix.TeamOrganizationInfo.IdSet set = team.Player[14 + index];
                NGUITools.SetActive(ChangeMark[index], set.isChanged);
            }
            //キャッチャー
            for (int index = 0; index < 8; index++)
            {
                global::Zentenix.TeamOrganizationInfo.IdSet set = team.Player[index];
                if(set.PositionId == 1)
                {
                    NGUITools.SetActive(CatcherChangeMark, set.isChanged);
                }
            }
        }

        void UpdateMatchMark()
        {
            //ピッチャー
            for (int index = 0; index < 11; ++index)
            {
                global::Zentenix.TeamOrganizationInfo.IdSet set = team.Player[14 + index];
                NGUITools.SetActive(ChangeMark[index], set.isMatch);
                // The mark's sprite color is also set each time it is used for match state.
                ChangeMark[index].GetComponent<UISprite>().color = new Color(0, 249f, 156f);
            }
            //キャッチャー
            for (int index = 0; index < 8; index++)
            {
                global::Zentenix.TeamOrganizationInfo.IdSet set = team.Player[index];
                if(set.PositionId == 1)
                {
                    NGUITools.SetActive(CatcherChangeMark, set.isMatch);
                    CatcherChangeMark.GetComponent<UISprite>().color = new Color(0, 249f, 156f);
                }
            }
        }

        /// <summary>入れ替え状態を解除する。</summary>
        void CancelRotationChange()
        {
            // Clears the selection and the mode, then plays the tweens of UIButton.current under a
            // temporary input guard.
            if(Select.Card!=null)
            {
                StopAnimeSelectCard();
            }
            Select.Card = null;

            isRotationChange = false;
            var playTween = UIButton.current.GetComponents<UIPlayTween>();
			StartCoroutine(playTween.CoPlayTemporaryAllInputGuard());
        }

        /// <summary>
        /// ドラッグ先(放出ゾーン)の表示更新
        /// </summary>
        void UpdateEmptyArea()
        {
            // Empty areas appear for empty pitcher slots; the catcher area follows the entry with
            // PositionId 1 among the first eight.
            for(int index=0; index<11; ++index)
            {
                global::Zentenix.TeamOrganizationInfo.IdSet set = team.Player[14 + index];
                NGUITools.SetActive(EmptyArea[index], set.playerId == 0);
            }
            for (int index = 0; index < 8; index++)
            {
                global::Zentenix.TeamOrganizationInfo.IdSet set = team.Player[index];
                if(set.PositionId == 1)
                {
                    NGUITools.SetActive(CatcherEmptyArea, set.playerId == 0);
                }
            }
        }

        /// <summary>
		/// Updates the bar.
        /// </summary>
        void UpdateBatteryFit()
        {
            // rotationCount advances in step with the item list, so item n shows slot 14 + n.
            int rotationCount = 0;

            List<int> listBatteryFit = team.CalculateBatteryFitAll();

            foreach(BatteryFitItem item in this.BatteryFitItemList ) {
                TeamOrganizationInfo.IdSet set = team.Player[14 + rotationCount];
                // バー
                if(set.playerId != 0) {
                    global::Zentenix.ProtocolService.Param.PlayerInfo info = team.GetPlayerInfoTable(set);
                    PlayerSpec spec = info.GetPlayerSpec();
					item.NameLabel.text = spec.LastNameShort;
					UpdateBatteryFit(item.Bar, listBatteryFit[rotationCount]);
                    item.Bar.foregroundWidget.color = TeamOrganizationInfo.GetBatteryFitValueToColor(listBatteryFit[rotationCount]);
                }
                else{
                    // An empty slot gets a blank name and a bar drawn for -50, which maps to 0.
                    item.NameLabel.text = string.Empty;
                    UpdateBatteryFit(item.Bar, -50);
                    item.Bar.foregroundWidget.color = TeamOrganizationInfo.GetBatteryFitValueToColor(-50);
                }
                rotationCount ++;
            }
        }

        /// <summary>
        /// Maps a fit value from -50 to 100 onto 0 to 1 as (point + 50) / 150; for example 25 gives
        /// 0.5. The value is also returned.
        /// </summary>
        public static float UpdateBatteryFit(UIProgressBar bar, int point) {
            return bar.value = ((float)point - (-50f)) / 150f;
        }

        void UpdateLastPitch()
        {
            // A label is shown only when CurrentTeam is 0, the slot is filled and
            // IsStartingPitcherRecently is true; its text puts info.exchange into the Count
            // wildcard, otherwise the label is hidden.
            for (int index = 0; index < 11; ++index)
            {
                global::Zentenix.TeamOrganizationInfo.IdSet set = team.Player[14 + index];
                bool visible = false;
                if(team.CurrentTeam == 0 && set.playerId != 0)
                {
                    Zentenix.ProtocolService.Param.PlayerInfo info = team.GetPlayerInfoTable(set);
                    if (info.IsStartingPitcherRecently())
                    {
                        LastPitch[index].text = GetText(TextId.ORGANIZATION_LAST_PITCH, new WildCardValue() { { TextWildCard.Count, info.exchange.ToString() }, });
                        visible = true;
                    }
                }
                NGUITools.SetActive(LastPitch[index].gameObject, visible);
            }
        }
        #endregion
	}
}
