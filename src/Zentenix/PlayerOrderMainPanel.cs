/*
 * Drives the lineup screen of team organization. It draws a mini card for each of the fourteen
 * batter slots and for the next starting pitcher, lets the user move or swap cards between
 * positions, and keeps the position-range boards, empty placeholders, and change or match marks in
 * step with the TeamOrganizationInfo it holds. Team data arrives through cues: a battle-type cue
 * stores the team and starts the background atlas load, a first-update cue opens the panel, and
 * later cues redraw it after edits made in other panels. Swaps made on this panel go through
 * OnDropMiniCard, which writes to the team model and then redraws everything that depends on it. A
 * second flow deep-copies the team, fetches full pitcher and fielder lists, and hands the copy to
 * a separate entrusted-organization scene whose result comes back here as a cue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.EntrustedTeamOrganizationDefines;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using EntrustedTargetParam = Zentenix.EntrustedTeamOrganizationDefines.EntrustedTarget;
using GuideSequence = Zentenix.Define.TutorialScenario.GuideSequence;

namespace Zentenix
{
    /// <summary>
    /// Listens on both the team-organization and manager cue streams. IsBusy, AllowInput and the
    /// side bar's IsBusy together gate input while the panel opens and while a child panel covers
    /// it.
    /// </summary>
    public class PlayerOrderMainPanel : UIElement, ICueReceiver<TeamOrganizationCue>, ICueReceiver<ManagerCue>
    {

        private const int CostUPTicketID = 30;

        /// <summary>
        /// Holds the background sprite. CoLoadBackgroundAtlas replaces its atlas and sprite name
        /// once the atlas for the current battle type is loaded.
        /// </summary>
        [Serializable]
        public class WidgetsGroup
        {
            public UISprite Background;
        }
        /// <summary>
        /// Start registers most of these buttons with the shared OnClick handler, which tells them
        /// apart through UIButton.current. CoOpen then activates only the return button that fits
        /// the battle type.
        /// </summary>
        [Serializable]
        public class ButtonGroup
        {
            public UIButton Open;
            public UIButton Fielder;
            public UIButton Pitcher;
            public UIButton Entry;
            public UIButton Main;
            public UIButton NPBMatch; //NPB試合メインへ
            public UIButton OrderMatch;
            public UIButton Tournament;//トーナメント出場打ち切り
            public UIButton GvG;
            public UIButton BattingOrder;
            public UIButton PositionChange;
            public UIButton PositionChangeBack;
            public UIButton FirstTeamOpen;
            public UIButton Bench;
            public UIButton BenchClose;
        }
        [Serializable]
        public class PrefabGroup
        {
            public GameObject MiniCard;
        }
        /// <summary>
        /// One layout type is used three times, for the card places, the change marks and the empty
        /// placeholders. StartBatter is indexed by field position id minus one (0..8), not by
        /// batting order. BenchBatter is indexed by roster index minus nine (0..4).
        /// </summary>
        [Serializable]
        public class CardPlaceGroup
        {
            public List<GameObject> StartBatter = new List<GameObject>();
            public List<GameObject> BenchBatter = new List<GameObject>();
            public GameObject Pitcher;
            public GameObject Manager;
        }

        /// <summary>
        /// Warning objects whose visibility UpdateEmptyArea sets from team.CheckEmpty after every
        /// refresh of the empty placeholders.
        /// </summary>
        [Serializable]
        public class EmptyArertGroup
        {
            public GameObject Pitcher;
            public GameObject Fielder;
            public GameObject FielderBench;
        }

        [Serializable]
        public class Fraction
        {
            public UILabel Current;
            public UILabel Limit;
            public GameObject Alert;
        }

        /// <summary>
        /// TargetList is indexed by fielder position id minus one. FlashPositionCard runs a
        /// ping-pong colour tween toward FlashColor with Duration on each target it activates.
        /// </summary>
        [Serializable]
        public class FlashPositionGroup
        {
            public List<GameObject> TargetList;
            public UILabel Current;
            public UILabel Limit;
            public float Duration = 0.5f;
            public Color FlashColor = new Color32(0xFF, 0xFF, 0xFF, 0x80);
        }

        /// <summary>
        /// Card is the first card picked in position-change mode and stays set until a second
        /// click, a drop on a placeholder, or CancelPositionChange. CardPlace is the slot currently
        /// pulsing, and AnimeScale is applied to all three axes.
        /// </summary>
        [Serializable]
        public class SelectCardGroup
        {
            public GameObject Card;
			public GameObject CardPlace;
            public int Index;
            public float AnimeDuration = 0.5f;
            public float AnimeScale = 1.2f;
        }

        /// <summary>
        /// Hide and Show are registered with ManagedTweenList in Start. BenchOpen or BenchClose is
        /// appended to Show after the change-player panel closes, so the bench comes back in the
        /// state it had before.
        /// </summary>
        [Serializable]
        public class TweenGroup
        {
            public List<UIElement.Tween> Hide;
            public List<UIElement.Tween> Show;
            public List<UIElement.Tween> BenchOpen;
            public List<UIElement.Tween> BenchClose;
        }

        /// <summary>
        /// このクラスEnum TeamOrganizationDefine.PlayerOrderFormと連動
        /// </summary>
        private class MiniCardPosition
        {
            /// <summary>
            /// The first nine values are field position id minus one (Catcher = 0 for id 1, DH = 8
            /// for id 9). Bench1..Bench5 take values 9..13, which equal the roster indices of the
            /// bench slots. For example, roster index 11 casts to Bench3.
            /// </summary>
            public enum PositionType
            {
                Catcher,
                First,
                Second,
                Third,
                Short,
                Left,
                Center,
                Right,
                DH,
                Bench1,
                Bench2,
                Bench3,
                Bench4,
                Bench5
            }

            public PlayerType Type;
            public PositionType Position;
            /// <summary>
            /// Roster index into team.Player for the slot. OnDropMiniCard overwrites it with the
            /// index returned by the team model after a move or swap.
            /// </summary>
            public int Index;

            public MiniCardPosition(PlayerType type, PositionType position, int index)
            {
                this.Type = type;
                this.Position = position;
                this.Index = index;
            }

            public bool isPitcher()
            {
                switch (this.Type)
                {
                    case PlayerType.StarterPitcher:
                    case PlayerType.MiddlePitcher:
                    case PlayerType.SetUpperPitcher:
                    case PlayerType.CloserPitcher:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// StartAnimeSelectCard uses this value to choose between the StartBatter and BenchBatter
        /// place lists when pulsing a selected card.
        /// </summary>
        private enum PlayerType
        {
            StartBatter,
            BenchBatter,
            StarterPitcher,
            MiddlePitcher,
            SetUpperPitcher,
            CloserPitcher
        }

        /// <summary>
        /// Colour and pixel size given to a position-area sprite for one defence-sense rank.
        /// </summary>
        private class PositionForm
        {
            public Color Color;
            public int Width;
            public int Height;
            public PositionForm(Color color,int width,int height)
            {
                this.Color = color;
                this.Width = width;
                this.Height = height;
            }
        }

        public WidgetsGroup Widgets;
        public ButtonGroup Buttons;
        public PrefabGroup Prefabs;
        public CardPlaceGroup CardPlace;
        public CardPlaceGroup ChangeMark;
        public CardPlaceGroup EmptyArea;
        public EmptyArertGroup EmptyArert;
        public PlayerOrderStatusBar StatusBar;
        public SelectCardGroup Select;
        public FlashPositionGroup FlashPosition;

        public List<GameObject> TargetList;
        public List<UISprite> PositionAreas;

        /// <summary>
        /// Maps a defence-sense rank to the look of a position area. The size grows with the rank,
        /// from 114x70 for H up to 230x112 for A.
        /// </summary>
        readonly RankSelector<Rank, PositionForm> rangeCircleSpriteSelector = new RankSelector<Rank, PositionForm>()
        {
            {  Rank.H, new PositionForm(new Color32(0x42,0x10,0xE3,0xFF),114,70) },
            {  Rank.E, new PositionForm(new Color32(0x10,0x7D,0xE3,0xFF),158,77) },
            {  Rank.D, new PositionForm(new Color32(0x10,0xD7,0xE3,0xFF),174,84) },
            {  Rank.C, new PositionForm(new Color32(0xE3,0xCD,0x10,0xFF),192,94) },
            {  Rank.B, new PositionForm(new Color32(0xFF,0x82,0x10,0xFF),210,102) },
            {  Rank.A, new PositionForm(new Color32(0xE3,0x10,0x10,0xFF),230,112) },
        };

        /// <summary>
        /// Maps each drawn batter card to the slot it occupies. FillMiniCard rebuilds it, and
        /// OnDropMiniCard rewrites entries so each entry follows its card after a move. The pitcher
        /// card is never added, so it can't be selected or dragged here.
        /// </summary>
        private Dictionary<GameObject, MiniCardPosition> dropTable = new Dictionary<GameObject, MiniCardPosition>();
        /// <summary>
        /// Maps the placeholder objects that may currently receive a card to their slots.
        /// UpdateEmptyArea rebuilds it, so it holds every empty starting slot and every empty bench
        /// slot, but not the pitcher placeholder.
        /// </summary>
        private Dictionary<GameObject, MiniCardPosition> emptyTable = new Dictionary<GameObject, MiniCardPosition>();
        /// <summary>
        /// Every tween started by FlashPositionCard, kept so StopFlash can reset, hide and destroy
        /// them all in one pass.
        /// </summary>
        private List<TweenColor> flashTweenList = new List<TweenColor>();

        public TweenGroup Tweens;

        /// <summary>
        /// Set in Start and cleared only when CoOpen finishes, so clicks are ignored while the
        /// panel opens. OnClickMiniCard sets it again before asking for the change-player panel,
        /// and CoOpenChangePlayerPanel clears it when that panel closes.
        /// </summary>
        public bool IsBusy = false;

        private Cue.CallBackTable<TeamOrganizationCue> callBackTable;
        private Cue.CallBackTable<ManagerCue> callBackTableManager;

        /// <summary>
        /// Set by the battle-type cue. CoOpen, FillMiniCard and the mark and area updates read it
        /// directly, so that cue has to arrive before the first-update cue opens the panel.
        /// </summary>
        private TeamOrganizationInfo team;
        private ManagerInfo manager;
        /// <summary>
        /// True while the lineup view is the one showing. The side bar's Decide button only posts
        /// DecidePlayerOrder while it is set, and the Manager and TeamColor buttons clear it.
        /// </summary>
        private bool isVisible;
        /// <summary>
        /// Switches card clicks from opening the change-player panel to the select-then-swap flow.
        /// The PositionChange button sets it and CancelPositionChange clears it.
        /// </summary>
        private bool isPositionChange;

        private TeamOrganizationSideBar sideBar;

        /// <summary>
        /// Taken from the PlayTweenManager pool in Start and returned in OnDestroy. Play(true) runs
        /// the bench-open tweens on this object and Play(false) runs them in reverse.
        /// </summary>
        private UIPlayTween playTweenBench;
        /// <summary>
        /// Guards OpenBench and CloseBench so repeated calls don't replay the tween or the slide-in
        /// sound.
        /// </summary>
        private bool isBenchOpen;

        /// <summary>
        /// Alpha values saved by HideForRentalRegister and restored by ShowForRentalRegister.
        /// Calling Show without a prior Hide restores the float default of zero.
        /// </summary>
        private float sidebarAlpha;

        private float startingMemberAlpha;

        private float benchAlpha;

        private float buttonAlpha;

        /// <summary>
        /// Indexed by team.CurrentTeam, so the list order has to follow the integer values of the
        /// battle type. A value past the last entry throws when the atlas is loaded or unloaded.
        /// </summary>
        readonly List<string> backgroundAtlasName = new List<string>
        {
            "UIAtlas_TeamOrganization_BG_Pennant",
            "UIAtlas_TeamOrganization_BG_ExciteMatch",
            "UIAtlas_TeamOrganization_BG_Tournament",
            "UIAtlas_TeamOrganization_BG_Allstars"
        };

        private UIAtlas BackgroundAtlas = null;
        /// <summary>
        /// Created at the start of CoLoadBackgroundAtlas and marked done when the load ends. CoOpen
        /// waits on it before running the base open.
        /// </summary>
        private SimpleTask loadBackgroundTask = null;

        /// <summary>
        /// Found by child name in Awake. It is hidden while position change is active and shown
        /// again by the PositionChangeBack button.
        /// </summary>
        private GameObject automaticButton;

        /// <summary>
        /// Last leaders seen while drawing. FillMiniCard reads pitcherLeader only from the next
        /// starting pitcher and fielderLeader from any of the fourteen batter slots. ChangeLeader
        /// clears the old one of the matching kind.
        /// </summary>
        private PlayerInfo pitcherLeader;
        private PlayerInfo fielderLeader;

        /// <summary>
        /// Created on first use and then reused. Its currentTeamInfo is replaced with a fresh deep
        /// copy each time the entrusted scene is opened.
        /// </summary>
        private EntrustedTargetParam entrustedTarget;

        /// <summary>
        /// Looks up the automatic-order button by child name. If either the child or its UIButton
        /// is missing, no handler is attached and the button does nothing.
        /// </summary>
        private void Awake()
		{
			base.Awake();
            this.automaticButton = UnityExtention.FindChild(this.gameObject, "Button_Automatic_Order", true);
            if (this.automaticButton != null)
            {
                UIButton automaticOrder = this.automaticButton.GetComponent<UIButton>();
                if(automaticOrder != null)
                {
                    EventDelegate.Add(automaticOrder.onClick, this.OpenEntrustedTeamOrganization);
                }
            }
		}

        private void Start()
        {
		    // Input stays off until CoOpen's last steps turn it back on.
		    this.AutoAllowInput = false;
		    this.AllowInput = false;

		    AddCueReceiver(Cue.Stream.TeamOrganization, this);
		    AddCueReceiver(Cue.Stream.Manager, this);

		    UIButton[] buttons = new UIButton[] 
		    {
		        Buttons.Fielder,
		        Buttons.Pitcher,
		        Buttons.Entry,
		        Buttons.Main,
                Buttons.NPBMatch,
                Buttons.OrderMatch,
		        Buttons.Tournament,
                Buttons.GvG,
                Buttons.BattingOrder,
                Buttons.PositionChange,
                Buttons.PositionChangeBack,
                Buttons.Bench,
                Buttons.BenchClose
		    };

		    UIButtonDelegater.DelegateAddAll(this.OnClick, buttons);

		    // All empty placeholders, including the pitcher one, share OnClickEmpty. Each must
		    // carry a UIButton because the GetComponent result goes straight into the delegate
		    // list.
		    List<GameObject> emptyTargetList = new List<GameObject>();
		    emptyTargetList.AddRange(EmptyArea.StartBatter);
		    emptyTargetList.AddRange(EmptyArea.BenchBatter);
		    emptyTargetList.Add(EmptyArea.Pitcher);

		    UIButtonDelegater.DelegateAddAll(this.OnClickEmpty, emptyTargetList.Select(go => go.GetComponent<UIButton>()).ToArray());

		    this.sideBar = UIElement.FindElement<TeamOrganizationSideBar>();

		    // Only Hide and Show are managed this way. BenchOpen and BenchClose are played on
		    // demand in CoOpenChangePlayerPanel.
		    this.ManagedTweenList.Add(this.Tweens.Hide);
		    this.ManagedTweenList.Add(this.Tweens.Show);

            this.playTweenBench = MonoBehaviourSingleton<PlayTweenManager>.Instance.GetObject();
            this.playTweenBench.tweenGroup = (int)PlayTweenManager.TweenGroup.Test;
		    this.playTweenBench.tweenTarget = this.gameObject;

            // Busy is raised on both this panel and the side bar, so nothing reacts to clicks
            // before CoOpen has drawn the lineup.
            this.IsBusy = true;
            this.sideBar.IsBusy = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            RemoveCueReceiver(this);

            // The pooled tween is returned only while the manager singleton still exists.
            if (MonoBehaviourSingleton<PlayTweenManager>.IsExist)
            {
                MonoBehaviourSingleton<PlayTweenManager>.Instance.ReleaseObject(this.playTweenBench);
            }

            this.Prefabs.MiniCard = null;
            // Runs after the cue receivers are removed. It needs team to still be set, because it
            // rebuilds the atlas name from team.CurrentTeam.
            this.unloadBackgroundAtlas();
        }

        public void OnReceivedCue(TeamOrganizationCue cue)
        {
            if (this.callBackTable == null)
            {
                // The dispatch table is built on the first cue and then reused. The TicketDialog
                // entry only refreshes the status bar.
                this.callBackTable = new Cue.CallBackTable<TeamOrganizationCue>
                {
                    {TeamOrganizationCue.Id.DetecteddBattleType, this.OnReceivedCue_DetecteddBattleType},
                    {TeamOrganizationCue.Id.FirstUpdate, this.OnReceivedCue_FirstUpdate},
                    {TeamOrganizationCue.Id.OpenChangePlayer, this.OnReceivedCue_OpenChangePlayer},
                    {TeamOrganizationCue.Id.TempPlayOrderUpdate, this.OnReceivedCue_TempPlayOrderUpdate},
                    {TeamOrganizationCue.Id.StatusUpdate, this.OnReceivedCue_StatusUpdate},
                    {TeamOrganizationCue.Id.SideBarMenuButton, this.OnReceivedCue_SideBarMenuButton},
                    {TeamOrganizationCue.Id.DecideRandomOrganization, this.OnReceivedCue_RandomOrganizationUpdate},
                    {TeamOrganizationCue.Id.DecideMyset, this.OnReceivedCue_DecideMyset},
                    {TeamOrganizationCue.Id.TicketDialog, c => this.StatusBar.UpdateStatusBar()},
                    {TeamOrganizationCue.Id.OpenPowerAnalysis, this.OnReceivedCue_OpenPowerAnalysis},
                    {TeamOrganizationCue.Id.GvgRentalRegister, this.OnReceivedCue_GvgRentalRegister},
                };
            }

            this.callBackTable.Execute(cue);
        }

		public void OnReceivedCue(ManagerCue cue)
		{
            // The manager stream only routes the first manager update, which draws the manager
            // card.
            if (this.callBackTableManager == null)
            {
                this.callBackTableManager = new Cue.CallBackTable<ManagerCue>
                {
                    {ManagerCue.Id.FirstManagerUpdate, this.OnReceivedCue_ManagerDataSet},
                };
            }

            this.callBackTableManager.Execute(cue);
		}

		private void OnReceivedCue_DetecteddBattleType(TeamOrganizationCue cue)
        {
            // The parameter is the team model that every later draw reads. Starting the atlas load
            // here lets it run before the first-update cue opens the panel.
            this.team = (TeamOrganizationInfo)cue.parameter;
            this.StartCoroutine(this.CoLoadBackgroundAtlas());
        }


        private void OnReceivedCue_FirstUpdate(TeamOrganizationCue cue)
        {
            // isVisible is set before Open so a Decide press during the open is already accepted.
            this.isVisible = true;
            this.Open();
        }

        void UIEOpenFinished()
        {
            // ガイド通知
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                TutorialUtility.NotifyGuideReady(
                    GuideSequence.TUTORIAL_SCENARIO_10_030,
                    null);

                // StartBatter[8] is the place for PositionType value 8 (DH). The second guide step
                // is only announced when a card is drawn there, so an empty slot skips it.
                var firstBatter = this.CardPlace.StartBatter[8];
                var firstBaseMan = firstBatter.GetComponentInChildren<MiniCardDrawer>();
                if (firstBaseMan)
                {
                    TutorialUtility.NotifyGuideReady(
                        GuideSequence.TUTORIAL_SCENARIO_10_040,
                        firstBaseMan.gameObject);
                }
            }
        }

        /// <summary>
        /// Opens in a fixed order. It records the scene id, draws cards, position areas and
        /// placeholders, and opens the status bar. It then shows match marks (tournament) or change
        /// marks (other types) and picks the return buttons for the battle type. It waits for the
        /// background atlas, runs the base open tweens, and opens the bench. Last, it announces the
        /// tutorial guides, starts the first-time descriptions, and re-enables input on the panel,
        /// side bar and status bar.
        /// </summary>
        protected override IEnumerator CoOpen(object o)
        {
            // プランを記録しておくように通知
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SetSceneId).With(UnifiedUrl.Id.PLAYER_ORDER_MAIN));
			
			FillMiniCard();
            this.UpdatePositionAreaBoard();
            this.UpdateEmptyArea();
            StatusBar.Open();
            // In a tournament the total cost is recalculated before the match marks are drawn.
            // Other battle types show change marks instead.
            if (team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament)
            {
                this.team.CalculateTotalCost(-1, -1, -1);
                this.UpdateMatchMark();
            }
            else
            {
                this.UpdateChangeMark();
            }

            // Battle types not listed in this switch leave the return and entry buttons as they
            // are in the prefab.
            switch ((CommonDefine.GameBattleType)team.CurrentTeam)
            {
                case CommonDefine.GameBattleType.ShunkanTraining://瞬間育成
                    NGUITools.SetActive(this.Buttons.Entry.gameObject, false);
                    NGUITools.SetActive(this.Buttons.Main.gameObject, true);
                    NGUITools.SetActive(this.Buttons.NPBMatch.gameObject, false);
                    NGUITools.SetActive(this.Buttons.OrderMatch.gameObject, false);
                    NGUITools.SetActive(this.Buttons.Tournament.gameObject, false);
                    NGUITools.SetActive(this.Buttons.GvG.gameObject, false);
                    break;
                case CommonDefine.GameBattleType.GvG://GvG
                    NGUITools.SetActive(this.Buttons.Entry.gameObject, false);
                    NGUITools.SetActive(this.Buttons.Main.gameObject, false);
                    NGUITools.SetActive(this.Buttons.NPBMatch.gameObject, false);
                    NGUITools.SetActive(this.Buttons.OrderMatch.gameObject, false);
                    NGUITools.SetActive(this.Buttons.Tournament.gameObject, false);
                    NGUITools.SetActive(this.Buttons.GvG.gameObject, true);
                    break;
                case CommonDefine.GameBattleType.NormaTeamBatting://おまけ試合
                    // Only the three listed excite types pick a button. Any other excite type
                    // leaves the buttons untouched.
                    if ( team.Excite.Type == TeamOrganizationInfo.ExciteMatchType.GekitoJapan ||
                         team.Excite.Type == TeamOrganizationInfo.ExciteMatchType.NPBMatch )
                    {
                        //NPB試合, 激燃
                        NGUITools.SetActive(this.Buttons.Entry.gameObject, false);
                        NGUITools.SetActive(this.Buttons.Main.gameObject, false);
                        NGUITools.SetActive(this.Buttons.NPBMatch.gameObject, true);
                        NGUITools.SetActive(this.Buttons.OrderMatch.gameObject, false);
                        NGUITools.SetActive(this.Buttons.Tournament.gameObject, false);
                        NGUITools.SetActive(this.Buttons.GvG.gameObject, false);
                    }
                    else if ( team.Excite.Type == TeamOrganizationInfo.ExciteMatchType.OrderMatch )
                    {
                        //おまけ試合
                        NGUITools.SetActive(this.Buttons.Entry.gameObject, false);
                        NGUITools.SetActive(this.Buttons.Main.gameObject, false);
                        NGUITools.SetActive(this.Buttons.NPBMatch.gameObject, false);
                        NGUITools.SetActive(this.Buttons.OrderMatch.gameObject, true);
                        NGUITools.SetActive(this.Buttons.Tournament.gameObject, false);
                        NGUITools.SetActive(this.Buttons.GvG.gameObject, false);
                    }
                    break;
                case CommonDefine.GameBattleType.Tournament://トーナメント大会
                    NGUITools.SetActive(this.Buttons.Entry.gameObject, true);
                    
                    // An entryStatus of 1 disables the Entry button. Any other value enables it.
                    if (this.team.Tournament.tournamentInfo.entryStatus == 1)
                    {
                        Buttons.Entry.isEnabled = false;
                    }
                    else
                    {
                        Buttons.Entry.isEnabled = true;
                    }
                    NGUITools.SetActive(this.Buttons.Main.gameObject, false);
                    NGUITools.SetActive(this.Buttons.NPBMatch.gameObject, false);
                    NGUITools.SetActive(this.Buttons.OrderMatch.gameObject, false);
                    NGUITools.SetActive(this.Buttons.Tournament.gameObject, true);
                    NGUITools.SetActive(this.Buttons.GvG.gameObject, false);
                    break;
            }

            // OrderMatch starts disabled while this check is true. The callback given to
            // StartIfNeeded further down is what enables it again.
            if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.OmakeFix))
            {
                Buttons.OrderMatch.isEnabled = false;
            }

            // Waiting here means the background sprite is already swapped when the open tweens
            // reveal the panel.
            yield return this.WaitTask(loadBackgroundTask);

            yield return base.StartCoroutine(base.CoOpen(o));

            // The bench is opened only after the base open finishes, so its slide-in plays on a
            // visible panel.
            this.OpenBench();

            TutorialUtility.NotifyGuideReady(
                GuideSequence.TUTORIAL_SCENARIO_10_020,
                null);
            TutorialUtility.NotifyGuideReady(
                GuideSequence.TUTORIAL_SCENARIO_10_100,
                Buttons.Pitcher.gameObject);

            // The battle type chooses which first-time description runs. Only the OrderMatch one
            // re-enables a button when it ends.
            if (team.CurrentTeam == (int)CommonDefine.GameBattleType.NormaTeamBatting)    //おまけ試合時
            {
                FirstDescriptionHelper.StartIfNeeded(CommonDefine.SecretaryDescription.OmakeFix, () =>
                {
                    Buttons.OrderMatch.isEnabled = true;
                });
            }
            else
            {
                //打順固定説明
                FirstDescriptionHelper.StartIfNeeded(CommonDefine.SecretaryDescription.Kakutei, null);
            }

            // These four lines are what release input after Start locked it.
            this.IsBusy = false;
            this.sideBar.IsBusy = false;
            this.AllowInput = true;
            StatusBar.AllowInput = true;
        }

        /// <summary>
        /// The parameter is either a boxed int, or an object[] holding the roster index and a
        /// tournament flag. For example, {3, true} opens the tournament variant for slot 3. Indices
        /// of 14 or more are ignored, because only roster slots 0..13 are drawn here.
        /// </summary>
        private void OnReceivedCue_OpenChangePlayer(TeamOrganizationCue cue)
        {
	        int index;
	        bool isTournament;
	        object o = cue.parameter;
            if (o is object[])
            {
                object[] objects = (object[])o;
	            index = (int)objects[0];
	            isTournament = (bool)objects[1];
            }
            else
            {
                index = (int)cue.parameter;
	            isTournament = false;
            }

	        if (index < 14)
            {
                this.StartCoroutine(this.CoOpenChangePlayerPanel(index, isTournament));
            }
        }

        /// <summary>
        /// Disables colliders, turns off input and plays Hide. It then opens the change-player
        /// panel with the same parameter shape it received and waits until that panel starts
        /// closing. It then plays Show together with the bench tween that matches isBenchOpen, and
        /// only after that tween clears the busy flags raised in OnClickMiniCard.
        /// </summary>
        private IEnumerator CoOpenChangePlayerPanel(int index, bool isTournament = false)
        {
	        this.UpdateDisableCollider();
            this.AllowInput = false;
            this.StartCoroutine(this.CoActionTween(this.Tweens.Hide));

            PlayerOrderChangePlayerPanel changePanel = UIElement.FindElement<PlayerOrderChangePlayerPanel>();
	        if (isTournament)
	        {
		        object[] objects = new object[2] { index, isTournament };
		        changePanel.Open(objects);
	        }
            else
            {
                changePanel.Open(index);
            }
	        

            yield return changePanel.WaitFor(UIElement.ElementState.Closing);

            List<UIElement.Tween> tweens = new List<UIElement.Tween>();
            tweens.AddRange(this.Tweens.Show);
            if (this.isBenchOpen)
            {
                tweens.AddRange(this.Tweens.BenchOpen);
            }
            else
            {
                tweens.AddRange(this.Tweens.BenchClose);
            }
            // Input and busy flags are released only after the show tweens complete, so a click
            // during the return animation is ignored.
            yield return base.StartCoroutine(this.CoActionTween(tweens));
            this.AllowInput = true;

            this.IsBusy = false;
            this.sideBar.IsBusy = false;
        }

        private void OnReceivedCue_RandomOrganizationUpdate(TeamOrganizationCue cue)
        {
            // Copies the proposed pitcher and fielder lists into the held team. In a tournament it
            // also recalculates the cost and redraws the match marks.
            TeamOrganizationInfo target = (TeamOrganizationInfo)cue.parameter;

            team.UpdatePitcherList(target.PitcherList);
            team.UpdateFielderList(target.FielderList);
            // 画面外でも情報更新しておく
            if (this.team == null)
            {
                return;
            }

            if (this.team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament)
            {
                this.team.CalculateTotalCost(-1, -1, -1);
                this.UpdateMatchMark();
            }
        }

        private void OnReceivedCue_DecideMyset(TeamOrganizationCue cue)
        {
            MySetWorker.OrganizationData target = (MySetWorker.OrganizationData)cue.parameter;
	        // The chosen set's manager is stored locally and re-posted as FixManagerData. The
	        // manager stream's FirstManagerUpdate cue is what redraws the manager card.
	        manager = target.managerInfo;
            this.PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.FixManagerData).With(target.managerInfo));
        }

        /// <summary>
        /// Runs the same redraw sequence as CoOpen, minus the buttons and tweens, and also
        /// refreshes the side bar's Decide button for the edited lineup.
        /// </summary>
        private void OnReceivedCue_TempPlayOrderUpdate(TeamOrganizationCue cue)
        {
            this.FillMiniCard();
            this.UpdatePositionAreaBoard();
            this.UpdateEmptyArea();
            if (this.team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament)
            {
                this.UpdateMatchMark();
            }
            else
            {
                this.UpdateChangeMark();
            }
            this.sideBar.UpdatePlayerOrderDecideButton(this.team);
        }

        /// <summary>
        /// Ignored until the battle-type cue has supplied the team. After that it refreshes the
        /// status bar and the Decide button.
        /// </summary>
        private void OnReceivedCue_StatusUpdate(TeamOrganizationCue cue)
        {
            if (this.team == null)
            {
                return;
            }

            this.StatusBar.UpdateStatusBar();
            this.sideBar.UpdatePlayerOrderDecideButton(this.team);
	        
        }

		private void OnReceivedCue_ManagerDataSet(ManagerCue cue)
		{
			// The parameter is the ManagerInfo. Only its firstManagerData is drawn, into
			// CardPlace.Manager.
			this.manager = (ManagerInfo)cue.parameter;
			this.replaceMiniManagerCard(CardPlace.Manager, this.manager.firstManagerData);
		}

        private void OnReceivedCue_SideBarMenuButton(TeamOrganizationCue cue)
        {
            // The side bar sends the button as a boxed int, which is unboxed and then cast to the
            // enum.
            TeamOrganizationCue.SideBarButtonId button = (TeamOrganizationCue.SideBarButtonId)(int)cue.parameter;
            switch (button)
            {
                case TeamOrganizationCue.SideBarButtonId.Decide:
                    if (this.isVisible)
                    {
                        this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.DecidePlayerOrder));
                    }
                    break;
                // Returning to the lineup view refreshes status, placeholders, areas and marks,
                // but not the cards themselves, and shows Entry again in a tournament.
                case TeamOrganizationCue.SideBarButtonId.PlayerOrder:
                    // プランを記録しておくように通知
                    this.PostCue(new TeamOrganizationCue(Cue.Category.UI,
                        TeamOrganizationCue.Id.SetSceneId).
                        With(UnifiedUrl.Id.PLAYER_ORDER_MAIN));
                    this.isVisible = true;
                    this.StatusBar.UpdateStatusBar();
                    this.sideBar.UpdatePlayerOrderDecideButton(this.team);
                    this.UpdateEmptyArea();
                    this.UpdatePositionAreaBoard();
                    if(this.team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament)
                    {
                        this.UpdateMatchMark();
                    }
                    else
                    {
                        this.UpdateChangeMark();
                    }
                    if (team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament)
                    {
                        Buttons.Entry.gameObject.SetActive(true);
                    }
                    break;
                // The My Set panel gets the team and current manager packed together. The choice
                // made there comes back through DecideMyset.
                case TeamOrganizationCue.SideBarButtonId.MySet:
                    MySetWorker.OrganizationData orgData = new MySetWorker.OrganizationData();
                    orgData.team = team;
                    orgData.managerInfo = this.manager;  
	                this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.OpenMySet).With(orgData));
                    this.CloseBench();
                    break;
                case TeamOrganizationCue.SideBarButtonId.Recommended:
                    this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.OpenRandomOrganization).With(this.team));
                    this.CloseBench();
                    break;
		        // Both buttons hide the lineup view. TeamColor additionally turns off input here.
		        case TeamOrganizationCue.SideBarButtonId.Manager:
                case TeamOrganizationCue.SideBarButtonId.TeamColor:
					if(button == TeamOrganizationCue.SideBarButtonId.TeamColor)
					{
						this.AllowInput = false;
					}
                    this.isVisible = false;
                    this.CloseBench();
                    if (team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament)
                    {
                        Buttons.Entry.gameObject.SetActive(false);
                    }
                    break;
            }
        }

        private void OnReceivedCue_OpenPowerAnalysis(TeamOrganizationCue cue)
        {
            // Closes the bench before the power analysis view covers the panel.
            this.CloseBench();
        }
        
        private void OnReceivedCue_GvgRentalRegister(TeamOrganizationCue cue)
        {
            // Leaves position-change mode, dropping any pending selection, before the rental
            // registration proceeds.
            if (this.isPositionChange)
            {
				this.CancelPositionChange();
            }
        }

        /// <summary>
        /// Shared click handler for the buttons registered in Start. It does nothing while IsBusy
        /// is set and picks the action by comparing UIButton.current with each button.
        /// </summary>
        private void OnClick()
        {
            if (this.IsBusy)
            {
                return;
            }

            if (UIButton.current == Buttons.Fielder)
            {
                // The Fielder button is ignored while the pitcher rotation panel is still busy.
                PlayerOrderPitcherRotationPanel panel = UIElement.FindElement<PlayerOrderPitcherRotationPanel>();
                if (panel != null && panel.IsBusy)
                {
                    return;
                }

                SeHandler.Play(SystemSeID.Click);
                // The side bar stays busy until the button's tweens finish, through the completion
                // callback passed to CoPlayTemporaryAll.
                this.sideBar.IsBusy = true;
                UIPlayTween[] playTweenList = UIButton.current.GetComponents<UIPlayTween>();
                this.StartCoroutine(playTweenList.CoPlayTemporaryAll(() => { this.sideBar.IsBusy = false; }, true));
                 
                this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SetSceneId).With(UnifiedUrl.Id.PLAYER_ORDER_MAIN));
            }
            else if (UIButton.current == Buttons.Pitcher)
            {
                SeHandler.Play(SystemSeID.Click);
                // Closes the bench before asking for the pitcher rotation panel.
                this.CloseBench();
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.OpenPitcherRotation).With(this.team));
                UIPlayTween[] playTweenList = UIButton.current.GetComponents<UIPlayTween>();
                this.StartCoroutine(playTweenList.CoPlayTemporaryAll(null, true));

            }
            else if (UIButton.current == Buttons.Entry)
            {
                SeHandler.Play(SystemSeID.Click);
                TryEntry();
            }
            else if (UIButton.current == Buttons.Main
                || UIButton.current == Buttons.NPBMatch
                || UIButton.current == Buttons.OrderMatch
                || UIButton.current == Buttons.GvG)
            {
                // Main, NPBMatch, OrderMatch and GvG all lead back to the main menu through the
                // same side bar cue, with the cancel sound.
                SeHandler.Play(SystemSeID.Cancel);
                this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
            }
            else if (UIButton.current == Buttons.Tournament)
            {
                SeHandler.Play(SystemSeID.Cancel);
                // In a tournament, leaving goes through the confirmation panel in its
                // no-entry-return mode instead of posting the main-menu cue.
                NotEntryReturn();
            }
            else if (UIButton.current == Buttons.BattingOrder)
            {
                SeHandler.Play(SystemSeID.Click);
                this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.OpenBattingOrder).With(this.team));
            }
            else if (UIButton.current == Buttons.PositionChange)
            {
                // Entering position change opens the bench so bench cards can be picked, plays the
                // button tweens with input guarded, and hides the automatic-order button.
                SeHandler.Play(SystemSeID.Click);
                this.isPositionChange = true;
                this.OpenBench();

                UIPlayTween[] playTweenList = UIButton.current.GetComponents<UIPlayTween>();
                this.StartCoroutine(playTweenList.CoPlayTemporaryAllInputGuard(null, true));
                this.automaticButton.SetActive(false);

            }
            else if (UIButton.current == Buttons.PositionChangeBack)
            {
                SeHandler.Play(SystemSeID.Click);
                this.CancelPositionChange();
                this.automaticButton.SetActive(true);
            }
            else if (UIButton.current == Buttons.Bench)
            {
                SeHandler.Play(SystemSeID.Click);
                // Toggling is ignored during position change, so the bench stays open while cards
                // are being swapped.
                if(!this.isPositionChange)
                {
                    this.ToggleBench();
                }
            }
            else if (UIButton.current == Buttons.BenchClose)
            {
                SeHandler.Play(SystemSeID.Click);
                this.CloseBench();
            }
        }

        /// <summary>
        /// Opens the tournament confirmation panel for this tournament. A nonzero requiredTicketNum
        /// selects the ticket-use check, and zero goes straight to running the entry.
        /// </summary>
        private void TryEntry()
        {
            TeamOrganizationTournamentConfirmation panel = UIElement.FindElement<TeamOrganizationTournamentConfirmation>();
            TeamOrganizationTournamentConfirmation.EntryInfo info = new TeamOrganizationTournamentConfirmation.EntryInfo();
            info.tournamentId = team.Tournament.tournamentInfo.tournamentId;
            info.info = team;
            // Zero required tickets means no ticket confirmation is shown.
            if (team.Tournament.tournamentInfo.requiredTicketNum != 0)
            {
                info.type = TeamOrganizationTournamentConfirmation.ErrorType.UseTicketCheck;
            }
            else
            {
                info.type = TeamOrganizationTournamentConfirmation.ErrorType.RunEntry;
            }
            panel.Open(info);
        }

        /// <summary>
        /// Opens the same confirmation panel in its no-entry-return mode for the current
        /// tournament.
        /// </summary>
        private void NotEntryReturn()
        {
            TeamOrganizationTournamentConfirmation panel = UIElement.FindElement<TeamOrganizationTournamentConfirmation>();
            TeamOrganizationTournamentConfirmation.EntryInfo info = new TeamOrganizationTournamentConfirmation.EntryInfo();
            info.tournamentId = team.Tournament.tournamentInfo.tournamentId;
            info.info = team;
            info.type = TeamOrganizationTournamentConfirmation.ErrorType.NoEntryBack;
            panel.Open(info);
        }

        /// <summary>
        /// In position-change mode, a click on a placeholder drops the selected card there and
        /// clears the selection. Otherwise it posts the placeholder's roster index as a plain int,
        /// which the OpenChangePlayer handler reads through its non-array branch.
        /// </summary>
        private void OnClickEmpty()
        {
            if (this.isPositionChange)
            {
                if (Select.Card)
                {
                    this.StopFlash();
                    this.StopAnimeSelectCard();
                    this.OnDropMiniCard(UIButton.current.gameObject, Select.Card);
                    this.Select.Card = null;
                }
            }
            else
            {
                MiniCardPosition position;
                // The pitcher placeholder is never in emptyTable, so clicking it outside position
                // change does nothing.
                if (!this.emptyTable.TryGetValue(UIButton.current.gameObject, out position))
                {
                    return;
                }
                this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardClickChangePlayer).With(position.Index));
            }
        }

        /// <summary>
        /// Rebuilds the batter cards and dropTable from team.Player. Slots 0..8 are placed by their
        /// PositionId, not by roster index. For example, roster index 2 with PositionId 5 lands in
        /// StartBatter[4] as PositionType.Short with Index 2. Slots 9..13 go to BenchBatter[i - 9].
        /// A slot whose playerId is 0 has its card removed and gets no dropTable entry.
        /// </summary>
        private void FillMiniCard()
        {
            // Cleared first, because replaceMiniCard destroys the old card objects that the
            // previous keys point to.
            this.dropTable.Clear();

			TeamOrganizationInfo.IdSet id;
			for (int i = 0; i <= 13; ++i)
			{
				id = this.team.Player[i];

				PlayerInfo info = null;
				if (id.playerId == 0)
				{
					info = null;
				}
				else
				{
					info = this.team.GetPlayerInfoTable(id);
					// Any batter slot with a leader flag becomes fielderLeader. With more than one
					// flagged, the last one in roster order wins.
					if(info.isLeader != 0)
					{
						this.fielderLeader = info;
					}
				}
				if (i < 9)
				{
					MiniCardDrawer card = this.replaceMiniCard(CardPlace.StartBatter[id.PositionId - 1], info);
					if (card == null)
					{
                        continue;
					}
					dropTable.Add(card.gameObject, new MiniCardPosition(PlayerType.StartBatter, (MiniCardPosition.PositionType)(id.PositionId - 1), i));
				}
				else if (i <= 13)
				{
					MiniCardDrawer card = this.replaceMiniCard(CardPlace.BenchBatter[i - 9], info);
					if (card == null)
					{
                        continue;
					}
					// The bench PositionType is cast straight from the roster index. For example,
					// i = 10 gives Bench2.
					dropTable.Add(card.gameObject, new MiniCardPosition(PlayerType.BenchBatter, (MiniCardPosition.PositionType)i, i));
				}
			}

			// The pitcher place shows team.Player[NextStartPitcher]. That card gets click handlers
			// but no dropTable entry.
			id = this.team.Player[this.team.NextStartPitcher];
			if (id.playerId != 0)
			{
				var nextStartPitcherInfo = this.team.GetPlayerInfoTable(id);
				this.replaceMiniCard(CardPlace.Pitcher, nextStartPitcherInfo);
				if(nextStartPitcherInfo.isLeader != 0)
				{
					this.pitcherLeader = nextStartPitcherInfo;
				}
			}
			else
			{
				// A null info makes replaceMiniCard clear the pitcher place and draw nothing.
				PlayerInfo info = null;
				this.replaceMiniCard(CardPlace.Pitcher, info);
			}
        }

        /// <summary>
        /// Sets the given player as leader in the team model. When remaining is above zero it also
        /// clears the previous leader of the same kind, pitcher or fielder. It then redraws, and
        /// FillMiniCard picks the leaders up again. With a null team only the flag on the passed
        /// object changes.
        /// </summary>
        public void ChangeLeader(PlayerInfo playerInfo)
        {
            playerInfo.isLeader = 1;
			if(this.team != null)
			{
				this.team.SetPlayerInfoTable(playerInfo);
				this.team.SetLeader(playerInfo, playerInfo.isLeader == 1);
			}

            // When remaining is zero or less, the previous leader keeps its flag.
            if(playerInfo.remaining > 0)
            {
                if (playerInfo.IsPitcher())
                {
                    if (this.pitcherLeader != null)
                    {
                        this.pitcherLeader.isLeader = 0;
						if(this.team != null)
						{
							this.team.SetPlayerInfoTable(this.pitcherLeader);
							this.team.SetLeader(this.pitcherLeader, pitcherLeader.isLeader == 1);
						}
                    }
                }
                else
                {
                    if (this.fielderLeader != null)
                    {
                        this.fielderLeader.isLeader = 0;
						if(this.team != null)
						{
							this.team.SetPlayerInfoTable(this.fielderLeader);
							this.team.SetLeader(fielderLeader, fielderLeader.isLeader == 1);
						}
                    }
                }
            }

			if(this.team != null)
			{
				// MiniCard描画更新
				this.FillMiniCard();
			}
        }

		/// <summary>
		/// Unlike replaceMiniCard, this destroys every child of the place, not only mini cards,
		/// before adding the manager card. A null place is ignored.
		/// </summary>
		private void replaceMiniManagerCard(GameObject cardPlace, ManagerCard cardData)
		{
			if(!cardPlace)
			{
				return;
			}

			// Destroy only takes effect at the end of the frame, so childCount and the index-based
			// GetChild stay valid for the whole loop.
			for(int i=0, max=cardPlace.transform.childCount; i<max; i++)
			{
				Transform t = cardPlace.transform.GetChild(i);
				Destroy(t.gameObject);
			}

			var go = NGUITools.AddChild(cardPlace, this.Prefabs.MiniCard);
			var drawer = go.GetComponent<MiniCardDrawer>();
			drawer.SetManagerInfo(cardData, false);
		    // The double-click handler captures cardData, so it always reports the manager that
		    // was drawn, even if the manager field changes later.
		    drawer.OnDoubleClickAction = target => this.OnDoubleClickMiniManagerCard(drawer.gameObject, cardData);
		}

        /// <summary>
        /// Removes only the children carrying a MiniCardDrawer, so other objects under the place
        /// survive. A null info leaves the place empty and returns null, and callers then skip the
        /// dropTable entry.
        /// </summary>
        private MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info)
        {
            // cardPlaceの子要素を削除しておく
            for (int i = 0, max = cardPlace.transform.childCount; i < max; i++)
            {
                Transform t = cardPlace.transform.GetChild(i);
                if(t.GetComponent<MiniCardDrawer>() != null)
                {
                    Destroy(t.gameObject);
                }
            }
			
			if(info == null)
			{
				return null;
			}

            var go = NGUITools.AddChild(cardPlace, this.Prefabs.MiniCard);
            var drawer = go.GetComponent<MiniCardDrawer>();
            drawer.TeamOrganizationPlayerMode(this.team.IsSpecialEffectPlayer(info));
            if (team.CurrentTeam == (int)CommonDefine.GameBattleType.GvG)
            {
                drawer.SetVisibleRental(team.Gvg.rentalTeamNameTable);
            }
            // The duplicate flag must be set before SetPlayerInfo so the first draw already shows
            // it.
            drawer.Param.Status.Duplicate = this.team.IsDuplicatePlayer(info);
            drawer.SetPlayerInfo(info);
            // Both handlers capture info, so a card keeps reporting the player it was created with
            // even after a swap moves it.
            drawer.OnClickAction = target => this.OnClickMiniCard(target, info);
            drawer.OnDoubleClickAction = target => this.OnDoubleClickMiniCard(target, info);
            // The clone is renamed to include the card id and display name, which makes cards easy
            // to tell apart in the hierarchy.
            go.name = go.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, drawer.Param.Name));


            return drawer;
        }

	    /// <summary>
	    /// 外部からカードを貼り付けるための公開メソッド。
	    /// </summary>
	    /// <param name="cardPlace">カードを貼り付けるオブジェクト</param>
	    /// <param name="info">選手情報</param>
	    /// <returns>作成したカード</returns>
	    public MiniCardDrawer PutMiniCard(GameObject cardPlace, PlayerInfo info)
        {
            // Unlike replaceMiniCard, existing children of the place are left in place, and only a
            // double-click handler is attached, so a single click does nothing.
            if (info == null)
            {
                return null;
            }

            var go = NGUITools.AddChild(cardPlace, this.Prefabs.MiniCard);
            var drawer = go.GetComponent<MiniCardDrawer>();
            drawer.TeamOrganizationPlayerMode(this.team.IsSpecialEffectPlayer(info));
            if (this.team.CurrentTeam == (int)CommonDefine.GameBattleType.GvG)
            {
                drawer.SetVisibleRental(this.team.Gvg.rentalTeamNameTable);
            }

            drawer.Param.Status.Duplicate = this.team.IsDuplicatePlayer(info);
            drawer.SetPlayerInfo(info);
            drawer.OnDoubleClickAction = target => this.OnDoubleClickMiniCard(target, info);

            UnityExtention.RenameWithoutClone(go, string.Format(" : [{0}]{1}", info.cardId, drawer.Param.Name));

            return drawer;
        }

        /// <summary>
        /// Ignored while this panel or the side bar is busy. In position change, the first click
        /// selects a card listed in dropTable, flashes the positions that suit its player and
        /// pulses it. A second click on a different card swaps the two, and a click on the same
        /// card just deselects it. Outside position change it locks input and asks for the
        /// change-player panel for the card's slot.
        /// </summary>
        public void OnClickMiniCard(GameObject card, PlayerInfo info)
        {
            if (this.IsBusy || this.sideBar.IsBusy)
            {
                return;
            }

            if (this.isPositionChange)
            {
                if (this.Select.Card == null)
                {
                    MiniCardPosition position;
                    // Cards that aren't in dropTable, such as the pitcher, can't be selected.
                    if (this.dropTable.TryGetValue(card, out position))
                    {
                        this.Select.Card = card;
                        MiniCardDrawer drawer = card.GetComponent<MiniCardDrawer>();
                        this.FlashGoodPosition(drawer.Info);
                        this.StartAnimeSelectCard(position);
                    }
                }
                else
                {
                    // The selection feedback is stopped before the swap, because the swap moves
                    // card objects between places.
                    this.StopFlash();
                    this.StopAnimeSelectCard();
                    if (this.Select.Card != card)
                    {
                        this.OnDropMiniCard(card, this.Select.Card);
                    }
                    this.Select.Card = null;
                }
            }
            else
            {
                MiniCardPosition position;
                if (this.dropTable.TryGetValue(card, out position))
                {
                    this.AllowInput = false;
                    this.IsBusy = true;
                    this.sideBar.IsBusy = true;

                    // The change-player request carries {roster index, isTournament} as an
                    // object[], the array form that OpenChangePlayer unpacks.
                    bool isMatch = (this.team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament);
                    object args = new object[2] {
                        position.Index,
                        isMatch
                    };
                    this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardClickChangePlayer).With(args));
                }
            }
        }

		public void OnDoubleClickMiniCard(GameObject card, PlayerInfo info)
		{
			// Stops the selection pulse and flashing before the detail view opens.
			this.StopAnimeSelectCard();
			this.StopFlash();
			this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(info));
		}

		public void OnDoubleClickMiniManagerCard(GameObject cardPlace, ManagerCard info)
		{
			// Manager cards whose planLineId is 0 don't open a detail view.
			if(info.info.planLineId == 0)
			{
				return;
			}
			
			this.PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(info));
		}

	    /// <summary>
	    /// Returns false without changes when the dragged card isn't in dropTable, or when the
	    /// target is in neither dropTable nor emptyTable. A placeholder target means a move into an
	    /// empty slot. A card target means a two-way swap. Both paths update the team model first,
	    /// then the tables and scene objects, then the duplicate flags, and finally the shared
	    /// redraw.
	    /// </summary>
	    public bool OnDropMiniCard(GameObject dropTargetObject, GameObject draggedObject)
        {
			MiniCardPosition dropTargetCard;
			MiniCardPosition draggedCard;
			bool isSwapPlace = false;

			if(!dropTable.TryGetValue(draggedObject, out draggedCard))
			{
				return false;
			}

			if (!dropTable.TryGetValue(dropTargetObject, out dropTargetCard))
			{
                if(!emptyTable.TryGetValue(dropTargetObject, out dropTargetCard))
                {
				    return false;
                }
			    isSwapPlace = true;
			}

			// Example move: the Bench2 card (Position 10) onto the empty Left placeholder
			// (Position 5). The drop order is GetBattingOrderByFielderPosition(6) and the drag
			// order is -1. The player is written through ChangePlayerByFielderPosition(6, ...),
			// and then roster index 10 is cleared through ChangePlayerByOrder(10, null, true).
			if(isSwapPlace)
			{
                MiniCardDrawer draggedCardDrawer = draggedObject.GetComponent<MiniCardDrawer>();
                var dropBattingOrder = PlayerBattingOrder(dropTargetCard);
                var dragBattingOrder = PlayerBattingOrder(draggedCard);
                var dragIndex = ChangePlayer(dropTargetCard, dropBattingOrder, draggedCardDrawer.Info);
                // The vacated slot keeps its own order, or for bench slots the position number,
                // which ChangePlayer ignores for bench slots.
                // The vacated slot gets null, so it becomes empty.
                ChangePlayer(draggedCard, dragBattingOrder >= 0 ? dragBattingOrder : (int)draggedCard.Position, null);
                // The placeholder's position object is reused as the card's new dropTable entry,
                // with its Index set to the slot the model reports.
                dropTargetCard.Index = dragIndex;

				this.dropTable[draggedObject] = dropTargetCard;
			    // The card is moved under the placeholder's parent, which is the matching card
			    // place.
			    UnityExtention.JoinPlace(dropTargetObject.transform.parent.gameObject, draggedObject);

                // Duplicates are recomputed after the model changes, so the moved card's flag
                // reflects the new lineup.
                team.UpdateDuplicateList();
                draggedCardDrawer.Param.Status.Duplicate = team.IsDuplicatePlayer(draggedCardDrawer.Info);
                draggedCardDrawer.updateParameter();
			}
			else
			{
				// 入れ替え動作
				MiniCardDrawer draggedCardDrawer = draggedObject.GetComponent<MiniCardDrawer>();
				MiniCardDrawer dropTargetCardDrawer = dropTargetObject.GetComponent<MiniCardDrawer>();

                // Both batting orders are read before either ChangePlayer call, so the second
                // write doesn't see the order the first one just changed.
                var dropBattingOrder = PlayerBattingOrder(dropTargetCard);
                var dragBattingOrder = PlayerBattingOrder(draggedCard);
                var dragIndex = ChangePlayer(dropTargetCard, dropBattingOrder, draggedCardDrawer.Info);
                var dropIndex = ChangePlayer(draggedCard, dragBattingOrder, dropTargetCardDrawer.Info);

                // Each position object takes the index the model returned for the player now
                // written into it.
                draggedCard.Index = dropIndex;
                dropTargetCard.Index = dragIndex;

				// The two entries are exchanged, so each card object keeps the slot it now
				// physically occupies.
				this.dropTable[dropTargetObject] = draggedCard;
				this.dropTable[draggedObject] = dropTargetCard;

			    UITeamOrganizationDragDropItem.SwapPlace(dropTargetObject, draggedObject);

                team.UpdateDuplicateList();
                draggedCardDrawer.Param.Status.Duplicate = team.IsDuplicatePlayer(draggedCardDrawer.Info);
                draggedCardDrawer.updateParameter();
                dropTargetCardDrawer.Param.Status.Duplicate = team.IsDuplicatePlayer(dropTargetCardDrawer.Info);
                dropTargetCardDrawer.updateParameter();
			}
            
            // Shared redraw for both paths. The empty placeholders are rebuilt first, which also
            // refreshes emptyTable for the next drop.
            this.UpdateEmptyArea();

            this.UpdatePositionAreaBoard();
            this.StatusBar.UpdateStatusBar();
            this.sideBar.UpdatePlayerOrderDecideButton(this.team);

            if (this.team.CurrentTeam == (int)CommonDefine.GameBattleType.Tournament)
            {
                this.UpdateMatchMark();
            }
            else
            {
                this.UpdateChangeMark();
            }

			return true;
        }

        /// <summary>
        /// Field slots go to ChangePlayerByFielderPosition with position id = enum value + 1
        /// (Catcher 1 through DH 9) and return the model's result. Bench slots go to
        /// ChangePlayerByOrder with the enum value used as roster index and return that value. For
        /// example, Bench3 writes and returns 11. battingOrder is ignored for bench slots.
        /// </summary>
        private int ChangePlayer(MiniCardPosition cardPosition, int battingOrder, PlayerInfo info)
        {
            switch (cardPosition.Position)
            {
                case MiniCardPosition.PositionType.Catcher:
                case MiniCardPosition.PositionType.First:
                case MiniCardPosition.PositionType.Second:
                case MiniCardPosition.PositionType.Third:
                case MiniCardPosition.PositionType.Short:
                case MiniCardPosition.PositionType.Left:
                case MiniCardPosition.PositionType.Center:
                case MiniCardPosition.PositionType.Right:
                case MiniCardPosition.PositionType.DH:
                    return this.team.ChangePlayerByFielderPosition((int)cardPosition.Position + 1, battingOrder, info);
                case MiniCardPosition.PositionType.Bench1:
                case MiniCardPosition.PositionType.Bench2:
                case MiniCardPosition.PositionType.Bench3:
                case MiniCardPosition.PositionType.Bench4:
                case MiniCardPosition.PositionType.Bench5:
                    this.team.ChangePlayerByOrder((int)cardPosition.Position, info, true);
                    return (int)cardPosition.Position;
            }
            return -1;
        }

        /// <summary>
        /// Field slots ask the model for the batting order at position id = enum value + 1. Bench
        /// slots have no batting order and return -1.
        /// </summary>
        private int PlayerBattingOrder(MiniCardPosition cardPosition)
        {
            switch (cardPosition.Position)
            {
                case MiniCardPosition.PositionType.Catcher:
                case MiniCardPosition.PositionType.First:
                case MiniCardPosition.PositionType.Second:
                case MiniCardPosition.PositionType.Third:
                case MiniCardPosition.PositionType.Short:
                case MiniCardPosition.PositionType.Left:
                case MiniCardPosition.PositionType.Center:
                case MiniCardPosition.PositionType.Right:
                case MiniCardPosition.PositionType.DH:
                    return this.team.GetBattingOrderByFielderPosition((int)cardPosition.Position + 1);
            }
            return -1;
        }

        /// <summary>
        /// Start slots use the Position value directly as the place index (0..8). Bench slots
        /// subtract nine, so Bench1 (9) maps to BenchBatter[0].
        /// </summary>
        private void StartAnimeSelectCard(MiniCardPosition position)
        {
            GameObject cardPlace = null;
            if (position.Type == PlayerType.StartBatter)
            {
                cardPlace = this.CardPlace.StartBatter[(int)position.Position];
            }
            else if (position.Type == PlayerType.BenchBatter)
            {
                cardPlace = this.CardPlace.BenchBatter[(int)position.Position - 9];
            }

            this.Select.CardPlace = cardPlace;

            // A ping-pong TweenScale keeps the place pulsing until StopAnimeSelectCard removes the
            // component.
            TweenScale tween = TweenScale.Begin(cardPlace, this.Select.AnimeDuration, new Vector3(this.Select.AnimeScale, this.Select.AnimeScale, this.Select.AnimeScale));
            tween.style = UITweener.Style.PingPong;
        }

        /// <summary>
        /// Select.CardPlace is not cleared here, so a later call finds no tween and does nothing.
        /// </summary>
        private void StopAnimeSelectCard()
        {
            if(Select == null)
            {
                return;
            }
			
			if(Select.CardPlace == null)
			{
				return;
			}

			GameObject cardPlace = this.Select.CardPlace;
            TweenScale tween = cardPlace.GetComponent<TweenScale>();
            if (tween != null)
            {
                // The tween is reset to its start scale before being destroyed, so the place
                // doesn't stay enlarged.
                tween.StopAndReset();
                Destroy(tween);
            }
        }

        private void FlashGoodPosition(PlayerInfo info)
        {
            // Each returned pattern value is used as a fielder position id, and the matching flash
            // target is at id minus one.
            var positionList = team.GetGoodFielderPosition(info);
            foreach (FielderPositionPattern position in positionList)
            {
                FlashPositionCard((int)position);
            }
        }

        private void FlashPositionCard(int positionId)
        {
            GameObject flashTarget = this.FlashPosition.TargetList[positionId - 1];
            NGUITools.SetActive(flashTarget, true);
            TweenColor tween = TweenColor.Begin(flashTarget, this.FlashPosition.Duration, this.FlashPosition.FlashColor);
            tween.style = UITweener.Style.PingPong;
            this.flashTweenList.Add(tween);
        }

        /// <summary>
        /// Each flash target is reset, hidden and stripped of its tween. The list is emptied so the
        /// next selection starts clean.
        /// </summary>
        private void StopFlash()
        {
            foreach (var targetTween in this.flashTweenList)
            {
                targetTween.StopAndReset();
                NGUITools.SetActive(targetTween.gameObject, false);
                Destroy(targetTween);
            }

            this.flashTweenList.Clear();
        }

        /// <summary>
        /// Colours and sizes the defence-range sprite for each of the first nine roster slots,
        /// indexed by PositionId minus one.
        /// </summary>
        private void UpdatePositionAreaBoard()
        {
            // 1-9
            for (int i = 0; i < 9; ++i)
            {
                TeamOrganizationInfo.IdSet id = team.Player[i];
                // Position ids of 9 or more are skipped, so DH (id 9) never gets an area sprite.
                if (id.PositionId >= 9)
                {
                    continue;
                }
                UISprite areaSprite = this.PositionAreas[id.PositionId - 1];

                // An empty slot makes its area transparent. A filled slot whose sense sum is zero
                // or less keeps whatever look it had before.
                if (id.playerId == 0)
                {
                    areaSprite.color = Color.clear;
                }
                else
                {
                    PlayerInfo info = team.GetPlayerInfoTable(id);
                    int sense = TeamOrganizationInfo.GetFielderSenseSum(info, (FielderPositionPattern)id.PositionId);
                    if (sense > 0)
                    {
                        // The sense sum is turned into a rank, and that rank selects colour, width
                        // and height from rangeCircleSpriteSelector.
                        var senseRank = CardDefines.GetDefenceSenseRank(sense);
                        var targetForm = this.rangeCircleSpriteSelector.Rank(senseRank);
                        areaSprite.color = targetForm.Color;
                        areaSprite.width = targetForm.Width;
                        areaSprite.height = targetForm.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the change mark for each slot whose isChanged flag is set. Start marks are placed
        /// by PositionId minus one, bench marks by roster index minus nine, and the pitcher mark by
        /// NextStartPitcher.
        /// </summary>
        private void UpdateChangeMark()
        {
			TeamOrganizationInfo.IdSet id;
			for (int i = 0; i <= 13; ++i)
			{
				id = this.team.Player[i];
				if (i < 9)
				{
					NGUITools.SetActive(this.ChangeMark.StartBatter[id.PositionId - 1], id.isChanged);
				}
				else if (i <= 13)
				{
					NGUITools.SetActive(this.ChangeMark.BenchBatter[i - 9], id.isChanged);
				}
			}
			id = this.team.Player[this.team.NextStartPitcher];
			NGUITools.SetActive(this.ChangeMark.Pitcher, id.isChanged);

        }

        /// <summary>
        /// Same layout as UpdateChangeMark, but driven by isMatch, and each mark sprite is
        /// recoloured. Only tournament code paths call it.
        /// </summary>
        private void UpdateMatchMark()
        {
			TeamOrganizationInfo.IdSet id;
			for (int i = 0; i <= 13; ++i)
			{
				id = this.team.Player[i];
				if (i < 9)
				{
					NGUITools.SetActive(this.ChangeMark.StartBatter[id.PositionId - 1], id.isMatch);
					this.ChangeMark.StartBatter[id.PositionId - 1].GetComponent<UISprite>().color = new Color(0f, 249f, 156f);
				}
				else if (i <= 13)
				{
					NGUITools.SetActive(this.ChangeMark.BenchBatter[i - 9], id.isMatch);
					this.ChangeMark.BenchBatter[i - 9].GetComponent<UISprite>().color = new Color(0f, 249f, 156f);
				}
			}
			id = this.team.Player[this.team.NextStartPitcher];
			NGUITools.SetActive(this.ChangeMark.Pitcher, id.isMatch);
            this.ChangeMark.Pitcher.GetComponent<UISprite>().color = new Color(0f, 249f, 156f);
        }

        /// <summary>
        /// Rebuilds the placeholders and emptyTable. The first pass activates and registers all
        /// nine starting placeholders. The second pass hides and unregisters those whose slot holds
        /// a player with a nonzero PositionId, and shows and registers only the empty bench slots.
        /// The pitcher placeholder is toggled but never registered, so OnDropMiniCard rejects drops
        /// onto it.
        /// </summary>
        private void UpdateEmptyArea()
        {
            this.emptyTable.Clear();

			TeamOrganizationInfo.IdSet id;
			for (int i = 0; i < 9; ++i)
			{
			    // 野手先発は常に表示
			    id = this.team.Player[i];
			    int index = id.PositionId - 1;

			    GameObject empty = this.EmptyArea.StartBatter[index];
			    NGUITools.SetActive(empty, true);

                // Example: roster index 4 with PositionId 7 registers StartBatter[6] as Center
                // with Index 4. The second pass removes it again if that slot has a player.
                this.emptyTable.Add(empty, new MiniCardPosition(PlayerType.StartBatter, (MiniCardPosition.PositionType)index, i));
			}
			for (int i = 0; i <= 13; ++i)
			{

				id = this.team.Player[i];
				bool isEmpty = (id.playerId == 0);
				if (i < 9)
				{
                    // 野手先発は表示のみ
                    if (!isEmpty && id.PositionId > 0)
                    {
                        var empty = this.EmptyArea.StartBatter[id.PositionId - 1];
					    NGUITools.SetActive(empty, false);
                        this.emptyTable.Remove(empty);
                    }
				}
				else if (i <= 13)
				{
					var empty = this.EmptyArea.BenchBatter[i - 9];
					NGUITools.SetActive(empty, isEmpty);
                    if (isEmpty)
                    {
                        this.emptyTable.Add(empty, new MiniCardPosition(PlayerType.BenchBatter, (MiniCardPosition.PositionType)i, i));
                    }
				}
			}

			id = this.team.Player[this.team.NextStartPitcher];
			bool isPitcherEmpty = (id.playerId == 0);
			{
				var empty = this.EmptyArea.Pitcher;
				NGUITools.SetActive(empty, isPitcherEmpty);
			}

			bool isEmptyFielder;
			bool isEmptyPitcher;
			bool isEmptyFielderBench;
			// The three warning objects follow the model's own emptiness check rather than the
			// placeholder states.
			this.team.CheckEmpty(out isEmptyFielder, out isEmptyPitcher, out isEmptyFielderBench);
			NGUITools.SetActive(this.EmptyArert.Fielder, isEmptyFielder);
			NGUITools.SetActive(this.EmptyArert.Pitcher, isEmptyPitcher);
			NGUITools.SetActive(this.EmptyArert.FielderBench, isEmptyFielderBench);
        }

        private void OpenBench()
        {
            if (this.isBenchOpen)
            {
                return;
            }

            // The slide-in sound plays only on an actual open, because the early return skips it
            // when the bench is already open.
            SeHandler.Play(SystemSeID.WindowSlideIn);
            this.isBenchOpen = true;
            this.playTweenBench.Play(true);
        }

        private void CloseBench()
        {
            if (!this.isBenchOpen)
            {
                return;
            }

            this.isBenchOpen = false;
            this.playTweenBench.Play(false);
        }

        private void ToggleBench()
        {
            if (this.isBenchOpen == false)
            {
                this.OpenBench();
            }
            else
            {
                this.CloseBench();
            }
        }

        /// <summary>
        /// Clears any pending selection and its pulse and flashing, leaves position-change mode,
        /// closes the bench, and plays the back button's tweens in reverse with input guarded.
        /// </summary>
        private void CancelPositionChange()
        {
            if (this.Select.Card)
            {
                this.StopFlash();
                this.StopAnimeSelectCard();
                this.Select.Card = null;
            }
            this.isPositionChange = false;
            this.CloseBench();

            UIPlayTween[] playTweenList = this.Buttons.PositionChangeBack.GetComponents<UIPlayTween>();
            this.StartCoroutine(playTweenList.CoPlayTemporaryAllInputGuard(null, false));
        }

        public void HideForRentalRegister()
        {
            // The four child widgets are found by name on every call, so renaming them in the
            // prefab breaks both this method and ShowForRentalRegister.
            UIWidget sideBar = UnityExtention.Find<UIWidget>(this.gameObject, "Sidebar");
            this.sidebarAlpha = sideBar.alpha;
            sideBar.alpha = 0.0f;
            UIWidget member = UnityExtention.Find<UIWidget>(this.gameObject, "Starting_Member");
            this.startingMemberAlpha = member.alpha;
            member.alpha = 0;
            UIWidget bench = UnityExtention.Find<UIWidget>(this.gameObject, "Bench");
            this.benchAlpha = bench.alpha;
            bench.alpha = 0;
            UIWidget buttons = UnityExtention.Find<UIWidget>(this.gameObject, "Button");
            this.buttonAlpha = buttons.alpha;
            buttons.alpha = 0;
        }

        /// <summary>
        /// Puts back the alphas saved by HideForRentalRegister, looking the same four children up
        /// by name.
        /// </summary>
        public void ShowForRentalRegister()
        {
            UIWidget sideBar = UnityExtention.Find<UIWidget>(this.gameObject, "Sidebar");
            sideBar.alpha = this.sidebarAlpha;
            UIWidget member = UnityExtention.Find<UIWidget>(this.gameObject, "Starting_Member");
            member.alpha = this.startingMemberAlpha;
            UIWidget bench = UnityExtention.Find<UIWidget>(this.gameObject, "Bench");
            bench.alpha = this.benchAlpha;
            UIWidget buttons = UnityExtention.Find<UIWidget>(this.gameObject, "Button");
            buttons.alpha = this.buttonAlpha;
        }

        private IEnumerator CoLoadBackgroundAtlas()
        {
            // The task is created before the first yield, so a CoOpen that starts during the load
            // waits on this instance.
            this.loadBackgroundTask = new SimpleTask();
            string atlasName = this.backgroundAtlasName[team.CurrentTeam];
            yield return MonoBehaviourSingleton<AtlasManager>.Instance.Load(atlasName);
            this.BackgroundAtlas = MonoBehaviourSingleton<AtlasManager>.Instance.GetLoadedAtlas(atlasName);
            // A missing atlas is reported as an error on the task, but the task is still marked
            // done, so CoOpen doesn't block forever.
            this.loadBackgroundTask.IsError = (this.BackgroundAtlas == null);
            this.loadBackgroundTask.IsDone = true;

            if (this.BackgroundAtlas != null)
            {
                this.Widgets.Background.atlas = this.BackgroundAtlas;
                // The first sprite in the loaded atlas becomes the background.
                this.Widgets.Background.spriteName = this.BackgroundAtlas.spriteList[0].name;
            }
        }

        private void unloadBackgroundAtlas()
        {
            if (this.BackgroundAtlas != null && this.backgroundAtlasName != null)
            {
                // The name is rebuilt from team.CurrentTeam, so team must still be the same one
                // that chose the atlas at load time.
                string atlasName = this.backgroundAtlasName[team.CurrentTeam];
                if (MonoBehaviourSingleton<AtlasManager>.IsExist == true)
                {
                    MonoBehaviourSingleton<AtlasManager>.Instance.UnLoad(atlasName);
                }
                this.BackgroundAtlas = null;
            }
        }

        private void OpenEntrustedTeamOrganization()
        {
            SeHandler.Play(SystemSeID.Click);
            this.StartCoroutine(this.CoOpenEntrustedTeamOrganization());
        }

        /// <summary>
        /// Works on a deep copy, so edits in the entrusted scene don't touch the held team until a
        /// cue brings a result back. It fetches any missing player lists into the copy. If a list
        /// ends up null after a failed request or a late-night interrupt, it stops without opening
        /// anything. Otherwise it closes the bench and pushes the entrusted scene with its decide
        /// and close handlers.
        /// </summary>
        private IEnumerator CoOpenEntrustedTeamOrganization()
        {
            if(entrustedTarget == null)
            {
                entrustedTarget = new EntrustedTargetParam();
                entrustedTarget.entrustedSetting = new Zentenix.EntrustedTeamOrganizationDefines.EntrustedSetting();
            }

            entrustedTarget.currentTeamInfo = (TeamOrganizationInfo)DeepCopyUtils.DeepCopy(team);
            
            // The fetch coroutines write straight into entrustedTarget.currentTeamInfo, and set a
            // list to null to signal failure.
            yield return this.StartCoroutine(CoRequestGetAllPlayers(entrustedTarget));
            if (entrustedTarget.currentTeamInfo.PitcherList == null)
            {
                yield break;
            }
            if (entrustedTarget.currentTeamInfo.FielderList == null)
            {
                yield break;
            }
            this.CloseBench();
            AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
            if (appUISystem != null)
            {
                EntrustedTeamOrganizationSceneManager sceneManager
                    = EntrustedTeamOrganizationSceneManager.CreateSceneManager(null, entrustedTarget);
                // The decide handler posts a temporary result, while the close handler posts the
                // final result or the untouched copy.
                sceneManager.decideHandler += this.DecideEntrustedTeamOrganization;
                sceneManager.closeHandler += this.CloseEntrustedTeamOrganization;
                appUISystem.AddUIScene(sceneManager);
            }
        }

        /// <summary>
        /// Refetches pitchers when the list is null or has fewer than 11 entries, and fielders when
        /// the list is null or has fewer than 14. The fetches run one after the other.
        /// </summary>
        private IEnumerator CoRequestGetAllPlayers(EntrustedTargetParam target)
        {
            if (target.currentTeamInfo.PitcherList == null
                || target.currentTeamInfo.PitcherList.Count < 11)
            {
                yield return this.StartCoroutine(this.CoRequestGetPitcherList(target));
            }
            if (target.currentTeamInfo.FielderList == null
                || target.currentTeamInfo.FielderList.Count < 14)
            {
                yield return this.StartCoroutine(this.CoRequestGetFielderList(target));
            }
        }

        /// <summary>
        /// GvG uses the event-specific pitcher request. Other battle types use the mini list, with
        /// the flag set to 1 only for ShunkanTraining. The response callback fills the copy. A
        /// failed request, or a LateAtNight daily result, sets the pitcher list to null to stop the
        /// caller. A DayChange result applies the stored response again.
        /// </summary>
        private IEnumerator CoRequestGetPitcherList(EntrustedTargetParam target)
        {
            var worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
            int isIncludedSlumpPlayer = (worker != null && worker.Team.CurrentTeam == (int)CommonDefine.GameBattleType.ShunkanTraining) ? 1 : 0;
            ProtocolServiceBridge bridge;

            if (worker.Team.CurrentTeam == (int)CommonDefine.GameBattleType.GvG)
            {
                bridge = new ProtocolServiceBridge(ProtocolCommon.GetGvgPitchers(worker.Team.Gvg.EventId, res =>
                {
                    target.currentTeamInfo.UpdatePitcherList(res);
                }));
            }
            else
            {
                bridge = new ProtocolServiceBridge(ProtocolCommon.GetMiniPitchersList(isIncludedSlumpPlayer, res =>
                {
                    target.currentTeamInfo.UpdatePitcherList(res);
                }, true));
            }
            yield return this.WaitTask(bridge.service);
            if (bridge.service.isSuccess == false)
            {
                target.currentTeamInfo.PitcherList = null;
                yield break;
            }
            // After a successful request, the daily-process check decides whether to keep, reapply
            // or discard the data.
            var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
            yield return this.WaitTask(task);
            var dailyProcess = (TeamOrganizationSceneWorker.DailyProcess)(int)task.Result;
            if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.DayChange)
            {
                if (worker.Team.CurrentTeam == (int)CommonDefine.GameBattleType.GvG)
                {
                    target.currentTeamInfo.UpdatePitcherList(bridge.service.responseObject as GetGvgPitchers.Response);
                }
                else
                {
                    target.currentTeamInfo.UpdatePitcherList(bridge.service.responseObject as GetMiniPitchersList.Response);
                }
            }
            else if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
            {
                target.currentTeamInfo.PitcherList = null;
                yield break;
            }
            yield break;
        }

        /// <summary>
        /// Mirrors CoRequestGetPitcherList for fielders, with the same GvG split, failure nulling
        /// and daily-process handling, but writing FielderList.
        /// </summary>
        private IEnumerator CoRequestGetFielderList(EntrustedTargetParam target)
        {
            var worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
            int isIncludedSlumpPlayer = (worker != null && worker.Team.CurrentTeam == (int)CommonDefine.GameBattleType.ShunkanTraining) ? 1 : 0;
            ProtocolServiceBridge bridge;
            
            if (worker.Team.CurrentTeam == (int)CommonDefine.GameBattleType.GvG)
            {
                bridge = new ProtocolServiceBridge(ProtocolCommon.GetGvgFielders(worker.Team.Gvg.EventId, res =>
                {
                    target.currentTeamInfo.UpdateFielderList(res);
                }));
            }
            else
            {
                bridge = new ProtocolServiceBridge(ProtocolCommon.GetMiniFieldPlayersList(isIncludedSlumpPlayer, res =>
                {
                    target.currentTeamInfo.UpdateFielderList(res);
                }, true));
            }
            yield return this.WaitTask(bridge.service);
            if(bridge.service.isSuccess == false)
            {
                target.currentTeamInfo.FielderList = null;
                yield break;
            }
            var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
            yield return this.WaitTask(task);
            var dailyProcess = (TeamOrganizationSceneWorker.DailyProcess)(int)task.Result;
            if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.DayChange)
            {
                if (worker.Team.CurrentTeam == (int)CommonDefine.GameBattleType.GvG)
                {
                    target.currentTeamInfo.UpdateFielderList(bridge.service.responseObject as GetGvgFielders.Response);
                }
                else
                {
                    target.currentTeamInfo.UpdateFielderList(bridge.service.responseObject as GetMiniFieldPlayersList.Response);
                }
            }
            else if (dailyProcess == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
            {
                target.currentTeamInfo.FielderList = null;
                yield break;
            }
            yield break;
        }

        /// <summary>
        /// A close that carries an EntrustedResult posts it as the decided organization. Any other
        /// close posts the unchanged copy as a temporary decision.
        /// </summary>
        private void CloseEntrustedTeamOrganization(object sender, object args)
        {
            EntrustedResult result = args as EntrustedResult;
            if( result != null )
            {
                this.PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.DecideRandomOrganization).With(result.organizedTeamInfo));
            }
            else
            {
                this.PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.TempDecideRandomOrganization).With(entrustedTarget.currentTeamInfo));
            }
        }

        /// <summary>
        /// Posts the organized team only as a temporary decision. Args that aren't an
        /// EntrustedResult are ignored.
        /// </summary>
        private void DecideEntrustedTeamOrganization(object sender, object args)
        {
            EntrustedResult result = args as EntrustedResult;
            if( result != null )
            {
                this.PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.TempDecideRandomOrganization).With(result.organizedTeamInfo));
            }
        }
    }
}
