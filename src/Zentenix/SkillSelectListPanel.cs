/*
 * Runs the skill-equip screen for one player. It has eight slot tabs, a scrollable list of the
 * skills the player owns, refine and sort drum windows, and a decide/cancel flow. SetParameter or
 * RefleshSkillItems must run before the handlers are used, because nearly every handler reads the
 * equipped, owned, pending-new and pending-removal lists. A click on a list item goes through
 * OnClickSelectItem into the pending list for currentSlot, and a replaced or removed equipped
 * skill is copied into the removal list. ChangeSkillSlotTab, OnInitializeItem and UndoSkillSelect
 * redraw the slot box, cursors and masks from those lists. Equipment is not changed here:
 * DecideButton only passes the lists to a SkillChangeConfirmationPanel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Skill;
using System.Linq;
using SkillSystem = Zentenix.Define.CommonDefine.SkillSystem;

namespace Zentenix
{
    /// <summary>
    /// スキル選択リスト表示パネル
    /// </summary>
    public class SkillSelectListPanel : UIElement
    {
        //--------------------------------
        // 定義
        //--------------------------------

        const int SKILL_FIELDER_NONE        = 0;
        /// <summary>
        /// Batter refine categories. Their values equal the IDs of the first refine drum that
        /// SetParameter builds when playerInfo.type is 1, with 0 meaning no filter.
        /// GetFilteringListBySkillSystem compares against the same numbers as literals (1 premium,
        /// 8 and 9 effect ranges, 2 to 7 and 10 skill systems).
        /// </summary>
        const int SKILL_FIELDER_PREMIUM     = 1;
        const int SKILL_FIELDER_HIT         = 2;
        const int SKILL_FIELDER_POWER       = 3;
        const int SKILL_FIELDER_RUN         = 4;
        const int SKILL_FIELDER_BUNT        = 5;
        const int SKILL_FIELDER_DEFENCE     = 6;
        const int SKILL_FIELDER_MIND        = 7;
        const int SKILL_FIELDER_BATTING     = 8;
        const int SKILL_FIELDER_FIELDING    = 9;
        const int SKILL_FIELDER_POPULARITY  = 10;

        /// <summary>
        /// Pitcher refine categories, matching the drum IDs SetParameter builds for any type other
        /// than 1. Here too 0 is no filter, 1 is premium, and 8 and 9 select the pitcher
        /// effect-type ranges.
        /// </summary>
        const int SKILL_PITCHER_NONE              = 0;
        const int SKILL_PITCHER_PREMIUM           = 1;
        const int SKILL_PITCHER_BALLSPEED         = 2;
        const int SKILL_PITCHER_VELOCITY          = 3;
        const int SKILL_PITCHER_CONTROL           = 4;
        const int SKILL_PITCHER_BREAKINGBALL      = 5;
        const int SKILL_PITCHER_PHYSICAL          = 6;
        const int SKILL_PITCHER_MIND              = 7;
        const int SKILL_PITCHER_PITCHING          = 8;
        const int SKILL_PITCHER_LEARN_BREAKING_BALL = 9;
        const int SKILL_PITCHER_POPULARITY        = 10;

        /// <summary>
        /// Sort drum IDs as read by _sortSkillList: 0 item order, 1 and 2 main system up and down,
        /// 3 and 4 level up and down. The second drum reuses 3 and 4 for level and 0 for none.
        /// </summary>
        const int SKILL_SORT_NONE                 = 0;
        const int SKILL_SORT_ITEM_ORDER           = 0;
        const int SKILL_SORT_SYSTEM_ASCENDING_ORDER  = 1;
        const int SKILL_SORT_SYSTEM_DESCENDING_ORDER = 2;
        const int SKILL_SORT_LEVEL_ASCENDING_ORDER  = 3;
        const int SKILL_SORT_LEVEL_DESCENDING_ORDER = 4;

        // 絞り込み時の効果タイプ範囲
        const int EFFECT_BATTER_OFFENCE_MIN   = 105;
        /// <summary>
        /// Inclusive bounds on the effect type of an up-parameter, cast to int. A skill passes the
        /// system 8 or 9 filter if any of its positive parameters falls inside the pair for the
        /// player's type.
        /// </summary>
        const int EFFECT_BATTER_OFFENCE_MAX   = 107;
        const int EFFECT_BATTER_DEFENCE_MIN   = 108;
        const int EFFECT_BATTER_DEFENCE_MAX   = 113;
        const int EFFECT_PITCHER_OFFENCE_MIN  = 205;
        const int EFFECT_PITCHER_OFFENCE_MAX  = 208;
        const int EFFECT_PITCHER_DEFENCE_MIN  = 302;
        const int EFFECT_PITCHER_DEFENCE_MAX  = 319;

        //--------------------------------
        // インスペクタ設定
        //--------------------------------

        public List<GameObject> TabButtons;             // タブボタンリスト
        /// <summary>
        /// Indexed by slot, 0 to 7. Start hooks indices 0 through 7, so the list needs at least
        /// eight entries, and TabButtons is indexed the same way for the toggles.
        /// </summary>
        public List<GameObject> SlotButtons;            // スロットボタンリスト
        /// <summary>
        /// Optional; ChangeSkillSlotTab checks it for null before setting the slot number sprite.
        /// </summary>
        public UISprite SkillNoTag;                     // スキル番号(タグ)スプライト
        /// <summary>
        /// The box that shows the skill in the current slot. SetEquipSkillInfo rewrites it on every
        /// slot change, selection, undo and delete, and its Delete and Undo buttons route into
        /// OnClick.
        /// </summary>
        public SetSkillInfo SettingSkill;               // スキルの設定情報

        /// <summary>
        /// Refine buttons. Only RefineButton uses Add; its decide, cancel and reset buttons use Set
        /// in Start, which replaces any onClick delegates already on them.
        /// </summary>
        public UIButtonCustom RefineButton;             // 絞り込みボタン
        public UIButtonCustom RefineDecideButton;       // 確定ボタン
        public UIButtonCustom RefineCancelButton;       // キャンセルボタン
        public UIButtonCustom RefineResetButton;        // リセットボタン

        public UIButtonCustom SortButton;               // ソートボタン
        public UIButtonCustom SortDecideButton;         // 確定ボタン
        public UIButtonCustom SortCancelButton;         // キャンセルボタン

        /// <summary>
        /// Enabled only while at least one slot has a pending new or removed skill (see
        /// OnClickSelectItem, DeleteEquipSkill and UndoSkillSelect).
        /// </summary>
        public UIButtonCustom DecideButton;             // 強化決定ボタン
        public UIButtonCustom CancelButton;             // キャンセルボタン

        /// <summary>
        /// Must carry a UIScrollContent. SetSkillItems assigns it a callback and an index range,
        /// and item objects are added as its children.
        /// </summary>
        public UIScrollViewCustom ScrollView;           // スキル一覧をスクロール
        public GameObject SkillListEmptyObj;            // スキルリストなしの文言
        /// <summary>
        /// Prefab for one list row. ResetScrollView copies the settings of its TweenPosition onto
        /// rows that lost theirs.
        /// </summary>
        public GameObject SkillSelectListItem;          // スキル一覧表示用領域

        /// <summary>
        /// DecideButton opens one of these two with its own UIPlayTween: ChangeConfirmPanel when
        /// any slot has a removal, otherwise SetConfirmPanel.
        /// </summary>
        public GameObject SetConfirmPanel;              // 装備セット確認パネル
        public GameObject ChangeConfirmPanel;           // 装備変更確認パネル
        /// <summary>
        /// Drum windows. Pos1st and Pos2nd are the two drums; the IDs they return are read straight
        /// into the current refine or sort conditions.
        /// </summary>
        public UIDrumrollWindow RefinePanel;            // 絞り込み時の条件設定パネル
        public UIDrumrollWindow SortPanel;              // ソート時の条件設定パネル

        public SkillPlayerInfoPanel SkillPlayerPanel;   // スキル装備キャラの表示パネル
        public SelectPlayerListPanel PlayerListPanel;   // キャラ選択パネル

        //--------------------------------
        // クラス変数宣言
        //--------------------------------

        private List<GameObject> propertyObjList = new List<GameObject>();

        /// <summary> アイテム選択時のアクション定義 </summary>
        private Action<GameObject , SkillDataProperty> OnClickAction;
        /// <summary> 選択キャラ情報 </summary>
        private PlayerInfo playerInfo;
        /// <summary> 同スキルタイプリスト </summary>
        private List<SkillDataProperty> havePropertyList;
        /// <summary> 表示キャラリスト </summary>
        private List<SkillDataProperty> latestPropertyList;
        /// <summary> 装備中のスキルリスト </summary>
        private List<SkillDataProperty> equipPropertyList;
        /// <summary> 選択された新しい装備スキルのリスト </summary>
        private List<SkillDataProperty> newPropertyList;
        /// <summary> 装備解除されるスキルのリスト </summary>
        private List<SkillDataProperty> removePropertyList;
        /// <summary> 現在選択しているスロット </summary>
        private int currentSlot;
        /// <summary> 絞り込み条件 1つ目 </summary>
        private int currentRefineCondition1;
        /// <summary> 絞り込み条件 2つ目 </summary>
        private int currentRefineCondition2;
        /// <summary> ソート条件 1つ目 </summary>
        private int currentSortCondition1;
        /// <summary> ソート条件 2つ目 </summary>
        private int currentSortCondition2;
        /// <summary> リストアニメーション再生用 </summary>
        private UIPlayTween playListTween;

        /// <summary>
        /// True while the second sort drum offers the level ascending and descending options.
        /// _makeSecondSortList compares against it so that it rebuilds the drum only when the first
        /// drum moves between a level and a non-level choice.
        /// </summary>
        private bool sortCondition2SkillLevel = true;

        //--------------------------------
        // 初期化
        //--------------------------------

        /// <summary>
        /// アウェイク
        /// </summary>
        public override void Awake()
        {
            // The play tween is added here instead of in Start, so it exists before any
            // AnimateList call that may come from SetParameter callers.
            base.Awake();

            // 一覧の開閉用UIPlayTween設定
            playListTween = gameObject.AddComponent<UIPlayTween>();
            // EnableThenPlay activates the scroll view if it is hidden, includeChildren reaches
            // the row objects, and resetOnPlay rewinds tweens before each play. Only tweens in
            // group 1 are driven.
            playListTween.tweenTarget = ScrollView.gameObject;
            playListTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
            playListTween.includeChildren = true;
            playListTween.resetOnPlay = true;
            playListTween.tweenGroup = 1;
        }

        /// <summary>
        /// スタート
        /// </summary>
        void Start()
        {
            // 入力処理
            EventDelegate.Add(SlotButtons[0].GetComponent<UIButtonCustom>().onClick, OnTab1Click);
            EventDelegate.Add(SlotButtons[1].GetComponent<UIButtonCustom>().onClick, OnTab2Click);
            EventDelegate.Add(SlotButtons[2].GetComponent<UIButtonCustom>().onClick, OnTab3Click);
            EventDelegate.Add(SlotButtons[3].GetComponent<UIButtonCustom>().onClick, OnTab4Click);

            EventDelegate.Add(SlotButtons[4].GetComponent<UIButtonCustom>().onClick, OnTab5Click);
            EventDelegate.Add(SlotButtons[5].GetComponent<UIButtonCustom>().onClick, OnTab6Click);
            EventDelegate.Add(SlotButtons[6].GetComponent<UIButtonCustom>().onClick, OnTab7Click);
            EventDelegate.Add(SlotButtons[7].GetComponent<UIButtonCustom>().onClick, OnTab8Click);

            // Add appends to the button's existing onClick delegates, while the Set calls below
            // replace them, so any delegates wired on the refine and sort decide, cancel and reset
            // buttons are dropped.
            EventDelegate.Add(RefineButton.onClick, OnClick);

            EventDelegate.Set(RefineDecideButton.onClick, OnClick);
            EventDelegate.Set(RefineCancelButton.onClick, OnClick);
            EventDelegate.Set(RefineResetButton.onClick, OnClick);

            EventDelegate.Set(SortDecideButton.onClick, OnClick);
            EventDelegate.Set(SortCancelButton.onClick, OnClick);

            EventDelegate.Add(DecideButton.onClick, OnClick);
            EventDelegate.Add(CancelButton.onClick, OnClick);

            EventDelegate.Add(SettingSkill.DeleteButton.onClick, OnClick);
            EventDelegate.Add(SettingSkill.UndoButton.onClick, OnClick);

            // アイテム選択時のアクション設定
            OnClickAction = OnClickSelectItem;

            // Builds the eight pending slots before anything reads them; newPropertyList and
            // removePropertyList are null until this runs.
            Initialize();

            // 未開放スロットを除外
            SetSkillSlotTabEnabled(0, false);
            SetSkillSlotTabEnabled(1, false);
            SetSkillSlotTabEnabled(2, false);
            SetSkillSlotTabEnabled(3, false);
            // The four calls above disable slots 0 to 3 until SetParameter reopens up to OpenNum
            // of them. Decide starts disabled because no slot has a pending change yet.
            DecideButton.isEnabled = false;
            CancelButton.isEnabled = true;

            Basic.AllowInput = true;
        }

        /// <summary>
        /// Resets the edit state: eight fresh entries in each pending list, slot 0 selected and its
        /// tab toggled. Called from Start, SetParameter and RefleshSkillItems, so each call
        /// discards any unconfirmed selections.
        /// </summary>
        private void Initialize()
        {
            // 編集するスキルデータを初期化
            newPropertyList = new List<SkillDataProperty>();
            removePropertyList = new List<SkillDataProperty>();
            // Eight entries per list, one per slot. The rest of the class treats an entry with id
            // > 0 as a pending change and uses these fresh entries as the empty marker.
            for( int i=0; i<8; i++ )
            {
                newPropertyList.Add( new SkillDataProperty() );
                removePropertyList.Add( new SkillDataProperty() );
            }

            // Set directly here without ChangeSkillSlotTab, because the slot box is not redrawn
            // until a caller does it.
            currentSlot = 0;

            // A tab can carry several UIToggle components; each one is forced on so that every
            // toggle group marks this tab as selected.
            UIToggle[] toggles = TabButtons[currentSlot].GetComponents<UIToggle>();
            foreach( var toggle in toggles )
            {
                toggle.Set( true );
            }

            // タイトルの選択表示がゴチャゴチャになるので、漢字の精神力を読ませない様にする
            if( RefinePanel != null )
            {
                NGUIExtensions.NoLocalize(RefinePanel.widgets.title);
            }

        }

        #region クリック

        /// <summary>
        /// [event]スロットタブ1クリック
        /// </summary>
        private void OnTab1Click()
        {
            // Switches the slot first, then plays the click sound only when this handler was fired
            // by slot button 0 itself. When ChangeSkillSlotTab is reached another way, no sound
            // plays.
            ChangeSkillSlotTab( 0 );
            if( UIButton.current == SlotButtons[0].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]スロットタブ2クリック
        /// </summary>
        private void OnTab2Click()
        {
            ChangeSkillSlotTab( 1 );
            if( UIButton.current == SlotButtons[1].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]スロットタブ3クリック
        /// </summary>
        private void OnTab3Click()
        {
            ChangeSkillSlotTab( 2 );
            if( UIButton.current == SlotButtons[2].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]スロットタブ4クリック
        /// </summary>
        private void OnTab4Click()
        {
            ChangeSkillSlotTab( 3 );
            if( UIButton.current == SlotButtons[3].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]スロットタブ5クリック
        /// </summary>
        private void OnTab5Click()
        {
            ChangeSkillSlotTab( 4 );
            if( UIButton.current == SlotButtons[4].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]スロットタブ6クリック
        /// </summary>
        private void OnTab6Click()
        {
            ChangeSkillSlotTab( 5 );
            if( UIButton.current == SlotButtons[5].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]スロットタブ7クリック
        /// </summary>
        private void OnTab7Click()
        {
            ChangeSkillSlotTab( 6 );
            if( UIButton.current == SlotButtons[6].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]スロットタブ8クリック
        /// </summary>
        private void OnTab8Click()
        {
            // Same pattern as the other tab handlers, for the last slot (index 7).
            ChangeSkillSlotTab( 7 );
            if( UIButton.current == SlotButtons[7].GetComponent<UIButtonCustom>() )
            {
                SeHandler.Instance.Play( SystemSeID.Click );
            }
        }

        /// <summary>
        /// [event]ボタンクリック
        /// </summary>
        private void OnClick()
        {
            // 絞り込み設定起動
            if ( UIButton.current == RefineButton ) 
            {
                // 絞り込み設定パネル起動
                SeHandler.Instance.Play( SystemSeID.DialogOpen );
            }
            // 絞り込み設定 確定
            else if ( UIButton.current == RefineDecideButton ) 
            {
                // The drum IDs are read on decide, so scrolling the drums and then cancelling
                // leaves the conditions in effect unchanged.
                SeHandler.Instance.Play( SystemSeID.Click );
                // 絞り込み条件取得
                currentRefineCondition1 = (int)RefinePanel.GetSelectedID(UIDrumrollWindow.Pos1st);
                currentRefineCondition2 = (int)RefinePanel.GetSelectedID(UIDrumrollWindow.Pos2nd);

                //---------絞込み設定確定処理---------//
                // 絞り込み条件が未設定時（元々表示されていたスキルを表示）
                if ( currentRefineCondition1 == 0 && currentRefineCondition2 == 0)
                {
                    // With both drums at 0 the full owned list is shown again. Every filter starts
                    // from havePropertyList, never from the list currently shown, so filters do
                    // not stack.
                    SetSkillItems( havePropertyList );
                }
                // 条件1が設定
                else if ( currentRefineCondition1 != 0 )
                {
                    // The system filter runs first, then the level filter on its result. Example:
                    // condition 1 = 3 and condition 2 = 8 keeps skills of that system at level 4
                    // or higher.
                    var data = GetFilteringListBySkillSystem( havePropertyList , currentRefineCondition1 );

                    if ( currentRefineCondition2 != 0 ) 
                    {
                        data = GetFilteringListByLevel( data , currentRefineCondition2 );
                    }
                    SetSkillItems( data );
                }
                // 条件1が未設定、条件2が設定
                else if ( currentRefineCondition1 == 0 && currentRefineCondition2 != 0 )
                {
                    // Only the level drum is set, so the full owned list is filtered by level
                    // alone.
                    var data = GetFilteringListByLevel( havePropertyList , currentRefineCondition2 );
                    SetSkillItems( data );
                }
                // 絞り込み、ソート後のリスト位置を復元
                AnimateList();
            }
            // 絞り込み設定 キャンセル
            else if ( UIButton.current == RefineCancelButton ) 
            {
                // キャンセルSE
                SeHandler.Instance.Play( SystemSeID.Cancel );
            }
            // 絞り込み設定 リセット
            else if ( UIButton.current == RefineResetButton ) 
            {
                // Both drums go back to 0 and their positions are reset to match, so a later
                // decide reads "none" and shows the full list.
                SeHandler.Instance.Play( SystemSeID.Cancel );
                // 条件を未設定に
                currentRefineCondition1 = 0;
                RefinePanel.SetSelectedId( currentRefineCondition1 , UIDrumrollWindow.Pos1st );
                currentRefineCondition2 = 0;
                RefinePanel.SetSelectedId( currentRefineCondition2 , UIDrumrollWindow.Pos2nd );

                // 元々表示されていたスキルを表示
                SetSkillItems( havePropertyList );
                // 絞り込み、ソート後のリスト位置を復元
                AnimateList();
            }
            // ソート設定 確定
            else if ( UIButton.current == SortDecideButton ) 
            {
                // Unlike refine, sorting reorders the list already on screen, so an active filter
                // stays in place.
                SeHandler.Instance.Play( SystemSeID.Click );
                // ドラムロールからソート条件取得
                currentSortCondition1 = (int)SortPanel.GetSelectedID( UIDrumrollWindow.Pos1st );
                currentSortCondition2 = (int)SortPanel.GetSelectedID( UIDrumrollWindow.Pos2nd );

                // Sorts in place. When no filter is active, latestPropertyList is the same object
                // as havePropertyList, so the list given to SetParameter is reordered as well.
                latestPropertyList.Sort(_sortSkillList);
                
                // 表示リストを更新
                ResetScrollView();
            }
            // ソート設定 キャンセル
            else if ( UIButton.current == SortCancelButton ) 
            {
                SeHandler.Instance.Play( SystemSeID.Cancel );
            }
            // 決定
            else if( UIButton.current == DecideButton )
            {
                // Scans all eight slots for any pending set or removal.
                SeHandler.Instance.Play( SystemSeID.DialogOpen );
                bool bRemove = false;
                bool bSet = false;

                for( int i=0; i<8; i++ )
                {
                    if( newPropertyList[i].id > 0 )
                    {
                        bSet = true;
                    }
                    if( removePropertyList[i].id > 0 )
                    {
                        bRemove = true;
                    }
                }

                UIPlayTween tween = DecideButton.gameObject.GetComponent<UIPlayTween>();
                // Removal wins: if any slot removes an equipped skill, the change panel opens even
                // when new skills are also set. The set panel opens only for pure additions, and
                // neither opens when nothing is pending.
                if( bRemove )
                {
                    SkillChangeConfirmationPanel script = ChangeConfirmPanel.GetComponent<SkillChangeConfirmationPanel>();
                    script.SetConfirmationParameter( playerInfo , equipPropertyList , newPropertyList , removePropertyList );
                    tween.tweenTarget = ChangeConfirmPanel;
                    tween.Play( true );
                }
                else if( bSet )
                {
                    SkillChangeConfirmationPanel script = SetConfirmPanel.GetComponent<SkillChangeConfirmationPanel>();
                    script.SetConfirmationParameter( playerInfo , equipPropertyList , newPropertyList , removePropertyList );
                    tween.tweenTarget = SetConfirmPanel;
                    tween.Play( true );
                }
            }
            // キャンセル
            else if( UIButton.current == CancelButton )
            {
                // Cancel reverts every slot that has a pending new or removed skill; slots without
                // changes are skipped.
                SeHandler.Instance.Play( SystemSeID.Cancel );

                for( int i=0; i<8; i++ )
                {
                    if( newPropertyList[i].id > 0 || removePropertyList[i].id > 0 )
                    {
                        UndoSkillSelect( i );
                    }
                }

                // Redraws the player panel and its list once more after all undos, with -1 as
                // passed in every call from this class.
                SkillPlayerPanel.UpdateSkillSlotInfo( -1 , equipPropertyList , newPropertyList , removePropertyList );
                PlayerListPanel.ResetScrollView();
            }
            // 装備解除
            else if( UIButton.current == SettingSkill.DeleteButton )
            {
                // Marks the equipped skill of the current slot for removal; it is only staged in
                // removePropertyList.
                SeHandler.Instance.Play( SystemSeID.Click );
                DeleteEquipSkill();
            }
            // 編集キャンセル
            else if( UIButton.current == SettingSkill.UndoButton )
            {
                // Drops the pending change of the current slot and shows its equipped skill again.
                SeHandler.Instance.Play( SystemSeID.Cancel );
                UndoSkillSelect( currentSlot );
            }
        }

        #endregion

        #region UI反映

        /// <summary>
        /// スキルスロットタブの切り替え
        /// ※ここでしかcurrentSlotに設定していない
        /// </summary>
        /// <param name="slot">切り替えるスロット番号</param>
        public void ChangeSkillSlotTab( int slot )
        {
            // Picks what the slot box shows. bTemp marks a pending state, which shows Undo instead
            // of Delete.
            bool bTemp = false;
            SkillDataProperty skillProp;

            // 装備予定があるスキルの場合
            if( newPropertyList[slot].id > 0 )
            {
                // A pending new skill takes priority over the equipped one.
                skillProp = newPropertyList[slot];
                bTemp = true;
            }
            // 装備予定外しの場合
            else if( equipPropertyList[slot].id == removePropertyList[slot].id && equipPropertyList[slot].id > 0 )
            {
                // The equipped skill is marked for removal with no replacement, so the box shows
                // an empty slot. The id > 0 check keeps an empty slot from matching two empty
                // entries.
                skillProp = new SkillDataProperty();
                bTemp = true;
            }
            // 現在の装備状態
            else
            {
                // No pending change, so the box shows the equipped skill, or an empty box when its
                // id is not above 0.
                skillProp = equipPropertyList[slot];
            }

            // UIを調整
            SetEquipSkillInfo( slot , skillProp , bTemp );
            // The player panel is redrawn before currentSlot changes, but the call only receives
            // the lists, not the slot.
            SkillPlayerPanel.UpdateSkillSlotInfo( -1 , equipPropertyList , newPropertyList , removePropertyList );

            // Set after the slot box is drawn but before the list rows are adjusted, because the
            // mask loop below excludes currentSlot.
            currentSlot = slot;

            // 選択中に選ばれない様にリストを調整
            var itemArray = ScrollView.GetComponentsInChildren<SkillSelectListItem>();
            // Only rows that exist as children are touched; rows created later by scrolling get
            // the same rules in OnInitializeItem.
            foreach( var item in itemArray )
            {
                // The cursor marks the row picked for this slot. For example, if slot 2 has
                // pending skill 40, the row for 40 is highlighted after switching to slot 2.
                bool bSelect = (item.SkillId == newPropertyList[currentSlot].id);

                bool bMask = false;
                // A row is masked if its skill is equipped in any slot, including this one, or
                // pending in another slot. Its own pending pick stays clickable, and one skill can
                // never be staged into two slots.
                for( int i=0; i<8; i++ )
                {
                    if( item.SkillId == equipPropertyList[i].id )
                    {
                        bMask = true;
                    }
                    if( i != currentSlot && item.SkillId == newPropertyList[i].id )
                    {
                        bMask = true;
                    }
                }

                item.SetCursol( bSelect );
                item.SetMask( bMask );
                // Turning off the collider makes masked rows ignore clicks, so OnClickSelectItem
                // never sees them.
                item.GetComponent<BoxCollider>().enabled = !bMask;
            }

            // タブを調整
            UIToggle[] toggles = TabButtons[currentSlot].GetComponents<UIToggle>();
            foreach( var toggle in toggles )
            {
                toggle.Set( true );
            }

            if( SkillNoTag != null )
            {
                // The sprite name is built from a 1-based slot number: slot 0 uses "UIparts_tag_1"
                // and slot 7 uses "UIparts_tag_8".
                SkillNoTag.spriteName = "UIparts_tag_" + (slot+1);
            }
        }

        /// <summary>
        /// タブの選択可能を切り替え
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="bEnable"></param>
        private void SetSkillSlotTabEnabled( int slot , bool bEnable )
        {
            // The tab itself is always made non-interactive, and clicks go through the slot button
            // instead. Only the slot button follows bEnable.
            TabButtons[slot].GetComponent<UIButtonCustom>().isEnabled = false;
            SlotButtons[slot].GetComponent<UIButtonCustom>().isEnabled = bEnable;
        }

        /// <summary>
        /// パラメータを設定
        /// </summary>
        /// <param name="player"></param>
        /// <param name="equipList"></param>
        /// <param name="haveList"></param>
        public void SetParameter( PlayerInfo player , List<SkillDataProperty> equipList , List<SkillDataProperty> haveList )
        {
            // Keeps references to the caller's lists, not copies. equipList must hold at least
            // eight entries because every slot loop reads indices 0 to 7.
            playerInfo = player;
            equipPropertyList = equipList;
            havePropertyList = haveList;

            // 選択するスキルを初期化
            Initialize();

            // Selects slot 0, which also redraws the box. It runs before SetSkillItems, so no rows
            // exist yet to mask.
            ChangeSkillSlotTab( 0 );
            // Redraws slot 0 from the equipped list with no pending state, matching the state
            // Initialize just cleared.
            SetEquipSkillInfo( 0 , equipList[0] , false );

            // The number of open base slots comes from the spec for the player's rarity. For
            // example, OpenNum 2 enables slots 0 and 1, and leaves slots 2 and 3 disabled.
            var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillRaritySlotNumSpec( player.rare );
            int openSlot = spec.OpenNum;
            for( int i=0; i<4; i++ )
            {
                // DFH-4992 スキルは4スロットしかない
                // DFH-5433 管理画面からスロット情報を取得するように変更
                SetSkillSlotTabEnabled( i , i < openSlot );
            }

            // 所持している拡張スロット数分、拡張用のタブを表示する
            for (int i = 0; i < player.extendSkillList.Count; i++)
            {
                // Extension slots start at index 4. The i-th extension entry enables slot 4 + i
                // only when its openSlot is 1.
                SetSkillSlotTabEnabled(4 + i, player.extendSkillList[i].openSlot == 1);
            }

            // 先にタイトルを設定しておかないと、サイズの調整がうまくいかない
            RefinePanel.SetTitle ( GetText( TextId.COMM_FILTER_CONDITION_SELECT ) );

            // 1つ目のドラムの見出しを設定
            RefinePanel.SetCaption ( GetText ( TextId.SKILL_SYSTEM ) , 0);

            // ドラムのフィールター条件の選択リスト作成
            List<DrumrollElementInfo> selectList = new List<DrumrollElementInfo>();
            // Type 1 gets the batter labels and any other type gets the pitcher labels. The array
            // index becomes the drum ID, so the order here must match the system numbers handled
            // in GetFilteringListBySkillSystem.
            if( playerInfo.type == 1)
            {
                string[] common = { 
                    TextId.COMM_SORT_CONDITION_NONE,
                    TextId.SKILL_EFFECT_PREMIUM, 
                    TextId.SKILL_EFFECT_HIT, 
                    TextId.SKILL_EFFECT_POW,
                    TextId.SKILL_EFFECT_RUN, 
                    TextId.SKILL_EFFECT_BUNT,
                    TextId.SKILL_EFFECT_DEFENCE, 
                    TextId.SKILL_EFFECT_MIND, 
                    TextId.SKILL_EFFECT_BATTING_APTITUDE, 
                    TextId.SKILL_EFFECT_FIELDING, 
                    TextId.SKILL_EFFECT_POPULARITY
                };
                // Drum IDs run 0 to 10 in array order.
                for (int i = 0; i < common.Length; i++) {
                    selectList.Add(new DrumrollElementInfo(i, GetText(common[i])));
                }
            }
            else
            {
                string[] common = {
                    TextId.COMM_SORT_CONDITION_NONE, 
                    TextId.SKILL_EFFECT_PREMIUM,
                    TextId.SKILL_EFFECT_BALLSPEED,
                    TextId.SKILL_EFFECT_VELOCITY,
                    TextId.SKILL_EFFECT_CONTROL,
                    TextId.SKILL_EFFECT_BREAKINGBALL,
                    TextId.SKILL_EFFECT_PHYSICAL,
                    TextId.SKILL_EFFECT_MIND,
                    TextId.SKILL_EFFECT_PITCHIING_APTITUDE,
                    TextId.SKILL_EFFECT_LEARN_BREAKING_BALL,
                    TextId.SKILL_EFFECT_POPULARITY
                };
                for (int i = 0; i < common.Length; i++) {
                    selectList.Add(new DrumrollElementInfo(i, GetText(common[i])));
                }
            }

            // Both branches fill the first refine drum, starting at ID 0.
            RefinePanel.SetDrumrollList( selectList , 0 , UIDrumrollWindow.Pos1st );

            selectList = new List<DrumrollElementInfo>();
            // Level drum: ID 0 is none, IDs 1 to 6 mean that exact level, and IDs 7 to 9 mean
            // level 3, 4 or 5 or higher. GetFilteringListByLevel decodes them this way.
            selectList.Add( new DrumrollElementInfo( 0 , GetText( TextId.COMM_SORT_CONDITION_NONE )) );

            DrumrollElementInfo info;
            // Builds the exact-level entries; the label is the level text followed by the number,
            // and the ID equals the level.
            for( int i=1; i<=6; i++ )
            {
                info = new DrumrollElementInfo( i , GetText( TextId.COMM_PARAMETER_LEVEL ) + i );
                selectList.Add( info );
            }
            // Each "or more" ID maps to level ID - 4, so 7 maps to 3, 8 to 4 and 9 to 5, matching
            // the level - 6 + 2 rule in GetFilteringListByLevel.
            selectList.Add( new DrumrollElementInfo(7 , GetText( TextId.COMM_PARAMETER_LEVEL ) + "3" + GetText( TextId.COMM_MORE_THAN ) ) );
            selectList.Add( new DrumrollElementInfo(8 , GetText( TextId.COMM_PARAMETER_LEVEL ) + "4" + GetText( TextId.COMM_MORE_THAN ) ) );
            selectList.Add( new DrumrollElementInfo(9 , GetText( TextId.COMM_PARAMETER_LEVEL ) + "5" + GetText( TextId.COMM_MORE_THAN ) ) );

            RefinePanel.SetDrumrollList( selectList , 0 , UIDrumrollWindow.Pos2nd );

            // ドラムのソート条件の選択リスト作成
            SortPanel.SetTitle( GetText( TextId.COMM_SORT_CONDITION ) );

            // Parenthesised ascending and descending suffixes, reused for the system and level
            // labels.
            string ascending = GetText( TextId.COMM_LEFT_PARENTHESES ) + GetText( TextId.COMM_ASCENDING_ORDER ) + GetText( TextId.COMM_RIGHT_PARENTHESES );
            string descending = GetText( TextId.COMM_LEFT_PARENTHESES ) + GetText( TextId.COMM_DESCENDING_ORDER ) + GetText( TextId.COMM_RIGHT_PARENTHESES );

            SortPanel.SetCaption( GetText( TextId.COMM_SORT_CONDITION_1 ) , UIDrumrollWindow.Pos1st );
            selectList = new List<DrumrollElementInfo>();
            // IDs 0 to 4 here are exactly the values _sortSkillList tests on
            // currentSortCondition1.
            selectList.Add( new DrumrollElementInfo( 0 , GetText ( TextId.SKILL_SORT_ITEM_ORDER ) ) );
            selectList.Add( new DrumrollElementInfo( 1 , GetText( TextId.SKILL_SYSTEM ) + ascending ) );
            selectList.Add( new DrumrollElementInfo( 2 , GetText( TextId.SKILL_SYSTEM) + descending ) );
            selectList.Add( new DrumrollElementInfo( 3 , GetText( TextId.SKILL_LEVEL ) + ascending ) );
            selectList.Add( new DrumrollElementInfo( 4 , GetText( TextId.SKILL_LEVEL ) + descending ) );

            // Fills the first sort drum with these five entries.
            SortPanel.SetDrumrollList( selectList , 0 , UIDrumrollWindow.Pos1st );

            // レベルだけ設定
            _makeSecondSortList(false);

            // 1つ目が切り替わったら、2つめのドラムを考慮して作り直す
            SortPanel.GetCenterOnChild(UIDrumrollWindow.Pos1st).onFinished = delegate()
            {
                // Runs each time the first sort drum settles, so the second drum follows the first
                // choice. It is rebuilt only when the level or non-level category changes.
                _makeSecondSortList(true);
            };

            // 初期表示
            SetSkillItems( haveList );
        }

        /// <summary>
        /// Fills the second sort drum. With bUpdate false (first build) it also sets the caption
        /// and always builds using the current flag. With bUpdate true it rebuilds only if the
        /// first drum moved between a level sort (3 or 4) and another sort.
        /// </summary>
        private void _makeSecondSortList(bool bUpdate)
        {
            if (bUpdate)
            {
                bool bForce = true;

                // Reads the first drum's live choice, not currentSortCondition1, which is only
                // updated on decide.
                int nSelected = ( int )SortPanel.GetSelectedID( UIDrumrollWindow.Pos1st );
                if ( ( 3 <= nSelected ) && ( nSelected <= 4 ) ) // レベル
                {
                    bForce = false;
                }
                else
                {
                    bForce = true;
                }

                // 変わって無ければ書き直す必要は無し
                if ( sortCondition2SkillLevel == bForce )
                {
                    // The category did not change, so the drum keeps its current list and
                    // position.
                    return;
                }

                // The flag flips; the new list replaces the old, so the second drum goes back to
                // its first entry.
                sortCondition2SkillLevel = bForce;
            }
            else
            {
                // The caption is set only on the first build; later rebuilds replace just the
                // list.
                SortPanel.SetCaption( GetText( TextId.COMM_SORT_CONDITION_2 ) , UIDrumrollWindow.Pos2nd );
            }

            // ドラムのソート条件の選択リスト作成
            var selectList = new List<DrumrollElementInfo>();
            // Entry 0, "none", is always present, so a level sort in the first drum leaves the
            // second drum with only this choice.
            selectList.Add( new DrumrollElementInfo( 0 , GetText ( TextId.COMM_SORT_CONDITION_NONE ) ) );
            if (sortCondition2SkillLevel)
            {
                string ascending = GetText( TextId.COMM_LEFT_PARENTHESES ) + GetText( TextId.COMM_ASCENDING_ORDER ) + GetText( TextId.COMM_RIGHT_PARENTHESES );
                string descending = GetText( TextId.COMM_LEFT_PARENTHESES ) + GetText( TextId.COMM_DESCENDING_ORDER ) + GetText( TextId.COMM_RIGHT_PARENTHESES );

                // These IDs reuse the level sort values 3 and 4, so the tie-break in
                // _sortSkillList can test currentSortCondition2 against the same numbers.
                selectList.Add(new DrumrollElementInfo(3, GetText(TextId.SKILL_LEVEL) + ascending));
                selectList.Add(new DrumrollElementInfo(4, GetText(TextId.SKILL_LEVEL) + descending));
            }

            // Installs the list on the second drum, starting at entry 0.
            SortPanel.SetDrumrollList( selectList , 0 , UIDrumrollWindow.Pos2nd );
        }

        /// <summary>
        /// スキル装備スロット情報更新
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="skillProp"></param>
        /// <param name="bChange"></param>
        private void SetEquipSkillInfo( int slot , SkillDataProperty skillProp , bool bChange )
        {
            // An id above 0 draws the skill; anything else draws the empty state. bChange selects
            // which of Delete or Undo appears.
            if( skillProp.id > 0 )
            {
                SettingSkill.EmptyObj.SetActive( false );

                // The icon comes from the item spec of the skill's itemId, while the name and
                // level come from the property itself.
                var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(skillProp.itemId);

                SettingSkill.SkillIconSprite.gameObject.SetActive( true );
                SettingSkill.SkillLvSprite.gameObject.SetActive( true );

                SettingSkill.SkillIconSprite.spriteName = itemSpec.ImageName;
                SkillDefines.SetLevelIcon( SettingSkill.SkillLvSprite , skillProp.level );
                SettingSkill.SkillName.text = skillProp.name;

                // 上昇パラメータ
                if( skillProp.kind == SkillKind.Batter )
                {
                    // Only positive parameters get a line, packed from the top. For example,
                    // params [0, 5, 3] fill labels 0 and 1 and blank labels 2 and 3.
                    int index = 0;
                    foreach( var param in skillProp.upParameters )
                    {
                        if( param.param > 0 )
                        {
                            SettingSkill.UpParameterList[index].text = SkillDefines.GetBatterSkillEffectText(param.type, param.param);
                            index++;
                        }
                        // At most four lines are shown, so UpParameterList needs at least four
                        // labels.
                        if( index >= 4 )
                            break;
                    }
                    // Clears leftover text from the previously shown skill.
                    for( int i=index; i<4; i++ )
                    {
                        SettingSkill.UpParameterList[i].text = string.Empty;
                    }
                }
                else
                {
                    int index = 0;
                    foreach( var param in skillProp.upParameters )
                    {
                        if( param.param > 0 )
                        {
                            SettingSkill.UpParameterList[index].text = SkillDefines.GetPitcherSkillEffectText(param.type, param.param) ;
                            index++;
                        }
                        if( index >= 4 )
                            break;
                    }
                    for( int i=index; i<4; i++ )
                    {
                        SettingSkill.UpParameterList[i].text = string.Empty;
                    }
                }

                // A pending change offers Undo; an unchanged equipped skill offers Delete.
                if( bChange )
                {
                    SettingSkill.DeleteButton.gameObject.SetActive( false );
                    SettingSkill.UndoButton.gameObject.SetActive( true );
                }
                else
                {
                    SettingSkill.DeleteButton.gameObject.SetActive( true );
                    SettingSkill.UndoButton.gameObject.SetActive( false );
                }
            }
            else
            {
                // Empty slot: only the placeholder remains visible, and every parameter label is
                // cleared.
                SettingSkill.EmptyObj.SetActive( true );
                SettingSkill.SkillIconSprite.gameObject.SetActive( false );
                SettingSkill.SkillLvSprite.gameObject.SetActive( false );
                SettingSkill.SkillName.text = string.Empty;

                foreach( var text in SettingSkill.UpParameterList )
                {
                    text.text = string.Empty;
                }

                // An empty box with a pending change (an equipped skill marked for removal) still
                // offers Undo. A slot that is truly empty offers neither button.
                if( bChange )
                {
                    SettingSkill.DeleteButton.gameObject.SetActive( false );
                    SettingSkill.UndoButton.gameObject.SetActive( true );
                }
                else
                {
                    SettingSkill.DeleteButton.gameObject.SetActive( false );
                    SettingSkill.UndoButton.gameObject.SetActive( false );
                }
            }
        }

        #endregion

        #region 一覧表示

        /// <summary>
        /// 一覧アイテムの初期化処理
        /// </summary>
        /// <param name="go"></param>
        /// <param name="wrapIndex"></param>
        /// <param name="realIndex"></param>
        private void OnInitializeItem( GameObject go , int wrapIndex , int realIndex )
        {
            // realIndex points into latestPropertyList. The row's id is that index, so the same
            // object can show different skills as the content wraps or after a sort.
            SkillDataProperty prop = latestPropertyList[ realIndex ];
            SkillSelectListItem script = go.GetComponent<SkillSelectListItem>();
            script.SetParameter( prop );
            script.id = realIndex;

            // Highlights the row if it is the pending pick for the current slot.
            bool bSelect = prop.id == newPropertyList[currentSlot].id;
            script.SetCursol( bSelect );

            // Item周りの設定が終了したら ItemのLayerで正しいか確認。
            if ((ScrollView.panel).gameObject.layer != SkillSelectListItem.layer)
            {
                // Rows take the layer of the scroll view's panel when it differs from the prefab's
                // layer, so they render and receive input with the panel.
                NGUITools.SetLayer(go, ScrollView.panel.gameObject.layer);
            }

            bool bSelected = prop.id == newPropertyList[currentSlot].id;
            bool bMaskOn = false;

            // すでに他のスロットに設定されているスキルかチェック
            for( int i=0; i<8; i++ )
            {
                // The same masking rule as in ChangeSkillSlotTab: equipped anywhere, or pending in
                // another slot.
                if( prop.id == equipPropertyList[i].id )
                {
                    bMaskOn = true;
                }
                if( i != currentSlot && prop.id == newPropertyList[i].id )
                {
                    bMaskOn = true;
                }
            }

            script.SetMask( bMaskOn );
            script.SetCursol( bSelected );

            // Masked rows lose their collider and cannot be clicked.
            go.GetComponent<BoxCollider>().enabled = !bMaskOn;

            // 本来 OnInitializeItemでやることではないけど、簡易的に名前を付ける。
            go.name = string.Format("List : [{0}]{1}" , script.id , script.SkillName.text );
        }

        /// <summary>
        /// 一覧表示の開始
        /// </summary>
        /// <param name="propList"></param>
        private void SetSkillItems( List<SkillDataProperty> propList )
        {
            // 一覧を表示
            var wrap = ScrollView.GetComponent<UIScrollContent>();
            // The content calls back with indices 0 to Count - 1. An empty list gives a maxIndex
            // of -1, and no rows are created.
            wrap.onInitializeItem = OnInitializeItem;
            wrap.minIndex = 0;
            wrap.maxIndex = propList.Count-1;

            // Keeps the given list by reference. When it is havePropertyList, a later sort
            // reorders the owned list too.
            latestPropertyList = propList;

            // Old rows are removed before new ones are added, so propertyObjList only ever holds
            // rows for the current list.
            ClearSkillItems();

            if( propList.Count > 0 )
            {
                SkillListEmptyObj.SetActive( false );

                // 最大12個までアイテムを生成して準備する（リストの大きさの計算のため）
                int itemCount = ( propList.Count < 12 ) ? propList.Count : 12;
                // At most 12 rows are built. Longer lists reuse them through the content's
                // onInitializeItem callback.
                for( int i=0; i<itemCount; i++ )
                {
                    // A new row from the SkillSelectListItem prefab, added under the scroll view.
                    GameObject itemObj = NGUITools.AddChild( ScrollView.gameObject , SkillSelectListItem );
                    propertyObjList.Add( itemObj );
                    OnInitializeItem( itemObj , 0 , i );
                    SkillSelectListItem script = itemObj.GetComponent<SkillSelectListItem>();
                    // Each row forwards its click with its own current property, so a reused row
                    // reports the skill it shows now, not the one it was built with.
                    script.OnClickAction = delegate( GameObject target )
                    {
                        SkillSelectListItem item = target.GetComponent<SkillSelectListItem>();
                        if( OnClickAction != null )
                        {
                            OnClickAction( target , item.property );
                        }
                    };
                }
            }
            else
            {
                // Shows the "no skills" text when the list is empty.
                SkillListEmptyObj.SetActive( true );
            }

            // The content sorts its children and the scroll view resets its position before the
            // rows are laid out.
            wrap.SortSimple();
            ScrollView.ResetPosition();

            // 表示されている4つまでは位置アニメを再生
            int visibleCount = ( propertyObjList.Count < 4 ) ? propertyObjList.Count : 4;

            // The first four rows start one panel height below the top and slide to their slots.
            // Rows are 96 units apart.
            float baseY = -ScrollView.panel.height;
            for( int i=0; i<visibleCount; i++ )
            {
                GameObject itemObj = propertyObjList[i];
                TweenPosition tweenPos = itemObj.GetComponent<TweenPosition>();
                tweenPos.from = new Vector3( 0 , baseY , 0 );
                // For example, row 2 slides to y = -192 after a 0.3 s delay; the rows come in one
                // after another.
                tweenPos.to = new Vector3( 0 , -96 * i , 0 );
                tweenPos.delay = 0.1f * (i+1);
                itemObj.transform.localPosition = new Vector3( 0 , baseY , 0 );
            }

            // 見えない場所の位置を調整
            for (int i = visibleCount; i < propertyObjList.Count; i++ )
            {
                // Rows past the fourth lose their TweenPosition and are placed directly. For
                // example, row 5 goes to y = -480.
                GameObject itemObj = propertyObjList[i];
                GameObject.Destroy(itemObj.GetComponent<TweenPosition>());
                itemObj.transform.localPosition = new Vector3(0, -96 * i, 0);
            }
        }
        

        /// <summary>
        /// 一覧表示を最初の状態に初期化
        /// </summary>
        public void ResetScrollView()
        {
            // Called after a sort: the rows already exist, so they are refilled and animated again
            // without rebuilding.
            ScrollView.ResetPosition();

            // 表示されている4つまでは位置アニメを再生
            int visibleCount = ( propertyObjList.Count < 4 ) ? propertyObjList.Count : 4;
            
            float baseY = -ScrollView.panel.height;

            for( int i=0; i<visibleCount; i++ )
            {
                GameObject itemObj = propertyObjList[i];

                // なぜかなくなる事があるので書き直し。
                OnInitializeItem(itemObj, 0, i);

                // Rows past the fourth had their TweenPosition destroyed by SetSkillItems. When a
                // row has none, it gets a new one with the prefab's settings below.
                TweenPosition tweenPos = itemObj.GetComponent<TweenPosition>();
                // When the tween is missing, one is added and given the settings of the
                // prefab's TweenPosition. from, to and delay below are set on the new component.
                if( tweenPos == null )
                {
                    // Reads the settings from the prefab's own component, so new tweens match the
                    // rows that kept theirs.
                    TweenPosition origin = SkillSelectListItem.GetComponent<TweenPosition>();
                    tweenPos = itemObj.AddComponent<TweenPosition>();
                    tweenPos.duration = origin.duration;
                    tweenPos.animationCurve = origin.animationCurve;
                    tweenPos.method = origin.method;
                    tweenPos.style = origin.style;
                    tweenPos.ignoreTimeScale = origin.ignoreTimeScale;
                    tweenPos.tweenGroup = origin.tweenGroup;
                }
                tweenPos.from = new Vector3( 0 , baseY , 0 );
                tweenPos.to = new Vector3( 0 , -96 * i , 0 );
                tweenPos.delay = 0.1f * (i+1);
                // The slide is started here directly, in addition to the group play in AnimateList
                // below.
                tweenPos.Play(true);
                itemObj.transform.localPosition = new Vector3( 0 , baseY , 0 );
                itemObj.SetActive(true);
            }

            for( int i=visibleCount; i<propertyObjList.Count; i++ )
            {
                GameObject itemObj = propertyObjList[i];
                // なぜかなくなる事があるので書き直し。
                OnInitializeItem(itemObj, 0, i);
                // Rows past the fourth are refilled from the re-sorted list and placed without
                // animation.
                GameObject.Destroy( itemObj.GetComponent<TweenPosition>() );
                itemObj.transform.localPosition = new Vector3( 0 , -96 * i , 0 );
            }

            // Plays the list tween for the scroll view as well.
            AnimateList();
        }

        /// <summary>
        /// 一覧表示にあるアイテムを全て削除
        /// </summary>
        private void ClearSkillItems()
        {
            // The content clears its rows and this class forgets its references, keeping the two
            // in step.
            ScrollView.GetComponent<UIScrollContent>().ClearAll();
            propertyObjList.Clear();
        }

        /// <summary>
        /// リストを再生
        /// </summary>
        public void AnimateList()
        {
            // The coroutine is started on this component, so it stops if this object is disabled
            // or destroyed.
            StartCoroutine( playListTween.CoAnimationPlayInputGuard() );
        }

        /// <summary>
        /// 外部から装備移動したときの更新用
        /// </summary>
        /// <param name="player"></param>
        /// <param name="equipList"></param>
        /// <param name="skillList"></param>
        public void RefleshSkillItems( PlayerInfo player , List<SkillDataProperty> equipList , List<SkillDataProperty> skillList )
        {
            // Called after equipment was moved elsewhere. Initialize drops pending picks and
            // returns to slot 0, so the box and list below show slot 0 with no changes staged.
            Initialize();

            // 表示情報
            playerInfo = player;
            equipPropertyList = equipList;
            havePropertyList = skillList;

            // currentSlot is 0 at this point, because Initialize just reset it.
            SetEquipSkillInfo( currentSlot , equipList[currentSlot] , false );
            SetSkillItems( skillList );
        }

        #endregion

        #region ソート、絞り込み

        /// <summary>
        /// 系列でリスト取得
        /// </summary>
        /// <param name="list">絞り込むリスト</param>
        /// <param name="system">絞り込む系列</param>
        /// <returns>フィルタリングしたリスト</returns>
        private List<SkillDataProperty> GetFilteringListBySkillSystem( List<SkillDataProperty> list , int system )
        {
            // Builds a new list except in the default cases further down, which return the input
            // list itself.
            List<SkillDataProperty> retList = new List<SkillDataProperty>();

            // プレミアム（複数のパラメータが上昇）
            if( system == 1 )
            {
                // Premium: a skill with at least two positive up-parameters, whatever their type.
                foreach( var data in list )
                {
                    int count = 0;
                    for( int i=0; i<data.upParameters.Count; i++ )
                    {
                        if( data.upParameters[i].param > 0 )
                        {
                            count++;
                            // For example, params [3, 0, 2] reach a count of 2 at the third entry,
                            // and the skill is kept once.
                            if( count >= 2 )
                            {
                                retList.Add( data );
                                break;
                            }
                        }
                    }
                }
            }
            // 打者の攻撃型
            else if( playerInfo.type == 1 && system == 8 )
            {
                // Batter system 8: any positive parameter with a type between 105 and 107. Each
                // skill is added at most once, because the loop stops at the first match.
                foreach( var data in list )
                {
                    for( int i=0; i<data.upParameters.Count; i++ )
                    {
                        if( data.upParameters[i].param > 0 && EFFECT_BATTER_OFFENCE_MIN <= (int)data.upParameters[i].type && (int)data.upParameters[i].type <= EFFECT_BATTER_OFFENCE_MAX )
                        {
                            retList.Add( data );
                            break;
                        }
                    }
                }
            }
            // 打者の守備型
            else if( playerInfo.type == 1 && system == 9 )
            {
                foreach( var data in list )
                {
                    for( int i=0; i<data.upParameters.Count; i++ )
                    {
                        if( data.upParameters[i].param > 0 && EFFECT_BATTER_DEFENCE_MIN <= (int)data.upParameters[i].type && (int)data.upParameters[i].type <= EFFECT_BATTER_DEFENCE_MAX )
                        {
                            retList.Add( data );
                            break;
                        }
                    }
                }
            }
            // 投手の攻撃型
            else if( playerInfo.type == 2 && system == 8 )
            {
                // Pitcher system 8 uses the 205 to 208 range; system 9 below uses 302 to 319.
                foreach( var data in list )
                {
                    for( int i=0; i<data.upParameters.Count; i++ )
                    {
                        if( data.upParameters[i].param > 0 && EFFECT_PITCHER_OFFENCE_MIN <= (int)data.upParameters[i].type && (int)data.upParameters[i].type <= EFFECT_PITCHER_OFFENCE_MAX )
                        {
                            retList.Add( data );
                            break;
                        }
                    }
                }
            }
            // 投手の守備型
            else if( playerInfo.type == 2 && system == 9 )
            {
                foreach( var data in list )
                {
                    for( int i=0; i<data.upParameters.Count; i++ )
                    {
                        if( data.upParameters[i].param > 0 && EFFECT_PITCHER_DEFENCE_MIN <= (int)data.upParameters[i].type && (int)data.upParameters[i].type <= EFFECT_PITCHER_DEFENCE_MAX )
                        {
                            retList.Add( data );
                            break;
                        }
                    }
                }
            }
            // 攻撃、守備型以外（系列指定）
            else
            {
                // Systems 2 to 7 and 10 map to a single SkillSystem value, with separate tables
                // for batters (type 1) and all other types.
                SkillSystem filter = SkillSystem.None;
                if( playerInfo.type != 1 )
                {
                    switch( system )
                    {
                    case 2: filter = SkillSystem.PowerControl;      break;
                    case 3: filter = SkillSystem.PowerVelo;         break;
                    case 4: filter = SkillSystem.PowerBreaking;     break;
                    case 5: filter = SkillSystem.PowerPhysical;     break;
                    case 6: filter = SkillSystem.PowerMindNMoral;    break;
                    case 7: filter = SkillSystem.BalanceO;  break; // ペナルティを含む「バランス型」
                    case 10: filter = SkillSystem.Penalty; break;  // ペナルティ系
                    // An unknown system returns the input list unchanged; for example, system 8
                    // for a player whose type is neither 1 nor 2.
                    default: return list;
                    }
                }
                else
                {
                    switch( system )
                    {
                    case 2: filter = SkillSystem.Contact;           break;
                    case 3: filter = SkillSystem.Power;             break;
                    case 4: filter = SkillSystem.Run;               break;
                    case 5: filter = SkillSystem.Chance;            break;
                    case 6: filter = SkillSystem.Defence;           break;
                    case 7: filter = SkillSystem.BalanceO;  break; // ペナルティを含む「バランス型」
                    case 10: filter = SkillSystem.Penalty; break;  // ペナルティ系
                    default: return list;
                    }
                }

                // 系列が一致してレベルが無い場合は除外（ペナルティだけのスキル）
                foreach( var data in list )
                {
                    // A skill is kept if any parameter has exactly the chosen system type with a
                    // positive amount, so a penalty-only entry of that type is excluded.
                    for( int i=0; i<data.upParameters.Count; i++ )
                    {
                        if( data.upParameters[i].type == filter && data.upParameters[i].param > 0 )
                        {
                            retList.Add( data );
                            break;
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// レベルが一致するリスト取得
        /// MSA上6レベルまで
        /// </summary>
        /// <param name="list">絞り込むリスト</param>
        /// <param name="level">絞り込むレベル</param>
        /// <returns>フィルタリングしたリスト</returns>
        private List<SkillDataProperty> GetFilteringListByLevel( List<SkillDataProperty> list , int level )
        {
            // Level IDs 1 to 6 match exactly; 7 to 9 match a minimum level.
            List<SkillDataProperty> retList = new List<SkillDataProperty>();

            foreach( var data in list )
            {
                // Exact match: ID 4 keeps only level 4 skills.
                if( level <= 6)
                {
                    if( data.level == level )
                    {
                        retList.Add(data);
                    }
                }
                else
                {
                    // level - 6 + 2 equals level - 4, so ID 7 keeps level 3 and above, and ID 9
                    // keeps level 5 and above.
                    int filterLevel = level - 6 + 2;
                    if( data.level >= filterLevel )
                    {
                        retList.Add( data );
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// メインスキルの比較
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private int _sortSkillList(SkillDataProperty a, SkillDataProperty b)
        {
            // 系列でソート
            if (currentSortCondition1 == 1) // 昇順
            {
                // 同系列
                if (a.mainSystem == b.mainSystem)
                {
                    // 系列が同じ場合は品種情報で同じならそのままのはず。
                    if ((currentSortCondition2 == 0) || (a.level == b.level))
                    {
                        // On a main-system sort with equal systems, ties are broken by level when
                        // condition 2 is 3 (ascending) or 4 (descending). When condition 2 is 0 or
                        // the levels are equal, the result is id ascending, which gives one fixed
                        // order.
                        return a.id - b.id;
                    }
                    else if (currentSortCondition2 == 3)
                    {
                        // Second drum set to level ascending, for example levels 2 and 5 give -3,
                        // so a goes first.
                        return a.level - b.level;
                    }
                    else if (currentSortCondition2 == 4)
                    {
                        return b.level - a.level;
                    }
                }
                else
                {
                    // Ascending system: a.mainSystem 2 and b.mainSystem 5 give -3, so a goes
                    // first.
                    return a.mainSystem - b.mainSystem;
                }
            }
            else if (currentSortCondition1 == 2) // 降順
            {
                if (b.mainSystem == a.mainSystem)
                {
                    // 系列が同じ場合は品種情報で同じならそのままのはず。
                    if ((currentSortCondition2 == 0) || (b.level == a.level))
                    {
                        // The descending branch breaks ties the same way as the ascending branch;
                        // only the system order is reversed.
                        return a.id - b.id;
                    }
                    else if (currentSortCondition2 == 3)
                    {
                        return a.level - b.level;
                    }
                    else if (currentSortCondition2 == 4)
                    {
                        return b.level - a.level;
                    }
                }
                else
                {
                    // Descending system: a 2 and b 5 give 3, so b goes first.
                    return b.mainSystem - a.mainSystem;
                }
            }
            // レベルでソート
            else if (currentSortCondition1 == 3) // 昇順
            {
                // Level sorts break equal levels by id ascending.
                if (a.level == b.level)
                {
                    // 系列が同じ場合は品種情報で同じならそのままのはず。
                    return a.id - b.id;
                }
                // Ascending level: level 1 before level 3.
                return a.level - b.level;
            }
            else if (currentSortCondition1 == 4) // 降順
            {
                if (a.level == b.level)
                {
                    // 系列が同じ場合は品種情報で同じならそのままのはず。
                    return a.id - b.id;
                }
                return b.level - a.level;
            }
            else if (currentSortCondition1 == 0) // アイテムON
            {
                // Item order looks up each skill's item spec and compares ViewOrderNo.
                var itemA = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(a.itemId);
                var itemB = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(b.itemId);
                // Lower ViewOrderNo first when both specs exist; otherwise -1 is returned.
                if (itemA != null && itemB != null)
                    return itemA.ViewOrderNo - itemB.ViewOrderNo;

                return -1;
            }

            // エラー
            return -1;
        }


        /// <summary>
        /// スキルを系列で降順に比較する関数
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private int _compareByMainSystemDescendingLevelDescending( SkillDataProperty a , SkillDataProperty b )
        {
            // Puts the skill with the larger mainSystem first; equal systems return 1.
            if( b.mainSystem < a.mainSystem )
                return -1;

            return 1;
        }

        #endregion
        #region ボタン反応

        /// <summary>
        /// 選択したアイテムの反映
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="prop"></param>
        public void OnClickSelectItem( GameObject obj , SkillDataProperty prop )
        {
            // 現在装備中のスキルを選択したら何もしない
            if( equipPropertyList[currentSlot].id == prop.id )
                return;
            else if( newPropertyList[currentSlot].id == prop.id )
                return;

            // Picking the equipped skill or the skill already pending for this slot returns early
            // above. Otherwise, a copy of the slot's equipped skill (if any) is recorded as its
            // removal, so replacing counts as removing.
            if( equipPropertyList[currentSlot].id > 0 )
            {
                // 外す装備スキルを登録
                removePropertyList[currentSlot] = new SkillDataProperty( equipPropertyList[currentSlot] );
            }

            // Stores the clicked list element itself, not a copy.
            newPropertyList[currentSlot] = prop;

            // The box shows the pick with Undo, because a pending change is now staged.
            SetEquipSkillInfo( currentSlot , prop , true );
            SkillPlayerPanel.UpdateSkillSlotInfo( -1 , equipPropertyList , newPropertyList , removePropertyList );

            // At least one slot now has a change, so confirming is allowed.
            DecideButton.isEnabled = true;

            SeHandler.Instance.Play( SystemSeID.Set );
        }

        /// <summary>
        /// 選択を取り消し
        /// </summary>
        private void UndoSkillSelect( int slot )
        {
            // Both pending entries for the slot are replaced by fresh empty ones, which makes the
            // slot count as unchanged in every id > 0 check.
            newPropertyList[slot] = new SkillDataProperty();
            removePropertyList[slot] = new SkillDataProperty();
            // The slot box goes back to the equipped skill with Delete, even when slot is not
            // currentSlot, so the Cancel loop leaves the box on the last slot it undid.
            SetEquipSkillInfo( slot , equipPropertyList[slot] , false );
            SkillPlayerPanel.UpdateSkillSlotInfo( -1 , equipPropertyList , newPropertyList , removePropertyList );

            var itemArray = ScrollView.GetComponentsInChildren<SkillSelectListItem>();
            foreach( var item in itemArray )
            {
                // Clears every cursor. This slot has no pending pick now, and rows only show the
                // pick for the current slot.
                item.SetCursol( false );
            }

            // Decide stays enabled only if some slot still has a pending set or removal.
            bool bEnable = false;
            for( int i=0; i<newPropertyList.Count; i++ )
            {
                if( newPropertyList[i].id > 0 || removePropertyList[i].id > 0 )
                {
                    bEnable = true;
                    break;
                }
            }

            DecideButton.isEnabled = bEnable;
        }

        /// <summary>
        /// 装備済みのスキルを現在のスロットから外す
        /// </summary>
        private void DeleteEquipSkill()
        {
            // 外す装備スキルを登録
            removePropertyList[currentSlot] = new SkillDataProperty( equipPropertyList[currentSlot] );
            // The equipped skill is copied into the removal list and the box shows an empty slot
            // with Undo. The Delete button is shown only for an equipped skill with nothing
            // pending, so newPropertyList needs no change here.
            SetEquipSkillInfo( currentSlot , new SkillDataProperty() , true );
            SkillPlayerPanel.UpdateSkillSlotInfo( -1 , equipPropertyList , newPropertyList , removePropertyList );

            // A removal counts as a change, so confirming is allowed.
            DecideButton.isEnabled = true;
        }

        #endregion
        #region クラス

        /// <summary>
        /// スキルの設定ウインドウ情報格納用クラス
        /// </summary>
        [Serializable]
        public class SetSkillInfo
        {
            /// <summary>
            /// Serializable so the slot box references can be assigned in the inspector as part of
            /// SettingSkill; the class holds only those references and no logic.
            /// </summary>
            public UISprite SkillIconSprite;                    // スキルアイコンスプライト
            public UISprite SkillLvSprite;                      // スキルレベルスプライト
            public UILabel SkillName;                           // スキル名
            /// <summary>
            /// SetEquipSkillInfo writes indices 0 to 3, so at least four labels must be assigned.
            /// </summary>
            public List<UILabel> UpParameterList;               // 上昇パラメータ
            public GameObject EmptyObj;                         // アイテム取得前表示オブジェクト
            public UIButtonCustom DeleteButton;                 // 装備解除ボタン
            public UIButtonCustom UndoButton;                   // 変更取り消しボタン
        }

        #endregion
    }
}
