/*
 * Drives the study-abroad selection screen: it reacts to StudyAbroad-stream cues, shows the chosen
 * player's mini card, predicted parameter gains and chosen term, and posts cues when the player
 * list, big card or confirm screen is needed. All state lives in the StudyAbroadInfo handed over
 * by the MainPanelOpen cue, so that cue must arrive before SelectPanelOpen or any click handler
 * runs. SelectPanelOpen with a place list resets the selection, fills the area labels and opens
 * once the batter backup list exists; with a null list it reuses the stored player. Player clicks
 * and term buttons both end in PreviewUpParamSet, which recomputes gains and the confirm button
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;

namespace Zentenix
{
    // =============================================
    // 留学・方針メイン画面
    // =============================================
    public class StudyAbroadSelectPanel : UIElement, ICueReceiver<StudyAbroadCue>
    {
        [Serializable]
        public class SelectArea
        {
            public UISprite Logo;
            public UILabel LeagueName;
            public UILabel SlectDay;
            public UILabel[] YPLabels;
        }

        [Serializable]
        public class SelectPlayer
        {
            public GameObject CardArea;
            public GameObject PlayerNoSelect;
            public GameObject FielderCap;
            public GameObject PitcherCap;
            public UISprite[] RankIcons;
            public UILabel[] PrayerParam;
            public UILabel[] MinParam;
            public UILabel[] MaxParam;
            public List<GameObject> ParamAreas;
            public UILabel Percent;
            public UILabel Rebirth;
            public GameObject RebirthObj;
            public UISlider ProgressBar;
            public PlayerParameterDrawer ParamDrawer;
        }

        [Serializable]
        public class Buttons
        {
            public UIButton NextButton;
            public UIButton ConfirmButton;
            public UIButton ReturnButton;
        }

        [Serializable]
        public class DayToggles
        {
            public UIButton Button3Days;
            public UIButton Button7Days;
            public UIButton Button15Days;
        }

        public SelectArea area;
        public SelectPlayer player;
        public SelectPlayerListPanel PlayerList;
        public GameObject miniCard;
        public GameObject labelPotential;
        public Buttons buttons;
        public DayToggles dayToggles;
        public UIToggle batterToggle;
        public UIToggle defaultDayToggle;

        // デバッグモードのときはon
        public bool debugMode = false;

        /// <summary>
        /// Shared selection state, taken only from the first MainPanelOpen cue; later ones leave it
        /// unchanged, and every handler below dereferences it without a null check.
        /// </summary>
        StudyAbroadInfo StudyAbroad;

        /// <summary>
        /// Built once, on the first cue received, and reused; it maps each handled cue id to its
        /// handler.
        /// </summary>
        Cue.CallBackTable<StudyAbroadCue> callBackTable;
        /// <summary>
        /// First entry of the place list from SelectPanelOpen; PanelSet reads its league name and
        /// logo, so SelectPanelOpen with a list must run before any term change.
        /// </summary>
        AbroadPlaceSpec basicSelectAreaSpec;
        /// <summary>
        /// UIToggle components on the 15-day button, gathered in Start; PlayerReSet switches them
        /// all on so the term display returns to 15 days along with the stored selection.
        /// </summary>
        UIToggle[] toggles;

        /// <summary>
        /// Found in Start by tween group: group 1 plays the term view in and group 2 plays it out.
        /// Both stay null if no such tween is on the object, and CoOpenTerm and CoCloseTerm use
        /// them without checks.
        /// </summary>
        private UIPlayTween termOpenTween = null;
        private UIPlayTween termCloseTween = null;

        public void OnReceivedCue(StudyAbroadCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>
                {
                    { StudyAbroadCue.Id.MainPanelOpen, OnReceivedCue_InfoSet },
                    { StudyAbroadCue.Id.SelectPanelOpen, OnReceivedCue_SelectPanelOpen },
                    { StudyAbroadCue.Id.OpenChangeList, OnReceivedCue_OpenChangeList },
                    { StudyAbroadCue.Id.PlayerBigCardReturn, OnReceivedCue_PlayerBigCardReturn },
                };
            }
            callBackTable.Execute(cue);
        }

        /// <summary>
        /// Registers for StudyAbroad cues and wires the buttons. In the CBT build only the 3-day
        /// term can be picked, because the 7- and 15-day buttons are disabled here before the
        /// shared click handler is attached to all three.
        /// </summary>
        void Start()
        {
            AddCueReceiver(Cue.Stream.StudyAbroad, this);

            var tweens = gameObject.GetComponents<UIPlayTween>();
            foreach(var tween in tweens)
            {
                if (tween.tweenGroup == 1)
                {
                    termOpenTween = tween;
                }

                if (tween.tweenGroup == 2)
                {
                    termCloseTween = tween;
                }
            }

            UIButton[] buttons = { dayToggles.Button3Days, dayToggles.Button7Days, dayToggles.Button15Days };

            if (SystemSetting.IsCBTVersion)
            {
                dayToggles.Button7Days.isEnabled = false;
                dayToggles.Button15Days.isEnabled = false;
            }

            UIButtonDelegater.DelegateAddAll(OnClickDayToggle, buttons);

            EventDelegate.Add(this.buttons.NextButton.onClick, () =>
            {
                SeHandler.Instance.Play(SystemSE.SmallButton);
                StartCoroutine(CoOpenTerm()); // 画面遷移処理を開く
            });
            EventDelegate.Add(this.buttons.ReturnButton.onClick, () =>
            {
                SeHandler.Instance.Play(SystemSE.WindowClose);
                StartCoroutine(CoCloseTerm());
            });
            toggles = dayToggles.Button15Days.gameObject.GetComponents<UIToggle>();
        }

        /// <summary>
        /// Blocks this panel's input while the term view plays in: it resets the close tween, plays
        /// the open tween and polls once per frame until it stops before input is allowed again.
        /// </summary>
        IEnumerator CoOpenTerm()
        {
            AllowInput = false;
            termCloseTween.ResetToEnding(false);
            termOpenTween.Play(true);

            while (termOpenTween.IsPlaying())
            {
                yield return null;
            }

            AllowInput = true;
        }

        /// <summary>
        /// Mirror of CoOpenTerm with the two tweens swapped.
        /// </summary>
        IEnumerator CoCloseTerm()
        {
            AllowInput = false;
            termOpenTween.ResetToEnding(false);
            termCloseTween.Play(true);

            while (termCloseTween.IsPlaying())
            {
                yield return null;
            }

            AllowInput = true;
        }

        /// <summary>
        /// Unregisters before the base teardown so no further cues reach this panel; the prefab
        /// reference is also dropped.
        /// </summary>
        public override void OnDestroy()
        {
            RemoveCueReceiver(this);

            miniCard = null;

            base.OnDestroy();
        }

        void OnReceivedCue_InfoSet(StudyAbroadCue cue)
        {
            if (this.StudyAbroad == null)
            {
                this.StudyAbroad = (StudyAbroadInfo)cue.parameter;
            }
        }

        /// <summary>
        /// The cue parameter is the place list for one destination; a null list means the screen
        /// was reached directly, so the player and places already in StudyAbroad are reused.
        /// </summary>
        void OnReceivedCue_SelectPanelOpen(StudyAbroadCue cue)
        {
            var specList = (List<AbroadPlaceSpec>)cue.parameter;

            PlayerList.gameObject.SetActive(true);

            labelPotential.SetActive(false);

            // この画面でCueがnullの場合、いきなりこの画面へ飛んでくる
            if (specList == null)
            {
                // 選ばれている選手の種別をトグルに反映させ一覧取得
                if (this.StudyAbroad.selectPlayer.type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER)
                {
                    // The flag is true for batters and false for pitchers, the same meaning
                    // OnButtonClick gives it for Toggle_Batter and Toggle_Pitcher.
                    PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PlayerListButton).With(true));
                }
                else
                {
                    PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PlayerListButton).With(false));
                }

                // Re-runs the normal selection path for the stored player; OnClickMiniCard never
                // reads cardPlace, so null is enough.
                OnClickMiniCard(null, this.StudyAbroad.selectPlayer);
            }
            else
            {
                // Index 0 supplies the league name and logo; YPInfoSet reads indexes 0 to 2, so
                // the list needs at least three entries.
                basicSelectAreaSpec = specList[0];

                // Order matters: PlayerReSet clears the selection and sets the term to 15 days, so
                // PanelSet then shows 15 days for the new place list.
                PlayerReSet();
                StudyAbroad.SetSpecList(specList);
                PanelSet();
                YPInfoSet(specList);

                // Single taps select a player; double taps ask for the big card data.
                PlayerList.Callbacks.OnDoubleClick = OnDoubleClickMiniCard;
                PlayerList.Callbacks.OnClick = OnClickMiniCard;


                StartCoroutine(CoOpen());
            }
        }

        /// <summary>
        /// Fills the player list from the cue's data with rank and remaining days shown, then
        /// CoPlay plays it with input briefly blocked.
        /// </summary>
        void OnReceivedCue_OpenChangeList(StudyAbroadCue cue)
        {
            var changeListObject = (StudyAbroadCue.OpenChangeListParam)cue.parameter;

            PlayerList.SetPlayerList(changeListObject.info,
                isFielder: changeListObject.isFielder,
                showRank: true,
                showRemaining: true,
                showRemainingAsZero: false);

            StartCoroutine(CoPlay());
        }

        public void OnDoubleClickMiniCard(GameObject cardPlace, PlayerInfo info)
        {
            // 大データ情報取得
            PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.PlayerBigCardInfo).With(info));
        }

        /// <summary>
        /// 大カードから戻ってきた時
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_PlayerBigCardReturn(StudyAbroadCue cue)
        {
            // Cueを介して帰ってきた時などに期間のセレクトIndexを合わせる
            if (StudyAbroad.selectDay == 3)
            {
                // Only 3, 7 and 15 have toggles; any other stored term leaves every toggle as it
                // was.
                dayToggles.Button3Days.GetComponent<UIToggle>().value = true;
            }
            else if (StudyAbroad.selectDay == 7)
            {
                dayToggles.Button7Days.GetComponent<UIToggle>().value = true;
            }
            else if (StudyAbroad.selectDay == 15)
            {
                dayToggles.Button15Days.GetComponent<UIToggle>().value = true;
            }
        }

        /// <summary>
        /// Players whose studyInfoList already holds two entries are refused with a dialog and
        /// nothing else changes; global input stays blocked until the dialog's result callback
        /// runs.
        /// </summary>
        public void OnClickMiniCard(GameObject cardPlace, PlayerInfo info)
        {
            SeHandler.Instance.Play(SystemSE.MenuWindowOpen);

            // 限界まとめ取得した選手
            if (info.studyInfoList.Count() == 2)
            {
                Basic.AllowInput = false;
                PostCue(
                    new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.DialogOpen).With(new StudyAbroadCue.DialogParam
                    {
                        type = StudyAbroadCue.DialogType.StudyAbroadDisable,
                        resultAction = b =>
                        {
                            Basic.AllowInput = true;
                        }
                    }));
                return;
            }

            player.PlayerNoSelect.SetActive(false);

            // Unity destroys the old cards only at the end of the frame, so they stay attached
            // while the new card is added; PreviewUpParamSet copes by taking the last matching
            // child.
            CardObjectDestroy();

            // Keeps the current term, so switching players does not reset the day choice.
            StudyAbroad.SetSelectPlayer(info, StudyAbroad.selectDay);

            // The double-tap action reads StudyAbroad.selectPlayer when tapped, so it follows
            // whatever is selected at that time.
            var card = NGUITools.AddChild(player.CardArea, miniCard);
            var miniCardScript = card.GetComponent<MiniCardDrawer>();
            miniCardScript.EnableDragAndDrop = false; // お試しチーム表示ではドラッグできないのでappearになる
            miniCardScript.SetPlayerInfo(StudyAbroad.selectPlayer);
            miniCardScript.OnDoubleClickAction = target =>
            {
                OnDoubleClickMiniCard(player.CardArea, StudyAbroad.selectPlayer);
            };

            // Batters get the fielder cap; every other type gets the pitcher cap.
            if (StudyAbroad.selectPlayer.type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER)
            {
                player.FielderCap.SetActive(true);
                player.PitcherCap.SetActive(false);
            }
            else
            {
                player.PitcherCap.SetActive(true);
                player.FielderCap.SetActive(false);
            }

            buttons.NextButton.isEnabled = true;

            var itemProperty = new PlayerListItemProperty(StudyAbroad.selectPlayer);

            player.ParamDrawer.SetProperty(itemProperty);
            NGUITools.SetActive(player.ParamDrawer.ValueArea, true);

            PreviewUpParamSet();

            // potentialId 0 picks the CHANCE text and any other id the GROW_CHANCE text; the label
            // is visible only when IsOriginal is true.
            if (labelPotential != null)
            {
                if (info.potentialId == 0)
                {
                    labelPotential.GetComponent<UILabel>().text = GetText(TextId.ABROAD_PLAYER_SELECT_POTENTIAL_CHANCE);
                }
                else
                {
                    labelPotential.GetComponent<UILabel>().text = GetText(TextId.ABROAD_PLAYER_SELECT_POTENTIAL_GROW_CHANCE);
                }
                labelPotential.SetActive(info.IsOriginal());
            }
        }

        /// <summary>
        /// Maps the pressed button to 3, 7 or 15 days; any other sender gives 0. Nothing happens if
        /// the term is unchanged. Example: with studyCenterSpec.MaxDays 7, picking 15 stores 15,
        /// updates the day label and disables confirm, and PreviewUpParamSet keeps it off because
        /// it also tests MaxDays.
        /// </summary>
        public void OnClickDayToggle()
        {
            SeHandler.Instance.Play(SystemSE.SmallButton);

            var selectDayType = 0;

            if (UIButton.current == dayToggles.Button3Days)
            {
                selectDayType = 3;
            }
            else if (UIButton.current == dayToggles.Button7Days)
            {
                selectDayType = 7;
            }
            else if (UIButton.current == dayToggles.Button15Days)
            {
                selectDayType = 15;
            }

            if (StudyAbroad.selectDay != selectDayType)
            {
                StudyAbroad.SetSelectPlayer(StudyAbroad.selectPlayer, selectDayType);

                // 上昇値算出
                PanelSet();

                if (selectDayType > StudyAbroad.studyCenterSpec.MaxDays)
                {
                    buttons.ConfirmButton.isEnabled = false;
                }
                else
                {
                    buttons.ConfirmButton.isEnabled = true;
                }

                PreviewUpParamSet();
            }
        }

        /// <summary>
        /// When a player is selected, confirm ends up enabled only when the term is shorter than
        /// the player's remaining days and no longer than MaxDays. Example: remaining 7 and a 7-day
        /// term gives 7 &gt;= 7, so confirm is disabled and the card shows the contract-shortage
        /// effect; a 3-day term with MaxDays 7 enables it.
        /// </summary>
        void PreviewUpParamSet()
        {
            // 更新
            if (StudyAbroad.selectPlayer != null)
            {
                MiniCardDrawer miniCard = null;

                // The loop keeps overwriting, so it ends on the last MiniCardDrawer child, which
                // is the card just added even while cards destroyed this frame are still attached.
                foreach (var transform in player.CardArea.transform)
                {
                    if (((Transform)transform).GetComponent<MiniCardDrawer>() != null)
                    {
                        miniCard = ((Transform)transform).GetComponent<MiniCardDrawer>();
                    }
                }

                if (StudyAbroad.selectDay >= StudyAbroad.selectPlayer.remaining)
                {
                    buttons.ConfirmButton.isEnabled = false;
                    miniCard.Widgets.EffectStudyAbroadConstractShortage.SetActive(true);
                }
                else
                {
                    miniCard.Widgets.EffectStudyAbroadConstractShortage.SetActive(false);

                    // Enabling here never overrides the MaxDays limit. A term over that limit
                    // turns the button off.
                    buttons.ConfirmButton.isEnabled = StudyAbroad.selectDay <= StudyAbroad.studyCenterSpec.MaxDays;
                }
            }

            // index walks MinParam, MaxParam and ParamAreas in step with playerUpParam, so those
            // arrays must be at least as long as that collection.
            var index = 0;

            foreach (var upParam in StudyAbroad.playerUpParam)
            {
                // The flag picks the bound: false feeds the max label and true the min label.
                int maxValue = StudyAbroad.GetPlayerUpParam(upParam, false);
                int minValue = StudyAbroad.GetPlayerUpParam(upParam, true);

                player.MinParam[index].text = GetText(TextId.COMM_ADDITION) + minValue;
                player.MaxParam[index].text = GetText(TextId.COMM_ADDITION) + maxValue;

                // Rows where both bounds are 0 are hidden.
                var isShowParam = (maxValue != 0 || minValue != 0);
                NGUITools.SetActive(player.ParamAreas[index].gameObject, isShowParam);

                index = index + 1;
            }

            // Only a first spEffect entry above 1 shows the rebirth row; a null array or a value
            // of 1 or below hides it.
            if (StudyAbroad.selectPlayer != null && StudyAbroad.selectPlayer.spEffect != null && StudyAbroad.selectPlayer.spEffect[0] > 1)
            {
                // 伸長値の全体倍率
                double studyAbroadRateAll = StudyAbroad.selectPlayer.spEffect[0];
                // 見た目を合わせるため
                studyAbroadRateAll = Math.Round(studyAbroadRateAll, 1);

                // The HomeGame wildcard is set before GetText so the fetched text can carry the
                // rate.
                SetWildCard(TextWildCard.HomeGame, studyAbroadRateAll.ToString());
                player.RebirthObj.SetActive(true);
                player.Rebirth.text = GetText(TextId.ABROAD_REBIRTH_EFFECT_WC);
            }
            else
            {
                player.RebirthObj.SetActive(false);
            }

            var abilityExplosion = StudyAbroad.GetAbilityExplosion();
            // The cast applies before the division, so 45 gives 0.45 on the slider rather than an
            // integer 0; the same number plus the percent text goes to the label.
            player.ProgressBar.value = (float)abilityExplosion / 100;
            player.Percent.text = abilityExplosion + GetText(TextId.COMM_PERCENT);
        }

        /// <summary>
        /// Shows the league from basicSelectAreaSpec and the current term; the logo sprite name is
        /// the fixed prefix plus the spec's Logo value, and the Seq wildcard is set before the day
        /// text is fetched.
        /// </summary>
        void PanelSet()
        {
            area.LeagueName.text = basicSelectAreaSpec.LeagueName;
            area.Logo.spriteName = "UIParts_league_" + basicSelectAreaSpec.Logo;

            SetWildCard(TextWildCard.Seq, StudyAbroad.selectDay.ToString());
            area.SlectDay.text = GetText(TextId.ABROAD_SELECT_DAY_WC);
        }

        /// <summary>
        /// One price label for each of the first three places in the list.
        /// </summary>
        void YPInfoSet(List<AbroadPlaceSpec> specList)
        {
            area.YPLabels[0].text = specList[0].Price + GetText(TextId.COMM_PARAMETER_YP);
            area.YPLabels[1].text = specList[1].Price + GetText(TextId.COMM_PARAMETER_YP);
            area.YPLabels[2].text = specList[2].Price + GetText(TextId.COMM_PARAMETER_YP);
        }

        /// <summary>
        /// Clears CardArea of every child except one named Label. The count is taken once, and
        /// indexing stays valid because Destroy only takes effect at the end of the frame.
        /// </summary>
        void CardObjectDestroy()
        {
            var startingPlayerCardPosition = player.CardArea.gameObject.transform;

            var count = startingPlayerCardPosition.childCount;

            for (var i = 0; i < count; i++)
            {
                var child = startingPlayerCardPosition.GetChild(i);

                if (child.name != "Label")
                {
                    Destroy(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Returns the panel to its no-player state: no card, Next off, confirm on, term 15 days,
        /// empty parameter rows, batter toggle and 15-day toggle on. The row loop runs over
        /// PrayerParam's length, so MinParam, MaxParam, RankIcons and ParamAreas must be at least
        /// as long.
        /// </summary>
        void PlayerReSet()
        {
            CardObjectDestroy();

            buttons.NextButton.isEnabled = false;
            buttons.ConfirmButton.isEnabled = true;
            StudyAbroad.SetSelectPlayer(null, 15);
            player.PlayerNoSelect.SetActive(true);
            player.FielderCap.SetActive(false);
            player.PitcherCap.SetActive(false);

            player.ProgressBar.value = 0;
            player.Percent.text = string.Empty;

            player.Rebirth.text = string.Empty;
            player.RebirthObj.SetActive(false);


            for (var i = 0; i < player.PrayerParam.Count(); i++)
            {
                player.PrayerParam[i].text = string.Empty;
                player.MinParam[i].text = string.Empty;
                player.MaxParam[i].text = string.Empty;
                player.RankIcons[i].spriteName = string.Empty;
                NGUITools.SetActive(player.ParamAreas[i].gameObject, false);
            }

            batterToggle.value = true;

            foreach (var toggle in toggles)
            {
                toggle.value = true;
            }
        }

        /// <summary>
        /// Shared handler keyed on the pressed button's object name: the sound is chosen first,
        /// then the action.
        /// </summary>
        public void OnButtonClick()
        {
            if (UIButton.current.name == "Button_Return")
            {
                SeHandler.Instance.Play(SystemSE.WindowClose);
            }
            else
            {
                SeHandler.Instance.Play(SystemSE.SmallButton);
            }

            switch (UIButton.current.name)
            {
                // ・選手一覧からこの画面開いたとき選手一覧閉じて開く
                // ・この画面はタウンから個別に飛ぶと他画面から遷移したってことにしなければならないので画面移動前提でボタン実装
                case "Button_Confirm":
                    // Starting members, except those who start only in GvG, need a confirming
                    // dialog: Left goes on to the confirm panel and closes this one, and Right
                    // leaves everything as is.
                    if (StudyAbroad.selectPlayer.IsStartingMember() && !StudyAbroad.selectPlayer.IsStartingMemberOnlyGvg())
                    {
                        string title = GetText(TextId.ABROAD_STARTER_DIALOG_TITLE);
                        string message = GetText(TextId.ABROAD_STARTER_DIALOG);
                        string okMessage = GetText(TextId.ABROAD_STARTER_DIALOG_OK);
                        string cancelMessage = GetText(TextId.ABROAD_STARTER_DIALOG_CANCEL);

                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, okMessage, cancelMessage, b =>
                        {
                            if (b == SystemDialogManager.Button.Left)
                            {
                                PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.ConfirmPanelOpen));
                                Close(null);
                            }
                            if (b == SystemDialogManager.Button.Right)
                            {
                                return;
                            }
                        });
                    }
                    else
                    {
                        PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.ConfirmPanelOpen));
                        Close(null);
                    }
                    break;
                case "Button_Return":
                    PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelReturn));
                    Close(null);
                    break;
                case "Toggle_Batter":
                    PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PlayerListButton).With(true));
                    break;
                case "Toggle_Pitcher":
                    PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PlayerListButton).With(false));
                    break;
            }
        }

        /// <summary>
        /// Same as the Return button, without its sound.
        /// </summary>
        public void SelectPanelClose()
        {
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelReturn));
            Close(null);
        }

        /// <summary>
        /// Global input stays blocked through the 0.2 second pause and the Play animation.
        /// </summary>
        IEnumerator CoPlay()
        {
            Basic.AllowInput = false;

            yield return new WaitForSeconds(0.2f);

            yield return Play();

            Basic.AllowInput = true;
        }

        /// <summary>
        /// Asks for the batter list, then waits frame by frame until StudyAbroad.BackupBatter is
        /// filled before opening; if it never fills, the panel never opens.
        /// </summary>
        IEnumerator CoOpen()
        {
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PlayerListButton).With(true));

            while (StudyAbroad.BackupBatter == null)
            {
                yield return null;
            }

            SeHandler.Instance.Play(SystemSE.WindowOpen2);

            Open();
        }
    }
}
