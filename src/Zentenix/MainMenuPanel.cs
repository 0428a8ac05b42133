/*
 * Runs the main menu screen. Awake finds optional child widgets by name, Start wires the buttons,
 * and after that the panel changes mostly in response to MainMenuCue messages, which OnReceivedCue
 * routes through a callback table to handlers. Those handlers read the ApplicationModel singleton
 * and redraw badges, gauges, tickers, the pennant bar, event buttons and the last scouted player.
 * Button taps travel the other way, as FuncButton or SideBarButton cues posted for other
 * listeners, while the side bar, the power-up sub-menu and the beginners league scene keep their
 * state here. Several fields are shared across calls: mainTarget and mainOpen steer the player
 * image cross-fade, co and retC track the interleague flashing coroutine, Update polls
 * bonusScoutEndTime each frame, and eventEndIconList remembers which event-end badges are on.
 * Awake must fill the pop-up objects and the event-end table before any update cue arrives, and
 * input stays blocked from Start until the Operational cue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using static Zentenix.Define.TutorialScenario;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Quest;

namespace Zentenix
{
    /// <summary>
    /// メインメニューパネルクラス
    /// </summary>
    public class MainMenuPanel : UIElement, ICueReceiver<MainMenuCue>
    {
        /// <summary>
        /// Scroll speed given to all three SS ticker marquees that SettingSSClassInfo sets up.
        /// </summary>
        private const float ssMarqueeSpeed = 0.2f;
		/// <summary>
		/// The value of ApplicationModel.beginnersLeagueState at which UpdateFrontMenu hides the
		/// beginners league panel. The only other state value the code tests is 0, in OnClickFunc,
		/// which selects the entry flow.
		/// </summary>
		private const int beginnersLeagueStateComplete = 2;

		/// <summary>
		/// Serialized references to the function buttons. DreamScout, Tournament, OwnerGuild and
		/// BeginnersLeagueButton are replaced at runtime when Awake or Start finds their child
		/// objects. OnClickFunc compares every field here except Open against UIButton.current.
		/// </summary>
		[Serializable]
		public class ButtonGroup
		{
			/// <summary>
			/// Holds the UIPlayTween components that OpeningStart plays for the opening animation.
			/// It is not wired to OnClickFunc, and Start and OpeningReady rewind its tweens before
			/// an opening.
			/// </summary>
			public UIButton Open;
			/// <summary>
			/// Closes the power-up sub-menu. ClosePowerUpMenu replays this button's own UIPlayTween
			/// components after the scroll view's close animation.
			/// </summary>
			public UIButton PowerUpMenuClose;
			public UIButton Scout;
			public UIButton OrderChange;
			public UIButton PowerUp;
			public UIButton HomeTown;
			public UIButton Shop;
			public UIButton ExciteMatch;
			public UIButton YpScout;
			public UIButton Skill;
			public UIButton Traning;
			public UIButton StudyAbroad;
			public UIButton Support;
			public UIButton Original;
			public UIButton Trade;
			public UIButton Contract;
			public UIButton FreeAgent;
			public UIButton FanClub;
			public UIButton Revival;
			public UIButton Pennant;
			public UIButton Present;
			public UIButton EventEffect;
			public UIButton Quest;
			public UIButton QuestRookie;
			public UIButton BeginnersLeagueButton;
			public UIButton Friend;
			/// <summary>
			/// Full-area tap target that posts the same HomeTown cue as the HomeTown button.
			/// OpeningReady and LeaveTopScreen hide it, and OpeningStart shows it again once the
			/// opening tweens end.
			/// </summary>
			public UIButton HomeTownArea;
			public UIButton DreamScout;
            public UIButton OwnerGuild;
            public UIButton Tournament;
        }
		public ButtonGroup Buttons;

		/// <summary>
		/// Status widgets on or beside each function button. UpdatePowerUpMenu switches InfoIcon on
		/// the power-up entries through the sprite's enabled flag, while the OrderChange, HomeTown
		/// and ExciteMatch icons are switched by activating their GameObject.
		/// </summary>
		[Serializable]
		public class FunctionWidgetGroup
		{
			[Serializable]
			public class ScoutWidgets
			{
				/// <summary>
				/// Red bonus band on the scout button. Update hides it once the home town timer
				/// passes bonusScoutEndTime.
				/// </summary>
				public UIPanel BonusPanel;
                public GameObject ApPanel;
                public UIProgressBarExtension ApBar;
                public GameObject ApMax;
                public GameObject DreamScout;
			}
			/// <summary>
			/// Tournament button parts. Awake refills every field from children of
			/// Panel_Button_Tournament. Each tournament update turns off all four state objects and
			/// then turns exactly one back on.
			/// </summary>
			[Serializable]
			public class TournamentWidgets
			{
                public GameObject Count;
                public UILabel CountLabel;
                public GameObject Closed;
                public GameObject Inplay;
                public GameObject Entry;
                public GameObject Result;
            }
			[Serializable]
			public class OrderChangeWidgets
			{
				public UILabel Cost;
				public UISprite InfoIcon;
			}
			[Serializable]
			public class PowerUpWidgets
			{
				public UISprite InfoIcon;
			}
			[Serializable]
			public class HomeTownWidgets
			{
				public UISprite InfoIcon;
				/// <summary>
				/// Fill ratio is mp / maxmp, written by both OnReceivedCue_UpdatePointInfo and
				/// UpdateFrontMenu. For example, 30 of 60 MP gives 0.5.
				/// </summary>
				public UIProgressBarExtension MPBar;
				public GameObject MPMax;
				/// <summary>
				/// Training camp event widget. UpdateTrainingCampIcon shows it while the event is
				/// active or inside its end window.
				/// </summary>
				public GameObject TrainingCamp;
			}
			[Serializable]
			public class ExciteMatchWidgets
			{
				public UISprite InfoIcon;
				/// <summary>
				/// Fill ratio is battlePoint / maxBattlePoint, taken from the UpdateTeamInfo cue.
				/// </summary>
				public UIProgressBarExtension BPBar;
				public GameObject BPMax;
				/// <summary>
				/// Event overlay on the excite match button. UpdateFrontMenu shows it while
				/// ApplicationModel.exciteEvent is true and skips it when it is unassigned.
				/// </summary>
				public GameObject EventExcite;
			}
			[Serializable]
			public class SkillWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class TraningWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class StudyAbroadWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class SupportWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class OriginalWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class TradeWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class ContractWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class FreeAgentWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class FanClubWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
			}
			[Serializable]
			public class RevivalWidgets
			{
				public UISprite InfoIcon;
				public UILabel Status;
				/// <summary>
				/// Revival background. UpdatePowerUpMenu shows it in the support room NONE state
				/// and hides it in ENABLED.
				/// </summary>
				public GameObject BG;
			}
			public ScoutWidgets Scout;
            public TournamentWidgets Tournament;
			public OrderChangeWidgets OrderChange;
			public PowerUpWidgets PowerUp;
			public HomeTownWidgets HomeTown;
			public ExciteMatchWidgets ExciteMatch;
			public SkillWidgets Skill;
			public TraningWidgets Traning;
			public StudyAbroadWidgets StudyAbroad;
			public SupportWidgets Support;
			public OriginalWidgets Original;
			public TradeWidgets Trade;
			public ContractWidgets Contract;
			public FreeAgentWidgets FreeAgent;
			public FanClubWidgets FanClub;
			public RevivalWidgets Revival;
			/// <summary>
			/// Start adds only the back sound to this button's onClick.
			/// </summary>
			public UIButton CloseButton;
			/// <summary>
			/// News ticker. OnReceivedCue_UpdateNews sets its text, with defaultTelop as the
			/// fallback. UpdateFrontMenu starts it when it is not already moving, and OpeningReady
			/// resets its position.
			/// </summary>
			public UIMarquee Telop;
		}
		public FunctionWidgetGroup FunctionWidgets;

		/// <summary>
		/// Side bar controls. All twelve route to OnClickSideBar: Open toggles the bar, Close and
		/// OutArea close it, and each remaining entry posts its own SideBarButton cue.
		/// </summary>
		[Serializable]
		public class SideBarGroup
		{
			public UIButton Open;
			public UIButton Close;
			/// <summary>
			/// Invisible tap-catcher behind the open side bar. It turns on when the bar opens and
			/// off on each close path.
			/// </summary>
			public UIButton OutArea;
			public UIButton ClubInfo;
			public UIButton QuestAchievement;
			public UIButton Friend;
			public UIButton OffcialWeb;
			public UIButton Option;
			public UIButton EventLog;
			public UIButton ReturnTitle;
            /// <summary>
            /// OnClickSideBar disables it on tap, and OpeningStart enables it again.
            /// </summary>
            public UIButton News;
            public UIButton ItemInventory;
        }
		public SideBarGroup SideBar;

		/// <summary>
		/// Badges on the information button row. UpdateInformationIcon redraws them and then
		/// repositions Grid.
		/// </summary>
		[Serializable]
		public class InfomationsGroup
		{
			[Serializable]
			public class CounterIcon
			{
				/// <summary>
				/// One badge. Icon is the badge itself, and Counter's parent object is the number
				/// bubble, which UpdateInformationIcon toggles separately for the Quest and
				/// QuestRookie entries.
				/// </summary>
				public GameObject Icon;
				public UILabel Counter;
			}
			public CounterIcon Event;
			public CounterIcon Quest;
			public CounterIcon QuestRookie;
			public CounterIcon Friend;
			public CounterIcon Present;
			public CounterIcon Info;
			public UIGrid Grid;

			/// <summary>
			/// Start assigns this from DAILY_QUEST_CLEAR_ICON_PATH, replacing any inspector value.
			/// UpdateQuestDailyClearIcon then shows it for a counted-down time.
			/// </summary>
			public GameObject QuestDailyClearIcon;
		}
		public InfomationsGroup Infomations;

		/// <summary>
		/// Pennant summary widgets that UpdatePennantBar fills from teamInfo and nextGameInfo.
		/// </summary>
		[Serializable]
		public class PennantBarGroup
		{
			public UISprite LeagueSprite;
			public UILabel TotalScoreLabel;
			public UILabel RemainingGameLabel;
			public UILabel MagicLabel;
			public UILabel RankingLabel;
			public UILabel InterleagueRankLabel;
			public UILabel PennantStatusLabel;
			public UIWidget[] VSTeamLogoPlace = new UIWidget[3];
			public UITexture[] VSTeamLogo = new UITexture[3];
			public UISprite RankingBGSprite;
			/// <summary>
			/// Rank movement backgrounds, indexed by Util.CheckRankupAndRankdown's result plus one.
			/// UpdatePennantBar activates at most one of them.
			/// </summary>
			public GameObject[] RankingBG;
			public UILabel NextGameTime;
			/// <summary>
			/// Runs CoFlashingParamLabel over FlashLabels while an interleague rank is shown. When
			/// that rank disappears, FlashHideLabels are hidden and BeforeTweenPlay resets the
			/// flash.
			/// </summary>
			public PlayerParameterFlashing Flash;
			public List<UILabel> FlashLabels;
			public List<UILabel> FlashHideLabels;
		}
		public PennantBarGroup PennantBar;

		/// <summary>
		/// Display for the last scouted player. CoPlayerImageSet gives new images to PlayerTexture
		/// and PlayerTextureSub in turn, and writes one stat into each Params label.
		/// </summary>
		[Serializable]
		public class PlayerImageGroup
		{
			public GameObject ProfileObj;
			public GameObject ImageObj;
			public GameObject PitcherCap;
			public GameObject BatterCap;
			public UILabel[] Params;
			public UILabel Name;
			public UITexture PlayerTexture;
			public UITexture PlayerTextureSub;
		}
		public PlayerImageGroup PlayerImage;
		/// <summary>
		/// Public, but Start replaces it with the Panel_Beginners_League child. UpdateFrontMenu
		/// calls SetActive on it directly, so that child must exist once menu updates begin.
		/// </summary>
		public GameObject BeginnersLeagueRootGameObject;

		/// <summary>
		/// Rookie quest banner. It shares a slot with the tournament button, and outside the
		/// tutorial UpdateFrontMenu shows exactly one of the two.
		/// </summary>
		[Serializable]
		public class QuestBannerItem
		{
			public GameObject Root;
			public GameObject SecretaryImage;
			public UILabel Count;
			public UIMarquee Marquee;
		}
		public QuestBannerItem QuestBanner;

		/// <summary>
		/// Scroll hints for the sub-menu. The limit callbacks that Start assigns on
		/// subMenuScrollView toggle them, and either may be left unassigned.
		/// </summary>
		public GameObject LeftArrow;
		public GameObject RightArrow;
		/// <summary>
		/// Power-up sub-menu scroller. Its open and close animations run as coroutines on this
		/// panel, while its open flag, IsOpenScrollView, is static on SubMenuScrollView.
		/// </summary>
		public SubMenuScrollView subMenuScrollView;
		/// <summary>
		/// Start wraps this in m_pennantHelpButton, and SetPennantHelp later changes that wrapper's
		/// help page.
		/// </summary>
		public GameObject PennantHelpButton;

		// -----------------------------------------------------       MonoBehaviour

		void Awake()
		{
			// The UIElement setup runs first. Everything after it resolves children by name, and
			// optional panels are null-checked before their parts are read.
			base.Awake();

			// Unlike the guarded lookups below, the medal button and its Label child are
			// dereferenced at once, so both must exist under this panel for Awake to finish.
			pennantMedalButton = UnityExtention.FindChild(gameObject, "Button_Pennant_Medal", true);
			pennantMedalNumLabel = UnityExtention.FindChild(pennantMedalButton, "Label", true).GetComponent<UILabel>();
			// These three labels are cached for UpdateTrainingCampIcon and
			// OnReceivedCue_UpdateTrainerNum. They stay null when the panel is absent, and both of
			// those methods check for that.
			trainingCampButton = UnityExtention.FindChild(gameObject, "Panel_Event_Training_Camp", true);
			if (trainingCampButton != null){
				trainingCampNum1Label = UnityExtention.FindChild(trainingCampButton, "Label_Num1", true).GetComponent<UILabel>();			
				trainingCampNum2Label = UnityExtention.FindChild(trainingCampButton, "Label_Num2", true).GetComponent<UILabel>();
				trainingCampSlashLabel = UnityExtention.FindChild(trainingCampButton, "Label_Slash", true).GetComponent<UILabel>();
			}
			dreamScoutObject = UnityExtention.FindChild(gameObject, "Panel_Button_Dream_Scout", true);
			if (dreamScoutObject != null){
                // Passing true lets the lookup also return a button on an inactive child.
                Buttons.DreamScout = dreamScoutObject.GetComponentInChildren<UIButton>(true);
                GameObject apObject = UnityExtention.FindChild(dreamScoutObject, "AP", true);
                if (apObject != null)
                {
                    // The AP gauge is read only if the AP child exists. Otherwise dreamScoutApBar
                    // stays null.
                    dreamScoutApBar = apObject.GetComponent<UIProgressBarExtension>();
                }
                dreamScoutApMaxIcon = UnityExtention.FindChild(dreamScoutObject, "Icon_Max", true);
                // The panel's TweenAlpha provides the fade-in that
                // OnReceivedCue_UpdateDreamScoutMenu replays each time the panel becomes visible
                // again.
                dreamScoutTweener = dreamScoutObject.GetComponent<TweenAlpha>();
                // The fade tween is reset before the object is hidden, so the first PlayForward
                // starts from transparent.
                dreamScoutTweener.ResetToBeginning();
                dreamScoutObject.SetActive(false);
            }

			tournamentObject = UnityExtention.FindChild(gameObject, "Panel_Button_Tournament", true);
            if (tournamentObject != null)
            {
                // Every tournament part is looked up here, replacing inspector values. Label_Count
                // is dereferenced directly, so it must exist whenever Panel_Button_Tournament
                // does.
                Buttons.Tournament = tournamentObject.GetComponentInChildren<UIButton>(true);
                FunctionWidgets.Tournament.Closed = UnityExtention.FindChild(tournamentObject, "Closed", true);
                FunctionWidgets.Tournament.Inplay = UnityExtention.FindChild(tournamentObject, "Inplay", true);
                FunctionWidgets.Tournament.Entry = UnityExtention.FindChild(tournamentObject, "Entry", true);
                FunctionWidgets.Tournament.Result = UnityExtention.FindChild(tournamentObject, "Result", true);
                FunctionWidgets.Tournament.Count = UnityExtention.FindChild(tournamentObject, "Count", true);
                FunctionWidgets.Tournament.CountLabel = UnityExtention.FindChild(tournamentObject, "Label_Count", true).GetComponent<UILabel>();

                // The tournament button starts hidden. UpdateFrontMenu decides its visibility once
                // data arrives.
                NGUITools.SetActive(tournamentObject, false);
            }

			// The owner guild button is found by path and hidden. SetGuildButton later decides
			// whether to show it.
			var ownerGuild = UnityExtention.FindChildPath(gameObject, "Panel_Owner_Guild/Button_Owner_Guild");
            if (ownerGuild != null)
			{
				Buttons.OwnerGuild = ownerGuild.GetComponent<UIButton>();
				Buttons.OwnerGuild.gameObject.SetActive(false);
			}

            // Pennant/Label_Caption_2 becomes pennantNextGameLabel, which UpdateFrontMenu hides
            // while the schedule is updating.
            var pennant = UnityExtention.FindChildPath(gameObject, "Pennant/Label_Caption_2");
			if (pennant != null)
			{
				pennantNextGameLabel = pennant.GetComponent<UILabel>();
			}

            // These run last, so the pop-up fields and the event-end table are filled before Start
            // and before any cue handler uses them.
            SetupPopupObjects();
            SetupEventEndIconList();
        }

        void Start()
        {
            // The scroll view reports reaching either end through these callbacks. Each receives a
            // bool that shows or hides the matching arrow.
            subMenuScrollView.isLeftLimitAction = ChangeSubMenuLeftAllowActive;
            subMenuScrollView.isRightLimitAction = ChangeSubMenuRightAllowActive;

			// mainTarget true means the first scouted image goes into PlayerTexture. mainOpen
			// stays false until the opening animation starts.
			mainTarget = true;
			mainOpen = false;

			// One UIPlayTween is added at runtime and reused for every scouted image.
			// includeChildren and resetOnPlay make each play restart all tweens under ImageObj.
			playTween = gameObject.AddComponent<UIPlayTween>();
			// Tween group 10 is the initial group. CoPlayerImageSet switches between 10 and 11 for
			// each new image.
			playTween.tweenGroup = 10;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
			playTween.tweenTarget = PlayerImage.ImageObj;

            // Fallback ticker text, used when an UpdateNews cue carries a null parameter.
            defaultTelop = GetText(TextId.COMM_MAIN_UNDER_TEXT);
            // From here the panel receives MainMenu cues. OnDestroy removes the registration.
            AddCueReceiver(Cue.Stream.MainMenu, this);

			// The button is taken only when the child exists, but Buttons.BeginnersLeagueButton
			// goes into buttonGroup1 and buttonGroup2 either way.
			BeginnersLeagueRootGameObject = UnityExtention.FindChild(gameObject, "Panel_Beginners_League", true);
			if (BeginnersLeagueRootGameObject != null)
			{
				Buttons.BeginnersLeagueButton = BeginnersLeagueRootGameObject.GetComponentInChildren<UIButton>();
			}

            //スカウト画面の赤帯を取得
            scoutBonusObject = UnityExtention.FindChild(Buttons.Shop.gameObject, "Panel_Bonus", true);
            // Both scout bands are children of the Shop button. UpdateFrontMenu shows at most one
            // of them, and the bonus band wins when both apply.
            scoutSpecialObject = UnityExtention.FindChild(Buttons.Shop.gameObject, "Special_Scout", true);

            //新商品ありアイコンを取得
            shopNewIcon = UnityExtention.FindChild(Buttons.Shop.gameObject, "Icon_Info 2", true);

            //ヘルプ
            EventDelegate.Add(FunctionWidgets.CloseButton.onClick, () =>
            {
                // This back sound is the only handler the close button gets here.
                SeHandler.Instance.Play((int)CommonDefine.Sound.Se.COMMON_BACK);
            });

			// This array is built after Awake and the lookup above because they reassign
			// DreamScout, OwnerGuild, Tournament and BeginnersLeagueButton. An array built earlier
			// would keep the old references.
			UIButton[] buttonGroup1 = new[]
			{
				Buttons.PowerUpMenuClose, Buttons.Scout, Buttons.OrderChange, Buttons.HomeTown, Buttons.Shop, Buttons.PowerUp,
				Buttons.ExciteMatch, Buttons.YpScout, Buttons.Skill, Buttons.Traning, Buttons.StudyAbroad, Buttons.Support,
				Buttons.Original, Buttons.Trade, Buttons.Contract, Buttons.FreeAgent, Buttons.FanClub, Buttons.Revival,
				Buttons.Pennant, Buttons.Present,Buttons.EventEffect, Buttons.Quest, Buttons.QuestRookie, Buttons.Friend,
                Buttons.HomeTownArea, Buttons.DreamScout,Buttons.OwnerGuild, Buttons.BeginnersLeagueButton, Buttons.Tournament
            };
			// Every function button routes through OnClickFunc, which reads UIButton.current. A
			// button added here also needs a branch there.
			UIButtonDelegater.DelegateAddAll(OnClickFunc, buttonGroup1);

			// These six buttons end up with two handlers each: OnClickFunc from the group above,
			// and this decide sound.
			UIButton[] buttonGroup2 = new[]
			{
				Buttons.Present, Buttons.EventEffect, Buttons.Quest, Buttons.QuestRookie, Buttons.Friend, Buttons.BeginnersLeagueButton,
			};
			// Only these buttons get the decide sound here. The others play their sound elsewhere.
			UIButtonDelegater.DelegateAddAll(() =>
			{
				SeHandler.Instance.Play((int)CommonDefine.Sound.Se.COMMON_DECIDE);
			}, buttonGroup2);

			UIButton[] buttonGroup3 = new[]
			{
				SideBar.Open, SideBar.Close, SideBar.OutArea, SideBar.ClubInfo, SideBar.QuestAchievement,
				SideBar.Friend, SideBar.OffcialWeb, SideBar.Option, SideBar.EventLog, SideBar.ReturnTitle,
                SideBar.News, SideBar.ItemInventory
			};
			// Every side bar button, including the open and close toggles, shares OnClickSideBar,
			// which tells them apart through UIButton.current.
			UIButtonDelegater.DelegateAddAll(OnClickSideBar, buttonGroup3);

			// Rewinds the opening tweens so the first OpeningStart plays them from the beginning.
			// OpeningReady repeats this before later openings.
			Buttons.Open.gameObject.ResetToBeginning();

			// In CBT builds the contract button is disabled and its icon tinted grey at RGB 128,
			// while its click handler stays attached.
			if (SystemSetting.IsCBTVersion)
			{
				Buttons.Contract.isEnabled = false;
				var icon = UnityExtention.FindChild<UISprite>(Buttons.Contract.gameObject, "Icon", true);
                icon.color = new Color32(128, 128, 128, 255);
			}

            // The help button is optional. Without it, no wrapper is created.
            if (PennantHelpButton != null)
            {
                m_pennantHelpButton = new AppUIHelpButton( PennantHelpButton );
            }

			// The daily quest clear icon starts hidden. UpdateQuestDailyClearIcon shows it when it
			// receives a positive remaining time.
			Infomations.QuestDailyClearIcon =  UnityExtention.FindChildPath(gameObject, DAILY_QUEST_CLEAR_ICON_PATH);
			if (Infomations.QuestDailyClearIcon != null)
			{
				NGUITools.SetActive(Infomations.QuestDailyClearIcon, false);
			}
		    // Passing false hides the SS ticker before any team info is examined.
		    SettingSSClassInfo(false);

            // Sets up the medal button once from whatever pennantMedalInfo the model holds now.
            // Each UpdatePennantBar sets it up again.
            SetPennantMedalButton();

			// イメージオブジェクトheightが大きいため、表示です切り替えで隠れるように、セット時に切り替える
			PlayerImage.ProfileObj.SetActive(false);

			// Input stays off until the Operational cue arrives.
			AllowInput = false;

            // Both notification texts are read once here and reused for every BP and AP
            // notification this panel schedules.
            notificationBpMessage = GetText(TextId.OPTION_NOTICE_BP_RECOVERY);
            notificationApMessage = GetText(TextId.OPTION_NOTICE_AP_RECOVERY);
		}

        /// <summary>
        /// Path under this panel to the daily quest clear icon, resolved once in Start.
        /// </summary>
        private readonly string DAILY_QUEST_CLEAR_ICON_PATH = "Information_Button/Grid/Button_Quest_Achievement/parent/parent/Clear";

        /// <summary>
        /// Checks each frame whether the bonus scout band has expired. A bonusScoutEndTime of 0
        /// turns the check off. Once the home town timer reaches the stored time, the band is
        /// hidden and the time is cleared, so this happens once per bonus.
        /// </summary>
        private void Update()
        {
            //1フレーム遅延でスカウト画面に行くと演出を見なくても赤帯が消えてしまう為、秒数監視をし、終了したら非表示
            if (0f < bonusScoutEndTime && bonusScoutEndTime <= VariableSpeedTime.HomeTownTimer())
            {
                NGUITools.SetActive(FunctionWidgets.Scout.BonusPanel.gameObject, false);
                bonusScoutEndTime = 0f;
            }
        }

		/// <summary>
		/// Unregisters from the cue stream after the base teardown, then drops the two texture
		/// references held in PlayerImage.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
		    RemoveCueReceiver(this);

            PlayerImage.PlayerTexture = null;
			PlayerImage.PlayerTextureSub = null;
        }

		// -----------------------------------------------------       public

		public void OnReceivedCue(MainMenuCue cue)
        {
            // The cue table is built on the first cue, not in Awake, so the handlers are bound
            // only once.
            if (callBackTable == null)
            {
                // Each id maps to one handler. The UpdateTrainingCampIcon entry unboxes the cue
                // parameter as a bool, so that cue must carry one. The other handlers either
                // ignore the parameter or cast it to their own type.
                callBackTable = new Cue.CallBackTable<MainMenuCue>
                {
                    { MainMenuCue.Id.OpeningReady,                          OnReceivedCue_OpeningReady                      },
                    { MainMenuCue.Id.OpeningStart,                          OnReceivedCue_OpeningStart                      },
                    { MainMenuCue.Id.UpdateMenu,                            OnReceivedCue_UpdateMenu                        },
                    { MainMenuCue.Id.UpdatePowerUpMenu,                     OnReceivedCue_UpdatePowerUpMenu                 },
                    { MainMenuCue.Id.UpdateInfoIcon,                        OnReceivedCue_UpdateInfoIcon                    },
					{ MainMenuCue.Id.UpdatePointInfo,                       OnReceivedCue_UpdatePointInfo                   },
                    { MainMenuCue.Id.UpdateTeamInfo,                        OnReceivedCue_UpdateTeamInfo                    },
                    { MainMenuCue.Id.UpdateNews,                            OnReceivedCue_UpdateNews                        },
                    { MainMenuCue.Id.UpdateSuccessPlayer,                   OnReceivedCue_UpdateSuccessPlayer               },
                    { MainMenuCue.Id.EmptySuccessPlayer,                    OnReceivedCue_EmptySuccessPlayer                },
                    { MainMenuCue.Id.StartTutorial,                         OnReceivedCue_StartTutorial                     },
                    { MainMenuCue.Id.StartBeginnersLeagueAfterTutorial,     OnReceivedCue_StartBeginnersLeagueAfterTutorial },
                    { MainMenuCue.Id.LeaveTopScreen,                        OnReceivedCue_LeaveTopScreen                    },
                    { MainMenuCue.Id.Operational,                           OnReceivedCue_Operational                       },
					{ MainMenuCue.Id.UpdateCost,                            OnReceivedCue_UpdateCost                        },
                    { MainMenuCue.Id.UpdateTrainingCampIcon,                x => UpdateTrainingCampIcon((bool)x.parameter) },
					{ MainMenuCue.Id.ClosePowerUpMenu,                      OnReceivedCue_ClosePowerUpMenu					},
					{ MainMenuCue.Id.UpdatePennantMedalNum,                 OnReceivedCue_UpdatePennantMedalNum				},
                    { MainMenuCue.Id.UpdateDreamScoutMenu,                  OnReceivedCue_UpdateDreamScoutMenu              },
                    { MainMenuCue.Id.UpdateOwnerGuild,                 		OnReceivedCue_UpdateOwnerGuild                  },
					{ MainMenuCue.Id.UpdateTrainerNum,                      OnReceivedCue_UpdateTrainerNum                  },
                    { MainMenuCue.Id.UpdateTournamentButton,                OnReceivedCue_UpdateTournamentData              },
                };
            }
            // Execute passes the cue to the handler registered for its id in the table above.
            callBackTable.Execute(cue);
        }

		/// <summary>
		/// Refreshes only the current trainer count from hometownInfo. UpdateTrainingCampIcon
		/// writes the maximum and the slash.
		/// </summary>
		private void OnReceivedCue_UpdateTrainerNum(MainMenuCue cue)
		{
			CampEventInfo trainingCampInfo = ApplicationModel.Instance.hometownInfo.campEventInfo;

			if(trainingCampNum1Label != null){
				trainingCampNum1Label.text = trainingCampInfo.trainerNum.ToString();
				trainingCampNum1Label.NoLocalize();
			}
		}

		/// <summary>
		/// Returns the panel to its pre-opening state. With mainOpen false, a scouted image that
		/// arrives now is set without playing its tween. The opening tweens are rewound, the home
		/// town tap area is hidden and taps are blocked.
		/// </summary>
		private void OnReceivedCue_OpeningReady(MainMenuCue cue)
		{
			FunctionWidgets.Telop.ResetPosition();
			mainOpen = false;
			Buttons.Open.gameObject.ResetToBeginning();

			NGUITools.SetActive(this.Buttons.HomeTownArea.gameObject, false);

			AllowInput = false;
		}

		private void OnReceivedCue_OpeningStart(MainMenuCue cue)
		{
			// The cue's task stays open until the opening tweens finish. The input guard blocks
			// taps while they play.
			cue.StartTask(this);

			// From here CoPlayerImageSet plays its cross-fade, the profile appears, and the News
			// entry accepts taps again.
			mainOpen = true;
			PlayerImage.ProfileObj.SetActive(true);
			SideBar.News.enabled = true;

			UIPlayTween[] playTweens = Buttons.Open.GetComponents<UIPlayTween>();
			StartCoroutine(playTweens.CoPlayTemporaryAllInputGuard(() =>
			{
				cue.FinishTask(this);
				
				//チュートリアル誘導
				TutorialUtility.NotifyGuideReady(GuideSequence.PRESENT, Buttons.Present.gameObject);
				TutorialUtility.NotifyGuideReady(GuideSequence.OPERATIONAL_COMPLETE, Buttons.OrderChange.gameObject);
				TutorialUtility.NotifyGuideReady(GuideSequence.SCROLL, null);
				TutorialUtility.NotifyGuideReady(GuideSequence.SHOW_SHOP, Buttons.Shop.gameObject);

                // The home town tap area comes back only after the opening animation, matching
                // OpeningReady, which hid it.
                NGUITools.SetActive(this.Buttons.HomeTownArea.gameObject, true);
            },
			true));
		}

		/// <summary>
		/// 情報更新
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_UpdateMenu(MainMenuCue cue)
		{
			// A full refresh in three steps. First the front menu buttons, then the pennant bar
			// (which also reruns the SS ticker and medal button setup), then the information
			// badges.
			UpdateFrontMenu();
			UpdatePennantBar();
			UpdateInformationIcon();
		}

		private void OnReceivedCue_UpdatePowerUpMenu(MainMenuCue cue)
		{
			// The parameter must be a GetStrengtheningMenuInfo.Response. The cast throws on any
			// other type.
			GetStrengtheningMenuInfo.Response info = (GetStrengtheningMenuInfo.Response)cue.parameter;

			UpdatePowerUpMenu(info);
		}


		/// <summary>
		/// 情報アイコン更新
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_UpdateInfoIcon(MainMenuCue cue)
        {
            UpdateInformationIcon();
        }

		/// <summary>
		/// ポイント情報を更新
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_UpdatePointInfo(MainMenuCue cue)
		{
			// The support room state comes from the cached StrengtheningMenuInfo, while the soul
			// count comes from this cue's PointInfo. The support label therefore picks up new
			// points without a new power-up menu response.
			PointInfo pointInfo = (PointInfo)cue.parameter;
			// MP
			FunctionWidgets.HomeTown.MPBar.extentionValue = (float)pointInfo.mp / pointInfo.maxmp;
			// MPMax is optional and appears once mp reaches or passes maxmp.
			if(FunctionWidgets.HomeTown.MPMax != null) NGUITools.SetActive(FunctionWidgets.HomeTown.MPMax, pointInfo.mp >= pointInfo.maxmp);

			// バベルタワー
			switch((CommonDefine.SupportRoomState)ApplicationModel.Instance.MainMenu.StrengtheningMenuInfo.supportRoomState)
			{
			// Only NONE and ENABLED are handled, so any other state leaves the support label
			// unchanged. Unusable text is drawn at 0.85 scale and normal text at full scale, as in
			// UpdatePowerUpMenu.
			case CommonDefine.SupportRoomState.NONE:
				FunctionWidgets.Support.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_UNUSABLE));
                FunctionWidgets.Support.InfoIcon.enabled = false;
				break;
			case CommonDefine.SupportRoomState.ENABLED:
				FunctionWidgets.Support.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_SUPPORT, 
					new Dictionary<TextWildCard, string>{{TextWildCard.POWERUP_MENU_SUPPORT_STATUS_BASEBALLSOUL, pointInfo.baseballsoul.ToString()}}));
                FunctionWidgets.Support.InfoIcon.enabled = false;
				break;
			}
		}

        /// <summary>
        /// チーム情報更新
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_UpdateTeamInfo(MainMenuCue cue)
		{
			// The BP gauge and the BP recovery notification are both driven from this TeamInfo.
			TeamInfo teamInfo = (TeamInfo)cue.parameter;

			// BP
			FunctionWidgets.ExciteMatch.BPBar.extentionValue = (float)teamInfo.battlePoint / teamInfo.maxBattlePoint;
			if(FunctionWidgets.ExciteMatch.BPMax != null) NGUITools.SetActive(FunctionWidgets.ExciteMatch.BPMax, teamInfo.battlePoint >= teamInfo.maxBattlePoint);

            // A null or empty remaining time cancels the BP notification. Any other value
            // reschedules it with the cached message.
            if(string.IsNullOrEmpty(teamInfo.battlePointRecovaryRemainingTime))
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset(LocalNotificationHelper.NotifyKey.BP);
            }
            else
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(LocalNotificationHelper.NotifyKey.BP, teamInfo.battlePointRecovaryRemainingTime, notificationBpMessage);
            }
        }

		void OnReceivedCue_UpdateCost(MainMenuCue cue)
		{
			// Reads the cost from the model's teamInfo, not from the cue.
			UpdateOrderChangeCost( ApplicationModel.Instance.teamInfo);
		}

		void OnReceivedCue_ClosePowerUpMenu(MainMenuCue cue)
		{
			// The power-up menu is closed only if it is open, which avoids replaying the close
			// animation.
			if(SubMenuScrollView.IsOpenScrollView){
				ClosePowerUpMenu();
			}
		}

		void OnReceivedCue_UpdatePennantMedalNum(MainMenuCue cue)
		{
			// The count is written back into pennantMedalInfo. SetPennantMedalButton runs on each
			// pennant bar update, and this keeps it showing the same number.
			int count = (int)cue.parameter;
			ApplicationModel.Instance.pennantMedalInfo.count = count;
			SetPennantMedalNum(count);
		}

		/// <summary>
		/// ニュース更新
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_UpdateNews(MainMenuCue cue)
        {
            // A null parameter restores the default ticker text cached in Start.
            FlowTextInfo flowTextInfo = (FlowTextInfo)cue.parameter;

            if (flowTextInfo != null)
            {
                FunctionWidgets.Telop.SetText(flowTextInfo.text, false, true);
            }
            else
            {
                FunctionWidgets.Telop.SetText(defaultTelop, false, true);
            }
        }

		/// <summary>
		/// 成功したスカウト後の選手の画像と能力をセットする
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_UpdateSuccessPlayer(MainMenuCue cue)
		{
			// The image load runs as a coroutine, so this handler returns before the texture
			// appears.
			var param = (MainMenuCue.SuccessPlayerParam)cue.parameter;
			StartCoroutine(CoPlayerImageSet(param));
		}

		/// <summary>
		/// 成功したスカウト後の選手の表示を初期化する
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_EmptySuccessPlayer(MainMenuCue cue)
		{
			EmptyPlayerImage();
		}

		/// <summary>
		/// Announces tutorial targets outside the opening flow. The COLOR guide points at the top
		/// bar's help button and is skipped when no TopBarSceneWorker is found.
		/// </summary>
		void OnReceivedCue_StartTutorial(MainMenuCue cue)
		{
			TutorialUtility.NotifyGuideReady(GuideSequence.SHOW_SKILLSHOP, Buttons.Shop.gameObject);
			TutorialUtility.NotifyGuideReady(GuideSequence.OPERATIONAL_COMPLETE, Buttons.OrderChange.gameObject);
			TutorialUtility.NotifyGuideReady(GuideSequence.PRESENT, Buttons.Present.gameObject);
			TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if(worker) 
			{
				TutorialUtility.NotifyGuideReady(GuideSequence.COLOR,  worker.HelpButton.gameObject);
			}
		}

		void OnReceivedCue_StartBeginnersLeagueAfterTutorial(MainMenuCue cue)
		{
			// Always goes through the entry-select path, the same one a tap takes when
			// beginnersLeagueState is 0.
			OnClickBeginnersLeagueButton(true);
		}
		void OnReceivedCue_LeaveTopScreen(MainMenuCue cue)
		{
			// Only the home town tap area is hidden here, and OpeningStart brings it back.
			NGUITools.SetActive(this.Buttons.HomeTownArea.gameObject, false);
		}


		void OnReceivedCue_Operational(MainMenuCue cue)
		{
			// Input is enabled only here. Start and OpeningReady both leave it disabled.
			AllowInput = true;
		}

		// --------------------------------------------------------

		private void OnClickFunc()
        {
            // Scout posts the Shop function id, the same cue the Shop button posts.
            if (UIButton.current == Buttons.Scout)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Shop));
            }
            else if (UIButton.current == Buttons.OrderChange)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.OrderChange));
            }
            else if (UIButton.current == Buttons.PowerUp)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.PowerUp));
				// The cue is posted before the sub-menu opens, so listeners see the button press
				// first.
				OpenPowerUpMenu();
            }
			else if (UIButton.current == Buttons.HomeTown || UIButton.current == Buttons.HomeTownArea)
			{
				// The home town button and the full-area tap target post the same cue.
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
			}
            else if (UIButton.current == Buttons.Shop)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Shop));
            }
            else if (UIButton.current == Buttons.ExciteMatch)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.ExciteMatch));
            }
			else if (UIButton.current == Buttons.DreamScout)
			{
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.DreamScout));
			}
			else if( UIButton.current == Buttons.OwnerGuild )
			{
				PostCue(new MainMenuCue( Cue.Category.UI, MainMenuCue.Id.FuncButton ).With( MainMenuCue.FuncButtonId.OwnerGuild ));
			}
            else if (UIButton.current == Buttons.Tournament)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Torunament));
            }
            else if (UIButton.current == Buttons.YpScout)
            {
                // From here down to Revival, each power-up sub-menu entry posts its cue and then
                // closes the sub-menu.
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.YpScout));
                ClosePowerUpMenu();
            }
            else if (UIButton.current == Buttons.Skill)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Skill));
                ClosePowerUpMenu();
            }
            else if (UIButton.current == Buttons.Traning)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Traning));
                ClosePowerUpMenu();
            }
            else if (UIButton.current == Buttons.StudyAbroad)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.StudyAbroad));
                ClosePowerUpMenu();
            }
			else if (UIButton.current == Buttons.Support)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Support));
				ClosePowerUpMenu();
			}
			else if (UIButton.current == Buttons.Original)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Original));
				ClosePowerUpMenu();
			}
			else if (UIButton.current == Buttons.Trade)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Trade));
				ClosePowerUpMenu();
			}
			else if (UIButton.current == Buttons.Contract)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Contract));
				ClosePowerUpMenu();
			}
			else if (UIButton.current == Buttons.FreeAgent)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.FreeAgent));
				ClosePowerUpMenu();
			}
			else if (UIButton.current == Buttons.FanClub)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.FanClub));
				ClosePowerUpMenu();
			}
			else if (UIButton.current == Buttons.Revival)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Revival));
				ClosePowerUpMenu();
			}
			else if (UIButton.current == Buttons.PowerUpMenuClose)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.PowerUpClose));
				ClosePowerUpMenu();

				// IsOpenScrollView is static, shared by all instances, and also set by
				// ClosePowerUpMenu.
				SubMenuScrollView.IsOpenScrollView = false;
			}
			else if (UIButton.current == Buttons.Pennant)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Pennant));
			}
			else if (UIButton.current == Buttons.Present)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Present));
			}
			else if (UIButton.current == Buttons.EventEffect)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.EventEffect));
			}
			else if (UIButton.current == Buttons.QuestRookie)
			{
				// The rookie quest button posts no FuncButton cue. OnClickRookieQuestButton opens
				// the quest scene itself and does nothing when no rookie quest is active.
				OnClickRookieQuestButton();
			}
			else if (UIButton.current == Buttons.Quest)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.QuestDaily));
			}
			else if (UIButton.current == Buttons.Friend)
			{
				// The friend badge posts the side bar's Friend cue, but the side bar is not closed
				// here.
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.Friend));
			}
			else if (UIButton.current == Buttons.BeginnersLeagueButton)
			{
				// beginnersLeagueState 0 opens the entry flow. Any other state opens the league
				// screen itself.
				if (ApplicationModel.Instance.beginnersLeagueState == 0)
				{
					OnClickBeginnersLeagueButton(true);
				}
				else
				{
					OnClickBeginnersLeagueButton(false);
				}
			}
        }

		private void OnClickSideBar()
		{
			if (UIButton.current == SideBar.Open)
			{
				// The open button toggles the side bar. OutArea is an invisible tap-catcher that
				// is active only while the bar is open.
				if (sideBarIsOpen)
				{
					sideBarIsOpen = false;
					PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.Close));
					NGUITools.SetActive(SideBar.OutArea.gameObject, false);
				}
				else
				{
					sideBarIsOpen = true;
					PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.Open));
					NGUITools.SetActive(SideBar.OutArea.gameObject, true);
				}
				// Both directions of the toggle play BACK_BUTTON, while the Close button path
				// below plays COMMON_BACK.
				SeHandler.Instance.Play((int)CommonDefine.Sound.Se.BACK_BUTTON);
			}
			else if (UIButton.current == SideBar.Close || UIButton.current == SideBar.OutArea)
			{
                // OutArea closes the bar without a sound of its own.
                if (UIButton.current == SideBar.Close)
                {
                    SeHandler.Instance.Play((int)CommonDefine.Sound.Se.COMMON_BACK);
                }

				CloseSideBar(true);
            }
			else if (UIButton.current == SideBar.ClubInfo)
			{
				// Each menu entry posts its own id first, and then CloseSideBar posts Close, so
				// listeners receive two cues per tap.
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.ClubInfo));
				CloseSideBar(true);
			}
			else if (UIButton.current == SideBar.QuestAchievement)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.QuestAchievement));
				CloseSideBar(true);
			}
			else if (UIButton.current == SideBar.Friend)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.Friend));
				CloseSideBar(true);
			}
			else if (UIButton.current == SideBar.OffcialWeb)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.OffcialWeb));
                CloseSideBar(true);
            }
			else if (UIButton.current == SideBar.Option)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.Option));
				// Option passes false, but CloseSideBar does not read its sePlay argument, so
				// Option closes the same way as the others.
				CloseSideBar(false);
            }
            else if (UIButton.current == SideBar.EventLog)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.EventLog));
				CloseSideBar(true);
            }
            else if (UIButton.current == SideBar.ReturnTitle)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.ReturnTitle));
				CloseSideBar(true);
            }
            else if (UIButton.current == SideBar.News)
            {
                // News disables itself until the next opening, so repeated taps cannot open it
                // twice.
                SideBar.News.enabled = false;
                // News leaves the side bar open.
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.News));
            }
            else if (UIButton.current == SideBar.ItemInventory)
            {
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.ItemInventory));
				CloseSideBar(true);
            }
		}

		/// <summary>SS表示の有無設定</summary>
		private void SettingSSClassInfo(bool display = true)
		{
			// SS_Terms is optional. Without it the method does nothing.
			var ssInfoObj = UnityExtention.FindChild(gameObject, "SS_Terms", true);
            if( ssInfoObj == null )
            {
                return;
            }
			// Panel_Ticker must exist whenever SS_Terms does, because its view width sets the gap
			// between marquee loops.
			var marqueePanel = UnityExtention.FindChild(ssInfoObj, "Panel_Ticker", true).GetComponent<UIPanel>();

			// 引数がfalse
			if (!display)
			{
				// When display is false, the ticker is hidden before team info is read. Start
				// relies on this path before any pennant data exists.
				NGUITools.SetActive(ssInfoObj, false);
				return;
			}

			TeamInfo info = ApplicationModel.Instance.teamInfo;
			// The SS ticker has three mutually exclusive states. isSelect means SS league outside
			// the tutorial, isUp means a promotion chance within SS, and isDef means a promotion
			// chance with a magic number of 0. Each stronger flag implies the weaker one.
			bool isSelect = info.leagueRankType == (int)CommonDefine.PennantLeaguType.SS && !(ApplicationModel.Instance.IsTutorial);
			bool isUp = isSelect && info.promotionChance == (int)CommonDefine.CommNumUtil.Flag.ON;
			bool isDef = isUp && info.magicNumber == 0;

			// SSでない
			NGUITools.SetActive(ssInfoObj, isSelect);
			if (!isSelect) return;

			// All three labels get the same treatment: localisation off, visibility from the state
			// flags, a marquee added if missing, then one-time text setup.
			var nomalObj = UnityExtention.FindChild(ssInfoObj, "Label_SS_Terms_1", true);
            // UILocalizeCustom is turned off so it cannot overwrite the text this method sets from
            // GetText.
            if (nomalObj.GetComponent<UILocalizeCustom>() != null)
            {
                nomalObj.GetComponent<UILocalizeCustom>().enabled = false;
            }
			NGUITools.SetActive(nomalObj, isSelect && !isUp && !isDef);
			// Taking the existing component, or adding one only when absent, keeps a single
			// marquee per label across repeated calls.
			var marqueeNomal = nomalObj.GetComponent<UIMarquee>() != null ? nomalObj.GetComponent<UIMarquee>() : nomalObj.AddComponent<UIMarquee>();
			var nomalText = nomalObj.GetComponent<UILabel>();
			// The blank gap between marquee loops is two panel widths measured in characters. For
			// example, a 600px view with a 30px font gives (600 / 30) * 2 = 40 space characters.
			marqueeNomal.SpaceCharacters = (int)(marqueePanel.GetViewSize().x / nomalText.fontSize * 2f);
			marqueeNomal.Speed = ssMarqueeSpeed;

			// A marquee is initialised only once, while Widgets is still null. Later calls reuse
			// the existing text and only change visibility.
			if (marqueeNomal.Widgets == null)
			{
				nomalText.text = GetText(TextId.PENNANT_INFO_NOMAL);
				marqueeNomal.Initialize(marqueePanel, nomalText);
			}

			var upObj = UnityExtention.FindChild(ssInfoObj, "Label_SS_Terms_2", true);
            if (upObj.GetComponent<UILocalizeCustom>() != null)
            {
                upObj.GetComponent<UILocalizeCustom>().enabled = false;
            }
            NGUITools.SetActive(upObj, isUp && !isDef);
			var marqueeUp = upObj.GetComponent<UIMarquee>() != null ? upObj.GetComponent<UIMarquee>() : upObj.AddComponent<UIMarquee>();
			var upText = upObj.GetComponent<UILabel>();
			marqueeUp.SpaceCharacters = (int)(marqueePanel.GetViewSize().x / upText.fontSize * 2f);
			marqueeUp.Speed = ssMarqueeSpeed;
			if (marqueeUp.Widgets == null)
			{
				upText.text = GetText(TextId.PENNANT_INFO_UP_BORDER_CHANCE);
				marqueeUp.Initialize(marqueePanel, upText);
			}

			var defObj = UnityExtention.FindChild(ssInfoObj, "Label_SS_Terms_3", true);
            if (defObj.GetComponent<UILocalizeCustom>() != null)
            {
                defObj.GetComponent<UILocalizeCustom>().enabled = false;
            }
            NGUITools.SetActive(defObj, isDef);
			var marqueeDef = defObj.GetComponent<UIMarquee>() != null ? defObj.GetComponent<UIMarquee>() : defObj.AddComponent<UIMarquee>();
			var defText = defObj.GetComponent<UILabel>();
			marqueeDef.SpaceCharacters = (int)(marqueePanel.GetViewSize().x / defText.fontSize * 2f);
			marqueeDef.Speed = ssMarqueeSpeed;
			if (marqueeDef.Widgets == null)
			{
				defText.text = GetText(TextId.PENNANT_INFO_UP_BORDER_DEFINITION);
				marqueeDef.Initialize(marqueePanel, defText);
			}

			// Terms_3 is the default start target. It is replaced by Terms_1 or Terms_2 when that
			// state applies, so only the visible label's marquee is started.
			var startObj = defObj;
			if(isSelect && !isUp && !isDef)
			{
				startObj = UnityExtention.FindChild(ssInfoObj, "Label_SS_Terms_1", true);
			}
			else if(isUp && !isDef)
			{
				startObj = UnityExtention.FindChild(ssInfoObj, "Label_SS_Terms_2", true);
			}

			var startMarquee = startObj.GetComponent<UIMarquee>() != null ? startObj.GetComponent<UIMarquee>() : startObj.AddComponent<UIMarquee>();
			startMarquee.StartMarquee();
		}

		private void SetPennantMedalButton()
		{
			var button = pennantMedalButton;
			// Balloon is the deadline bubble. If the button, the bubble or the number label is
			// missing, the method returns without changing anything.
			var balloon = UnityExtention.FindChild(button, "Balloon", true);
			var numLabel = pennantMedalNumLabel;
			if (button == null || balloon == null || numLabel == null)
			{
				return;
			}

			// The UIButton on the medal object receives the click handler, and it is enabled once
			// medal info exists.
			var btn = button.GetComponent<UIButton>();

			var medalInfo = ApplicationModel.Instance.pennantMedalInfo;
            if (numLabel.GetComponent<UILocalizeCustom>() != null)
            {
                numLabel.GetComponent<UILocalizeCustom>().enabled = false;
            }

			// onClick is cleared before the handler is added, because this method runs on every
			// pennant bar update. Without the clear, one tap would post the cue several times.
			btn.onClick.Clear();
			EventDelegate.Add(btn.onClick, OnClickPennantMedalButton);
			
			// With no medal info, the button's enabled state is left as it was. Only the bubble
			// and the label are reset.
			if (medalInfo == null)
			{
				NGUITools.SetActive(balloon, false);
                // With no medal info, the count wildcard is set to "0" so the label never shows a
                // leftover count.
                SetWildCard(TextWildCard.COMMON_MEDALNUM, "0");
				numLabel.text = GetText(TextId.MAIN_PENNANT_MEDAL_EXCHANGES);
				return;
			}
			btn.isEnabled = true;

			// When medal info exists, the count label is rewritten from medalInfo.count before the
			// date check, so the count still updates when the dates are unusable.
			SetPennantMedalNum(medalInfo.count);

			// 日付チェック
			var now = RealServerTime.GetCurrentRealTime();
			// The window test below compares against RealServerTime's current time.
			var alertDate = new DateTime();
			var endDate = new DateTime();

			// TryParse validates both dates first. If either is missing or unparsable, the balloon
			// is hidden and no deadline is shown.
			if (medalInfo.alertDate == null || medalInfo.endDate == null || medalInfo.alertDate.Length == 0 || medalInfo.endDate.Length == 0
				|| !DateTime.TryParse(medalInfo.alertDate, out alertDate) || !DateTime.TryParse(medalInfo.endDate, out endDate))
			{
				NGUITools.SetActive(balloon, false);
				return;
			}
			
			// Both strings were already parsed successfully in the check above, so these calls
			// give the same values.
			alertDate = DateTime.Parse(medalInfo.alertDate);
			endDate = DateTime.Parse(medalInfo.endDate);

			// 通知フラグ
			if (now.CompareTo(alertDate) >= 0 && now.CompareTo(endDate) < 0)
			{
				// The bubble shows from alertDate inclusive up to endDate exclusive. For example,
				// with an alert at the start of day 1 and an end at the start of day 8, it appears
				// at day 1 and disappears exactly at day 8.
				NGUITools.SetActive(balloon, true);

				var label = balloon.GetComponentInChildren<UILabel>();
				// The deadline is built as month, slash text, then day. For an endDate of March
				// 8th this gives "3" + slash + "8".
				var date = endDate.Month + GetText(TextId.COMM_SLASH) + endDate.Day;
                SetWildCard(TextWildCard.COMMON_ENDDATE, date);
                label.text = GetText(TextId.MAIN_PENNANT_MEDAL_EXCHANGES_PERIOD);
                return;
			}
		
			// Before alertDate, or at or after endDate, the bubble is hidden.
			NGUITools.SetActive(balloon, false);
		}

		/// <summary>
		/// Shared by the medal button setup and the UpdatePennantMedalNum cue.
		/// </summary>
		private void SetPennantMedalNum(int count)
		{
			this.SetWildCard(TextWildCard.COMMON_MEDALNUM, count.ToString());
			// The label text comes from a template that reads the COMMON_MEDALNUM wildcard. The
			// wildcard must therefore be set before GetText.
			pennantMedalNumLabel.text = GetText(TextId.MAIN_PENNANT_MEDAL_EXCHANGES);
		}

		private void OnClickPennantMedalButton()
		{
			// Posts the PennantMedal function id. Each SetPennantMedalButton call attaches this
			// handler afresh.
			PostCueNR(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.PennantMedal));
		}

		/// <summary>
		/// ペナントバー更新
		/// </summary>
		private void UpdatePennantBar()
		{
			// Reads teamInfo and nextGameInfo directly from the model. nextGameInfo may be null,
			// in which case the opponent section below is skipped.
			TeamInfo info = ApplicationModel.Instance.teamInfo;
			NextGameInfo nextGameInfo = ApplicationModel.Instance.nextGameInfo;

            string leagueSpriteName;
            if (info.leagueRankType > 0 && leagueSpriteNameTable.TryGetValue(info.leagueRankType, out leagueSpriteName))
            {
                // Only the D to SS league types are in leagueSpriteNameTable. Any other positive
                // leagueRankType, such as a beginner league, gets an empty sprite name.
                PennantBar.LeagueSprite.spriteName = leagueSpriteName;
            }
            else
            {
                PennantBar.LeagueSprite.spriteName = string.Empty;
            }

            // The help target depends on the pennant day and on the league cast from
            // leagueRankType.
            SetPennantHelp( info.pennantDay, (CommonDefine.League)(info.leagueRankType) );

			// 未確認の試合がある場合は戦績表示をハイフンにする
			if (info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.ON)
			{
				this.SetWildCard(TextWildCard.COMM_WINNING_NUM, GetText(TextId.COMM_HYPHEN));
				this.SetWildCard(TextWildCard.COMM_LOSE_NUM, GetText(TextId.COMM_HYPHEN));
				this.SetWildCard(TextWildCard.COMM_DRAWN_NUM, GetText(TextId.COMM_HYPHEN));
			}
			else
			{
				this.SetWildCard(TextWildCard.COMM_WINNING_NUM, info.winCnt.ToString());
				this.SetWildCard(TextWildCard.COMM_LOSE_NUM, info.loseCnt.ToString());
				this.SetWildCard(TextWildCard.COMM_DRAWN_NUM, info.drawCnt.ToString());
			}
			// The total score template reads the three wildcards set just above, so they must be
			// written first.
			PennantBar.TotalScoreLabel.text = GetText(TextId.MAIN_MAINMENU_TOTAL_SCORE_WC);

			// The remaining-games text appears only when there is a rank or a game left and
			// results are confirmed. Otherwise the label is blanked rather than left showing a
			// stale count.
			if ((info.leaguRank > 0 || info.remainCnt > 0) && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
			{
				this.SetWildCard(TextWildCard.COMM_MAX_HOME_MODE, info.remainCnt.ToString());
				PennantBar.RemainingGameLabel.text = GetText(TextId.MAIN_MAINMENU_REMAIN_GAME_WC);
			}
			else
			{
				PennantBar.RemainingGameLabel.text = string.Empty;
			}

            // The rank shows only with a positive rank, a positive league type and confirmed
            // results. Otherwise a hyphen is shown.
            string ranking = (info.leaguRank > 0 && info.leagueRankType > 0 && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF) ? info.leaguRank.ToString() : GetText(TextId.COMM_HYPHEN);
            PennantBar.RankingLabel.text = ranking;

            if(info.interleagueRank > 0 && info.leagueRankType > 0 && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
			{
				PennantBar.InterleagueRankLabel.text = info.interleagueRank.ToString();
				// co is set while the interleague flashing coroutine runs. It keeps a second
				// coroutine from starting on every UpdateMenu, and it gates the hide and reset in
				// the else branch.
				if(!co)
				{
					co = true;
					retC = StartCoroutine(PennantBar.Flash.CoFlashingParamLabel(PennantBar.FlashLabels));
				}
			}
			else
			{
				if(co)
				{
					foreach(var label in PennantBar.FlashHideLabels)
					{
						label.gameObject.SetActive(false);
					}
					// The flash-only labels are hidden and the tween state is reset before the
					// coroutine is stopped, so no label stays partly faded.
					PennantBar.Flash.BeforeTweenPlay();
				}

				co = false;
				if(retC != null)
				{
					// The stored coroutine is stopped every time the interleague rank is not
					// shown, whether or not co was set.
					StopCoroutine(retC);
				}
			}

			// CheckRankupAndRankdown is shifted by one so that its result indexes RankingBG. For
			// example, a result of -1 selects element 0, 0 selects element 1 and 1 selects element
			// 2. The loop hides every background, then shows only the matching one, and shows none
			// while an unconfirmed game exists.
			int resultIndex = Util.CheckRankupAndRankdown(info.leagueRankType, info.leaguRank) + 1;
			int count = 0;
			foreach(var ranking2 in PennantBar.RankingBG)
			{
				ranking2.SetActive(false);
				if (count == resultIndex && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
				{
					ranking2.SetActive(true);
				}
				count++;
			}

			if (info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
            {
                // The SS ticker is refreshed only once results are confirmed. Until then it keeps
                // whatever state it was last given.
                SettingSSClassInfo();
            }
            // Rebuilds the medal button on every pennant update, including a fresh onClick
            // handler.
            SetPennantMedalButton();

			PennantBar.MagicLabel.text = string.Empty;
			// A positive magic number with a valid rank shows the countdown. A magic number of
			// zero outside the tutorial shows the victory text instead. With an unconfirmed game,
			// both are suppressed and the label stays empty.
			if (info.magicNumber > 0 && info.leaguRank > 0 && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
			{
				this.SetWildCard(TextWildCard.COMM_MAGIC_NO, info.magicNumber.ToString());
				PennantBar.MagicLabel.text = GetText(TextId.MAIN_MAGIC_NUM_WC);
			}
			else if (info.magicNumber == 0 && !ApplicationModel.Instance.IsTutorial && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
			{
				PennantBar.MagicLabel.text = GetText(TextId.PENNANT_VICTORY);
			}

			// 次の試合相手と日付
			PennantBar.NextGameTime.text = string.Empty;
			// Next-game time and status text are cleared first, so they stay empty when
			// nextGameInfo is null or results are unconfirmed.
			PennantBar.PennantStatusLabel.text = string.Empty;
			// The loop runs to PennantMaxEntryNum.Num - 1 and indexes VSTeamLogoPlace directly.
			// That constant must not exceed the array length plus one.
			for (int i = 0; i < CommonDefine.PennantMaxEntryNum.Num - 1; i++)
			{
				// Old opponent logos are destroyed before new ones are added, so repeated updates
				// do not stack logo widgets.
				PennantBar.VSTeamLogoPlace[i].transform.DestroyChildren();
			}

			if (nextGameInfo != null)
			{
				// The start time is shown with the COMM_FROM suffix, and only for confirmed
				// results.
				if (!string.IsNullOrEmpty(nextGameInfo.nextTime) && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
				{
					PennantBar.NextGameTime.text = nextGameInfo.nextTime + GetText(TextId.COMM_FROM);
				}

				for (int i = 0; i < CommonDefine.PennantMaxEntryNum.Num - 1; i++)
				{
					// Every slot below gameNum gets the same nextGameInfo.icon, so one logo is
					// drawn per game against that opponent.
					if (i < nextGameInfo.gameNum && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF && nextGameInfo.teamId > 0)
					{
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(PennantBar.VSTeamLogoPlace[i], nextGameInfo.icon, false, null);
					}
				}

                // A status type of 0 or below shows no status text. BEGINNER teams look the type
                // up in ReturnStatusNameTable; all others use PennantStatusNameTable.
                if (nextGameInfo.pennantStatusType > 0 && info.isUnconfirmedGame == (int)CommonDefine.CommNumUtil.Flag.OFF)
                {
					// The league is read again from the model's teamInfo, the same object as info.
					int rank = ApplicationModel.Instance.teamInfo.leagueRankType;
					if (rank == (int) CommonDefine.PennantLeaguType.BEGINNER)
					{
						PennantBar.PennantStatusLabel.text = GetText(ReturnStatusNameTable[nextGameInfo.pennantStatusType]);
					}
					else
					{
						PennantBar.PennantStatusLabel.text = GetText(PennantStatusNameTable[nextGameInfo.pennantStatusType]);
					}
                }
			}
		}

		private IEnumerator CoPlayerImageSet(MainMenuCue.SuccessPlayerParam successPlayer)
		{
			// The spec is looked up by the scouted card id. A missing spec hides the image and
			// ends the coroutine before any texture is touched.
			var spec = ApplicationModel.Instance.GetPlayerSpec((int)successPlayer.player.playerCardId);

			// 削除された場合や何らかのエラー
			if (spec == null)
			{
				EmptyPlayerImage();
				yield break;
			}

			// オブジェクト表示
			PlayerImage.ImageObj.SetActive(true);

			// 余りを格納
			var unusedMainTex = PlayerImage.PlayerTexture.mainTexture;
			var unusedSubTex = PlayerImage.PlayerTextureSub.mainTexture;
			// Both slots are emptied before loading. Until they are unloaded at the end, the old
			// textures live only in the two locals.
			PlayerImage.PlayerTexture.mainTexture = null;
			PlayerImage.PlayerTextureSub.mainTexture = null;

			// フォールバック
			PlayerImage.Name.text = string.Empty;
			// Starts from the texture the cue carried. The loads below can replace it.
			var tex = successPlayer.tex;


            // カード画像の元がsカードでない場合はロード
            if (spec.Management == (int)CommonDefine.CardManagement.NONE)
            {
                var loader = AssetLoader.Create();
                // The coroutine waits here for the asynchronous load, and the loader is released
                // after its asset has been taken.
                yield return loader.LoadAsync<Texture>(AssetLoader.Type.PlayerImageLarge, spec.BigCard);
                tex = loader.GetAsset<Texture>();
                loader.UnLoadAll();
            }


            // 画像が無い場合のフォールバックロード
			// 1) spec.BigCard が変わった場合で、キャッシュ比較に引っかかってしまった場合など
			//	→ TEXTURE二枚持ちで、まだ参照の上がらないタイミングで古いtextureを破棄してしまう場合
			// 2) spec.Management == 2（第４バージョンより以前）のカードでtexがまだ無い場合
			//	→ AnotherApp.LoadCardTextureLarge() では Management == 3 のカードの場合しかロードしていない為
			if (tex == null)
			{
				// The fallback image depends on role: L_PITCHER for pitchers, L_FIELDER for
				// everyone else.
				var notFoundCardName = spec.IsPitcher() ? "L_PITCHER" : "L_FIELDER";
				var loader = AssetLoader.Create();
				yield return loader.LoadAsync<Texture>(AssetLoader.Type.PlayerImageLarge, notFoundCardName);
				tex = loader.GetAsset<Texture>();
				loader.UnLoadAll();
			}

			// 破棄しないように参照を外す
			if (tex != null)
			{
				// A leftover texture with the same name as the new one is dropped from the unload
				// list. Otherwise Resources.UnloadAsset would unload the texture now on screen.
				if (unusedMainTex != null && unusedMainTex.name.Equals(tex.name)) unusedMainTex = null;
				if (unusedSubTex != null && unusedSubTex.name.Equals(tex.name)) unusedSubTex = null;
			}
			// The two textures alternate. The new image goes to whichever slot is not showing, and
			// the tween group chosen (11 or 10) cross-fades toward it. mainTarget is flipped after
			// the stats are written.
			if (mainTarget)
			{
				PlayerImage.PlayerTexture.mainTexture = tex;
				// Group 11 plays when the main slot received the image, and group 10 when the sub
				// slot did.
				playTween.tweenGroup = 11;
			}
			else
			{
				PlayerImage.PlayerTextureSub.mainTexture = tex;
				playTween.tweenGroup = 10;
			}
			// The tween plays only after the opening animation has run. Before that, the texture
			// is set silently and shown when the profile opens.
			if (mainOpen) playTween.Play(true);

			// player name
			PlayerImage.Name.text = spec.FullName;

			// 帽子
			if ((int)spec.MainPosition >= (int)CommonDefine.Position.OUTFIELDER)
			{
				// Positions at or after OUTFIELDER in the enum get the batter cap. All others get
				// the pitcher cap.
				PlayerImage.BatterCap.SetActive(true);
				PlayerImage.PitcherCap.SetActive(false);
			}
			else
			{
				PlayerImage.BatterCap.SetActive(false);
				PlayerImage.PitcherCap.SetActive(true);
			}

			// ステータス
			int count = 0;
			// results must hold at least as many entries as Params has labels, or indexing throws.
			foreach (UILabel label in PlayerImage.Params)
			{
				// The first stat is formatted by position: FixBatting for batters,
				// FixPitcherDefense for the rest. Later stats are printed as raw values.
				if (count == 0)
				{
					// ミート or 防御
					if ((int)spec.MainPosition >= (int)CommonDefine.Position.OUTFIELDER)
					{
						label.text = GameScoreUtility.FixBatting(successPlayer.player.results[count]);
					}
					else
					{
						double def = successPlayer.player.results[count];
						// A negative pitching defence value means there is no record, so the minus
						// text is shown instead of a formatted number.
						if (def < 0)
						{
							label.text = GetText(TextId.COMM_MINUS);
						}
						else
						{
							label.text = GameScoreUtility.FixPitcherDefense(def, true);
						}
					}
				}
				else
				{
					label.text = successPlayer.player.results[count].ToString();
				}
				count++;
			}

			// 位置切り替え
			mainTarget = !mainTarget;

			// 余っている or 参照が外れているテクスチャはアンロード
			if (unusedMainTex != null)
			{
				// Only textures that neither slot still references reach UnloadAsset, because
				// same-named leftovers were dropped above.
				Resources.UnloadAsset(unusedMainTex);
				unusedMainTex = null;
			}
			if (unusedSubTex != null)
			{
				Resources.UnloadAsset(unusedSubTex);
				unusedSubTex = null;
			}

			// 1.Resources.UnloadAsset は参照が残っている場合エラーになる。
			// 2.Resources.UnloadAsset は個別リソースのアンロードなので、大量にアンロードする場合は時間が掛かる可能性がある。
			// 3.正常な場合は enumerator で返し、参照が残っている等のイレギュラーを考慮した場合。
			yield return Resources.UnloadUnusedAssets();
		}

		private void EmptyPlayerImage()
		{
			// Only hides the image. The textures stay assigned, and the next CoPlayerImageSet
			// releases them.
			PlayerImage.ImageObj.SetActive(false);
		}


		/// <summary>
		/// オーナー会ボタン関連の表示
		/// </summary>
		private void SetGuildButton()
		{
			// All five guild and GVG responses are read from the model on every call and may be
			// null. Each branch below checks the ones it uses.
			var guildInfo = ApplicationModel.Instance.guildInfo;
			var gvgEventInfo = ApplicationModel.Instance.gvgEventInfoResponse;
			var gvgBonusInfo = ApplicationModel.Instance.gvgBonusTimeRemainingSecResponse;
			var gvgBoostInfo = ApplicationModel.Instance.gvgBoostTimeRemainingSecResponse;
			var gvgGuildPointInfo = ApplicationModel.Instance.gvgGuildPointInfoResponse;

			// Parts are looked up on each call under Buttons.OwnerGuild, which must be set.
			// Label_Count and Leader_Team_Logo are dereferenced directly.
			var count = UnityExtention.FindChild(Buttons.OwnerGuild.gameObject, "Count", true);
			var countLabel = UnityExtention.FindChild(Buttons.OwnerGuild.gameObject, "Label_Count", true).GetComponent<UILabel>();
			var logo = UnityExtention.FindChild(Buttons.OwnerGuild.gameObject, "Leader_Team_Logo", true).GetComponent<UITexture>();
			var joinText1 = UnityExtention.FindChild(Buttons.OwnerGuild.gameObject, "Text_1", true);
			var joinText2 = UnityExtention.FindChild(Buttons.OwnerGuild.gameObject, "Text_2", true);
			var joinText3 = UnityExtention.FindChild(Buttons.OwnerGuild.gameObject, "Text_3", true);

			var eventAllstars = UnityExtention.FindChild(Buttons.OwnerGuild.gameObject, "Event_Allstars", true);
			var systemBonus = UnityExtention.FindChild(eventAllstars, "Bonus", true);
			var boostBonus = UnityExtention.FindChild(eventAllstars, "Booost", true);
			var gpArea = UnityExtention.FindChild(eventAllstars, "GP", true);
			var gpBG = UnityExtention.FindChild(eventAllstars, "BG", true);

			var gpBar = new AppUIGaugeController(UnityExtention.FindChild(eventAllstars, "Progress_Bar_GP", true));
			var gpOverBar = new AppUIGaugeController(UnityExtention.FindChild(eventAllstars, "Progress_Bar_GP_Over", true));
			var max = UnityExtention.FindChild(eventAllstars, "Icon_Max", true);

			// init
			logo.mainTexture = null;
			// The logo texture and notice badge are reset before any branch runs, so a returning
			// or hidden button never keeps values from the previous call.
			count.SetActive(false);

			// チュートリアル中ならボタンを表示しない
			if (ApplicationModel.Instance.IsTutorial)
			{
				Buttons.OwnerGuild.gameObject.SetActive(false);
				return;
			}
			//	ギルド機能OFF
			if( ApplicationModel.Instance.GetFunctionControlStatus( Define.FunctionControl.Functiontype.CLUB_MEMBER_GUILD ) == Define.FunctionControl.Controlstate.CONTROL )
			{
				//	初期状態
				if (guildInfo != null)
				{
					// With the guild function under CONTROL, the button shows only Text_3. The
					// method then returns before the logo, notice and event sections.
					Buttons.OwnerGuild.gameObject.SetActive(true);
					joinText1.SetActive(false);
					joinText2.SetActive(false);
					joinText3.SetActive(true);
				}
				return;
			}

			// 未加入O
			if (guildInfo != null)
			{
				// リーダーロゴ
				if (guildInfo.leaderTeamLogo > 0)
				{
					logo.gameObject.SetActive(true);
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(logo, guildInfo.leaderTeamLogo);
				}
				else
				{
					logo.gameObject.SetActive(false);
				}

				// お知らせ
				if (guildInfo.guildNoticeNum > 0)
				{
					// The notice badge shows the count only when it is positive. Otherwise the
					// badge stays off from the reset above.
					countLabel.text = guildInfo.guildNoticeNum.ToString();
					count.SetActive(true);
				}

				// テロップ 加入済み / 未加入
				if (guildInfo.guildId > 0)
				{
					// A positive guildId shows Text_1, otherwise Text_2. Text_3 keeps whatever
					// state it had.
					joinText1.SetActive(true);
					joinText2.SetActive(false);
				}
				else
				{
					joinText1.SetActive(false);
					joinText2.SetActive(true);
				}

				// ボタン表示
				if (!Buttons.OwnerGuild.gameObject.activeSelf)
				{
					// The fade plays only when the button goes from hidden to visible, not on
					// every refresh.
					Buttons.OwnerGuild.gameObject.SetActive(true);
					var tween = Buttons.OwnerGuild.gameObject.GetComponent<UITweener>();
					if (tween != null)
					{
						tween.StopAndReset();
						tween.PlayForward();
					}
				}
			}
			else
			{
				// ボタン非表示
				Buttons.OwnerGuild.gameObject.SetActive(false);
			}

			// イベント情報
			bool eventAllstarsActive = gvgEventInfo != null
				&& gvgBonusInfo != null
				&& gvgBoostInfo != null
				&& gvgGuildPointInfo != null
				&& gvgEventInfo.eventStatus == 2
				&& ApplicationModel.Instance.GetFunctionControlStatus( Define.FunctionControl.Functiontype.CLUB_MEMBER_EVENT ) == Define.FunctionControl.Controlstate.ENABLED;
			// The active case needs all four GVG responses, an eventStatus of 2 and
			// CLUB_MEMBER_EVENT ENABLED. An eventStatus of 3 selects the end case instead. This
			// event section also runs when guildInfo is null and the button is hidden.
			bool eventAllstarsEnd = gvgEventInfo != null
				&& gvgEventInfo.eventStatus == 3;

			// オールスターGVGイベント中
			if (eventAllstarsActive)
			{
				eventAllstars.SetActive(true);
			
				// プログレスバー
				int maxGp = gvgGuildPointInfo.maxGp;
				int totalGp = gvgGuildPointInfo.gp;
				// The GP gauge is split into a normal bar and an over bar, and each is capped at
				// maxGp. For example, gp 150 with max 100 gives 100 on the normal bar and 50 on
				// the over bar. gp 250 gives 100 and 100.
				int currentGp = Math.Min(totalGp, maxGp);
				int overGp = Math.Max(totalGp - maxGp, 0);
				overGp = Math.Min(overGp, maxGp);
				// With maxGp of 0 or less, the bars are hidden. This also keeps Set from receiving
				// a zero maximum.
				if (maxGp > 0)
				{
					gpArea.SetActive(true);
					gpBG.SetActive(true);
					gpBar.Set(currentGp, maxGp);
					gpOverBar.Set(overGp, maxGp);
					if (totalGp >= maxGp)
					{
						max.SetActive(true);
					}
					else
					{
						max.SetActive(false);
					}
				}
				else
				{
					gpArea.SetActive(false);
					gpBG.SetActive(false);
				}

				// ボーナスタイム
				if (gvgBonusInfo.remainingSec > 0)
				{
					// The bonus and boost marks show while their remaining seconds are positive.
					systemBonus.SetActive(true);
				}
				else
				{
					systemBonus.SetActive(false);
				}

				// ブーストタイム
				if (gvgBoostInfo.remainingSec > 0)
				{
					boostBonus.SetActive(true);
				}
				else
				{
					boostBonus.SetActive(false);
				}

                // The GVG pop-up follows eventOverSoon, and the end badge is cleared while the
                // event runs.
                popUpGvgEvent.SetActive(gvgEventInfo.eventOverSoon == 1);

                SetEventEndIconActive(EventIconKind.AllStars, false);
			}
			else if (eventAllstarsEnd)
			{
				eventAllstars.SetActive(false);
				SetEventEndIconActive(EventIconKind.AllStars, true);
			}
			else
			{
				// When neither case holds, the event area is hidden and the end badge keeps its
				// last state.
				eventAllstars.SetActive(false);
			}
		}

		/// <summary>
		/// 情報アイコンを更新
		/// </summary>
		private void UpdateInformationIcon()
		{
			MainIconInfo info = ApplicationModel.Instance.mainIconInfo;

			// The event and info badges are always hidden here. The quest, rookie, friend and
			// present badges follow the model's counts.
			NGUITools.SetActive(Infomations.Event.Icon, false);

			if (SystemSetting.IsCBTVersion)
			{
				// CBT builds always show the quest icon and its number bubble but do not write the
				// count.
				NGUITools.SetActive(Infomations.Quest.Icon, true);
				NGUITools.SetActive(Infomations.Quest.Counter.transform.parent.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(Infomations.Quest.Icon, true);
				NGUITools.SetActive(Infomations.Quest.Counter.transform.parent.gameObject, info.noClearDailyQuestNum > 0);
				Infomations.Quest.Counter.text = info.noClearDailyQuestNum.ToString();

				// A new clear-icon coroutine starts on each update. The CountDownTimer is cleared
				// first, so only the latest remaining time applies.
				StartCoroutine(UpdateQuestDailyClearIcon(info.clearDailyQuestIconTime));
			}
			if (ApplicationModel.Instance.IsTutorial)
			{
				// During the tutorial the quest icon is hidden regardless of the branch above, and
				// its bubble stays as that branch set it.
				NGUITools.SetActive(Infomations.Quest.Icon, false);
			}
			
			// Rookie badges are hidden first, then shown only when both the rookie quest count and
			// id are positive.
			NGUITools.SetActive(Infomations.QuestRookie.Icon, false);
			NGUITools.SetActive(Infomations.QuestRookie.Counter.transform.parent.gameObject, false);
			if (info.rookieQuestNum > 0 && info.rookieQuestId > 0)
			{
				NGUITools.SetActive(Infomations.QuestRookie.Icon, true);
				NGUITools.SetActive(Infomations.QuestRookie.Counter.transform.parent.gameObject, true);
				Infomations.QuestRookie.Counter.text = info.rookieQuestNum.ToString();
			}

			if (info.followerNum > 0)
			{
				NGUITools.SetActive(Infomations.Friend.Icon, true);
				Infomations.Friend.Counter.text = info.followerNum.ToString();
			}
			else
			{
				NGUITools.SetActive(Infomations.Friend.Icon, false);
			}
			
			if (info.presentNum > 0)
			{
				NGUITools.SetActive(Infomations.Present.Icon, true);

				// A present count above 99 is replaced by the capped text so the badge keeps its
				// width.
				var numStr = info.presentNum > 99
					? GetText(TextId.MAIN_PRESENT_MAX_NUM)
					: info.presentNum.ToString();
				Infomations.Present.Counter.text = numStr;
			}
			else
			{
				NGUITools.SetActive(Infomations.Present.Icon, false);
			}

			NGUITools.SetActive(Infomations.Info.Icon, false);

			// Reposition runs after every toggle, so the grid lays out the final set of badges.
			Infomations.Grid.Reposition();
		}

        /// <summary>
        /// メニューの表示状態などを切り替える
        /// </summary>
        private void UpdateFrontMenu()
		{
			// Reads several model sections at once. scoutBonusInfo, teamInfo, MainMenu,
			// mainIconInfo and pointInfo are dereferenced here or in helpers without checks, so
			// they must be loaded before an UpdateMenu cue.
			var bonusScoutInfo = ApplicationModel.Instance.scoutBonusInfo;
			var teamInfo = ApplicationModel.Instance.teamInfo;
			var mainMenuGroup = ApplicationModel.Instance.MainMenu;
			var dreamScoutSummary = ApplicationModel.Instance.dreamScoutSummary;
		    var tournamentStatusList = ApplicationModel.Instance.tournamentStatusList;

			// Any bonus state other than PROGRESS_NON counts as a running bonus.
			bool isBonusScout = (bonusScoutInfo.state != (int)CommonDefine.Bonus.PROGRESS_NON);
			// bonusScoutEndTime is compared with HomeTownTimer in Update. A value of 0 means no
			// bonus.
			bonusScoutEndTime = isBonusScout ? ApplicationModel.Instance.MainMenu.remainTimeSinceStartUp : 0.0f;

			// DreamScoutSummary が無い場合はイベント期間外
			if (dreamScoutSummary == null)
			{
				// A missing summary means the event is outside its period. An empty summary stands
				// in so the end time and pop-up flag read as defaults.
				dreamScoutSummary = new DreamScoutSummary();
			}
			// The end time is copied into the model even when it comes from the default summary.
			ApplicationModel.Instance.dreamScoutEndTime = dreamScoutSummary.endTime;

			// The dream scout pop-up shows when eventOverSoon is 1.
			popUpDreamScout.SetActive(dreamScoutSummary.eventOverSoon == 1);
			
            //スペシャルスカウトの赤青判断
            if (scoutSpecialObject != null)
            {
                scoutSpecialObject.SetActive(ApplicationModel.Instance.mainIconInfo.specialScoutId != 0);
            }

            //ボーナススカウトの赤青判断
            if (scoutBonusObject != null)
            {
                scoutBonusObject.SetActive(isBonusScout);
            }

			//ボーナススカウト非表示
			if (isBonusScout && scoutSpecialObject != null)
			{
				scoutSpecialObject.SetActive(false);
			}

            if (shopNewIcon != null)
            {
                // The shop's new-item badge follows gachaNewFlag.
                shopNewIcon.SetActive(ApplicationModel.Instance.mainIconInfo.gachaNewFlag != 0);
            }

			// The order-change info icon marks a changed team colour, and the cost label is
			// refreshed from teamInfo.
			NGUITools.SetActive(FunctionWidgets.OrderChange.InfoIcon.gameObject, mainMenuGroup.IsChangedTeamColor);
			UpdateOrderChangeCost(teamInfo);

			// The home town and excite match info icons are always hidden here.
			NGUITools.SetActive(FunctionWidgets.HomeTown.InfoIcon.gameObject, false);
			// MP
			FunctionWidgets.HomeTown.MPBar.extentionValue = (float)ApplicationModel.Instance.pointInfo.mp / ApplicationModel.Instance.pointInfo.maxmp;
			if(FunctionWidgets.HomeTown.MPMax != null) NGUITools.SetActive(FunctionWidgets.HomeTown.MPMax, ApplicationModel.Instance.pointInfo.mp >= ApplicationModel.Instance.pointInfo.maxmp);

			NGUITools.SetActive(FunctionWidgets.ExciteMatch.InfoIcon.gameObject, false);
			// BP
			if (FunctionWidgets.ExciteMatch.EventExcite)
			{
				// EventExcite is optional. Unity's object truth test in the if above skips the
				// overlay and its pop-up when it is unassigned.
				NGUITools.SetActive(FunctionWidgets.ExciteMatch.EventExcite, ApplicationModel.Instance.exciteEvent);

                popUpGekitoJapan.SetActive(ApplicationModel.Instance.exciteMatchEventOverSoon && ApplicationModel.Instance.exciteEvent);
            }
			// When the event has finished, the event widget is shown again so its event-end icon
			// can appear.
			if (ApplicationModel.Instance.exciteMatchEventStatus == CommonDefine.EventStatus.FINISHED)
			{
				NGUITools.SetActive(FunctionWidgets.ExciteMatch.EventExcite, true);
				SetEventEndIconActive(EventIconKind.GekitoJapan, true);
			}

			// The ticker starts only if it is not already moving, so repeated updates do not
			// restart it.
			if (!FunctionWidgets.Telop.MoveStart)
			{
				FunctionWidgets.Telop.StartMarquee();
			}
			
			// ルーキー特別クエストボタン
			questSpec = null;
			QuestBanner.Root.SetActive(false);
            // The tournament button shares a slot with the rookie quest banner. It is shown only
            // when no rookie quest is active and the tutorial is over.
            tournamentObject.SetActive(false);
			// The rookie banner needs a positive quest id and a positive count outside the
			// tutorial. questSpec is set only on that path, and OnClickRookieQuestButton tests it.
			MainIconInfo info = ApplicationModel.Instance.mainIconInfo;
			if (!ApplicationModel.Instance.IsTutorial
				&& info.rookieQuestId > 0
                && info.rookieQuestNum > 0)
			{
				QuestBanner.Root.SetActive(true);
				QuestBanner.Count.text = info.rookieQuestNum.ToString();
				questSpec = ApplicationModel.Instance.GetQuestRookieSpec(info.rookieQuestId);
				QuestBanner.Marquee.SetText(GetText(questSpec.QuestTitle), false, true);
                QuestBanner.Marquee.StartMarquee();
                // The secretary image is hidden when hideSecretary is set. Nothing here shows it
                // again.
                if(ApplicationModel.Instance.hideSecretary)
                {
                    QuestBanner.SecretaryImage.SetActive(false);
                }
            }
            else if(!ApplicationModel.Instance.IsTutorial)
            {
                tournamentObject.SetActive(true);

                // The badge counts tournaments that need action: open ones not yet entered, and
                // entered ones in the exchange phase. && binds before ||, so these are two
                // separate conditions.
                var count = tournamentStatusList.Where(t => t.status == (int)CommonDefine.TournamentStatus.REGULAR && t.isEntry == false ||
                    t.status == (int)CommonDefine.TournamentStatus.EXCHANGE && t.isEntry ).Count();
                // For example, one open tournament not entered, one open tournament entered and
                // one entered exchange give a badge of 2.
                if (0 < count)
                {
                    FunctionWidgets.Tournament.Count.SetActive(true);
                    FunctionWidgets.Tournament.CountLabel.text = count.ToString();
                }
                else
                {
                    FunctionWidgets.Tournament.Count.SetActive(false);
                }

                FunctionWidgets.Tournament.Closed.SetActive(false);
                FunctionWidgets.Tournament.Inplay.SetActive(false);
                FunctionWidgets.Tournament.Entry.SetActive(false);
                FunctionWidgets.Tournament.Result.SetActive(false);

                // The order of these checks sets priority. Results for an entered exchange come
                // first, then open entry, then an entered win, then in-play (any round at or above
                // ROUND, or AWAIT), then any result. Closed shows only when nothing matches.
                if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.EXCHANGE && t.isEntry))
                {
                    FunctionWidgets.Tournament.Result.SetActive(true);
                }
                else if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.REGULAR))
                {
                    // For example, a list with one open tournament and one entered win shows
                    // Entry, because the open check runs before the win check.
                    FunctionWidgets.Tournament.Entry.SetActive(true);
                }
                else if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.WIN && t.isEntry))
                {
                    FunctionWidgets.Tournament.Result.SetActive(true);
                }
                else if (tournamentStatusList.Any(t => t.status >= (int)CommonDefine.TournamentStatus.ROUND || t.status == (int)CommonDefine.TournamentStatus.AWAIT))
                {
                    FunctionWidgets.Tournament.Inplay.SetActive(true);
                }
                else if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.EXCHANGE || t.status == (int)CommonDefine.TournamentStatus.WIN))
                {
                    FunctionWidgets.Tournament.Result.SetActive(true);
                }
                else
                {
                    FunctionWidgets.Tournament.Closed.SetActive(true);
                }
            }

			// 新人戦
			BeginnersLeagueRootGameObject.SetActive(true);
			// The beginners league panel is hidden during the tutorial and after the league is
			// complete, which is state 2.
			if (ApplicationModel.Instance.IsTutorial || ApplicationModel.Instance.beginnersLeagueState == beginnersLeagueStateComplete)
			{
				// The panel is shown again just above on every update before this hide test, so it
				// reappears once the tutorial is over and the league is no longer in the complete
				// state.
				BeginnersLeagueRootGameObject.SetActive(false);
			}

            // While the schedule is updating, the pennant pop-up is shown and the next-game
            // caption is hidden.
            if (popUpPennant != null)
            {
                popUpPennant.SetActive(ApplicationModel.Instance.scheduleUpdating);
            }

			if (pennantNextGameLabel != null)
			{
				pennantNextGameLabel.gameObject.SetActive(!ApplicationModel.Instance.scheduleUpdating);
			}

			// 特訓場
			UpdateTrainingCampIcon(ApplicationModel.Instance.trainingCamp);
        }

		/// <summary>
		/// This repeats the tournament section of UpdateFrontMenu. It must use the same rookie
		/// quest and tutorial conditions, or a cue could show the button in the banner's slot.
		/// </summary>
		void OnReceivedCue_UpdateTournamentData(MainMenuCue cue)
		{
			var info = ApplicationModel.Instance.mainIconInfo;
			var tournamentStatusList = ApplicationModel.Instance.tournamentStatusList;
			// The button is hidden first, so it stays hidden during the tutorial and while a
			// rookie quest is active.
			tournamentObject.SetActive(false);

			if (ApplicationModel.Instance.IsTutorial == false)
			{
				if (info.rookieQuestId <= 0
					|| info.rookieQuestNum <= 0)
				{
					tournamentObject.SetActive(true);

					var count = tournamentStatusList.Where(t => t.status == (int)CommonDefine.TournamentStatus.REGULAR && t.isEntry == false || 
						t.status == (int)CommonDefine.TournamentStatus.EXCHANGE && t.isEntry).Count();
					if (0 < count)
					{
						FunctionWidgets.Tournament.Count.SetActive(true);
						FunctionWidgets.Tournament.CountLabel.text = count.ToString();
					}
					else
					{
						FunctionWidgets.Tournament.Count.SetActive(false);
					}

					FunctionWidgets.Tournament.Closed.SetActive(false);
					FunctionWidgets.Tournament.Inplay.SetActive(false);
					FunctionWidgets.Tournament.Entry.SetActive(false);
					FunctionWidgets.Tournament.Result.SetActive(false);

					// The priority order matches the one in UpdateFrontMenu.
					if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.EXCHANGE && t.isEntry))
					{
						FunctionWidgets.Tournament.Result.SetActive(true);
					}
					else if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.REGULAR))
					{
						FunctionWidgets.Tournament.Entry.SetActive(true);
					}
					else if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.WIN && t.isEntry))
					{
						FunctionWidgets.Tournament.Result.SetActive(true);
					}
					else if (tournamentStatusList.Any(t => t.status >= (int)CommonDefine.TournamentStatus.ROUND || t.status == (int)CommonDefine.TournamentStatus.AWAIT))
					{
						FunctionWidgets.Tournament.Inplay.SetActive(true);
					}
					else if (tournamentStatusList.Any(t => t.status == (int)CommonDefine.TournamentStatus.EXCHANGE || t.status == (int)CommonDefine.TournamentStatus.WIN))
					{
						FunctionWidgets.Tournament.Result.SetActive(true);
					}
					else
					{
						FunctionWidgets.Tournament.Closed.SetActive(true);
					}	
				}
			}

		}
		private IEnumerator UpdateQuestDailyClearIcon(int activeRemainingSec)
		{
			// Nothing happens without the clear icon. A remaining time of 0 or less hides the icon
			// and ends the coroutine.
			if (Infomations.QuestDailyClearIcon == null) yield break;
			NGUITools.SetActive(Infomations.QuestDailyClearIcon, activeRemainingSec > 0);
			if (activeRemainingSec <= 0) yield break;

			// アニメ待ち
			while (ApplicationModel.Instance.eventGroupInfo.Count > 0 || SimpleEventPlayer.IsEventPlaying) yield return null;

			// The timer starts only after the event and animation wait above, and counts the full
			// activeRemainingSec from that moment. The CountDownTimer is added on first use and
			// reused after that.
			var timer = Infomations.QuestDailyClearIcon.GetComponent<CountDownTimer>();
			if (timer == null)
			{
				timer = Infomations.QuestDailyClearIcon.AddComponent<CountDownTimer>();
			}
			timer.Clear();

			// TimeSpan(0, 0, sec) takes seconds. For example, 3700 gives 1h 1m 40s.
			timer.SetEndTime(new TimeSpan(0, 0, activeRemainingSec));
			// When the countdown ends, the icon is hidden again unless it has been destroyed.
			timer.SetFinishCallback(() =>
			{
				if (Infomations.QuestDailyClearIcon != null)
				{
					NGUITools.SetActive(Infomations.QuestDailyClearIcon, false);
				}
			});
		}

        private void UpdateTrainingCampIcon(bool active)
        {
            // Without the training camp widget nothing is updated, including the labels and the
            // pop-up.
            if(FunctionWidgets.HomeTown.TrainingCamp == null)
            {
                return;
            }
            // Visibility first follows active. The end-window check below can turn it back on.
            NGUITools.SetActive(FunctionWidgets.HomeTown.TrainingCamp, active);

            CampEventInfo trainingCampInfo = ApplicationModel.Instance.hometownInfo.campEventInfo;
			if(trainingCampNum1Label != null){
				trainingCampNum1Label.text = trainingCampInfo.trainerNum.ToString();
				trainingCampNum1Label.NoLocalize();
			}
            if(trainingCampNum2Label != null){
				trainingCampNum2Label.text = trainingCampInfo.maxTrainerNum.ToString();
				trainingCampNum2Label.NoLocalize();
			}
			if(trainingCampSlashLabel != null){
				// The slash is plain text, with localisation turned off like the two numbers.
				trainingCampSlashLabel.text = "/";
				trainingCampSlashLabel.NoLocalize();
			}

            // The pop-up follows eventOverSoon.
            popUpTrainingCamp.SetActive(trainingCampInfo.eventOverSoon == 1);

			// The event counts as just ended when it is inactive, the main end time is at or below
			// 0, and the delay period is still running. In that window the widget stays visible
			// with the end icon.
			bool eventTrainingCampEnd = !active && trainingCampInfo.trainingCampEndTime <= 0 && trainingCampInfo.trainingCampDelayEndTime > 0;

			// イベント終了演出表示
			if (eventTrainingCampEnd)
			{
				// Inside the end window the widget is forced visible so the end badge can appear.
				NGUITools.SetActive(FunctionWidgets.HomeTown.TrainingCamp, true);

				SetEventEndIconActive(EventIconKind.TrainingCamp, true);
			}
			else
			{
				SetEventEndIconActive(EventIconKind.TrainingCamp, false);
			}
        }

		private void UpdateOrderChangeCost( TeamInfo teamInfo )
		{
			// A maxCost of 0 blanks the cost. Otherwise the label reads cost text + cost + slash +
			// max, for example "…12/20".
			if (teamInfo.maxCost == 0)
			{
				FunctionWidgets.OrderChange.Cost.text = string.Empty;
			}
			else
			{
				FunctionWidgets.OrderChange.Cost.text = GetText(TextId.MAIN_MAINMENU_STATUS_PLAYORDER_COST) + teamInfo.cost + GetText(TextId.COMM_SLASH) + teamInfo.maxCost;
			}
		}

        /// <summary>
        /// ルーキー特別クエストボタン
        /// </summary>
        public void OnClickRookieQuestButton()
		{
			// questSpec is set only while the rookie banner shows, so taps without an active quest
			// do nothing.
			if (questSpec == null)
			{
				return;
			}
			// The quest category is cast directly to the start tab, so both enums must share
			// values.
			QuestSceneWorker.StartUpTab startTab = (QuestSceneWorker.StartUpTab)(questSpec.QuestCategory);
			SceneManager.AddScene(ScenePattern.Quest, QuestSceneWorker.StartUpWindow.Rookie, startTab);
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
		}

		public void OnClickBeginnersLeagueButton(bool isEntrySelect)
		{
			// Nothing happens without the UI system, or while a beginners league scene is already
			// open, so repeated taps create at most one scene.
			AppUISystem uiSys = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if (uiSys != null)
			{
				BeginnersLeagueSceneManager sm = uiSys.GetUIScene<BeginnersLeagueSceneManager>();
				if (sm != null)
				{
					return;
				}

				// Input stays blocked from scene creation until the scene's onInitialized handler
				// releases it.
				WindowManager.InputGuard(true);
				// The new scene manager is kept in a field because the handlers below call Start
				// or StartAfterTutorial on it.
				m_beginnersLeagueSceneManager = BeginnersLeagueSceneManager.CreateSceneManager(null);
				uiSys.AddUIScene(m_beginnersLeagueSceneManager);
				// The entry-select path calls StartAfterTutorial on init and posts LeaveTopScreen
				// from onEntry. The other path calls Start on init. Both paths return through
				// OnClosedBeginnersLeague.
				if(isEntrySelect)
				{
					m_beginnersLeagueSceneManager.onInitialized += OnInitializedBeginnersLeagueAfterTutorial;
					m_beginnersLeagueSceneManager.onEntry += OnEntryBeginnersLeague;
				}
				else
				{
					m_beginnersLeagueSceneManager.onInitialized += OnInitializedBeginnersLeague;
				}
				m_beginnersLeagueSceneManager.onClosed += OnClosedBeginnersLeague;
			}
		}

		private void OnInitializedBeginnersLeague(object sender, System.Object args)
		{
			WindowManager.InputGuard(false);
			// Input is enabled again now that the scene is initialised.
			m_beginnersLeagueSceneManager.Start();
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
		}

		private void OnInitializedBeginnersLeagueAfterTutorial(object sender, System.Object args)
		{
			WindowManager.InputGuard(false);
			// This path hides the top bar banner instead of leaving the top screen. LeaveTopScreen
			// comes from OnEntryBeginnersLeague instead.
			m_beginnersLeagueSceneManager.StartAfterTutorial();
			PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.BannerHide));
		}

		private void OnEntryBeginnersLeague(object sender, System.Object args)
		{
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
		}

		private void OnClosedBeginnersLeague(object sender, System.Object args)
		{
			// args carries a QuestLink as an int. NONE returns to the top screen, and any other
			// value jumps to the linked quest scene.
			CommonDefine.QuestLink link = (CommonDefine.QuestLink)(int)args;
			if (link == CommonDefine.QuestLink.NONE)
			{
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.BackTopScreen));
			}
			else
			{
				QuestDefines.GotoQuestLinkScene(link);
			}
		}

		/// <summary>
		/// 強化箇所上に表示する情報
		/// </summary>
		/// <param name="info"></param>
		private void UpdatePowerUpMenu(GetStrengtheningMenuInfo.Response info)
		{
			// 情報アイコンは単純なフラグ
			bool iconFlag = false;

            // 選手強化
			if(ApplicationModel.Instance.ballClubFacilityInfoDictonary.ContainsKey(6))
			{
				// Skill status depends only on whether ballClubFacilityInfoDictonary contains key
				// 6, and its info icon stays off either way. iconFlag, declared above, collects
				// every state below that lights the power-up button's badge at the end of this
				// method.
				FunctionWidgets.Skill.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_SKILL, 
					new Dictionary<TextWildCard, string>{{TextWildCard.POWERUP_MENU_STATUS_SKILL_LV, info.skillLv.ToString()}}));
				FunctionWidgets.Skill.InfoIcon.enabled = false;
			}
			else
			{
				FunctionWidgets.Skill.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_UNUSABLE));
                FunctionWidgets.Skill.InfoIcon.enabled = false;
			}
			// Any practice state outside these three cases leaves the training label unchanged.
			switch((CommonDefine.PracticeTeamState)info.practiceState)
			{
				case CommonDefine.PracticeTeamState.NONE:
					FunctionWidgets.Traning.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_UNUSABLE));
                    FunctionWidgets.Traning.InfoIcon.enabled = false;
					break;
				case CommonDefine.PracticeTeamState.BEERU:
					FunctionWidgets.Traning.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_TRANING_OK));
                    // The info icon appears only when practice can run and no practice has been
                    // done yet. The power-up badge is raised only in the BEERU state.
                    FunctionWidgets.Traning.InfoIcon.enabled = info.practiceCount == 0;
                    if (info.practiceCount == 0) iconFlag = true;
					break;
				case CommonDefine.PracticeTeamState.PERU:
					FunctionWidgets.Traning.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_TRANING_FULL));
                    FunctionWidgets.Traning.InfoIcon.enabled = info.practiceCount == 0;
                    break;
			}
			switch((CommonDefine.StudyAbroadState)info.studyAbroadState)
			{
				case CommonDefine.StudyAbroadState.NONE:
					FunctionWidgets.StudyAbroad.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_UNUSABLE));
                    FunctionWidgets.StudyAbroad.InfoIcon.enabled = false;
					break;
				case CommonDefine.StudyAbroadState.OPEN:
					// An open study abroad raises the power-up badge while its own info icon stays
					// off.
					FunctionWidgets.StudyAbroad.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_STUDY_ABROAD_OK));
                    FunctionWidgets.StudyAbroad.InfoIcon.enabled = false;
					iconFlag = true;
					break;
				case CommonDefine.StudyAbroadState.CLOSE:
					FunctionWidgets.StudyAbroad.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_STUDY_ABROAD_FULL));
                    FunctionWidgets.StudyAbroad.InfoIcon.enabled = false;
					break;
			}

			// 支援
			switch((CommonDefine.SupportRoomState)info.supportRoomState)
			{
			case CommonDefine.SupportRoomState.NONE:
				FunctionWidgets.Support.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_UNUSABLE));
                FunctionWidgets.Support.InfoIcon.enabled = false;

				FunctionWidgets.Revival.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_REVIVAL));
				FunctionWidgets.Revival.InfoIcon.enabled = false;
				FunctionWidgets.Revival.BG.SetActive(true);
				break;
			// While the support room is enabled, revival has no status text and no background.
			// Both are restored in the NONE case.
			case CommonDefine.SupportRoomState.ENABLED:
				FunctionWidgets.Support.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_SUPPORT,
					new Dictionary<TextWildCard, string>{{TextWildCard.POWERUP_MENU_SUPPORT_STATUS_BASEBALLSOUL, info.baseballSoul.ToString()}}));
                FunctionWidgets.Support.InfoIcon.enabled = false;

				FunctionWidgets.Revival.Status.text = string.Empty;
				FunctionWidgets.Revival.InfoIcon.enabled = false;
				FunctionWidgets.Revival.BG.SetActive(false);
				break;
			}

			// 独特な選手を育成
			switch ((CommonDefine.OriginalGrowState)info.trainOriginalState)
			{
				// OPEN, PRO and CHANCETIME light the original player's icon and raise the power-up
				// badge. The other states clear the icon.
				case CommonDefine.OriginalGrowState.NONE:
					FunctionWidgets.Original.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_ORIGINAL_NOTFOUND);
					FunctionWidgets.Original.InfoIcon.enabled = false;
					break;
				case CommonDefine.OriginalGrowState.EXIST:
					FunctionWidgets.Original.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_ORIGINAL_FOUND);
					FunctionWidgets.Original.InfoIcon.enabled = false;
					break;
				case CommonDefine.OriginalGrowState.OPEN:
					FunctionWidgets.Original.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_ORIGINAL_OK);
					FunctionWidgets.Original.InfoIcon.enabled = true;
					iconFlag = true;
					break;
				case CommonDefine.OriginalGrowState.CLOSE:
					FunctionWidgets.Original.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_ORIGINAL_FULL);
					FunctionWidgets.Original.InfoIcon.enabled = false;
					break;
				case CommonDefine.OriginalGrowState.PRO:
					FunctionWidgets.Original.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_ORIGINAL_PRO);
					FunctionWidgets.Original.InfoIcon.enabled = true;
					iconFlag = true;
					break;
				case CommonDefine.OriginalGrowState.CHANCETIME:
					FunctionWidgets.Original.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_ORIGINAL_CHANCETIME);
					FunctionWidgets.Original.InfoIcon.enabled = true;
					iconFlag = true;
					break;
				case CommonDefine.OriginalGrowState.TRAINING:
					FunctionWidgets.Original.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_ORIGINAL_TRAINING);
					FunctionWidgets.Original.InfoIcon.enabled = false;
					break;
			}

			// Trade always shows the unusable text at 0.85 scale.
			FunctionWidgets.Trade.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_UNUSABLE));
			// The remaining contract days go into a wildcard that the contract template reads, so
			// it is set before GetText.
			this.SetWildCard(TextWildCard.COMMON_REMAININGDAY, info.remainContractDay.ToString());
			FunctionWidgets.Contract.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_CONTRACT_DAY_WC);
            FunctionWidgets.Contract.InfoIcon.enabled = false;

			FunctionWidgets.FreeAgent.Status.text = GetText(TextId.MAIN_MAINMENU_STATUS_FIRE);
            FunctionWidgets.FreeAgent.InfoIcon.enabled = false;

			// ファンクラブ
			switch ((CommonDefine.FanClubState)info.fanClubState)
			{
				// FANSREPORT and OPEN light the fan club icon and raise the badge. The other
				// states clear the icon.
				case CommonDefine.FanClubState.NONE:
					FunctionWidgets.FanClub.Status.ScaledText(0.85f, GetText(TextId.MAIN_MAINMENU_STATUS_UNUSABLE));
					FunctionWidgets.FanClub.InfoIcon.enabled = false;
					break;
				case CommonDefine.FanClubState.FANSREPORT:
					FunctionWidgets.FanClub.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_FANCLUB_REPORT));
                    FunctionWidgets.FanClub.InfoIcon.enabled = true;
					iconFlag = true;
					break;
				case CommonDefine.FanClubState.STARTSUPPORTING:
					FunctionWidgets.FanClub.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_FANCLUB_EXECUTION));
					FunctionWidgets.FanClub.InfoIcon.enabled = false;
					break;
				case CommonDefine.FanClubState.OPEN:
					FunctionWidgets.FanClub.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_FANCLUB_OK));
					FunctionWidgets.FanClub.InfoIcon.enabled = true;
					iconFlag = true;
					break;
				case CommonDefine.FanClubState.PREPARATION:
					FunctionWidgets.FanClub.Status.ScaledText(1f, GetText(TextId.MAIN_MAINMENU_STATUS_FANCLUB_PREPARATION));
					FunctionWidgets.FanClub.InfoIcon.enabled = false;
					break;
			}

			// 強化設備アイコン
			FunctionWidgets.PowerUp.InfoIcon.gameObject.SetActive(iconFlag);

            // スタミナ回復通知
            var notifys = new List<LocalNotificationHelper.NotifyKey>
            {
                LocalNotificationHelper.NotifyKey.Stamina1,
                LocalNotificationHelper.NotifyKey.Stamina2
            };

            // Both stamina slots are cleared first, so players that left the list lose their
            // notification. Then up to two notifications are set, in list order, for entries with
            // a positive id.
            foreach (var notify in notifys)
            {
                // Each listed stamina slot is cancelled here before any new schedule is set.
                MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset(notify);
            }

            if (info.originalPlayerSummaryInfoList != null)
            {
                // size is the smaller of 2 and the list length. For example, a list of three
                // summaries sets at most Stamina1 and Stamina2, from its first two entries, and an
                // entry with id 0 leaves its slot cancelled.
                for (int i = 0, size = System.Math.Min(notifys.Count, info.originalPlayerSummaryInfoList.Count); i < size; i++)
                {
                    OriginalPlayerSummaryInfo opl = info.originalPlayerSummaryInfoList[i];
                    if (opl != null && 0 < opl.originalPlayerId)
                    {
                        var wildCards = new Dictionary<TextWildCard, string>
                        {
                            { TextWildCard.COMM_NAME, opl.familyName },
                        };
                        var message = GetText(TextId.OPTION_NOTICE_PHYSICAL_RECOVERY, wildCards);
                        MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(notifys[i], opl.recoverStaminaTime, message);
                    }
                }
            }
		}

        private void OpenPowerUpMenu()
        {
            // Without a scroll view the call does nothing.
            if (subMenuScrollView != null)
            {
                StartCoroutine(subMenuScrollView.OpenButtonsAnimation());
            }
        }

        private void ClosePowerUpMenu()
        {
            if (subMenuScrollView != null)
            {
                UIPlayTween[] playTweens = Buttons.PowerUpMenuClose.GetComponents<UIPlayTween>();
                StartCoroutine(subMenuScrollView.CloseButtonsAnimation(() =>{
                    // The close button's tween runs after the scroll view's close animation, under
                    // a temporary input guard.
                    StartCoroutine(playTweens.CoPlayTemporaryAllInputGuard(null));}));
            }
            // The open flag is cleared at once, before the close animation ends and even when
            // there is no scroll view.
            SubMenuScrollView.IsOpenScrollView = false;
        }

        private void CloseSideBar( bool sePlay = true )
        {
            sideBarIsOpen = false;
            // Closing always posts the Close cue, even from item buttons, so the side bar state in
            // listeners stays in step with sideBarIsOpen.
            PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.SideBarButton).With(MainMenuCue.SideBarButtonId.Close));
            // The Close button's tweens play on every close, including closes started by menu
            // entries and by OutArea.
            UIPlayTween[] tweens = SideBar.Close.GetComponents<UIPlayTween>();
			StartCoroutine(tweens.CoPlayTemporaryAllInputGuard(null));
            NGUITools.SetActive(SideBar.OutArea.gameObject, false);
        }

		private void ChangeSubMenuRightAllowActive( bool active )
		{
			// Both arrow helpers ignore the call when their arrow is unassigned.
			if( RightArrow == null )
			{
				return;
			}
			NGUITools.SetActive(RightArrow, active);
		}

		private void ChangeSubMenuLeftAllowActive( bool active )
		{
			if( LeftArrow == null )
			{
				return;
			}
			NGUITools.SetActive(LeftArrow, active);
		}

		private void SetPennantHelp( int day, CommonDefine.League leagueRank )
		{
			// MAINMENU_PENNANT is the starting value and marks that no page has been chosen.
			var unifieldUrl = UnifiedUrl.Id.MAINMENU_PENNANT;

            // During the beginner season the league help is used, with the BL how-to for BEGINNER
            // teams. Otherwise pennant day 7 uses the defending-champion help, day 3 the pennant
            // how-to, and any other day the help for the league rank.
            if( ApplicationModel.Instance.CheckBegginerSeason() )
            {
				// During the beginner season, the day checks below are skipped.
				unifieldUrl = UnifiedUrl.Id.BEGINNERS_LEAGUE;
                if (leagueRank == CommonDefine.League.BEGINNER)
                {
                    unifieldUrl = UnifiedUrl.Id.HOWTO_BL_01;
				}
			}
            else if( day == 7 )
			{
				// Day 7 is tested before day 3, and both override the league pages. For example,
				// day 3 in league C selects HOWTO_PENNANT, not HOWTO_RL_C.
				unifieldUrl = UnifiedUrl.Id.DEFENDING_CHAMP;
			}
			else if( day == 3 )
			{
				unifieldUrl = UnifiedUrl.Id.HOWTO_PENNANT;
			}
			else
			{
				// League values without a case here keep the help target the button already had.
				switch( leagueRank )
				{
				case CommonDefine.League.BEGINNER:
					unifieldUrl = UnifiedUrl.Id.HOWTO_BL_01;
					break;
				case CommonDefine.League.D:
					unifieldUrl = UnifiedUrl.Id.HOWTO_RL_D;
					break;
				case CommonDefine.League.C:
					unifieldUrl = UnifiedUrl.Id.HOWTO_RL_C;
					break;
				case CommonDefine.League.B:
					unifieldUrl = UnifiedUrl.Id.HOWTO_RL_B;
					break;
				case CommonDefine.League.A:
					unifieldUrl = UnifiedUrl.Id.HOWTO_RL_A;
					break;
				case CommonDefine.League.S:
					unifieldUrl = UnifiedUrl.Id.HOWTO_RL_S;
					break;
				}
			}

			// The help target is changed only when a specific page was chosen. Otherwise the
			// button keeps its current target, which can be one set by an earlier call.
			if (unifieldUrl != UnifiedUrl.Id.MAINMENU_PENNANT)
			{
				m_pennantHelpButton.SetSceneId( unifieldUrl );
			}
			
		}

        private void OnReceivedCue_UpdateDreamScoutMenu(MainMenuCue cue)
        {
            // A missing summary is replaced by a default one so the fields below can be read.
            DreamScoutSummary dreamScoutSummary = ApplicationModel.Instance.dreamScoutSummary;
            if (dreamScoutSummary == null)
            {
                dreamScoutSummary = new DreamScoutSummary();
            }

            // delayEndTime above 0 means the event or its grace period is still running. The
            // button fades in only on its first appearance.
            if (dreamScoutSummary.delayEndTime > 0)
            {
                // The fade restarts only when the panel was hidden, not on every refresh.
                if(!this.dreamScoutObject.activeSelf)
                {
                    this.dreamScoutObject.SetActive(true);
                    this.dreamScoutTweener.StopAndReset();
                    this.dreamScoutTweener.PlayForward();
                }

                // The AP max icon shows once ap reaches maxAp.
                this.dreamScoutApMaxIcon.SetActive(dreamScoutSummary.ap >= dreamScoutSummary.maxAp);
                // This divides by maxAp as floats. A maxAp of 0 gives NaN or infinity for the bar.
                this.dreamScoutApBar.extentionValue = (float)dreamScoutSummary.ap / (float)dreamScoutSummary.maxAp;

                // The end badge appears once endTime reaches 0 while delayEndTime is still
                // positive. For example, an endTime of 0 with a positive delayEndTime keeps the
                // button visible with the end badge until TimeAction hides it.
                SetEventEndIconActive(EventIconKind.DreamScout, dreamScoutSummary.endTime <= 0);

                // DreamScoutSummaryが取得できた場合はTimeActionを使って終了を確実に検出、無効にする
                var timeAction = base.gameObject.GetComponent<TimeAction>();
                // A single TimeAction on this panel is reused, and Set is called again on each
                // update with the latest delayEndTime.
                if( timeAction == null )
                {
                    timeAction = base.gameObject.AddComponent<TimeAction>();
                }
                // TimeAction hides the button at delayEndTime even if no further cue arrives. It
                // is reset in the else branch so a stale timer cannot fire.
                timeAction.Set(dreamScoutSummary.delayEndTime, () =>
                {
                    if(this.dreamScoutObject.activeSelf)
                    {
                        this.dreamScoutObject.SetActive(false);
                    }
                });

                // 従来から払い出すAP通知に終了時間を紐づけて通知を更新
                if (0 < dreamScoutSummary.apRecovaryRemainingTime)
                {
                    // The AP recovery notification is tied to the event end time as well as the
                    // recovery time.
                    MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(LocalNotificationHelper.NotifyKey.AP, dreamScoutSummary.apRecovaryRemainingTime, dreamScoutSummary.endTime, notificationApMessage);
                }
                else
                {
                    // A remaining time of 0 or less cancels the AP notification.
                    MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset(LocalNotificationHelper.NotifyKey.AP);
                }
            }

            else
            {
                // Outside the event, the panel is hidden, the pending TimeAction is reset and the
                // AP notification is cancelled.
                if(this.dreamScoutObject.activeSelf)
                {
                    this.dreamScoutObject.SetActive(false);
                }
                var timeAction = base.gameObject.GetComponent<TimeAction>();
                if (timeAction != null)
                {
                    timeAction.Reset();
                }

                // APの通知は削除
                MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset(LocalNotificationHelper.NotifyKey.AP);
            }
        }

		#region Guild
		private void OnReceivedCue_UpdateOwnerGuild(MainMenuCue cue)
		{
			SetGuildButton();
		}

        /// <summary>
        /// Each pop-up is the Pop_Up child of one event button, found by name anywhere under this
        /// panel.
        /// </summary>
        private void SetupPopupObjects()
        {
            var gekitoButton = UnityExtention.FindChild(gameObject, "Button_Pennant", true);
            if (gekitoButton != null)
            {
                this.popUpPennant = UnityExtention.FindChild(gekitoButton, "Pop_Up", true);
            }

            var gvgButton = UnityExtention.FindChild(gameObject, "Button_Owner_Guild", true);
            if (gvgButton != null)
            {
                this.popUpGvgEvent = UnityExtention.FindChild(gvgButton, "Pop_Up", true);
            }

            var scoutButton = UnityExtention.FindChild(gameObject, "Button_Dream_Scout", true);
            if (scoutButton != null)
            {
                this.popUpDreamScout = UnityExtention.FindChild(scoutButton, "Pop_Up", true);
            }

            var trainingCampButton = UnityExtention.FindChild(gameObject, "Panel_Event_Training_Camp", true);
            if (trainingCampButton != null)
            {
                this.popUpTrainingCamp = UnityExtention.FindChild(trainingCampButton, "Pop_Up", true);
            }

            var japanButton = UnityExtention.FindChild(gameObject, "Panel_Event_Gekito_Japan", true);
            if (japanButton != null)
            {
                this.popUpGekitoJapan = UnityExtention.FindChild(japanButton, "Pop_Up", true);
            }

            // SetActive is called on every pop-up without a null check. Each of these objects must
            // exist in the prefab, or Awake throws.
            popUpPennant.SetActive(false);
            popUpGvgEvent.SetActive(false);
            popUpDreamScout.SetActive(false);
            popUpTrainingCamp.SetActive(false);
            popUpGekitoJapan.SetActive(false);
        }

        /// <summary>
        /// Keys of eventEndIconList. Each one names the event button whose end badge
        /// SetEventEndIconActive switches.
        /// </summary>
        public enum EventIconKind
        {
            DreamScout = 0,        // ドリームスカウト
            TrainingCamp = 1,      // 特訓場
            GekitoJapan = 2,       // ペナント激突ジャパン
            AllStars = 3,          // オーナー会 - オールスター
        }

        /// <summary>
        /// on_icons are shown when the event has ended, and off_icons are hidden then. currentState
        /// records the last value applied and starts as false.
        /// </summary>
        public class EventEndIcon
        {
            public bool currentState = false;

            public List<GameObject> on_icons = new List<GameObject>();

            public List<GameObject> off_icons = new List<GameObject>();
        }

        /// <summary>
        /// Runs once from Awake, because Dictionary.Add throws if the same kind is added twice.
        /// FindChild results are stored even when null, and SetEventEndIconActive skips null
        /// entries.
        /// </summary>
        private void SetupEventEndIconList()
        {
            var dreamObj = UnityExtention.FindChild(gameObject, "Panel_Button_Dream_Scout", true);
            var dreamIcon = new EventEndIcon();
            dreamIcon.off_icons.Add(UnityExtention.FindChild(dreamObj, "AP", true));
            dreamIcon.off_icons.Add(UnityExtention.FindChild(dreamObj, "Effect", true));
            dreamIcon.on_icons.Add(UnityExtention.FindChild(dreamObj, "Event_End", true));
            eventEndIconList.Add(EventIconKind.DreamScout, dreamIcon);

            var gekitoObj = UnityExtention.FindChild(gameObject, "Panel_Event_Gekito_Japan", true);
            var gekitoIcon = new EventEndIcon();
            gekitoIcon.off_icons.Add(UnityExtention.FindChild(gekitoObj, "Icon", true));
            gekitoIcon.off_icons.Add(UnityExtention.FindChild(gekitoObj, "Effect", true));
            gekitoIcon.on_icons.Add(UnityExtention.FindChild(gekitoObj, "Event_End", true));
            eventEndIconList.Add(EventIconKind.GekitoJapan, gekitoIcon);

            var gvgObj = UnityExtention.FindChild(gameObject, "Panel_Owner_Guild", true);
            var gvgIcon = new EventEndIcon();
            // The guild entry has no off icons, so only the end badge is toggled.
            gvgIcon.on_icons.Add(UnityExtention.FindChild(gvgObj, "Event_End", true));
            eventEndIconList.Add(EventIconKind.AllStars, gvgIcon);

            var trainingObj = UnityExtention.FindChild(gameObject, "Panel_Event_Training_Camp", true);
            var trainingIcon = new EventEndIcon();
            trainingIcon.off_icons.Add(UnityExtention.FindChild(trainingObj, "Label_Num1", true));
            trainingIcon.off_icons.Add(UnityExtention.FindChild(trainingObj, "Label_Num2", true));
            trainingIcon.off_icons.Add(UnityExtention.FindChild(trainingObj, "Label_Slash", true));
            trainingIcon.off_icons.Add(UnityExtention.FindChild(trainingObj, "BG", true));
            trainingIcon.off_icons.Add(UnityExtention.FindChild(trainingObj, "Icon", true));
            trainingIcon.off_icons.Add(UnityExtention.FindChild(trainingObj, "Effect", true));
            trainingIcon.on_icons.Add(UnityExtention.FindChild(trainingObj, "Event_End", true));
            eventEndIconList.Add(EventIconKind.TrainingCamp, trainingIcon);
        }

        private void SetEventEndIconActive(EventIconKind iconKind, bool active)
        {
            // Kinds missing from the table are ignored.
            if (eventEndIconList.ContainsKey(iconKind))
            {
                // currentState guards against repeat work, so toggling happens only on a real
                // change. Every icon starts as false, so an initial false call does nothing.
                if (eventEndIconList[iconKind].currentState != active)
                {
                    var on_obj = eventEndIconList[iconKind].on_icons;
                    for (var n = 0; n < on_obj.Count; n++)
                    {
                        if (on_obj[n] != null)
                        {
                            // The on and off lists are toggled in opposite directions. The end
                            // badge appears while the normal AP, effect and count widgets hide.
                            on_obj[n].SetActive(active); 
                        }
                    }
                
                    var off_obj = eventEndIconList[iconKind].off_icons;
                    for (var n = 0; n < off_obj.Count; n++)
                    {
                        if (off_obj[n] != null)
                        {
                            off_obj[n].SetActive(!active);
                        }
                    }
                    eventEndIconList[iconKind].currentState = active;
                }
            }
        }
        #endregion



        // -------------------------------------------------------     non public

        private readonly Dictionary<int, string> leagueSpriteNameTable = new Dictionary<int, string>
		{
			{ (int)CommonDefine.PennantLeaguType.D, "UIParts_icon_league_D" },
			{ (int)CommonDefine.PennantLeaguType.C, "UIParts_icon_league_C" },
			{ (int)CommonDefine.PennantLeaguType.B, "UIParts_icon_league_B" },
			{ (int)CommonDefine.PennantLeaguType.A, "UIParts_icon_league_A" },
			{ (int)CommonDefine.PennantLeaguType.S, "UIParts_icon_league_S" },
			{ (int)CommonDefine.PennantLeaguType.SS, "UIParts_icon_league_SS" },
		};

		/// <summary>
		/// Pennant status label text for non-beginner leagues, keyed by the server's
		/// pennantStatusType. A status value missing from this table throws KeyNotFoundException in
		/// UpdatePennantBar.
		/// </summary>
		private readonly Dictionary<int, string> PennantStatusNameTable = new Dictionary<int, string>
		{
			{ (int)CommonDefine.PennantStatus.UNDECIDED,        TextId.MAIN_PENNANT_TYPE_1	},
			{ (int)CommonDefine.PennantStatus.FINAL_GAME,       TextId.MAIN_PENNANT_TYPE_2	},
			{ (int)CommonDefine.PennantStatus.FIRST_PLACE,      TextId.MAIN_PENNANT_TYPE_3	},
			{ (int)CommonDefine.PennantStatus.FORCE_PROMOTION,  TextId.MAIN_PENNANT_TYPE_4	},
			{ (int)CommonDefine.PennantStatus.PROMOTION,        TextId.MAIN_PENNANT_TYPE_5	},
			{ (int)CommonDefine.PennantStatus.STAY,             TextId.MAIN_PENNANT_TYPE_6	},
			{ (int)CommonDefine.PennantStatus.DEMOTION,         TextId.MAIN_PENNANT_TYPE_7	},
			{ (int)CommonDefine.PennantStatus.PLAYOFFS,         TextId.MAIN_PENNANT_TYPE_8	},
			{ (int)CommonDefine.PennantStatus.SEMI_FINAL,       TextId.MAIN_PENNANT_TYPE_9	},
			{ (int)CommonDefine.PennantStatus.TOTAL_GAME,       TextId.MAIN_PENNANT_TYPE_10	}, 
		};

        /// <summary>
        /// Status label text used instead of PennantStatusNameTable while the team is in the
        /// BEGINNER league. It is keyed by the same pennantStatusType, so an unlisted value throws
        /// here too.
        /// </summary>
        private readonly Dictionary<int, string> ReturnStatusNameTable = new Dictionary<int, string>
		{
			{ (int)CommonDefine.ReturnStatus.MONDAY,        TextId.MAIN_RETURN_TYPE_MONDAY	},
			{ (int)CommonDefine.ReturnStatus.TUESDAY,       TextId.MAIN_RETURN_TYPE_TUESDAY	},
			{ (int)CommonDefine.ReturnStatus.WEDNESDAY,     TextId.MAIN_RETURN_TYPE_WEDNESDAY	},
			{ (int)CommonDefine.ReturnStatus.THURSDAY,      TextId.MAIN_RETURN_TYPE_THURSDAY	},
			{ (int)CommonDefine.ReturnStatus.FRIDAY,		TextId.MAIN_RETURN_TYPE_FRIDAY	},
			{ (int)CommonDefine.ReturnStatus.SATURDAY,      TextId.MAIN_RETURN_TYPE_SATURDAY	},
			{ (int)CommonDefine.ReturnStatus.SUNDAY,        TextId.MAIN_RETURN_TYPE_SUNDAY	}, 
		};

		/// <summary>
		/// Built on the first cue in OnReceivedCue and kept for the panel's lifetime.
		/// </summary>
		private Cue.CallBackTable<MainMenuCue> callBackTable;

		/// <summary>
		/// Home town timer value at which Update hides the bonus band. A value of 0 means no bonus
		/// is being tracked.
		/// </summary>
		private float bonusScoutEndTime;
		/// <summary>
		/// Whether the side bar is open, read by the Open button's toggle. Every close path sets it
		/// to false.
		/// </summary>
		private bool sideBarIsOpen = false;

		/// <summary>
		/// True while the interleague flashing coroutine stored in retC is treated as running.
		/// </summary>
		private bool co = false;
		private Coroutine retC;

		/// <summary>
		/// True when the next scouted image goes to PlayerTexture, false when it goes to
		/// PlayerTextureSub. Each completed CoPlayerImageSet flips it.
		/// </summary>
		private bool mainTarget;
		/// <summary>
		/// Set to true by OpeningStart and to false by OpeningReady. It decides whether a new
		/// image's tween plays.
		/// </summary>
		private bool mainOpen;

		private string defaultTelop;

        /// <summary>
        /// Tween player for ImageObj, added to this object in Start.
        /// </summary>
        private UIPlayTween playTween;

		/// <summary>
		/// Event-end badges for each event kind, filled by SetupEventEndIconList.
		/// </summary>
		private Dictionary<EventIconKind, EventEndIcon> eventEndIconList = new Dictionary<EventIconKind, EventEndIcon>();

		AppUIHelpButton m_pennantHelpButton;

		/// <summary>
		/// The most recently created beginners league scene, used by the init handlers.
		/// </summary>
		private BeginnersLeagueSceneManager m_beginnersLeagueSceneManager;


        /// <summary>
        /// Dream scout panel parts found in Awake. The panel starts hidden.
        /// </summary>
        GameObject dreamScoutObject;
        GameObject dreamScoutApMaxIcon;
        UIProgressBarExtension dreamScoutApBar;
        UITweener dreamScoutTweener;

        /// <summary>
        /// Shop new-item badge, found in Start.
        /// </summary>
        GameObject shopNewIcon;

        GameObject scoutBonusObject;
        GameObject scoutSpecialObject;

        /// <summary>
        /// Medal button and its count label, found in Awake.
        /// </summary>
        GameObject pennantMedalButton;
        UILabel pennantMedalNumLabel;

        string notificationBpMessage;
        string notificationApMessage;

        /// <summary>
        /// Tournament panel root, found in Awake. It shares a slot with the rookie banner.
        /// </summary>
        GameObject tournamentObject;

        GameObject trainingCampButton;
        UILabel trainingCampNum1Label;
		UILabel trainingCampNum2Label;
		UILabel trainingCampSlashLabel;

        /// <summary>
        /// Event pop-ups found by SetupPopupObjects, each hidden at startup.
        /// </summary>
        GameObject popUpPennant;
        GameObject popUpGvgEvent;
        GameObject popUpDreamScout;
        GameObject popUpTrainingCamp;
        GameObject popUpGekitoJapan;

		// ペナント表示用
		UILabel pennantNextGameLabel;

		// ルーキー特別クエスト
		private QuestRookieSpec questSpec;
	}
}
