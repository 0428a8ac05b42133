/*
 * Fills and opens a panel that lists fielders and pitchers with their team color effects, in
 * answer to TeamColor cues. Start subscribes the panel to the TeamColor cue stream and hooks up
 * the close button. OnReceivedCue builds a dispatch table on first use and routes the two
 * open-panel ids to their handlers. Each handler writes the caption and the power totals, rebuilds
 * the fielder and pitcher rows through MakeEffectPlayerInfoList, then starts the Open coroutine.
 * Closing posts a ReturnMainPanel cue, and TeamColorMainPanel answers that cue by turning its
 * input back on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.TeamColor;

namespace Zentenix
{
    /// <summary>
    /// チームカラー効果のプレイヤーリスト.
    /// </summary>
    public class TeamColorEffectPlayerPanel : UIElement, ICueReceiver<TeamColorCue>
    {
        /// <summary>
        /// ウィジェット郡.
        /// </summary>
        [Serializable]
        public class WidgetGroup
        {
            /// <summary>
            /// Its text is set per cue: the color effect text for OpenEffectPanel, the manager and
            /// coach effect text for OpenManagerEffectPanel.
            /// </summary>
            public UILabel captionLabel;

            /// <summary>
            /// 総合力表示 ラベル.
            /// </summary>
            public UILabel totalPower;

            /// <summary>
            /// 野手総合力表示 ラベル.
            /// </summary>
            public UILabel totalFielderPower;
            
            /// <summary>
            /// 投手総合力表示 ラベル.
            /// </summary>
            public UILabel totalPitcherPower;

            /// <summary>
            /// 野手リスト表示エリア.
            /// </summary>
            public GameObject totalFielderArea;

            /// <summary>
            /// 投手リスト表示エリア.
            /// </summary>
            public GameObject totalPitcherArea;

            /// <summary>
            /// 戻るボタン.
            /// </summary>
            public UIButton closeButton;
        }

        /// <summary>
        /// 1行の高さ.
        /// </summary>
        private const int Height = 32;

        /// <summary>
        /// ウィジェット郡.
        /// </summary>
        public WidgetGroup widgets = null;

        /// <summary>
        /// プレイヤーリスト用プレファブ.
        /// </summary>
        public GameObject listPrefab = null;

        /// <summary>
        /// Cueコールバックテーブル情報.
        /// </summary>
        private Cue.CallBackTable<TeamColorCue> callBackTable = null;         

        /// <summary>
        /// スタート.
        /// </summary>
        private void Start()
        {
            // Once subscribed, the panel gets OnReceivedCue calls for TeamColor cues; OnDestroy
            // undoes this registration.
            AddCueReceiver(Cue.Stream.TeamColor, this);
            EventDelegate.Add(widgets.closeButton.onClick, OnClickClose);            
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        public override void OnDestroy()
        {
            // Undoes the registration made in Start before the base teardown runs.
            RemoveCueReceiver(this);
            listPrefab = null;
            base.OnDestroy();
        }

        /// <summary>
        /// 開く処理.
        /// </summary>
        private IEnumerator Open()
        {
            // Waits 0.3 seconds after the rows are built, plays a sound, then opens the panel
            // through the Open overload that takes an argument.
            yield return new WaitForSeconds(0.3f);
            SeHandler.Instance.Play(3);
            Open(null);
        }

        /// <summary>
        /// Cueを受信.
        /// </summary>
        public void OnReceivedCue(TeamColorCue _cue)
        {
            // The table is built on the first cue and reused after that; only OpenEffectPanel and
            // OpenManagerEffectPanel have handlers here.
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<TeamColorCue>()
                {
                    {TeamColorCue.Id.OpenEffectPanel, OnReceivedCue_OpenEffectPanel},
                    {TeamColorCue.Id.OpenManagerEffectPanel, OnReceivedCue_OpenManagerEffectPanel}
                };
            }

            callBackTable.Execute(_cue);
        }

        /// <summary>
        /// Cueを受信.
        /// </summary>
        private void OnReceivedCue_OpenEffectPanel(TeamColorCue _cue)
        {
            // The parameter must be an EffectPanelPlayerInfo, which
            // TeamColorMainPanel.OnEffectPanelButton supplies; any other type makes the cast throw
            // InvalidCastException.
            TeamColorCue.EffectPanelPlayerInfo cue = (TeamColorCue.EffectPanelPlayerInfo)_cue.parameter;

            widgets.captionLabel.text = GetText(TextId.COLOR_EFFECT);
            widgets.totalFielderPower.text = cue.effectedPlayerInfo.totalFielderPower.ToString();
            widgets.totalPitcherPower.text = cue.effectedPlayerInfo.totalPitcherPower.ToString();

            // The total is the sum of the two parts, e.g. fielder 1200 plus pitcher 800 shows
            // 2000.
            int totalPower = cue.effectedPlayerInfo.totalFielderPower + cue.effectedPlayerInfo.totalPitcherPower;
            widgets.totalPower.text = totalPower.ToString();

            // 野手リスト情報を作る
            MakeEffectPlayerInfoList(cue.fielderPlayers, cue.effectedPlayerInfo.players, false);
            // Both calls match against the same effected player list; the bool picks the pitcher
            // area and its x offset.
            MakeEffectPlayerInfoList(cue.pitcherPlayers, cue.effectedPlayerInfo.players, true);

            // 開く
            StartCoroutine(Open());
        }

        /// <summary>
        /// Cueを受信.
        /// </summary>
        private void OnReceivedCue_OpenManagerEffectPanel(TeamColorCue _cue)
        {
            // The parameter must be a ManagerEffectPanelPlayerInfo, or the cast throws.
            TeamColorCue.ManagerEffectPanelPlayerInfo cue = (TeamColorCue.ManagerEffectPanelPlayerInfo)_cue.parameter;

            widgets.captionLabel.text = GetText(TextId.ORGANIZATION_MANAGER_COACH_EFFECT);

            GameObject effect;
            // Switches to the manager layout by hiding the Effect child and showing
            // Effect_Manager; if either child is missing the handler returns at once, so no rows
            // are built and the panel does not open.
            effect = base.gameObject.FindChild("Effect", true);
            if (effect == null) return;
            effect.SetActive(false);

            effect = base.gameObject.FindChild("Effect_Manager", true);
            if (effect == null) return;
            effect.SetActive(true);

            GameObject obj;
            UILabel label;
            // Each caption and value label is looked up by name and skipped silently when the
            // child or its UILabel is absent.
            if ((obj = effect.FindChild("Label_Caption_Manager", true)) != null)
            {
                if ((label = obj.GetComponent<UILabel>()) != null) label.text = GetText(TextId.MANAGER_EFFECT_POWER_MANAGER);
            }
            if ((obj = effect.FindChild("Label_Caption_Coach", true)) != null)
            {
                if ((label = obj.GetComponent<UILabel>()) != null) label.text = GetText(TextId.MANAGER_EFFECT_POWER_COACH);
            }
            if ((obj = effect.FindChild("Label_Caption_Total", true)) != null)
            {
                if ((label = obj.GetComponent<UILabel>()) != null) label.text = GetText(TextId.MANAGER_EFFECT_POWER_TOTAL);
            }

            if ((obj = effect.FindChild("Label_Total_Parameter_Up_Manager", true)) != null)
            {
                if ((label = obj.GetComponent<UILabel>()) != null) label.text = cue.totalManagerPower.ToString();
            }
            if ((obj = effect.FindChild("Label_Total_Parameter_Up_Coach", true)) != null)
            {
                if ((label = obj.GetComponent<UILabel>()) != null) label.text = cue.totalCoachPower.ToString();
            }
            if ((obj = effect.FindChild("Label_Total_Parameter_Up_Total", true)) != null)
            {
                // The total in this layout is fielder power plus pitcher power, not manager power
                // plus coach power.
                if ((label = obj.GetComponent<UILabel>()) != null) label.text = (cue.totalFielderPower+cue.totalPitcherPower).ToString();
            }

            // widgets.totalPower is not written in this layout; the combined figure goes to
            // Label_Total_Parameter_Up_Total instead.
            widgets.totalFielderPower.text = cue.totalFielderPower.ToString();
            widgets.totalPitcherPower.text = cue.totalPitcherPower.ToString();

            // 野手リスト情報を作る
            MakeEffectPlayerInfoList(cue.fielderPlayers, cue.effectPlayers, false);
            MakeEffectPlayerInfoList(cue.pitcherPlayers, cue.effectPlayers, true);            

            // 開く
            StartCoroutine(Open());
        }

        /// <summary>
        /// エフェクトプレイヤー情報リストを作る
        /// </summary>
        private void MakeEffectPlayerInfoList(List<PlayerInfo> players, List<ColorEffectedPlayerInfo> effectedPlayers, bool pitcher)
        {
            // Pitcher rows go into the pitcher area at x 310, fielder rows into the fielder area
            // at x -161.
            float areaPosX = 0;
            GameObject area;
            if (pitcher == true)
            {
                areaPosX = 310;
                area = widgets.totalPitcherArea;
            }
            else
            {
                areaPosX = -161;
                area = widgets.totalFielderArea;
            }
            
            // Old rows are removed first, so opening the panel again does not stack new rows on
            // top of old ones.
            PanelListDelete(area);

            int cnt = 0;
            foreach (PlayerInfo info in players)
            {
                PlayerInfo p = info;
                // Rows are laid out from the top at y 140 and step down by Height per row: row 0
                // at 140, row 3 at 140 - 96 = 44.
                GameObject list = AddChild(area, listPrefab);
                list.transform.localPosition = new Vector3(areaPosX, 140 - Height * cnt, 0);
                // A player counts as effected when an entry with the same playerId exists; Find
                // returns the first match or null, and null selects the no-effect row.
                ColorEffectedPlayerInfo effectedPlayer = 
                    effectedPlayers.Find(delegate(ColorEffectedPlayerInfo a){ return a.playerId == p.playerId; });
                if (effectedPlayer != null)
                {
                    // エフェクト有りセット
                    list.GetComponent<TeamColorEffectPlayerList>().EffectParameterSet(p, effectedPlayer.playerParams, cnt);
                }
                else
                {
                    // エフェクト無しセット
                    list.GetComponent<TeamColorEffectPlayerList>().NoEffectParameterSet(p, cnt);
                }
                            
                // cnt counts every player, effected or not, so it is both the row position and the
                // index passed to the row.
                cnt++;
            }
                    
        }

        /// <summary>
        /// リスト削除.
        /// </summary>
        private void PanelListDelete(GameObject listObj)
        {
            // The count is read before the loop, and Unity's Destroy takes effect only at the end
            // of the frame, so child indices stay valid while the loop runs.
            int count = listObj.transform.childCount;

            for (int i = 0; i < count; i++)
            {
                Transform child = listObj.transform.GetChild(i);
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// 戻るボタン押下.
        /// </summary>
        private void OnClickClose()
        {
            // Closes the panel and posts ReturnMainPanel, which TeamColorMainPanel handles by
            // setting AllowInput back to true.
            SeHandler.Instance.Play(1);

            this.Close();
            PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.ReturnMainPanel));
        }
    }
}
