/*
 * Fills one row of the study-abroad list. DataSet switches on the row's list type and turns on one
 * layout. A disabled row shows a level cap or a platinum marker, and an empty slot can carry a
 * platinum mark. An occupied slot shows the return date, league, a mini player card, the potential
 * gauge and bonus labels, and its complete button posts an ImmediateComplete cue. DataSet only
 * switches widgets on and never off, so each row is meant to be filled once on a fresh instance,
 * as the condition panel does when it creates one per entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// 留学条件の一つの行
    /// </summary>
    public class StudyAbroadConditionList : MonoBehaviourExtends
    {

        //--------------------------------------------------
        /// <summary>
        /// Unity の Editor からコンポーネントを登録してください。
        /// </summary>
        [System.Serializable]
        public class Widget
        {
            /// <summary>
            /// Empty の UI コンポーネント。
            /// </summary>
            public GameObject Empty;
            /// <summary>
            /// EmptyPlatinumMark の UI コンポーネント。
            /// </summary>
            public GameObject EmptyPlatinumMark;
            /// <summary>
            /// Platinum の UI コンポーネント。
            /// </summary>
            public GameObject Platinum;
            /// <summary>
            /// Active の UI コンポーネント。
            /// </summary>
            public GameObject Active;
            /// <summary>
            /// Shown only for disabled rows gated by level; the label carries the required level.
            /// </summary>
            public GameObject LvCap;
            public UILabel LvLabel;

            /// <summary>
            /// ActiveItem の UI コンポーネント。
            /// </summary>
            public ActiveItem ActiveItem;
        }
        public Widget widget;

        //--------------------------------------------------
        /// <summary>
        /// Unity の Editor からコンポーネントを登録してください。
        /// </summary>
        [Serializable]
        public class ActiveItem
        {
            /// <summary>
            /// MiniCardArea の UI コンポーネント。
            /// </summary>
            public GameObject MiniCardArea;

            /// <summary>
            /// PlatinumMark の UI コンポーネント。
            /// </summary>
            public GameObject PlatinumMark;

            /// <summary>
            /// Day の UI コンポーネント。
            /// </summary>
            public UILabel Day;

            /// <summary>
            /// Name の UI コンポーネント。
            /// </summary>
            public UILabel Name;

            /// <summary>
            /// Logo の UI コンポーネント。
            /// </summary>
            public UISprite Logo;

            /// <summary>
            /// PotentialSlider の UI コンポーネント。
            /// </summary>
            public UISlider PotentialSlider;

            //--------------------------------------------------
            /// <summary>
            /// Complete_Button.
            /// </summary>
            public UIButtonCustom CompleteButton;

            /// <summary>
            /// PrivilegeLabel1
            /// </summary>
            public UILabel PrivilegeLabel1;

            /// <summary>
            /// PrivilegeLabel2
            /// </summary>
            public UILabel PrivilegeLabel2;
        }
        /// <summary>
        /// MiniCard.
        /// </summary>
        public GameObject miniCard;

        void Start()
        {
        }

        void Update()
        {
        }


        /// <summary>
        /// facilityLevel is used only for the potential calculation. A listType other than the
        /// three handled cases leaves the row unchanged.
        /// </summary>
        public void DataSet(Zentenix.StudyAbroad.StudyAbroadList item, int facilityLevel) {
            switch (item.listType)
            {
                case Zentenix.StudyAbroad.StudyAbroadListType.Disable:
                    {
                        //--------------------------------------------------
                        // Disable.
                        if (item.condition.type == Zentenix.StudyAbroad.StudyAbroadSpotType.Level)
                        {
                            widget.LvCap.SetActive(true);
                            // The wildcard is set before GetText so the required level can go into
                            // the label text.
                            SetWildCard(TextWildCard.SimpleNumeric, item.condition.level.ToString());
                            widget.LvLabel.text = GetText(TextId.ABROAD_LA_AVAILABLE_LV);
                        }
                        else
                        {
                            // A disabled row without a level condition shows the platinum widget
                            // instead.
                            widget.Platinum.SetActive(true);
                        }
                    }
                    break;

                case Zentenix.StudyAbroad.StudyAbroadListType.Empty:
                    {
                        //--------------------------------------------------
                        // Empty.
                        widget.Empty.SetActive(true);

                        // Empty rows always show Empty; the platinum mark is added only for a
                        // PlatinumEnable condition.
                        if (item.condition.type == Zentenix.StudyAbroad.StudyAbroadSpotType.PlatinumEnable)
                        {
                                widget.EmptyPlatinumMark.SetActive(true);
                        }
                    }
                    break;

                case Zentenix.StudyAbroad.StudyAbroadListType.Set:
                    {
                        //--------------------------------------------------
                        // Active.
                        widget.Active.SetActive(true);

                        AbroadPlaceSpec placeSpec = ApplicationModel.Instance.GetAbroadPlaceSpec(item.playerInfo.placeId);
                        DateTime now = RealServerTime.GetCurrentRealTime();
                        // The return time is always shown at 22:00. Starting from now plus
                        // restDays, it moves one day back when the current hour is before 22. With
                        // restDays 2, at 21:00 on day D it shows day D+1; at 23:00 it shows day
                        // D+2.
                        DateTime effectDate = now.AddDays(item.playerInfo.restDays);
                        if (now.Hour < 22)
                            effectDate = effectDate.AddDays(-1);

                        SetWildCard(TextWildCard.SimpleDay, placeSpec.AbroadPeriod.ToString());
                        SetWildCard(TextWildCard.SimpleDate, effectDate.ToString("MM/dd 22:00"));

                        widget.ActiveItem.Day.text = GetText(TextId.ABROAD_RETURN_DAY_WC);
                        // The sprite name is the prefix plus placeSpec.Logo, so the atlas must
                        // contain that name.
                        widget.ActiveItem.Logo.spriteName = "UIParts_league_" + placeSpec.Logo;
                        widget.ActiveItem.Name.text = placeSpec.LeagueName;

                        //選手カード
                        GameObject card = NGUITools.AddChild(widget.ActiveItem.MiniCardArea, miniCard);
                        // The drawer comes from the newly added mini card and is filled by
                        // PlayerInfoMiniCardSet.
                        MiniCardDrawer drawer = card.GetComponent<MiniCardDrawer>();
                        PlayerInfoMiniCardSet(drawer, item.player);
                        UILabel label = null;
                        // Hides the "Up" part of the progress bar and finds the percent label by
                        // child path.
                        GameObject obj = (transform.FindChild("Active/Ability_Explosion/Progress Bar/Up")).gameObject;
                        NGUITools.SetActive(obj, false);
                        obj = (transform.FindChild("Active/Ability_Explosion/Label_Percent")).gameObject;
                        label = obj.GetComponent<UILabel>();

                        // A null CompleteButton marks that these references are not yet resolved.
                        // The button, both privilege labels and the slider are then found together
                        // by path, and any UILocalizeCustom on the labels is turned off before
                        // this method assigns their text.
                        if (widget.ActiveItem.CompleteButton == null)
                        {
                            obj = (transform.FindChild("Active/Button_End")).gameObject;
                            widget.ActiveItem.CompleteButton = obj.GetComponent<UIButtonCustom>();

                            obj = (transform.FindChild("Active/Label_Privilege_1")).gameObject;
                            widget.ActiveItem.PrivilegeLabel1 = obj.GetComponent<UILabel>();
                            if (widget.ActiveItem.PrivilegeLabel1.GetComponent<UILocalizeCustom>() != null)
                            {
                                widget.ActiveItem.PrivilegeLabel1.GetComponent<UILocalizeCustom>().enabled = false;
                            }

                            obj = (transform.FindChild("Active/Label_Privilege_2")).gameObject;
                            widget.ActiveItem.PrivilegeLabel2 = obj.GetComponent<UILabel>();
                            if (widget.ActiveItem.PrivilegeLabel2.GetComponent<UILocalizeCustom>() != null)
                            {
                                widget.ActiveItem.PrivilegeLabel2.GetComponent<UILocalizeCustom>().enabled = false;
                            }
                            obj = (transform.FindChild("Active/Ability_Explosion/Progress Bar")).gameObject;
                            widget.ActiveItem.PotentialSlider = obj.GetComponent<UISlider>();
                        }
                        PlayerSpec playerSpec = item.player.GetPlayerSpec();
                        float potential = StudyAbroadSceneWorker.GetPotential(playerSpec, placeSpec, facilityLevel);
                        // Potential is on a 0–100 scale and the slider takes 0–1, so 45 becomes
                        // 0.45. The label shows 45 followed by the percent text.
                        widget.ActiveItem.PotentialSlider.value = potential / 100;
                        if (label != null)
                        {
                            label.text = potential + GetText(TextId.COMM_PERCENT);
                        }

                        // The last argument false makes the NGUI delegate persistent rather than
                        // one-shot, so it runs on every click.
                        EventDelegate.Add(widget.ActiveItem.CompleteButton.onClick, () =>
                        {
                            SeHandler.Play(0);
                            StudyAbroadImmediateCompletionPanel.SendCompletionData data = new StudyAbroadImmediateCompletionPanel.SendCompletionData();
                            data.Info = item.playerInfo;
                            // The mini card is looked up at click time as the first MiniCardDrawer
                            // under MiniCardArea; the captured item supplies the player info.
                            var playerCard = widget.ActiveItem.MiniCardArea.GetComponentInChildren<MiniCardDrawer>();
                            data.Minicard = playerCard.gameObject;
                            PostCueNR(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.ImmediateComplete).With(data));
                        }, false);

                        // The great-success bonus text appears only when isHighestSuccess is 1.
                        // The explosion-rate bonus appears only when uppingExplosionRate is above
                        // 0, with that rate placed in its wildcard; otherwise each label is empty.
                        widget.ActiveItem.PrivilegeLabel1.text = (item.playerInfo.isHighestSuccess == 1) ? GetText(TextId.ABROAD_FINISH_BONUS_GREAT_SUCCESS) : string.Empty;
                        widget.ActiveItem.PrivilegeLabel2.text = (item.playerInfo.uppingExplosionRate > 0) ? GetText(TextId.ABROAD_FINISH_BONUS_SUCCESS_EXP, new Dictionary<TextWildCard, string> { { TextWildCard.UppingExplosionRate, item.playerInfo.uppingExplosionRate.ToString() } }) : string.Empty;
                    }
                    break;
            }
        }

        //--------------------------------------------------
        // Help.
        private void PlayerInfoMiniCardSet(MiniCardDrawer cardObj, Zentenix.ProtocolService.Param.PlayerInfo player)
        {

            // The card is display-only: dragging is turned off, and a double-click posts a
            // PlayerBigCardInfo cue carrying the player captured here.
            cardObj.EnableDragAndDrop = false;
            //選手カードに選手情報をセット
            cardObj.SetPlayerInfo(player);

            cardObj.OnDoubleClickAction = (GameObject target) =>
            {
                Zentenix.ProtocolService.Param.PlayerInfo keepPlayerInfo = player;
                PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.PlayerBigCardInfo).With(keepPlayerInfo));        //  大名刺画面に渡すデータをセットします
            };
        }    
    }
}
