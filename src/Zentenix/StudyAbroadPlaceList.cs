/*
 * Shows one destination group in the study abroad list. ListItemSet fills the labels from the
 * group's first spec. It then decides availability in a fixed order: platinum-only, facility level
 * cap, league rank condition, and otherwise enabled. Only an enabled item wires the study button,
 * which posts the whole spec list with a place-click cue. The detail button is wired in every
 * case. select records availability for the main panel's logo choice, and ParamIconSet fills the
 * parameter icons from a list of values.
 */
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using Zentenix.StudyAbroad;

namespace Zentenix
{
    /// <summary>
    /// リストのアイテム
    /// </summary>
    public class StudyAbroadPlaceList : MonoBehaviourExtends
    {
        /// <summary>
        /// あらゆるウィジェット
        /// </summary>
        [System.Serializable]
        public class Widget
        {
            /// <summary>リーグ名</summary>
            public UILabel LeagueName;
            /// <summary>課金額</summary>
            public UILabel YP;
            /// <summary>ロゴ</summary>
            public UISprite Logo;
            /// <summary>留学ボタン</summary>
            public UIButton AbroadButton;
            /// <summary>詳細ボタン</summary>
            public UIButton DetailButton;
            /// <summary>プラチナ会員限定表示物</summary>
            public UnityEngine.GameObject Platinum;
            /// <summary>施設レベル制限表示物</summary>
            public UnityEngine.GameObject LvCap;
            /// <summary>施設レベル制限ラベル</summary>
            public UILabel LvLabel;
            /// <summary>リーグ制限表示物</summary>
            public UnityEngine.GameObject LeagueCap;
            /// <summary>リーグ制限ラベル</summary>
            public UILabel LeagueLabel;
            /// <summary>パラメーターアイコン</summary>
            public Parameter[] ParamIcon;
        }

        /// <summary>
        /// One parameter icon: its name label and its background sprite.
        /// </summary>
        [System.Serializable]
        public class Parameter
        {
            public UILabel Label;
            public UISprite BG;
        }

        /// <summary>ウィジットクラス</summary>
        public Widget widget;

        /// <summary>
        /// Taken from the group's first spec in ListItemSet.
        /// </summary>
        public int countryId;
        /// <summary>
        /// False by default and set true only when ListItemSet finds the place available.
        /// </summary>
        public bool select;

        /// <summary>start</summary>
        private void Start()
        {
        }

        /// <summary>リストアイテムのセットを行う</summary>
        public void ListItemSet(List<AbroadPlaceSpec> spec, int level, int type)
        {
            // Only the first spec feeds the displayed labels, so all specs in the list are
            // expected to share these values.
            AbroadPlaceSpec param = spec[0];
            countryId = param.CountryId;
            widget.LeagueName.text = param.LeagueName;
            widget.YP.text = param.Price + GetText(TextId.COMM_PARAMETER_YP) + GetText(TextId.COMM_FROM);
            widget.Logo.spriteName = "UIParts_league_" + param.Logo;
            // The checks run in order, so the first matching restriction wins. A Kind 2 place with
            // type 1 is not platinum-blocked and goes on to the level check.
            if (param.Kind == 2 && type != 1)
            {
                widget.AbroadButton.gameObject.SetActive(false);
                widget.Platinum.SetActive(true);
            }
            else if (param.Level > level)
            {
                // A place requiring level 5 under a facility at level 3 shows the level cap with 5
                // in its label.
                widget.AbroadButton.gameObject.SetActive(false);
                widget.LvCap.SetActive(true);
                widget.LvLabel.text = GetText(TextId.ABROAD_FACILITY_LV_CAP) + param.Level;
            }
            else if (param.Condition > ApplicationModel.Instance.teamInfo.leagueRankType)
            {
                // Compares the place's condition with the team's league rank type. The wildcard
                // must be set before GetText so the class name is substituted.
                widget.AbroadButton.gameObject.SetActive(false);
                widget.LeagueCap.SetActive(true);
                SetWildCard(TextWildCard.EventLeagueName,
                    MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName((Define.CommonDefine.League)param.Condition));
                widget.LeagueLabel.text = GetText(TextId.ABROAD_DESTINATION_NUM_WC);
            }
            else
            {
                select = true;
                // The lambda captures the whole spec list, which becomes the cue parameter the
                // main panel casts back.
                EventDelegate.Add(widget.AbroadButton.onClick,
                    () => PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.StudyAbroadPlaceListClick).With(spec)));
            }

            // Wired in every branch, so restricted places can still open their details.
            EventDelegate.Add(widget.DetailButton.onClick, () => PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.DetailPanelOpen).With(spec)));
        }


        /// <summary>
        /// パラメータアイコンセット -XD1230-
        /// </summary>
        public void ParamIconSet(List<int> paramList)
        {
            // Each value is paired with its index, which selects the icon slot, so the list must
            // not be longer than ParamIcon.
            foreach(var item in paramList.Select((x, i) => new { x, i}))
            {
                widget.ParamIcon[item.i].BG.spriteName = "UIParts_BG_parameter_mini_" + item.x;
                if (item.x == 12)
                {
                    // Value 12 takes the background of 6, but the label below still looks up the
                    // name for 12.
                    widget.ParamIcon[item.i].BG.spriteName = "UIParts_BG_parameter_mini_6";

                }
                // The name is looked up by the original value, so every value in the list needs an
                // entry in ParamNameDic.
                widget.ParamIcon[item.i].Label.text = GetText(StudyAbroadDefines.ParamNameDic[item.x]);
            }
        }
    }
}
