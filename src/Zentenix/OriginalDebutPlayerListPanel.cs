/*
 * Lists debuted original players in a scroll view under two tabs: active players (activeRecorders)
 * and retired players (freeRecorders). SetParameter stores the data and builds the active tab,
 * using the scroll view controller that Start creates. Each build of a tab empties the scroll view
 * and spawns one OriginalDebutPlayerListItem per record. Each row's click callbacks are wired back
 * to this panel, where a select shows that player's career record and a free request opens a
 * confirm or error dialog. listViewType records the tab on screen, so pressing the current tab's
 * button does not rebuild it, and the remembered selection index of each tab restores the
 * highlighted row after a rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Define.Original;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class OriginalDebutPlayerListPanel : UIElement
	{
        /// <summary>
        /// Row prefab, instantiated once per player. It must carry OriginalDebutPlayerListItem and
        /// UIToggle, because both are fetched and used without a null check.
        /// </summary>
        public GameObject DebutListItem;
        public UIScrollView ScrollView;
        public AppUIScrollViewController scrollViewController;
        public UIButtonCustom ActivePlayerButton;
        public UIButtonCustom RetirePlayerButton;
        public UILabel ActivePlayerNum;

        //✿プロフィール===================
        public GameObject ProfileRoot;
        public UILabel NameKana;
        public UILabel Name;
        public GameObject PitcherCaption;
        public GameObject BatterCaption;
        //投手
        public UILabel WinNum;
        public UILabel LoseNum;
        public UILabel SaveNum;
        public UILabel HoldNum;
        public UILabel PitcherGameNum;
        public UILabel DefenceRate;
        public UILabel InningNum;
        public UILabel PitchingNum;
        public UILabel StrikeoutNum;
        public UILabel FourBallNum;
        //野手
        public UILabel BatterGameNum;
        public UILabel BattingRate;
        public UILabel BattingNum;
        public UILabel HitNum;
        public UILabel HomerunNum;
        public UILabel RBINum;
        public UILabel StealNum;
        public UILabel OnBaseRate;
        public UILabel DailyMvpNum;
        public UILabel TitleNum;
        public UILabel MvpNum;

        /// <summary>
        /// Shown by OnFreeAction; the confirm dialog must carry
        /// OriginalFreeAgentConfirmationDialog.
        /// </summary>
        public GameObject FreeAgentConfirmDialog;
        public GameObject FreeAgentErrorDialog;
        /// <summary>
        /// Source of both tabs; it is set only by SetParameter, and every list build reads it.
        /// </summary>
        OriginalPlayerInfomation originalInfomation;

        /// <summary>
        /// Tween on the scroll view, in group 100 so it never matches the group 3 tweens that
        /// OnFreeAction plays for the dialogs.
        /// </summary>
        UIPlayTween playListTween;

        /// <summary>
        /// 0 while the active tab is shown, 1 while the retired tab is shown.
        /// </summary>
        int listViewType;
        //====================

        List<GameObject> activeList;
        /// <summary>
        /// Rows from the last build of each tab; every build assigns a fresh list, and a tab that
        /// has never been opened leaves its list null.
        /// </summary>
        List<GameObject> retireList;

        /// <summary>
        /// Index of the row last clicked in each tab. Both start at 0, so the first row is toggled
        /// on the first build, and neither is reset by SetParameter.
        /// </summary>
        int selectActiveIndex;
        int selectRetireIndex;

        public override void Awake()
        {
            base.Awake();
            this.playListTween = this.gameObject.AddComponent<UIPlayTween>();
            this.playListTween.tweenTarget = this.ScrollView.gameObject;
            // EnableThenPlay activates a disabled scroll view before playing, and resetOnPlay
            // restarts the tween from its beginning on each play.
            this.playListTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
            this.playListTween.includeChildren = true;
            this.playListTween.resetOnPlay = true;
            this.playListTween.tweenGroup = 100;
        }

        void Start()
        {
            EventDelegate.Add( this.ActivePlayerButton.onClick, this.OnActive );
            EventDelegate.Add( this.RetirePlayerButton.onClick, this.OnRetire );

            // The controller exists only after Start, so SetParameter and the tab buttons depend
            // on Start having run.
            this.scrollViewController = new AppUIScrollViewController( this.ScrollView.gameObject,
                                                                       this.ScrollView.verticalScrollBar.gameObject ,
                                                                       false );
            AllowInput = true;
        }

        public override void OnDestroy()
        {
            // The null-or-empty check covers a tab that was never opened, whose list is still
            // null.
            if ( activeList.IsNullOrEmpty() == false )
            {
                activeList.Clear();
            }

            if ( retireList.IsNullOrEmpty() == false )
            {
                retireList.Clear();
            }

            this.DebutListItem = null;
            if ( this.scrollViewController != null )
            {
                this.scrollViewController.Dispose();
                this.scrollViewController = null;
            }
            base.OnDestroy();
        }

        void OnActive()
        {
            // Only a switch away from the retired tab rebuilds the list and hides the profile. The
            // tab sound plays on every press, including a press on the tab already shown.
            if ( listViewType > 0 )
            {
                SetActivePlayerList();
                AnimateList();
                ProfileRoot.SetActive(false);
                listViewType = 0;
            }
            SeHandler.Instance.Play( SystemSeID.TabSwitch );
        }

        void OnRetire()
        {
            // Mirrors OnActive: only a switch away from the active tab rebuilds, and the sound
            // always plays.
            if ( listViewType < 1 )
            {
                SetRetirePlayerList();
                AnimateList();
                ProfileRoot.SetActive(false);
                listViewType = 1;
            }
            SeHandler.Instance.Play( SystemSeID.TabSwitch );
        }

        void OnClickActiveAction( GameObject obj, DebutedOriginalPlayerInfo player, int index)
        {
            // Remembering the index lets the next build of this tab toggle the same row again.
            this.selectActiveIndex = index;
            SetRecord( player );
        }

        void OnClickRetireAction( GameObject obj, DebutedOriginalPlayerInfo player, int index)
        {
            this.selectRetireIndex = index;
            SetRecord( player );
        }

        void SetRecord( DebutedOriginalPlayerInfo player )
        {
            // Name lines join family and first name with a space, in both kana and regular form.
            // The three award counts are filled through wild cards.
            ProfileRoot.SetActive(true);
            NameKana.text = player.playerInfo.familyNameKana + " " + player.playerInfo.firstNameKana;
            Name.text = player.playerInfo.familyName + " " + player.playerInfo.firstName;

            SetWildCard( TextWildCard.OriginalDailyMvpNum  , player.dailyMvpNum  .ToString() );
            DailyMvpNum.text = GetText( TextId.ORIGINAL_DAILY_NUM_WC );

            SetWildCard( TextWildCard.OriginalTitleNum     , player.personalTitleNum.ToString());
            TitleNum.text = GetText( TextId.ORIGINAL_TITLE_NUM_WC );

            SetWildCard( TextWildCard.OriginalMvpNum       , player.mvpNum       .ToString());
            MvpNum.text = GetText( TextId.ORIGINAL_MVP_NUM_WC );


            // The main position, cast to MainPositionType, chooses the caption. Only the labels
            // under the shown caption are written, so the hidden set keeps the values of the
            // previously selected player.
            if ( OriginalDefines.isPitcher( (Define.Player.MainPositionType)player.playerInfo.mainPosition ) )
            {
                PitcherCaption.SetActive(true);
                BatterCaption.SetActive(false);

                WinNum   .text = player.record.win.ToString();
                LoseNum  .text = player.record.lose.ToString();
                SaveNum  .text = player.record.save.ToString();
                HoldNum  .text = player.record.holdPoint.ToString();
                PitcherGameNum.text = player.record.game.ToString();
                DefenceRate   .text = player.record.defencePer.ToString();
                InningNum     .text = player.record.pitchesInningNum.ToString();
                PitchingNum   .text = player.record.pitchesNum.ToString();
                StrikeoutNum  .text = player.record.strike.ToString();
                FourBallNum   .text = player.record.bbhbp.ToString();
            }
            else
            {
                BatterCaption.SetActive(true);
                PitcherCaption.SetActive(false);

                BatterGameNum.text = player.record.game.ToString();
                BattingRate  .text = player.record.battingAvg.ToString();
                BattingNum   .text = player.record.atBats.ToString();
                HitNum       .text = player.record.hit.ToString();
                HomerunNum   .text = player.record.homerun.ToString();
                RBINum       .text = player.record.rbi.ToString();
                StealNum     .text = player.record.stolenBase.ToString();
                OnBaseRate   .text = player.record.onBasePer.ToString();

            }

        }

        /// <summary>
        /// Uses this panel's own rule, which checks only isFirstTeam. Rows normally disable the
        /// button under wider checks, so this decides only among clicks that reach here.
        /// </summary>
        void OnFreeAction( GameObject obj, DebutedOriginalPlayerInfo player )
        {
            if ( this.isFreeAgentEnable( player ) )
            {
                FreeAgentConfirmDialog.SetActive( true );
                FreeAgentConfirmDialog.GetComponent<OriginalFreeAgentConfirmationDialog>().SetParameter( player.playerInfo );

                // The tween is added to the clicked row on first use and then reused. Group 3 with
                // resetOnPlay replays the dialog's open animation from its start each time.
                UIPlayTween tween = obj.GetComponent<UIPlayTween>();
                if ( tween == null )
                {
                    tween = obj.AddComponent<UIPlayTween>();
                }

                tween.tweenTarget = this.FreeAgentConfirmDialog;
                tween.tweenGroup = 3;
                tween.resetOnPlay = true;
                tween.includeChildren = true;
                tween.Play( true );
            }
            else if( !isFreeAgentEnable(player) )
            {
                // The error dialog opens in the same way, on the same row tween, but without
                // includeChildren, so only tweens on the dialog object itself play.
                FreeAgentErrorDialog.SetActive(true);

                UIPlayTween tween = obj.GetComponent<UIPlayTween>();
                if ( tween == null )
                {
                    tween = obj.AddComponent<UIPlayTween>();
                }

                tween.tweenTarget = this.FreeAgentErrorDialog;
                tween.tweenGroup = 3;
                tween.resetOnPlay = true;
                tween.Play( true );
            }

        }

        /// <summary>
        /// A player is blocked only when isFirstTeam is above zero; for example isFirstTeam 1 leads
        /// to the error dialog, and 0 to the confirm dialog.
        /// </summary>
        bool isFreeAgentEnable(DebutedOriginalPlayerInfo player)
        {
            if ( player.isFirstTeam > 0 )
            {
                return false;
            }
            return true;
        }

        public void SetParameter( OriginalPlayerInfomation infomation )
        {
            // Always opens on the active tab with the profile hidden. Selected indices kept from
            // earlier builds still decide which row is toggled.
            this.originalInfomation = infomation;
            SetActivePlayerList();
            listViewType = 0;

            ProfileRoot.SetActive(false);
        }

        void SetActivePlayerList()
        {
            this.ActivePlayerNum.gameObject.SetActive(true);

            //表示テキスト置き換え
            SetWildCard( TextWildCard.OriginalCurrentNum, this.originalInfomation.activeRecorders.Count.ToString() );
            // The count label is built from two wild cards: the number of activeRecorders and
            // ActivePlayerHaveMax.
            SetWildCard( TextWildCard.OriginalActivePlayerMax, OriginalDefines.ActivePlayerHaveMax.ToString() );

            this.ActivePlayerNum.text = GetText( TextId.ORIGINAL_ACTIVE_PLAYER_NOW_WC );

            ClearItems();
            scrollViewController.RemoveAll();
            int index = 0;
            // Each build starts a new list, so rows from an earlier build are no longer tracked
            // here.
            activeList=new List<GameObject>();
            foreach ( var activePlayer in this.originalInfomation.activeRecorders )
            {
                var item = scrollViewController.AddItem( this.DebutListItem, false );
                // Active rows pass true, so their free button is shown and their card accepts
                // input.
                item.GetComponent<OriginalDebutPlayerListItem>().SetParameter( activePlayer, index, true );

                item.GetComponent<OriginalDebutPlayerListItem>().OnActionClick = this.OnClickActiveAction;
                item.GetComponent<OriginalDebutPlayerListItem>().OnFreeClick = this.OnFreeAction;

                // If the stored index is past the end, for example 7 with 5 players, no row is
                // toggled.
                if ( index == this.selectActiveIndex )
                {
                    var toggle = item.GetComponent<UIToggle>();
                    toggle.Set( true );
                }

                activeList.Add( item );
                ++index;
            }
        }

        void SetRetirePlayerList()
        {
            // The retired tab has no count, so the count label is hidden.
            this.ActivePlayerNum.gameObject.SetActive(false);

            ClearItems();
            scrollViewController.RemoveAll();
            int index = 0;
            retireList = new List<GameObject>();
            foreach ( var retirePlayer in this.originalInfomation.freeRecorders )
            {
                var item = scrollViewController.AddItem( this.DebutListItem, false );
                // Retired rows pass false, which hides the free button and blocks input on the
                // card.
                item.GetComponent<OriginalDebutPlayerListItem>().SetParameter( retirePlayer, index, false );

                item.GetComponent<OriginalDebutPlayerListItem>().OnActionClick = this.OnClickRetireAction;
                item.GetComponent<OriginalDebutPlayerListItem>().OnFreeClick = this.OnFreeAction;

                if ( index == this.selectRetireIndex )
                {
                    var toggle = item.GetComponent<UIToggle>();
                    toggle.Set( true );
                }

                retireList.Add( item );
                ++index;
            }
        }

        void ClearItems()
        {
            scrollViewController.RemoveAll();
        }

        /// <summary>
        /// The list opens through the scroll view controller, which both tab buttons call after a
        /// rebuild.
        /// </summary>
        public void AnimateList()
        {
            this.scrollViewController.Open( false );
        }

    }
}
