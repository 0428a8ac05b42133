/*
 * Lets the tutorial player pick a favourite team from a grid of logo toggles built in the NPB
 * sorting order, confirm the choice in a dialog, and then post a DecideFunTeam cue. Action must
 * first receive the GetTutorialGachaPlayers response, which builds the toggles with their
 * colliders off. It must later receive the SecretaryPanel, which turns the colliders on and checks
 * the first toggle. Toggle i in the list always stands for npbOrder[i], so OnValueChanged maps a
 * tapped toggle back to a team through selectedIndex. The gacha results kept from the response
 * feed TryGetPlayers, whose fielder and pitcher names fill the secretary's message for the chosen
 * team.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Zentenix;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// チュートリアル:ファンチーム選択パネル
    /// </summary>
    public class TutorialSelectFunTeamEventPanel : EventPanel
    {
        public WidgetsGroup Widgets;
        public ButtonGroup Buttons;
        public PrefabGroup Prefabs;
        public TutorialConfirmDialog ConfirmDialog; // チームの変更確認ダイアログ
        /// <summary>
        /// Index into both TeamLogoToggle and npbOrder. It stays 0 until a toggle is turned on, so
        /// the skip button posts the first team if nothing was chosen.
        /// </summary>
        private int selectedIndex;
        // トグルリスト
        private List<UIToggle> TeamLogoToggle = new List<UIToggle>();
        // npbリスト
        private List<TeamNo> npbOrder;

        private Dictionary<TeamNo, string> npbLongNameTable = new Dictionary<TeamNo, string>()
        {
            {TeamNo.JE, TextId.NPB_NAME_LONG_JP_LIONS},
        };

        private SecretaryPanel secretaryPanel;
        /// <summary>
        /// Kept from the response so TryGetPlayers can look up players per team. While it is null,
        /// TryGetPlayers returns false.
        /// </summary>
        private List<GachaResult> gachaResults;

        void OnDestroy()
        {
            //明示的アンロード
            Prefabs.TeamLogoButton = null;
        }

        /// <summary>
        /// 表示パネルの初期化
        /// </summary>
        public override void Action(object obj)
        {
            // The panel is driven in two calls: the server response sets up the grid, then the
            // SecretaryPanel enables input. Other argument types are ignored, and base.Action runs
            // only for the response.
            if (obj is ProtocolService.GetTutorialGachaPlayers.Response)
            {
                base.Action(obj);

                ProtocolService.GetTutorialGachaPlayers.Response response = obj as ProtocolService.GetTutorialGachaPlayers.Response;
                gachaResults = response.gachaResults;

                SetupTeamLogoButton();

                // Decide stays disabled until OnValueChanged sees a toggle turned on.
                Buttons.Decide.isEnabled = false;

                EventDelegate.Add(Buttons.Decide.onClick, OnDecideClick);
                EventDelegate.Add(Buttons.DebugDecide.onClick, OnSkipClick);

                // Colliders are off so the logos can't be tapped before the secretary panel is
                // handed over.
                SetToggleButtonEnable(false);
            }
            else if(obj is SecretaryPanel)
            {
                // Assigned before the first toggle is checked below, because that Set fires
                // OnValueChanged, which writes the secretary's message only when this field is
                // non-null.
                secretaryPanel = obj as SecretaryPanel;

                SetToggleButtonEnable(true);

                // 先頭のチームがデフォルトでcheckされた状態にする
                if( (TeamLogoToggle.Count > 0) && (TeamLogoToggle[0] != null))
                {
                    TeamLogoToggle[0].Set(true);
                }
            }
        }

        /// <summary>
        /// 決定ボタンが押された
        /// </summary>
        private void OnDecideClick()
        {
            SeHandler.Instance.Play(SystemSeID.DecideButton);

            StartCoroutine(CoDecide());
        }

        private IEnumerator CoDecide()
        {
            // The dialog is shown the currently selected team, and the coroutine then polls each
            // frame for the answer.
            TeamNo teamNo = npbOrder[selectedIndex];
            UIAlertDialogElementHelper.Result result = UIAlertDialogElementHelper.Result.None;

            ConfirmDialog.SetTeamNo(teamNo);
            ConfirmDialog.Open();
            ConfirmDialog.OnResult = (UIAlertDialogElementHelper.Result ret) =>
            {
                ConfirmDialog.Close();
                result = ret;
            };
            // None means the dialog hasn't answered yet. OnResult closes the dialog and stores the
            // answer, which ends this loop on the next frame.
            while(result == UIAlertDialogElementHelper.Result.None)
            {
                yield return null;
            }
            // Only OK posts the cue. Any other answer just ends the coroutine and leaves the
            // selection in place, so the player can choose again.
            if(result == UIAlertDialogElementHelper.Result.OK)
            {
                PostCue(
                    new TutorialCue(Cue.Category.UI, TutorialCue.Id.DecideFunTeam)
                        .With(npbOrder[selectedIndex])
                    );
            }
        }

        /// <summary>
        /// スキップボタンが押された
        /// </summary>
        private void OnSkipClick()
        {
            SeHandler.Instance.Play(SystemSeID.DecideButton);

            // スキップ開始を通知してからファンチーム決定を通知する
            PostCue(new TutorialCue(Cue.Category.UI, TutorialCue.Id.DebugSkipStart));
            // Uses selectedIndex as it stands, so without a prior tap this posts npbOrder[0].
            PostCue(
                new TutorialCue(Cue.Category.UI, TutorialCue.Id.DecideFunTeam)
                    .With(npbOrder[selectedIndex])
                );
        }

        /// <summary>
        /// トグルボタンが押された時の処理
        /// </summary>
        private void OnValueChanged()
        {
            // Turning a toggle off also fires onChange, so only the toggle being turned on is
            // handled.
            if (UIToggle.current.value == true)
            {
                int i = TeamLogoToggle.IndexOf(UIToggle.current);
                // リストに無い場合はi=-1が返ってくる
                if (i >= 0)
                {
                    SeHandler.Instance.Play(SystemSeID.DecideButton);
                    selectedIndex = i;
                    Buttons.Decide.isEnabled = true;

                    if (secretaryPanel != null)
                    {
                        // TryGetPlayers needs both a fielder and a pitcher of the team among the
                        // gacha results. If either is missing, the message is cleared instead.
                        string fielder;
                        string pitcher;
                        if (TryGetPlayers(npbOrder[selectedIndex], out fielder, out pitcher))
                        {
                            var teamName = PlayerDefines.GetLongTeamName( npbOrder[selectedIndex] );
                            var wild = new Dictionary<TextWildCard, string>()
                            {
                                {TextWildCard.StringParam1, teamName },
                                {TextWildCard.PlayerName, fielder},
                                {TextWildCard.PlayerName2, pitcher },
                            };
                            secretaryPanel.SetMessage(GetText(TextId.Secretary_Tutorial02_FavoriteTeam_Selection_2, wild));
                        }
                        else
                        {
                            secretaryPanel.SetMessage(string.Empty);
                        }
                    }

                    foreach (UIToggle toggle in TeamLogoToggle)
                    {
                        // After the first real selection no toggle may be turned off to leave none
                        // chosen, so a team stays selected from then on.
                        toggle.optionCanBeNone = false;
                    }
                }
            }
        }

        /// <summary>
        /// チームのボタンをリストに追加
        /// </summary>
        private void SetupTeamLogoButton()
        {
            // npbOrder must hold at least as many teams as there are LogoAreas. Toggles are added
            // in the same loop order, which ties list index i to npbOrder[i].
            npbOrder = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
            for (int i = 0; i < Widgets.LogoAreas.Count; ++i)
            {
                GameObject target = NGUITools.AddChild(Widgets.LogoAreas[i], Prefabs.TeamLogoButton);
                var logoButton = target.GetComponent<TutorialFunTeamButton>();

                logoButton.TeamLogo.spriteName = TeamLogoManager.GetNpbSmallSpriteName(npbOrder[i]);
                UIToggle toggle = logoButton.Button.GetComponent<UIToggle>();
                // Created unchecked with "none" allowed, so the grid starts with no team selected
                // until the SecretaryPanel step checks the first one.
                toggle.optionCanBeNone = true;
                toggle.Set(false);
                EventDelegate.Add(toggle.onChange, OnValueChanged);
                TeamLogoToggle.Add(toggle);

                // The name label is optional: a missing child or UILabel leaves the button without
                // a name. A team with no BelongTeamName entry gets empty text.
                GameObject teamName = UnityExtention.FindChild(logoButton.gameObject, "Label_FanTeamName", true);
                if (teamName != null)
                {
                    var nameLabel = teamName.GetComponent<UILabel>();
                    if (nameLabel != null)
                    {
                        if (PlayerSpec.BelongTeamName.ContainsKey(npbOrder[i]))
                        {
                            nameLabel.text = GetText(PlayerSpec.BelongTeamName[npbOrder[i]]);
                        }
                        else
                        {
                            nameLabel.text = string.Empty;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// トグルの有効/無効を切り替える
        /// </summary>
        /// <param name="enable"></param>
        private void SetToggleButtonEnable(bool enable)
        {
            foreach (UIToggle toggle in TeamLogoToggle)
            {
                // Input is blocked by switching the BoxCollider; a toggle without one is left as
                // it is.
                BoxCollider col = toggle.gameObject.GetComponent<BoxCollider>();
                if (col != null)
                {
                    col.enabled = enable;
                }
            }
        }

        // ガチャ結果のうち引数に与えられたチームに所属する
        // 野手と投手の名称を取得する
        bool TryGetPlayers(TeamNo teamNo, out string fielder, out string pitcher)
        {
            fielder = string.Empty;
            pitcher = string.Empty;

            if (gachaResults != null)
            {
                // Every gacha player is checked, and a later match of the team overwrites an
                // earlier one. With two fielders of the team, the last one's name is used. Players
                // whose spec can't be found are skipped.
                foreach (var player in gachaResults)
                {
                    PlayerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(player.itemId);
                    if (spec != null && spec.TeamNumber == teamNo)
                    {
                        if (spec.IsPitcher())
                        {
                            pitcher = spec.FullName;
                        }
                        else
                        {
                            fielder = spec.FullName;
                        }
                    }
                }
            }

            // True only when both names were found; for example, one fielder and no pitcher of the
            // team gives false.
            return !string.IsNullOrEmpty(fielder) && !string.IsNullOrEmpty(pitcher);
        }

        //====================================================================
        // クラス：パネル
        //====================================================================
        [Serializable]
        public class WidgetsGroup
        {
            /// <summary>
            /// The number of areas sets how many logo buttons are built, one into each area.
            /// </summary>
            public List<GameObject> LogoAreas;
        }

        [Serializable]
        public class ButtonGroup
        {
            public UIButton Decide;
            public UIButton DebugDecide; //確認用一時ボタン
        }

        [Serializable]
        public class PrefabGroup
        {
            public GameObject TeamLogoButton;
        }
    }
}
