/*
 * Shows one debuted original player as a list row, made of a mini card, a select button and a
 * free-agent button. SetParameter stores the player and its list index and creates the mini card
 * under MiniCardRoot on its first call. It also derives the card's status badges and decides
 * whether the free button is shown and enabled. The row button and a single click on the card both
 * report through OnActionClick, and the free button reports through OnFreeClick. A double click on
 * the card opens the big card scene, and every handler passes the player stored by SetParameter.
 */
using UnityEngine;
using System;
using Zentenix.Define;
using Zentenix.Define.Original;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class OriginalDebutPlayerListItem : UIElement
	{
        public GameObject               MiniCardRoot;
        public GameObject               MiniCard;
        public UIButtonCustom           ClickButton;
        public UIButtonCustom           FreeButton;
        public GameObject               SelectedCursor;

        /// <summary>
        /// Raised by the row button and by a single click on the mini card, with this row's game
        /// object, its player and the index given to SetParameter.
        /// </summary>
        public System.Action<GameObject, DebutedOriginalPlayerInfo, int> OnActionClick;

        /// <summary>
        /// Raised by the free button; the row only passes its game object and player, and the
        /// receiver decides whether free agency is allowed.
        /// </summary>
        public System.Action<GameObject,DebutedOriginalPlayerInfo> OnFreeClick;

        private DebutedOriginalPlayerInfo playerInfo;

        private int index;

        void Start()
        {
            EventDelegate.Add( this.ClickButton.onClick, this.OnClick );
            EventDelegate.Add( this.FreeButton.onClick,  this.OnFree );
            AllowInput = true;
        }

        public override void OnDestroy()
        {
            // Removes the mini card that SetParameter spawned under MiniCardRoot, if one was ever
            // spawned, before the base cleanup runs.
            var drawer = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if ( drawer != null )
            {
                GameObject.Destroy( drawer.gameObject );
            }
            base.OnDestroy();
        }

        void OnClick()
        {
            if ( this.OnActionClick != null )
            {
                this.OnActionClick.Call( this.gameObject, this.playerInfo, this.index );
            }
        }

        void OnFree()
        {
            if ( this.OnFreeClick != null )
            {
                this.OnFreeClick.Call( this.gameObject, this.playerInfo );
            }
        }

        void OnDoubleClickMiniCard( GameObject obj )
        {
            // Hands the player to the scene worker in Base view when a worker exists; the big card
            // scene is added even when no worker is found.
            OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
            if ( worker != null )
            {
                worker.SetBigCardOriginalPlayerInfo( this.playerInfo.playerInfo, true, Define.BigCard.BigCardDispType.Base, this.playerInfo );
            }
            SceneManager.AddScene( ScenePattern.BigCard );
        }

        void OnClickMiniCard()
        {
            // Selects this row's UIToggle when it has one, then reports the same event as the row
            // button.
            var toggle = this.gameObject.GetComponent<UIToggle>();
            if ( toggle != null )
            {
                toggle.Set( true );
            }

            if ( this.OnActionClick != null )
            {
                this.OnActionClick.Call( this.gameObject, this.playerInfo, this.index );
            }
        }

        public void SetParameter( DebutedOriginalPlayerInfo player, int idx, bool bActive )
        {
            this.playerInfo = player;
            this.index = idx;
            // An existing drawer is reused, so repeated SetParameter calls on one row never spawn
            // a second card; only the first call instantiates the MiniCard prefab.
            var drawer = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if ( drawer == null )
            {
                GameObject card = NGUITools.AddChild( this.MiniCardRoot, this.MiniCard );
                // The card takes the root's layer so it renders with the list, and
                // UIDragScrollView lets a drag that starts on the card scroll the list.
                NGUITools.SetLayer( card, MiniCardRoot.layer );

                card.AddComponent<UIDragScrollView>();

                drawer = card.GetComponent<MiniCardDrawer>();
            }

            //引退できる選手かどうかのチェック
            bool isFreeAgentEnable = true;
            // Free agency starts allowed, and three checks can only turn it off: leader, a study
            // entry with status 0, or a position above zero. The Leader badge is set first and
            // cleared by the later checks, so an overseas or first-team card never shows it.
            bool isLeader = ( player.isLeader != 0 );
            drawer.Param.Status.Leader = isLeader;
            if ( isLeader )
            {
                isFreeAgentEnable = false;
            }

            foreach ( var study in player.studyInfoList )
            {
                if ( study.status == 0 )
                {
                    isFreeAgentEnable = false;
                    drawer.Param.Status.Overseas = true;
                    drawer.Param.Status.Leader = false;
                }
            }

            // cnt is the entry's index in positions, and the entry at index 2 is never checked.
            // For example {0, 0, 5} leaves free agency allowed, while {0, 3, 0} disables it and
            // sets FirstTeam.
            int cnt = 0;
            //現1軍の場合、引退させられない
            foreach ( var pos in player.positions )
            {
                if ( pos > 0&&cnt!=2 )
                {
                    isFreeAgentEnable = false;
                    drawer.Param.Status.Leader = false;
                    drawer.Param.Status.FirstTeam = true;
                }
                cnt++;
            }

            // Both lambdas ignore the drawer's argument, and the double click always passes this
            // row's game object.
            drawer.OnDoubleClickAction = ( GameObject obj ) =>
            {
                OnDoubleClickMiniCard( this.gameObject );
            };

            drawer.OnClickAction = ( GameObject obj ) =>
            {
                OnClickMiniCard();
            };

            drawer.SetPastOriginalPlayerInfo( this.playerInfo.playerInfo, null, this.playerInfo.positions );
            drawer.SetOthersCard();

            // FirstTeamClear comes from isFirstTeam and is independent of the FirstTeam badge,
            // which is derived from positions above.
            drawer.Param.Status.FirstTeamClear = ( player.isFirstTeam > 0 );

            // Visibility follows bActive. This method only ever disables the button and never
            // enables it again, so a reused row keeps a button it once disabled.
            this.FreeButton.gameObject.SetActive( bActive );
            if ( isFreeAgentEnable == false )
            {
                this.FreeButton.isEnabled = false;
            }
            if ( bActive == false )
            {
                // The retired list passes false, which also stops input on the card.
                drawer.AllowInput = false;
            }

            //CBTはFA不可
            if ( SystemSetting.IsCBTVersion )
            {
                // Under the CBT setting the free button is disabled, whatever the checks above
                // decided.
                this.FreeButton.isEnabled = false;
            }
        }
    }
}
