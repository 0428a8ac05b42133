/*
 * Drives the screen for choosing a manager and two coaches and editing five policy sliders, then
 * reports the edit to the rest of the app through posted cues. Cues from a ManagerWorker-driven
 * flow open the panel (FirstUpdate) and open the card list for one slot, and side-bar and dialog
 * cues close it or commit it. Mini-card clicks or drops fill the slot chosen by managerType,
 * swapping cards between slots when needed. Every slot change redraws the three cards, resets the
 * sliders from the new manager card and recomputes effect power for the loaded fielders and
 * pitchers. Edits are kept as string-keyed snapshots: oldSetManagerInfo is the baseline and
 * newSetManagerInfo is rebuilt from the sliders, and comparing the two decides whether the change
 * button is enabled and whether closing needs a confirmation dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// Receives two cue streams: ManagerCue for panel lifecycle and list opening, and
    /// TeamOrganizationCue for side-bar navigation and answers from the caution dialog.
    /// </summary>
    public class ManagerPanel : MonoBehaviourExtends, ICueReceiver<ManagerCue>, ICueReceiver<TeamOrganizationCue>
    {
        private const int MaxRow = 3;
        /// <summary>
        /// Width passed to StringConversion.JPHyphenation when the two effect lines are written
        /// into the team color labels.
        /// </summary>
        private const int MaxTextLength = 20;
        /// <summary>
        /// Value of TargetPlayerType that limits an effect to players whose spec Type is below
        /// LegendPlayerType. EffectPlayerCheck also uses it as the switch value that turns on
        /// TargetTeam.
        /// </summary>
        private const int ActivePlayerType = 1;
        /// <summary>
        /// Value of TargetPlayerType that limits an effect to players whose spec reports IsLegend.
        /// </summary>
        private const int LegendPlayerType = 2;
        /// <summary>
        /// Not assigned in this class, so it keeps the int default of 0. GetPower returns 0 power
        /// for any card whose planLineId equals it.
        /// </summary>
        private readonly int defaultManager;

        public UISlider battingSlider;
        public UISlider stolenBaseSlider;
        public UISlider buntSlider;
        public UISlider pinchHitterSlider;
        public UISlider startingPitcherSlider;

        public UIButton changeButton;
        public UIButton listButton;
        public GameObject MnanagerOpenButton;
        public UILabel ManagerEffectText;
        public ManagerListPanel ManagerList;
        public GameObject MiniCardPrefab;
        public GameObject DropArea;
        public GameObject ReplaceArea;
        public TeamColorObject teamColorObject;

        /// <summary>
        /// Maps a helm level (1 to 5) to a slider position in quarter steps. For example, level 3
        /// gives 0.5. Reading a level outside 1 to 5 throws KeyNotFoundException. arraySet reverses
        /// the map by exact float equality, so a slider must sit on one of these five values or
        /// First throws.
        /// </summary>
        private readonly Dictionary<int, float> helmIconPosition = new Dictionary<int, float>
        {
            {5, 1},
            {4, 0.75f},
            {3, 0.5f},
            {2, 0.25f},
            {1, 0}
        };

        /// <summary>
        /// Maps rarities A, S and SS to levels 1, 2 and 3. Any other rarity has no entry.
        /// </summary>
        private readonly Dictionary<Define.Player.Rarity, int> effectLevelTable = new Dictionary<Define.Player.Rarity, int>
        {
            {Define.Player.Rarity.A, 1},
            {Define.Player.Rarity.S, 2},
            {Define.Player.Rarity.SS, 3}
        };

        public ManagerListPanel managerListPanel;

        private ManagerInfo manager;
        private ManagerInfo coach;
        private TeamOrganizationInfo team;

        /// <summary>
        /// Card whose planLineId is written into newSetManagerInfo and whose effect is shown and
        /// used for power. ManagerPanelClose sets it to null, and after that ChangeDataCheck
        /// reports no change unless the manager itself changed.
        /// </summary>
        private ManagerCard targetManagerCard = new ManagerCard();
        /// <summary>
        /// Snapshot of the edited policy, with keys managerId, batting, stolenBase, bunt,
        /// pinchHitter, gamesStarted, coach1Id and coach2Id. A "managerId" key is how the code
        /// tells that the dictionary is already filled.
        /// </summary>
        private Dictionary<string, int> newSetManagerInfo = new Dictionary<string, int>();
        /// <summary>
        /// Baseline snapshot with the same keys. It is set once per opening, is overwritten by each
        /// successful commit and is cleared only by ManagerPanelClose.
        /// </summary>
        private Dictionary<string, int> oldSetManagerInfo = new Dictionary<string, int>();

        private Cue.CallBackTable<ManagerCue> callBackTable;
        private Cue.CallBackTable<TeamOrganizationCue> callBackTableTeam;

        /// <summary>
        /// Gates OnSliderCheck so that slider values assigned from code during initialization do
        /// not recompute the change button before the snapshots exist.
        /// </summary>
        private bool sliderCheck;

        /// <summary>
        /// Per-player effect values summed over the manager and both coaches. TotalPoweSet rebuilds
        /// it, and OnClickEffectButton hands this same list object to the effect panel.
        /// </summary>
        private List<ColorEffectedPlayerInfo> effectedPlayerInfo = new List<ColorEffectedPlayerInfo>();
        /// <summary>
        /// Fourteen entries from team.Player slots 0 to 13. An empty slot is filled with a fresh
        /// PlayerInfo, so indexes line up with the slots.
        /// </summary>
        public List<PlayerInfo> fielderPlayers = new List<PlayerInfo>();
        /// <summary>
        /// Eleven entries from team.Player slots 14 to 24, filled in the same way as
        /// fielderPlayers.
        /// </summary>
        public List<PlayerInfo> pitcherPlayers = new List<PlayerInfo>();
        private int totalFielderPower = 0;
        private int totalPitcherPower = 0;
        private int totalManagerPower = 0;
        private int totalCoachPower = 0;
        public ManagerWorker managerWorker;
        private GameObject coach1Pos;
        private GameObject coach2Pos;
        private MiniCardDrawer coach1Mini;
        private MiniCardDrawer coach2Mini;
        private MiniCardDrawer replaceMini;
        private UIButton coach1Button;
        private UIButton coach2Button;
        private UIButton detailButton;
        /// <summary>
        /// planLineId of the card currently shown in each slot. ChangeMiniCard writes these through
        /// its ref parameter. OnDropMiniCard uses them to detect swaps, and arraySet copies the
        /// coach ids into the snapshots.
        /// </summary>
        private int coach1Id = 0;
        private int coach2Id = 0;
        private int managerId = 0;
        /// <summary>
        /// Slot the open card list will fill. The three list-open cue handlers set it, and
        /// OnDropMiniCard reads it.
        /// </summary>
        private ManagerWorker.ManagerType managerType;
        private UILabel labelCaption;

        private void Awake()
        {
            // Runs the base class Awake first, because this method hides the inherited one.
            base.Awake();
            // The caption label is optional. If it is not found, the list-open handlers leave the
            // caption text alone.
            var findResult = UnityExtention.FindChildPath(gameObject, "Panel_Manager_List/List_Manager/Label_Caption");
            if (findResult != null)
            {
                labelCaption = findResult.GetComponent<UILabel>();
            }
        }


        private void Start()
        {
            // Turning off the button's UIPlayTween keeps the click itself from playing that tween.
            // The list animation runs from ManagerListOpen after the cue round trip.
            var tweenButton = listButton.gameObject.GetComponent<UIPlayTween>();
            tweenButton.enabled = false;
            AddCueReceiver(Cue.Stream.Manager, this);
            AddCueReceiver(Cue.Stream.TeamOrganization, this);
            // A single click is routed through OnClickMiniCard to OnDropMiniCard with a null
            // target, so choosing a card by tapping and by dragging follow the same path.
            ManagerList.Callbacks.OnClick = OnClickMiniCard;
            ManagerList.Callbacks.OnDoubleClick = OnDoubleClickMiniCard;
            ManagerList.Callbacks.OnDrop = OnDropMiniCard;
            ManagerList.Callbacks.OnDragStart = OnDragStartMiniCard;
            ManagerList.Callbacks.OnDragEnd = OnDragEndMiniCard;

            EventDelegate.Add(teamColorObject.EffectButton.onClick, OnClickEffectButton);

            // Stays off until FirstUpdate or a slider edit shows there is something to save.
            changeButton.isEnabled = false;
            // Starts with the caption and both effect entries of the effect window hidden.
            var effectWindow = UnityExtention.FindChild(gameObject, "Manager_Effect", true);
            if (effectWindow != null)
            {
                var child = UnityExtention.FindChild(effectWindow, "Caption", true);
                if (child != null)
                {
                    child.SetActive(false);
                }
                child = UnityExtention.FindChild(effectWindow, "Effect_1", true);
                if (child != null)
                {
                    child.SetActive(false);
                }
                child = UnityExtention.FindChild(effectWindow, "Effect_2", true);
                if (child != null)
                {
                    child.SetActive(false);
                }
            }

            // coach1Button and coach2Button are only assigned when these children exist. The
            // list-open handlers and ManagerPanelClose read them without a null test, so the
            // prefab must contain both buttons.
            var coach = UnityExtention.FindChild(gameObject, "Coach", true);
            if (coach != null)
            {
                coach.SetActive(true);
                coach1Pos = UnityExtention.FindChild(coach, "Mini_Card_Coach1", true);
                coach2Pos = UnityExtention.FindChild(coach, "Mini_Card_Coach2", true);
                var coach1ButtonGameObj = UnityExtention.FindChild(coach, "Button_Change_Coach1", true);
                if (coach1ButtonGameObj != null)
                {
                    coach1Button = coach1ButtonGameObj.GetComponent<UIButton>();
                    var coach1TweenButton = coach1ButtonGameObj.GetComponent<UIPlayTween>();
                    coach1TweenButton.enabled = false;
                    EventDelegate.Add(coach1Button.onClick, OnReceive_Coach1ButtonClick);
                }

                var coach2ButtonGameObj = UnityExtention.FindChild(coach, "Button_Change_Coach2", true);
                if (coach2ButtonGameObj != null)
                {
                    coach2Button = coach2ButtonGameObj.GetComponent<UIButton>();
                    var coach2TweenButton = coach2ButtonGameObj.GetComponent<UIPlayTween>();
                    coach2TweenButton.enabled = false;
                    EventDelegate.Add(coach2Button.onClick, OnReceive_Coach2ButtonClick);
                }
            }

            var detailButtonObj = UnityExtention.FindChild(gameObject, "Button_Effect_Detail", true);
            if (detailButtonObj != null)
            {
                detailButtonObj.SetActive(true);
                detailButton = detailButtonObj.GetComponent<UIButton>();
                EventDelegate.Add(detailButton.onClick, OnClickDetailButton);
            }
        }

        /// <summary>
        /// Unregisters both cue streams so that no cue reaches a destroyed panel.
        /// </summary>
        private void OnDestroy()
        {
            RemoveCueReceiver(this);
        }

        public void OnReceivedCue(ManagerCue cue)
        {
            // The dispatch table is built on first use and then reused. For TeamOrganizationClose
            // the parameter must be a bool: true means the whole organization screen is closing to
            // the main menu.
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<ManagerCue>()
                {
                    { ManagerCue.Id.FirstUpdate, OnReceivedCue_FirstUpdate },
                    { ManagerCue.Id.OpenChangeList, OnReceivedCue_ManagerListOpen },
                    { ManagerCue.Id.OpenChangeCoach1List, OnReceivedCue_Coach1ListOpen },
                    { ManagerCue.Id.OpenChangeCoach2List, OnReceivedCue_Coach2ListOpen },
                    { ManagerCue.Id.TeamOrganizationClose, c => ManagerCloseEventCheck((bool) c.parameter) }
                };
            }

            callBackTable.Execute(cue);
        }

        public void OnReceivedCue(TeamOrganizationCue cue)
        {
            if (callBackTableTeam == null)
            {
                callBackTableTeam = new Cue.CallBackTable<TeamOrganizationCue>()
                {
                    { TeamOrganizationCue.Id.SideBarMenuButton, OnReceivedCue_ManagerChange},
                    { TeamOrganizationCue.Id.CautionDialogButton, OnReceivedCue_CautionDialogButton}
                };
            }

            callBackTableTeam.Execute(cue);
        }

        /// <summary>
        /// Handles the answer to the dialog posted by ManagerCloseEventCheck. Dialog types other
        /// than the two manager-lost ones are ignored.
        /// </summary>
        private void OnReceivedCue_CautionDialogButton(TeamOrganizationCue cue)
        {
            var paramData = (TeamOrganizationCue.CautionDialogButtonParam)cue.parameter;
            switch (paramData.type)
            {
                case TeamOrganizationCue.CautionDialogType.ManagerLost:
                case TeamOrganizationCue.CautionDialogType.ManagerLostMain:
                {
                    // OK means leave without saving, using the same exits as the no-change branch
                    // of ManagerCloseEventCheck. The Main variant goes to the main menu, and the
                    // other variant closes the panel, pops the camera scene and goes to player
                    // order.
                    if (paramData.isOK == true)
                    {
                        if (paramData.type == TeamOrganizationCue.CautionDialogType.ManagerLostMain)
                        {
                            managerWorker.ManagerOpen = false;
                            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
                        }
                        else
                        {
                            ManagerPanelClose();
                            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));
                            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.PlayerOrder));
                        }
                    }
                    else
                    {
                        // Cancel on the panel-level dialog replays the open button's tweens. Each
                        // tween is reset before any is played, so all of them start from the
                        // beginning together.
                        if (paramData.type == TeamOrganizationCue.CautionDialogType.ManagerLost)
                        {
                            var playTweens = MnanagerOpenButton.GetComponents<UIPlayTween>();

                            foreach (var tween in playTweens)
                            {
                                tween.ResetToBeginning(tween.tweenTarget, tween.tweenGroup);
                            }

                            foreach (var tween in playTweens)
                            {
                                tween.Play(true);
                            }
                        }

                        //リストが開いていなかったら開いておく
                        if (!listButton.isEnabled)
                        {
                            StartCoroutine(ManagerListOpen());
                        }

                        //チェンジボタンを押下可能にしておく
                        changeButton.isEnabled = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Continues only when the list and both coach buttons are disabled, which is the state
        /// their click handlers set before posting the open cue. Any other state means no list was
        /// requested, and the cue is ignored.
        /// </summary>
        public void OnReceivedCue_ManagerListOpen(ManagerCue cue)
        {
            if (listButton.isEnabled)
            {
                return;
            }

            if (coach1Button.isEnabled)
            {
                return;
            }

            if (coach2Button.isEnabled)
            {
                return;
            }

            // Set before the list opens so that a card picked from it lands in the manager slot.
            managerType = ManagerWorker.ManagerType.MANAGER;
            if (labelCaption != null)
            {
                labelCaption.text = GetText(TextId.COMM_MANAGER);
            }
            StartCoroutine(ManagerListOpen());
        }

        public void OnReceivedCue_Coach1ListOpen(ManagerCue cue)
        {
            if (listButton.isEnabled)
            {
                return;
            }

            if (coach1Button.isEnabled)
            {
                return;
            }

            if (coach2Button.isEnabled)
            {
                return;
            }

            // Same gate as the manager list, but a card picked from this list fills the first
            // coach slot.
            managerType = ManagerWorker.ManagerType.COACH1;
            if (labelCaption != null)
            {
                labelCaption.text = GetText(TextId.MANAGER_LIST_COACH1);
            }

            StartCoroutine(ManagerListOpen());
        }

        public void OnReceivedCue_Coach2ListOpen(ManagerCue cue)
        {
            if (listButton.isEnabled)
            {
                return;
            }

            if (coach1Button.isEnabled)
            {
                return;
            }

            if (coach2Button.isEnabled)
            {
                return;
            }
            // Same gate again, and a pick fills the second coach slot.
            managerType = ManagerWorker.ManagerType.COACH2;
            if (labelCaption != null)
            {
                labelCaption.text = GetText(TextId.MANAGER_LIST_COACH2);
            }
            StartCoroutine(ManagerListOpen());
        }

        public void OnReceivedCue_ManagerChange(TeamOrganizationCue cue)
        {
            var id = (TeamOrganizationCue.SideBarButtonId)(int)cue.parameter;
            // Switching to the team color menu commits the edit and then clears the panel. Any
            // button other than TeamColor or PlayerOrder does nothing, and both remaining cases
            // then try to commit the edit.
            if (managerWorker.ManagerOpen == true && id == TeamOrganizationCue.SideBarButtonId.TeamColor)
            {
                // ManagerPanelClose sets ManagerOpen to false, so the ChangeManagerData call after
                // this branch returns at once and nothing is committed twice.
                ChangeManagerData();
                ManagerPanelClose();
            }
            else if (id != TeamOrganizationCue.SideBarButtonId.PlayerOrder)
            {
                return;
            }
            ChangeManagerData();
        }

        /// <summary>
        /// Runs when the panel opens. manager and team are kept from the first cue and are not
        /// replaced by later ones, while the player lists are rebuilt from team every time.
        /// </summary>
        private void OnReceivedCue_FirstUpdate(ManagerCue cue)
        {
            var data = (ManagerCue.ModelParam) cue.parameter;

            if (manager == null)
            {
                manager = data.manager;
            }

            if (team == null)
            {
                team = data.team;
            }

            fielderPlayers.Clear();
            TeamOrganizationInfo.IdSet idSet;
            // team.Player must hold at least 25 entries: slots 0 to 13 are read here and slots 14
            // to 24 in the loop below.
            for (var i = 0; i <= 13; i++)
            {
                idSet = team.Player[i];
                if (idSet.playerId != 0)
                {
                    fielderPlayers.Add(team.GetPlayerInfoTable(idSet));
                }
                else
                {
                    fielderPlayers.Add(new PlayerInfo());
                }
            }

            pitcherPlayers.Clear();
            for (var i = 0; i < 11; i++)
            {
                idSet = team.Player[14 + i];
                if (idSet.playerId != 0)
                {
                    pitcherPlayers.Add(team.GetPlayerInfoTable(idSet));

                }
                else
                {
                    pitcherPlayers.Add(new PlayerInfo());
                }
            }

            // The button starts enabled if the manager data already reports a manager or policy
            // change from before this opening.
            var isChange = false;
            if (manager.IsChangedManager || manager.IsChangedPolicy)
            {
                isChange = true;
            }

            //データ変更がないなら自身を無効に
            changeButton.isEnabled = isChange;
            // Marked open before initialization so that commits from side-bar cues are accepted
            // from now on.
            managerWorker.ManagerOpen = true;
            InitializeManegerPanelWindow();
        }

        private void OnClickEffectButton()
        {
            SeHandler.Play(SystemSeID.Click);
            // Sends the current lists and totals by reference. The totals are whatever the last
            // TotalPoweSet computed.
            PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenManagerEffectPanel).With((new TeamColorCue.ManagerEffectPanelPlayerInfo
            {
                fielderPlayers = fielderPlayers,
                pitcherPlayers = pitcherPlayers,
                totalFielderPower = totalFielderPower,
                totalPitcherPower = totalPitcherPower,
                totalManagerPower = totalManagerPower,
                totalCoachPower = totalCoachPower,
                effectPlayers = effectedPlayerInfo
            })));
        }

        /// <summary>
        /// Fills and shows the list, then waits one frame before playing the panel animation, so
        /// the list is reset before the tween starts.
        /// </summary>
        private IEnumerator ManagerListOpen()
        {
            InitializeManegerScrollView();
            managerListPanel.ScrollView.gameObject.SetActive(true);
            managerListPanel.ScrollView.GetComponent<UIScrollView>().ResetPosition();
            yield return 0;

            // Reuses the panel's UIPlayTween or adds one. It is set to enable hidden targets,
            // include children and restart from the beginning on each play.
            var tween = GetComponent<UIPlayTween>();
            if (tween == null)
            {
                tween = gameObject.AddComponent<UIPlayTween>();
            }

            tween.tweenGroup = 20;
            tween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
            tween.includeChildren = true;
            tween.resetOnPlay = true;

            SeHandler.Instance.Play(Define.SoundCue3FID.Menu);
            StartCoroutine(tween.CoAnimationPlayInputGuard());
        }

        private void OnClickDetailButton()
        {
            SeHandler.Play(SystemSeID.Click);
            PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.ManagerEffectWindow).With(manager));
        }

        /// <summary>
        /// Commits the edit only while the panel is open and ChangeDataCheck finds a difference.
        /// newSetManagerInfo is cleared whatever the outcome, and the next ChangeDataCheck fills it
        /// again.
        /// </summary>
        public void ChangeManagerData()
        {
            if (managerWorker.ManagerOpen == false)
            {
                return;
            }

            if (ChangeDataCheck())
            {
                PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.TempManagerUpdate).With(newSetManagerInfo));

                // Copies the committed values into the baseline, so later comparisons measure
                // edits made after this commit.
                foreach (var data in newSetManagerInfo.Keys)
                {
                    oldSetManagerInfo[data] = newSetManagerInfo[data];
                }

                // Slider moves stop updating the change button until InitializeManegerPanelWindow
                // turns the check on again.
                sliderCheck = false;
                changeButton.isEnabled = false;
            }

            newSetManagerInfo.Clear();
        }

        /// <summary>
        /// Returns true at once when the manager changed. Otherwise it rebuilds newSetManagerInfo
        /// from the target card's planLineId, the current slider positions and the coach ids, and
        /// compares it with the baseline.
        /// </summary>
        public bool ChangeDataCheck()
        {
            if (manager.IsChangedManager)
            {
                return true;
            }

            if (targetManagerCard == null)
            {
                return false;
            }

            // arraySet uses Add, which throws on a duplicate key, so a filled snapshot has to be
            // emptied first.
            if (newSetManagerInfo.ContainsKey("managerId"))
            {
                newSetManagerInfo.Clear();
            }

            arraySet(targetManagerCard.info.planLineId, ref newSetManagerInfo);

            return FirstManagerDetail.IsChangePolicies(newSetManagerInfo, oldSetManagerInfo);
        }

        /// <summary>
        /// Recomputes the change button when sliderCheck is on and does nothing while it is off.
        /// </summary>
        public void OnSliderCheck()
        {
            if (sliderCheck == false)
            {
                return;
            }

            changeButton.isEnabled = ChangeDataCheck();
        }

        /// <summary>
        /// Shows or hides all five sliders. Any slider that is not assigned is skipped.
        /// </summary>
        private void ChangeActiveSliders(bool isActive)
        {
            if (battingSlider != null)
            {
                NGUITools.SetActive(battingSlider.gameObject, isActive);
            }

            if (stolenBaseSlider != null)
            {
                NGUITools.SetActive(stolenBaseSlider.gameObject, isActive);
            }

            if (buntSlider != null)
            {
                NGUITools.SetActive(buntSlider.gameObject, isActive);
            }

            if (pinchHitterSlider != null)
            {
                NGUITools.SetActive(pinchHitterSlider.gameObject, isActive);
            }

            if (startingPitcherSlider != null)
            {
                NGUITools.SetActive(startingPitcherSlider.gameObject, isActive);
            }
        }

        /// <summary>
        /// Object.Destroy takes effect after the current frame, so childCount stays the same during
        /// the loop and indexing by i reaches every child.
        /// </summary>
        private void RemoveReplaceArea(GameObject area)
        {
            var length = area.transform.childCount;
            for (var i = 0; i < length; ++i)
            {
                var child = area.transform.GetChild(i);
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Builds the whole panel from manager, or from a deep copy of the "my set" info when
        /// ManagerWorker.isChangeFromMyset is set. The order matters: the mini cards set the coach
        /// ids before arraySet reads them, and ChangeDataCheck runs last.
        /// </summary>
        public void InitializeManegerPanelWindow()
        {
            //まずCameraをこっちに向ける
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PushSceneId).With(Define.UnifiedUrl.Id.OrganizationMenuCameraStatus));

            // Both variables refer to the same manager object. Only currentMnager can change, to
            // the copy below.
            var originManager = manager;
            var currentMnager = manager;
            targetManagerCard = originManager.firstManagerData;

            if (ManagerWorker.isChangeFromMyset == true)
            {
                // The copy's manager and coach cards are also written into manager, so drops and
                // later redraws start from the my-set cards. firstManagerDefaultData on manager is
                // not replaced.
                currentMnager = (ManagerInfo)DeepCopyUtils.DeepCopy(ManagerWorker.mySetManagerInfo);
                targetManagerCard = currentMnager.firstManagerData;

                manager.firstManagerData = currentMnager.firstManagerData;
                manager.firstCoach1Data = currentMnager.firstCoach1Data;
                manager.firstCoach2Data = currentMnager.firstCoach2Data;
            }

            //スライダー処理OFF
            sliderCheck = false;

            ChangeActiveSliders(false);

            // Positions come from the default data's helm levels. A level outside 1 to 5 throws.
            battingSlider.value = helmIconPosition[currentMnager.firstManagerDefaultData.batting];
            stolenBaseSlider.value = helmIconPosition[currentMnager.firstManagerDefaultData.stolenBase];
            buntSlider.value = helmIconPosition[currentMnager.firstManagerDefaultData.bunt];
            pinchHitterSlider.value = helmIconPosition[currentMnager.firstManagerDefaultData.pinchHitter];
            startingPitcherSlider.value = helmIconPosition[currentMnager.firstManagerDefaultData.startingPitcher];

            ChangeActiveSliders(true);

            // Draws the manager slot and both coach slots and records their planLineIds in
            // managerId, coach1Id and coach2Id.
            ChangeMiniCard(ReplaceArea, currentMnager.firstManagerData, ref replaceMini, ref managerId, false);
            ChangeMiniCard(coach1Pos, currentMnager.firstCoach1Data, ref coach1Mini, ref coach1Id, true);
            ChangeMiniCard(coach2Pos, currentMnager.firstCoach2Data, ref coach2Mini, ref coach2Id, true);
            
            // Also runs TotalPoweSet, so the power totals match the cards drawn above.
            ManagerEffectTextSet();

            //現在ロード中の編集ポリシーが無い場合は、現在ロード中のポリシーを退避しておく
            if (!oldSetManagerInfo.ContainsKey("managerId"))
            {
                // Filled only when empty, so reopening the panel keeps the original baseline until
                // ManagerPanelClose clears it. The values come from firstManagerDefaultData and
                // the coach ids that were just drawn.
                arraySet(originManager, ref oldSetManagerInfo);
            }
            //編集ポリシーをデフォルトで呼び出し
            if (!newSetManagerInfo.ContainsKey("managerId"))
            {
                // The ChangeDataCheck at the end of this method replaces this entry with the
                // target card's planLineId.
                arraySet(currentMnager.firstManagerDefaultData.managerId, ref newSetManagerInfo);
            }
            //スライダー処理ON
            sliderCheck = true;

            // 当画面を初めて訪れた場合の案内文章
            if (FirstDescriptionHelper.FirstDescriptionCheck(Define.CommonDefine.SecretaryDescription.TeamOrganizationManager))
            {
                FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.TeamOrganizationManager, () =>
                {
                    //何もしない
                });
            }

            //保存ボタンのチェック　クリック解除の為、最後の位置に持ってくる
            changeButton.isEnabled = ChangeDataCheck();
        }

        /// <summary>
        /// Resets every total and the effect list, then sums power for each slot that has a drawn
        /// card. GetPower adds into totalFielderPower, totalPitcherPower and effectedPlayerInfo as
        /// it runs, and its return value goes to the manager or coach total.
        /// </summary>
        private void TotalPoweSet()
        {
            totalFielderPower = 0;
            totalPitcherPower = 0;
            totalCoachPower = 0;
            totalManagerPower = 0;
            effectedPlayerInfo.Clear();

            var totalPower = 0;

            if (replaceMini != null)
            {
                totalManagerPower += GetPower(replaceMini.mCard);
            }

            if (coach1Mini != null)
            {
                totalCoachPower += GetPower(coach1Mini.mCard);
            }

            if (coach2Mini != null)
            {
                totalCoachPower += GetPower(coach2Mini.mCard);
            }

            // The displayed total is the fielder and pitcher sums, which together hold the
            // contributions of the manager and both coaches.
            totalPower = totalFielderPower + totalPitcherPower;
            teamColorObject.TotalPower.text = totalPower.ToString();
        }

        /// <summary>
        /// Returns the effect power one card gives to the loaded fielders and pitchers. A card
        /// equal to defaultManager, or one with no effect spec for its effect id and rarity, gives
        /// 0. The power-up spec may be null, and every helper below checks for that.
        /// </summary>
        private int GetPower(ManagerCard managerCard)
        {
            var power = 0;
            if (managerCard.info.planLineId == defaultManager)
            {
                return 0;
            }

            var spec = ApplicationModel.Instance.GetManagerParameterEffectSpec(managerCard.spec.EffectId, managerCard.info.rarity);
            if (spec == null)
            {
                // 効果が見つかりませんでした
                return 0;
            }

            var powerUpSpec = ApplicationModel.Instance.GetManagerParameterPowerupEffectSpec(managerCard.spec.EffectId, managerCard.info.powerupCount);

            // A positive eventPower scales each value before summing, rounding halves away from
            // zero. For example, 3 × 1.5 = 4.5 becomes 5. Zero or a negative value leaves the
            // values unscaled.
            var effectPower = managerCard.info.eventPower;

            foreach (var playerInfo in fielderPlayers)
            {
                if (EffectPlayerCheck(spec, powerUpSpec, playerInfo, managerCard))
                {
                    var playerList = GetBatterParamList(spec, powerUpSpec, playerInfo);
                    if (effectPower > 0)
                    {
                        playerList = playerList.ConvertAll(i => (int)Math.Round(i * effectPower, MidpointRounding.AwayFromZero));
                    }
                    var effect = new ColorEffectedPlayerInfo
                        {
                            playerId = playerInfo.playerId,
                            playerParams = playerList,
                        };
                    totalFielderPower += playerList.Sum();
                    power += playerList.Sum();

                    // A player already affected by an earlier card has its values added element by
                    // element over the shorter list. For example, +2 from the manager and +1 from
                    // a coach make 3.
                    var data = effectedPlayerInfo.FirstOrDefault(e => e.playerId == effect.playerId);
                    if (data != null)
                    {
                        for (var i = 0; i < Math.Min(data.playerParams.Count, effect.playerParams.Count); i++)
                        {
                            data.playerParams[i] += effect.playerParams[i];
                        }
                    }
                    else
                    {
                        effectedPlayerInfo.Add(effect);
                    }
                }
            }

            // Pitcher values come only from the spec and power-up spec, with no input from the
            // player.
            foreach (var playerInfo in pitcherPlayers)
            {
                if (EffectPlayerCheck(spec, powerUpSpec, playerInfo, managerCard))
                {
                    //総合力計算をしておく
                    var playerList = GetPicherParamList(spec, powerUpSpec);
                    if (effectPower > 0)
                    {
                        playerList = playerList.ConvertAll(i => (int)Math.Round(i * effectPower, MidpointRounding.AwayFromZero));
                    }
                    var effect = new ColorEffectedPlayerInfo
                    {
                        playerId = playerInfo.playerId,
                        playerParams = playerList,
                    };
                    totalPitcherPower += playerList.Sum();
                    power += playerList.Sum();

                    var data = effectedPlayerInfo.FirstOrDefault(e => e.playerId == effect.playerId);
                    if (data != null)
                    {
                        for (var i = 0; i < Math.Min(data.playerParams.Count, effect.playerParams.Count); i++)
                        {
                            data.playerParams[i] += effect.playerParams[i];
                        }
                    }
                    else
                    {
                        effectedPlayerInfo.Add(effect);
                    }
                }
            }
            return power;
        }

        /// <summary>
        /// Returns six values in a fixed order: batting, power, running, bunt, defense and
        /// emotional. Right and left batting control are averaged, and so are running ability and
        /// technology. For example, 3 + 4 = 7 gives 3.5, which rounds to 4.
        /// </summary>
        private List<int> GetBatterParamList(ManagerParameterEffectSpec spec, ManagerParameterPowerupEffectSpec powerupSpec, PlayerInfo player)
        {
            var batting = spec.RightBattingControl + spec.LeftBattingControl;
            var power = spec.BattingPower;
            var running = spec.RunningAbility + spec.RunningTechnology;
            var bunt = spec.Bunt;
            var catching = spec.Catching;
            var shoulder = spec.Shoulder;
            var throwing = spec.Throwing;
            var catcherLead = spec.CatcherLead;
            var emotional = spec.EmotionalStrength;

            if (powerupSpec != null)
            {
                batting += powerupSpec.RightBattingControl + powerupSpec.LeftBattingControl;
                power += powerupSpec.BattingPower;
                running += powerupSpec.RunningAbility + powerupSpec.RunningTechnology;
                bunt += powerupSpec.Bunt;
                catching += powerupSpec.Catching;
                shoulder += powerupSpec.Shoulder;
                throwing += powerupSpec.Throwing;
                catcherLead += powerupSpec.CatcherLead;
                emotional += powerupSpec.EmotionalStrength;
            }

            // The reaction value is chosen by mainPositionId and is a double, so the defense sums
            // below are computed in floating point.
            var defe = GetReactionLv(spec, powerupSpec, player.mainPositionId);

            var battingPower = new List<int> { (int)Math.Round(batting / 2.0, MidpointRounding.AwayFromZero) };
            battingPower.Add(power);
            battingPower.Add((int)Math.Round(running / 2.0, MidpointRounding.AwayFromZero));
            battingPower.Add(bunt);
            // mainPositionId 4 averages five terms including catcherLead, while other positions
            // average four. For example, catching 2, shoulder 1, throwing 1 and reaction 0 give 4
            // / 4 = 1.
            if (player.mainPositionId == 4)
            {
                battingPower.Add((int)Math.Round((catching + shoulder + throwing + catcherLead + defe) / 5.0, MidpointRounding.AwayFromZero));
            }
            else
            {
                battingPower.Add((int)Math.Round((catching + shoulder + throwing + defe) / 4.0, MidpointRounding.AwayFromZero));
            }

            battingPower.Add(emotional);
            return battingPower;
        }

        /// <summary>
        /// Picks the reaction field for position ids 4 to 9 and adds the power-up's matching field
        /// when present. Any other id, including the default of 1, gives 0.
        /// </summary>
        private double GetReactionLv(ManagerParameterEffectSpec spec, ManagerParameterPowerupEffectSpec powerUpSpec, int position = 1)
        {
            var defe = 0.0;

            if (position == 4)
            {
                defe = spec.PitcherReaction;
                if (powerUpSpec != null)
                {
                    defe += powerUpSpec.PitcherReaction;
                }
            }
            else if (position == 5)
            {
                defe = spec.FirstReaction;
                if (powerUpSpec != null)
                {
                    defe += powerUpSpec.FirstReaction;
                }
            }
            else if (position == 6)
            {
                defe = spec.SecondReaction;
                if (powerUpSpec != null)
                {
                    defe += powerUpSpec.SecondReaction;
                }
            }
            else if (position == 7)
            {
                defe = spec.ThirdReaction;
                if (powerUpSpec != null)
                {
                    defe += powerUpSpec.ThirdReaction;
                }
            }
            else if (position == 8)
            {
                defe = spec.ShortstopReaction;
                if (powerUpSpec != null)
                {
                    defe += powerUpSpec.ShortstopReaction;
                }
            }
            else if (position == 9)
            {
                defe = spec.OutfieldReaction;
                if (powerUpSpec != null)
                {
                    defe += powerUpSpec.OutfieldReaction;
                }
            }

            return defe;
        }

        /// <summary>
        /// Returns six values in this order: speed, power, control, variety, physical and
        /// emotional. The power-up's variety is added inside GetPitchesVarietyMaxLv, not here.
        /// </summary>
        public List<int> GetPicherParamList(ManagerParameterEffectSpec spec, ManagerParameterPowerupEffectSpec powerupSpec)
        {
            var speed = spec.BallSpeed;
            var power = spec.BallPower;
            var control = spec.BallControl;
            var variety = GetPitchesVarietyMaxLv(spec, powerupSpec);
            var physical = spec.PhysicalStrength;
            var emotional = spec.EmotionalStrength;

            if (powerupSpec != null)
            {
                speed += powerupSpec.BallSpeed;
                power += powerupSpec.BallPower;
                control += powerupSpec.BallControl;
                physical += powerupSpec.PhysicalStrength;
                emotional += powerupSpec.EmotionalStrength;
            }

            return new List<int> { speed, power, control, variety, physical, emotional };
        }

        /// <summary>
        /// Uses the highest of the eleven variety level fields, not their sum, and adds the highest
        /// of the power-up's eleven fields when a power-up spec exists. For example, a base max of
        /// 3 and a power-up max of 1 give 4.
        /// </summary>
        public int GetPitchesVarietyMaxLv(ManagerParameterEffectSpec spec, ManagerParameterPowerupEffectSpec powerupSpec)
        {
            var variety = new List<int>
            {
                spec.PitchesVarietyLv0,
                spec.PitchesVarietyLv1,
                spec.PitchesVarietyLv2,
                spec.PitchesVarietyLv3,
                spec.PitchesVarietyLv4,
                spec.PitchesVarietyLv5,
                spec.PitchesVarietyLv6,
                spec.PitchesVarietyLv7,
                spec.PitchesVarietyLv8,
                spec.PitchesVarietyLv9,
                spec.PitchesVarietyLv10
            }.Max();

            var upVariety = new List<int>();

            if (powerupSpec != null)
            {
                upVariety.Add(powerupSpec.PitchesVarietyLv0);
                upVariety.Add(powerupSpec.PitchesVarietyLv1);
                upVariety.Add(powerupSpec.PitchesVarietyLv2);
                upVariety.Add(powerupSpec.PitchesVarietyLv3);
                upVariety.Add(powerupSpec.PitchesVarietyLv4);
                upVariety.Add(powerupSpec.PitchesVarietyLv5);
                upVariety.Add(powerupSpec.PitchesVarietyLv6);
                upVariety.Add(powerupSpec.PitchesVarietyLv7);
                upVariety.Add(powerupSpec.PitchesVarietyLv8);
                upVariety.Add(powerupSpec.PitchesVarietyLv9);
                upVariety.Add(powerupSpec.PitchesVarietyLv10);

                variety += upVariety.Max();
            }

            return variety;
        }

        /// <summary>
        /// A player is affected unless some condition of the base effect fails and the power-up
        /// cannot rescue it. There is no rescue when the power-up is null. For type and team, the
        /// power-up rescues when it does not carry the same restriction. For cost, rarity and
        /// position, it rescues when its own range or position accepts the player.
        /// </summary>
        private bool EffectPlayerCheck(ManagerParameterEffectSpec effect, ManagerParameterPowerupEffectSpec powerUpEffect, PlayerInfo player, ManagerCard managerCard)
        {
            var playerSpec = player.GetPlayerSpec();

            //プレイヤーIDが0の場合は未設定なので対象にしない
            if (player == null || player.playerId == 0)
            {
                return false;
            }

            //対象プレイヤータイプ(プロ 1， 伝説 2)
            //TARGET_LEGEND
            if (effect.TargetPlayerType == LegendPlayerType && playerSpec.IsLegend() == false)
            {
                if (powerUpEffect != null && powerUpEffect.TargetPlayerType == LegendPlayerType && playerSpec.IsLegend() == false)
                {
                    return false;
                }
                else if (powerUpEffect == null)
                {
                    return false;
                }
            }

            //TARGET_ACTIVE
            if (effect.TargetPlayerType == ActivePlayerType && (int)playerSpec.Type >= LegendPlayerType)
            {
                if (powerUpEffect != null && powerUpEffect.TargetPlayerType == ActivePlayerType && (int)playerSpec.Type >= LegendPlayerType)
                {
                    return false;
                }
                else if (powerUpEffect == null)
                {
                    return false;
                }
            }

            //対象チーム
            if (effect.TargetTeam == ActivePlayerType && (int)managerCard.spec.TeamNumber != player.team)
            {
                if (powerUpEffect != null && powerUpEffect.TargetTeam == ActivePlayerType && (int)managerCard.spec.TeamNumber != player.team)
                {
                    return false;
                }
                else if (powerUpEffect == null)
                {
                    return false;
                }
            }

            // Inclusive cost range. For example, a base range of 10 to 20 rejects cost 25, but a
            // power-up range of 0 to 30 lets the player through.
            if (effect.TargetCostMin > playerSpec.Cost || effect.TargetCostMax < playerSpec.Cost)
            {
                if (powerUpEffect != null)
                {
                    if (powerUpEffect.TargetCostMin > playerSpec.Cost || powerUpEffect.TargetCostMax < playerSpec.Cost)
                    {
                        return false;
                    }
                }
                else if (powerUpEffect == null)
                {
                    return false;
                }
            }


            if (effect.TargetRarityMin > player.rare || effect.TargetRarityMax < player.rare)
            {
                if (powerUpEffect != null)
                {
                    if (powerUpEffect.TargetRarityMin > player.rare || powerUpEffect.TargetRarityMax < player.rare)
                    {
                        return false;
                    }
                }
                else if (powerUpEffect == null)
                {
                    return false;
                }
            }

            // A TargetPosition of 0 means no position condition. A power-up with 0 therefore
            // rescues a player who fails the base position.
            if (effect.TargetPosition > 0 && PlayerPositionCheck(effect.TargetPosition, playerSpec, player) == false)
            {
                if (powerUpEffect != null)
                {
                    if (powerUpEffect.TargetPosition > 0 && PlayerPositionCheck(powerUpEffect.TargetPosition, playerSpec, player) == false)
                    {
                        return false;
                    }
                }
                else if (powerUpEffect == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks a position condition against player type (1 for fielders, 2 for pitchers) and the
        /// player's slot in team.Player. idSet is looked up by both team id and player id.
        /// Condition values not listed in the switch pass.
        /// </summary>
        private bool PlayerPositionCheck(int positionCondition, PlayerSpec spec, PlayerInfo info)
        {
            var targetPosition = (Define.ManagerParameterEffect.Targetposition)positionCondition;
            var idSet = team.Player.Find(p => p.teamId == info.teamId && p.playerId == info.playerId);
            var isFound = false;

            switch (targetPosition)
            {
                case Define.ManagerParameterEffect.Targetposition.Fielder:
                    {
                        if (info.type != 1)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.Pitcher:
                    {
                        if (info.type != 2)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.Infielder:
                    {
                        if (info.type != 1)
                        {
                            return false;
                        }

                        // Infielders are type 1 players whose PositionId is not 1, 6, 7, 8 or 9.
                        // The outfielder case below needs PositionId 6, 7 or 8.
                        if (idSet.PositionId == 6 || idSet.PositionId == 7 || idSet.PositionId == 8 || idSet.PositionId == 1 || idSet.PositionId == 9)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.Outfielder:
                    {
                        if (info.type != 1)
                        {
                            return false;
                        }

                        if (idSet.PositionId != 6 && idSet.PositionId != 7 && idSet.PositionId != 8)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.StartingPitcher:
                    {
                        if (info.type != 2)
                        {
                            return false;
                        }

                        // Starting pitchers are matched by player id in team.Player slots 14 to
                        // 19. The relief case below accepts type 2 players that are not in those
                        // slots.
                        for (var i = 14; i <= 19; i++)
                        {
                            var startingSet = team.Player[i];
                            if (startingSet.playerId == info.playerId)
                            {
                                isFound = true;
                                break;
                            }
                        }

                        if (!isFound)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.TopOrder:
                    {
                        if (info.type != 1)
                        {
                            return false;
                        }

                        // Matches team.Player slots 0 and 1 by playerId only. CleanUp uses slots 2
                        // to 5 and LowerOrder uses slots 6 to 8.
                        if (team.Player[0].playerId != info.playerId && team.Player[1].playerId != info.playerId)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.CleanUp:
                    {
                        if (info.type != 1)
                        {
                            return false;
                        }

                        for (var i = 2; i <= 5; i++)
                        {
                            var orderSet = team.Player[i];
                            if (orderSet.playerId == info.playerId)
                            {
                                isFound = true;
                                break;
                            }
                        }

                        if (!isFound)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.LowerOrder:
                    {
                        if (info.type != 1)
                        {
                            return false;
                        }

                        if (team.Player[6].playerId != info.playerId && team.Player[7].playerId != info.playerId && team.Player[8].playerId != info.playerId)
                        {
                            return false;
                        }
                        break;
                    }
                case Define.ManagerParameterEffect.Targetposition.ReliefPitcher:
                    {
                        if (info.type != 2)
                        {
                            return false;
                        }

                        isFound = true;
                        for (var i = 14; i <= 19; i++)
                        {
                            var startingSet = team.Player[i];
                            if (startingSet.playerId == info.playerId)
                            {
                                isFound = false;
                                break;
                            }
                        }

                        if (!isFound)
                        {
                            return false;
                        }
                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// Adds all eight keys with Add, so setInfo must not already hold them. Helm levels are
        /// read back from slider positions. For example, a slider at 0.75 gives level 4. The
        /// starting pitcher slider is stored under "gamesStarted".
        /// </summary>
        public void arraySet(int managerId, ref Dictionary<string, int> setInfo)
        {
            setInfo.Add("managerId", managerId);
            setInfo.Add("batting", helmIconPosition.First(x => (x.Value == battingSlider.value)).Key);
            setInfo.Add("stolenBase", helmIconPosition.First(x => (x.Value == stolenBaseSlider.value)).Key);
            setInfo.Add("bunt", helmIconPosition.First(x => (x.Value == buntSlider.value)).Key);
            setInfo.Add("pinchHitter", helmIconPosition.First(x => (x.Value == pinchHitterSlider.value)).Key);
            setInfo.Add("gamesStarted", helmIconPosition.First(x => (x.Value == startingPitcherSlider.value)).Key);
            setInfo.Add("coach1Id", coach1Id);
            setInfo.Add("coach2Id", coach2Id);
        }


        /// <summary>
        /// Clears and fills the snapshot from the default data. The coach ids come from this
        /// panel's current slot ids, not from info.
        /// </summary>
        public void arraySet(ManagerInfo info, ref Dictionary<string, int> setInfo)
        {
            setInfo.Clear();
            setInfo.Add("managerId", info.firstManagerDefaultData.managerId);
            setInfo.Add("batting", info.firstManagerDefaultData.batting);
            setInfo.Add("stolenBase", info.firstManagerDefaultData.stolenBase);
            setInfo.Add("bunt", info.firstManagerDefaultData.bunt);
            setInfo.Add("pinchHitter", info.firstManagerDefaultData.pinchHitter);
            setInfo.Add("gamesStarted", info.firstManagerDefaultData.startingPitcher);
            setInfo.Add("coach1Id", coach1Id);
            setInfo.Add("coach2Id", coach2Id);
        }

        public void InitializeManegerScrollView()
        {
            // Sets the list's game type from the team's current team value and lists the members,
            // passing the default manager id.
            managerListPanel.SetOrganizationGameType((Define.CommonDefine.GameBattleType)team.CurrentTeam);
            managerListPanel.SetManagerList(manager.managerMemberInfo, manager.firstManagerDefaultData.managerId, false);
        }


        /// <summary>
        /// 監督画面が閉じる際のポリシー変更もしくは保存確認を行う
        /// </summary>
        private void ManagerCloseEventCheck(bool teamClose = false)
        {
            // Posts the manager data before deciding, so it goes out whether or not a dialog
            // follows.
            PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.FirstManagerUpdate).With(manager));

            // With changes, the dialog type tells OnReceivedCue_CautionDialogButton where to go on
            // OK. Without changes, the same exits run at once. The two paths should be kept in
            // step.
            if (ChangeDataCheck())
            {
                var openSideMenu = TeamOrganizationCue.CautionDialogType.ManagerLost;
                if (teamClose)
                {
                    openSideMenu = TeamOrganizationCue.CautionDialogType.ManagerLostMain;
                }
                // データ変更が有る場合は確認画面を表示し次の操作を送る
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.CautionDialog).With(openSideMenu));
            }
            else
            {
                if (teamClose)
                {
                    managerWorker.ManagerOpen = false;
                    PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
                }
                else
                {
                    ManagerPanelClose();
                    PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));
                    PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.PlayerOrder));
                }
            }
        }

        public void OnClickButton()
        {
            // Dispatches on the clicked button's GameObject name, so renaming these objects in the
            // scene silently disconnects them.
            switch (UIButton.current.name)
            {
                case "Button_Change":
                        SeHandler.Play(SystemSeID.Click);
                        // Disables all three buttons before posting, which is the state the
                        // list-open handlers require before they act.
                        listButton.isEnabled = false;
                    coach1Button.isEnabled = false;
                    coach2Button.isEnabled = false;
                    PostCue(new ManagerCue(Cue.Category.UI, ManagerCue.Id.ManagerListButton));
                    break;
                case "Button_Back":
                    SeHandler.Play(SystemSeID.Cancel);
                    ManagerCloseEventCheck();
                    break;
                case "Button_Close":
                    SeHandler.Play(SystemSeID.Click);
                    // Enables the buttons again and hides the list, which also makes the
                    // caution-dialog cancel path treat the list as closed.
                    listButton.isEnabled = true;
                    coach1Button.isEnabled = true;
                    coach2Button.isEnabled = true;
                    this.managerListPanel.ScrollView.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Same sequence as Button_Change, but it requests the first coach list.
        /// </summary>
        private void OnReceive_Coach1ButtonClick()
        {
            SeHandler.Play(SystemSeID.Click);
            listButton.isEnabled = false;
            coach1Button.isEnabled = false;
            coach2Button.isEnabled = false;
            PostCue(new ManagerCue(Cue.Category.UI, ManagerCue.Id.Coach1ListButton));
        }

        private void OnReceive_Coach2ButtonClick()
        {
            SeHandler.Play(SystemSeID.Click);
            listButton.isEnabled = false;
            coach1Button.isEnabled = false;
            coach2Button.isEnabled = false;
            PostCue(new ManagerCue(Cue.Category.UI, ManagerCue.Id.Coach2ListButton));
        }

        /// <summary>
        /// Resets every piece of edit state, including the baseline snapshot and the static my-set
        /// fields, so the next opening reads manager fresh. Destroying the three mini-card areas
        /// leaves replaceMini and the coach drawers pointing at destroyed objects until they are
        /// drawn again.
        /// </summary>
        private void ManagerPanelClose()
        {
            managerWorker.ManagerOpen = false;
            listButton.isEnabled = true;
            coach1Button.isEnabled = true;
            coach2Button.isEnabled = true;
            newSetManagerInfo.Clear();
            oldSetManagerInfo.Clear();
            targetManagerCard = null;
            sliderCheck = false;
            changeButton.isEnabled = false;
            RemoveReplaceArea(ReplaceArea);
            RemoveReplaceArea(coach1Pos);
            RemoveReplaceArea(coach2Pos);

            ManagerWorker.isChangeFromMyset = false;
            ManagerWorker.mySetManagerInfo = null;
        }

        public void OnClickMiniCard(GameObject card, ManagerCard info)
        {
            OnDropMiniCard(null, card);
        }

        public void OnDoubleClickMiniCard(GameObject card, ManagerCard info)
        {
            PostCue(new ManagerCue(Cue.Category.UI, ManagerCue.Id.MiniCardDoubleClick).With(info));
        }

        public void OnDragStartMiniCard(GameObject draggedObject)
        {
            global::NGUITools.SetActive(DropArea.gameObject, true);
        }

        public void OnDragEndMiniCard(GameObject draggedObject)
        {
            global::NGUITools.SetActive(DropArea.gameObject, false);
        }

        public bool OnDropMiniCard(GameObject dropTargetObject, GameObject draggedObject)
        {
            // A null target comes from a click and is accepted. A drop is refused unless it lands
            // on DropArea.
            if (dropTargetObject != null && dropTargetObject != DropArea.gameObject)
            {
                return false;
            }

            draggedObject.transform.localPosition = Vector3.zero;
            SeHandler.Instance.Play(SeId.CARDATTACH);
            var miniCardDrawer = draggedObject.GetComponent<MiniCardDrawer>();

            // If the picked card already sits in another slot, that slot first receives the card
            // the target slot held, and then the target slot takes the picked card. For example,
            // with manager A and coach1 B, picking B for MANAGER moves A to coach1 and B to
            // manager.
            switch (managerType)
            {
                case ManagerWorker.ManagerType.MANAGER:
                    {
                        if (miniCardDrawer.mCard.info.planLineId == coach1Id)
                        {
                            manager.SetManagerData(ManagerWorker.ManagerType.COACH1, manager.firstManagerData.info);
                        }
                        else if (miniCardDrawer.mCard.info.planLineId == coach2Id)
                        {
                            manager.SetManagerData(ManagerWorker.ManagerType.COACH2, manager.firstManagerData.info);
                        }
                        manager.SetManagerData(ManagerWorker.ManagerType.MANAGER, miniCardDrawer.mCard.info);
                        break;
                    }

                case ManagerWorker.ManagerType.COACH1:
                    {
                        if (miniCardDrawer.mCard.info.planLineId == managerId)
                        {
                            manager.SetManagerData(ManagerWorker.ManagerType.MANAGER, manager.firstCoach1Data.info);
                        }
                        else if (miniCardDrawer.mCard.info.planLineId == coach2Id)
                        {
                            manager.SetManagerData(ManagerWorker.ManagerType.COACH2, manager.firstCoach1Data.info);
                        }
                        manager.SetManagerData(ManagerWorker.ManagerType.COACH1, miniCardDrawer.mCard.info);
                        break;
                    }
                case ManagerWorker.ManagerType.COACH2:
                    {
                        if (managerId == miniCardDrawer.mCard.info.planLineId)
                        {
                            manager.SetManagerData(ManagerWorker.ManagerType.MANAGER, manager.firstCoach2Data.info);
                        }
                        else if (coach1Id == miniCardDrawer.mCard.info.planLineId)
                        {
                            manager.SetManagerData(ManagerWorker.ManagerType.COACH1, manager.firstCoach2Data.info);
                        }
                        manager.SetManagerData(ManagerWorker.ManagerType.COACH2, miniCardDrawer.mCard.info);
                        break;
                    }
            }

            // Redraws all three slots, because a swap can change two of them.
            ChangeMiniCard(ReplaceArea, manager.firstManagerData, ref replaceMini, ref managerId, false);
            ChangeMiniCard(coach1Pos, manager.firstCoach1Data, ref coach1Mini, ref coach1Id, true);
            ChangeMiniCard(coach2Pos, manager.firstCoach2Data, ref coach2Mini, ref coach2Id, true);

            targetManagerCard = manager.firstManagerData;
            ManagerEffectTextSet();

            // After a slot change the sliders follow the new manager card's helm spec, not the
            // default data, and ChangeDataCheck then compares that against the baseline.
            battingSlider.value = helmIconPosition[targetManagerCard.spec.BattingHelm];
            stolenBaseSlider.value = helmIconPosition[targetManagerCard.spec.StolenBaseHelm];
            buntSlider.value = helmIconPosition[targetManagerCard.spec.BuntHelm];
            pinchHitterSlider.value = helmIconPosition[targetManagerCard.spec.PinchHitterHelm];
            startingPitcherSlider.value = helmIconPosition[targetManagerCard.spec.StartingPitcherHelm];
            changeButton.isEnabled = ChangeDataCheck();
            return true;
        }

        /// <summary>
        /// Replaces the area's contents with a fresh mini card and returns the drawer and
        /// planLineId through the ref parameters, which keeps the slot id fields in sync with what
        /// is drawn.
        /// </summary>
        public void ChangeMiniCard(GameObject replaceArea, ManagerCard managerCard, ref MiniCardDrawer escapeDrawer, ref int escapeId, bool isCoach)
        {
            RemoveReplaceArea(replaceArea);
            var miniCard = NGUITools.AddChild(replaceArea, MiniCardPrefab);
            var miniCardDrawer = miniCard.GetComponent<MiniCardDrawer>();
            miniCardDrawer.SetManagerInfo(managerCard, isCoach);



            // A card with planLineId 0 gets no double-click action. Any other card forwards a
            // double click with the card captured at draw time.
            if (managerCard.info.planLineId != 0)
            {
                miniCardDrawer.OnDoubleClickAction = delegate (GameObject target)
                {
                    OnDoubleClickMiniCard(replaceArea, managerCard);
                };
            }

            escapeDrawer = miniCardDrawer;
            escapeId = managerCard.info.planLineId;
        }

        /// <summary>
        /// Shows the effect level from the target card's rarity and power-up count, its description
        /// and its first two effect lines, so the list must hold at least two entries. It then
        /// recomputes power totals, and callers depend on that.
        /// </summary>
        private void ManagerEffectTextSet()
        {
            teamColorObject.EffectLv.text = Define.Manager.ManagerDefines.GetManagerEffectLv((Define.Player.Rarity)targetManagerCard.info.rarity, targetManagerCard.info.powerupCount);
            ManagerEffectText.text = Define.Manager.ManagerDefines.GetManagerEffectDescription(targetManagerCard);
            var effectList = Define.Manager.ManagerDefines.GetManagerEffectList(targetManagerCard);
            teamColorObject.TeamColor1.text = StringConversion.JPHyphenation(MaxTextLength, 3, effectList[0]);
            teamColorObject.TeamColor2.text = StringConversion.JPHyphenation(MaxTextLength, 3, effectList[1]);
            TotalPoweSet();
        }

        /// <summary>
        /// Serializable so that Unity can show it in the inspector and assign the four labels and
        /// the effect button on the panel.
        /// </summary>
        [Serializable]
        public class TeamColorObject
        {
            public UILabel EffectLv;
            public UILabel TeamColor1;
            public UILabel TeamColor2;
            public UILabel TotalPower;
            public UIButton EffectButton;
        }
    }
}
