/*
 * Shows one large card for a player, a manager or an original player, along with its status panel,
 * flashing parameter gains, leader appointment and onward navigation to other scenes. Start reads
 * the scene parameter, starts one of three loading coroutines, and wires the shortcut and leader
 * buttons according to whether a team-organization worker is showing team 0 or 1. Update watches
 * the card's scale: it releases the input guard once the opening animation reaches full size, and
 * it schedules termination once the card shrinks back to zero. The flash routines compare before
 * and after player states and run an endless two-group tween loop. Static members keep a per-team,
 * per-player info cache that AddBigCardScene checks before asking the server, and cue handlers
 * close the scene or carry out a transition chosen earlier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using Zentenix.Define.BigCard;
using Zentenix.Scout;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
    /// <summary>
    /// Start registers this worker for BigCardCue on the BigCard stream, and OnDestroy removes it.
    /// OnReceivedCue then routes close and transition-decision cues to their handlers through a
    /// lazily built table.
    /// </summary>
    public class BigCardSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<BigCardCue>
    {
        /// <summary>
        /// Passed to the loader when the player or manager card is instantiated, so the created
        /// card renders against this camera.
        /// </summary>
        public Camera SceneCamera;
        /// <summary>
        /// Played forward at the end of every load path (player, manager and original) once the
        /// card and its views are filled in.
        /// </summary>
        public UIPlayTween CardOpenTween;

        /// <summary>
        /// Replaced by the card instance the loader creates under cardAnimationObj. CardRotation
        /// tweens this object, so it must refer to the current card after a reload.
        /// </summary>
        public GameObject cardParent;
        /// <summary>
        /// Replaced by the manager card the loader creates under cardManagerAnimationObj.
        /// ManagerCardRotation tweens it.
        /// </summary>
        public GameObject managerCardParent;

        /// <summary>
        /// Duration handed to TweenRotation.Begin for each card flip. With the default 0.3 a flip
        /// takes 0.3 seconds.
        /// </summary>
        public float cardTurnRate = 0.3f;

        /// <summary>
        /// Each flash setup adds a new UIPlayTween component and stores it here, so these fields
        /// always point at the latest pair. CoFlashingParamLabel swaps their tweenGroup between 10
        /// and 11 and plays both together.
        /// </summary>
        private UIPlayTween playTween;
        private UIPlayTween playTween2;

        /// <summary>
        /// Indexed by team number: the player spec's TeamNumber, or the fan team id for original
        /// players. The chosen index is stored in targetTweenGroup, so every team number must be a
        /// valid index here and in the manager list.
        /// </summary>
        public List<TweenParticle> tweenParticleList;
        public List<TweenParticle> tweenParticleManagerList;

        /// <summary>
        /// Root under which the player or original card is created. Its localScale.x is what Update
        /// polls to detect the end of the opening and closing animations.
        /// </summary>
        public GameObject cardAnimationObj;
        public GameObject cardManagerAnimationObj;
        /// <summary>
        /// The player card's animation root and status panel are the tween targets of the flash
        /// loop. The manager load deactivates both and activates the manager counterparts instead.
        /// </summary>
        public GameObject Big_Card_Animation;
        public GameObject Status;
        public GameObject Big_Card_Manager_Animation;
        public GameObject Status_Manager;
        /// <summary>
        /// Two skill pages, of which OnClickSkillPageButton keeps exactly one active.
        /// </summary>
        public GameObject Skill_Page_1;
        public GameObject Skill_Page_2;

        /// <summary>
        /// Becomes true only at the end of CoOpenPlayerScene, after the card, cardValues and views
        /// are ready. SetDiffParameter with a gain list waits on it before touching the card.
        /// </summary>
        public bool playerInfoLoadCard = false;

        public GameObject goRotation;
        /// <summary>
        /// For the Other display type, its target alpha is lowered to 0.8 so the background is only
        /// partly faded in.
        /// </summary>
        public TweenAlpha tweenAlphaBG;

        /// <summary>
        /// Fixed sample players built in Start. The pitcher is displayed only when isPreview is
        /// set.
        /// </summary>
        private PlayerInfo testDataPitcher;
        private PlayerInfo testDataBatter;

        /// <summary>
        /// One shared instance whose playerInfo is overwritten by each player load. It is the
        /// "after" state used by SetDiffParameter with a gain list, and it supplies the player info
        /// handed to the shortcut menu and to the Skill and SupportCenter scenes.
        /// </summary>
        private PlayerInfoExtends playerInfoExtends;
        /// <summary>
        /// Index into both particle lists of the effect started at load time, so CloseButtonClick
        /// stops the same entry.
        /// </summary>
        private int targetTweenGroup;
        private int testFlag;
        /// <summary>
        /// True from the frame the player card reaches full scale until it has shrunk back to zero.
        /// While the manager flag is false, CardRotation flips the player card.
        /// </summary>
        private bool sceneStartFlag = false;
        private bool sceneManagerStartFlag = false;

        /// <summary>
        /// Taken from the created player or original card. It stays null until one of those loads
        /// has passed its first yield, so SetRemainContract and ChangeLeaderIcon depend on the load
        /// having progressed.
        /// </summary>
        private BigCardValues cardValues;

        public enum LegendPlayerIconType
        {
            RARITY_C = 0,
            RARITY_B = 1,
            RARITY_A = 2,
            RARITY_S = 3,
            RARITY_SS = 4,
            TEAM_LOGO = 5,
        };

        /// <summary>
        /// Ensures only one endless flash loop runs. Nothing in this class resets it, so once a
        /// loop has started, later flash calls only reveal their labels and rely on the running
        /// loop.
        /// </summary>
        private bool isFlashing = false;

        /// <summary>
        /// Set from the player's isLeader field, where any nonzero value counts as leader. A
        /// leader's appoint button starts disabled and shows the setting-up text.
        /// </summary>
        private bool isLeader = false;
        /// <summary>
        /// Set only after a successful appoint response. On close, the team organization worker is
        /// then told to change its leader to this player.
        /// </summary>
        private bool changeLeader = false;
        private bool isPitcher;
        private PlayerInfo playerInfo;

        private AppointLeader.Response m_AppointLeader;
        /// <summary>
        /// Player id sent in the appoint-leader request. It is set only by the player load paths in
        /// Start.
        /// </summary>
        private long m_PlayerID;

        /// <summary>
        /// Comes only from a BigCardParam. When true and the player has a special boost parameter,
        /// the boost is marked on the card and the special boost values flash.
        /// </summary>
        private bool spEffectBoost;
        /// <summary>
        /// A value of 0 leaves the card's own team logo. Any other value is applied with
        /// SetTeamLogo after the assets are set.
        /// </summary>
        private int teamLogoId;
        /// <summary>
        /// Set only from a BigCardParam, so cards opened with a positional parameter array always
        /// take the guide-dialog branch of OnClickAppointLeader.
        /// </summary>
        private bool canAppointLeader;
        /// <summary>
        /// Set when a confirmed transition is carried out, so OnDestroy puts the top bar back for
        /// the next scene.
        /// </summary>
        private bool transition;

        /// <summary>
        /// Holds the scene chosen for a pending transition. BigCard means nothing is chosen; other
        /// workers read it through GetCurrentScenePattern.
        /// </summary>
        private ScenePattern currentPattern = ScenePattern.BigCard;

        /// <summary>
        /// Input stays guarded from here until Update sees the card at full scale. The test players
        /// are built on every start, but a preview shows the pitcher and still continues with any
        /// real parameter below.
        /// </summary>
        private void Start()
        {
            WindowManager.InputGuard(true);
            AddCueReceiver(Cue.Stream.BigCard, this);
            playerInfoExtends = new PlayerInfoExtends();

            CreatetestDataPitcher();
            CreatetestDataBatter();

            if (isPreview)
            {
                SetPlayerInfoExtends(testDataPitcher, Zentenix.Define.BigCard.BigCardDispType.Full);
            }

            // Two parameter shapes are accepted. The first is a BigCardParam in slot 0. The second
            // is a positional array: info in slot 0, display type in optional slot 1, team logo id
            // in optional slot 2. AddBigCardScene with a player id passes the three-slot form.
            object[] playerInfoParam = SceneManager.GetParameter(ScenePattern.BigCard);
            Zentenix.Define.BigCard.BigCardDispType dispType = Zentenix.Define.BigCard.BigCardDispType.Full;
            // With no parameter, dispType stays Full, nothing is loaded except a possible preview,
            // and the button setup below still runs.
            if (playerInfoParam != null && playerInfoParam.Length > 0)
            {
                if (playerInfoParam[0] is BigCardParam)
                {
                    BigCardParam data = (BigCardParam)playerInfoParam[0];
                    dispType = data.DispType;
                    teamLogoId = data.TeamLogoId;
                    spEffectBoost = data.SpEffectBoost;
                    // Player takes precedence over Manager, which takes precedence over Original.
                    // Only the player branch fills the leader, pitcher and appointment fields used
                    // by the leader button.
                    if (data.Player != null)
                    {
                        SetPlayerInfoExtends(data.Player, dispType);
                        m_PlayerID = data.Player.playerId;
                        isLeader = data.Player.isLeader == 0 ? false : true;
                        isPitcher = data.Player.IsPitcher();
                        canAppointLeader = data.canAppointLeaeder;
                        playerInfo = data.Player;
                    }
                    else if (data.Manager != null)
                    {
                        SetManagerInfoExtends(data.Manager, dispType);
                    }
                    else if (data.Original != null)
                    {
                        // The original-player coroutine is started directly rather than through
                        // SetPlayerInfoExtends. It never sets playerInfoLoadCard, so diff flashing
                        // queued with a gain list keeps waiting.
                        StartCoroutine(SetOriginalPlayerInfoExtends(data.Original, dispType));
                    }
                }
                else
                {
                    if (playerInfoParam.Length > 1)
                    {
                        // These are unboxing casts, so slot 1 must hold a boxed BigCardDispType
                        // and slot 2 a boxed int. Any other boxed type throws an
                        // InvalidCastException.
                        dispType = (Zentenix.Define.BigCard.BigCardDispType)playerInfoParam[1];
                    }
                    if (playerInfoParam.Length > 2)
                    {
                        teamLogoId = (int)playerInfoParam[2];
                    }
                    if (playerInfoParam[0] is PlayerInfo)
                    {
                        playerInfo = playerInfoParam[0] as PlayerInfo;
                        SetPlayerInfoExtends(playerInfo, dispType);
                        isLeader = playerInfo.isLeader == 0 ? false : true;
                        m_PlayerID = playerInfo.playerId;
                        isPitcher = playerInfo.IsPitcher();
                    }
                    else if (playerInfoParam[0] is ManagerCard)
                    {

                        SetManagerInfoExtends(playerInfoParam[0] as ManagerCard, dispType);
                    }
                    else if (playerInfoParam[0] is OriginalPlayerInfoEx)
                    {
                        OriginalPlayerInfoEx original = playerInfoParam[0] as OriginalPlayerInfoEx;
                        StartCoroutine(SetOriginalPlayerInfoExtends(original, dispType));
                    }
                }
            }

            BigCardSceneValues scene = GetComponent<BigCardSceneValues>();
            // The total power display is hidden only for the Other display type. CoOpenPlayerScene
            // hides it again for Other once the card has loaded.
            if (dispType == Zentenix.Define.BigCard.BigCardDispType.Other)
            {
                scene.SetActiveTotalPower(false);
            }
            else
            {
                scene.SetActiveTotalPower(true);
            }

            // Both leader buttons start hidden. The branches below activate one of them only for
            // the Other display type, depending on whether the shortcut menu is available.
            DeactiveLeaderButton();

            GameObject goSubMenu = Root.gameObject.FindChild("Button_Shortcut");
            TeamOrganizationSceneWorker team = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
            // The shortcut menu and Button_Leader are used only when a team organization worker
            // exists and is on team 0 or 1. In every other case the shortcut is hidden and
            // Button_Leader2 takes the leader role.
            if (team == null || (team.Team.CurrentTeam != 0 && team.Team.CurrentTeam != 1))
            {
                NGUITools.SetActive(goSubMenu, false);

                if (dispType == BigCardDispType.Other)
                {
                    var ButtonLeader = Root.gameObject.FindChild("Button_Leader");
                    if (ButtonLeader != null)
                    {
                        NGUITools.SetActive(ButtonLeader, false);
                    }

                    var ButtonLeader2 = Root.gameObject.FindChild("Button_Leader2");
                    if (ButtonLeader2 != null)
                    {
                        NGUITools.SetActive(ButtonLeader2, true);

                        UIButton UIB1 = ButtonLeader2.GetComponent<UIButton>();
                        // The click handler is added on every Start, so the same button gets one
                        // handler per scene instance.
                        EventDelegate.Add(UIB1.onClick, OnClickAppointLeader);

                        // A card that is already the leader gets a disabled button labelled with
                        // the setting-up text. Otherwise the label offers the appoint action.
                        if (isLeader)
                        {
                            UIB1.isEnabled = false;
                            GameObject bttonLabelObj = ButtonLeader2.FindChild("Label");
                            if (bttonLabelObj != null)
                            {
                                UILabel label = bttonLabelObj.GetComponent<UILabel>();
                                label.text = GetText(TextId.BIG_CARD_LEADER_SETTING_UP);
                                label.NoLocalize();
                            }
                        }
                        else
                        {
                            GameObject bttonLabelObj = ButtonLeader2.FindChild("Label");
                            if (bttonLabelObj != null)
                            {
                                UILabel label = bttonLabelObj.GetComponent<UILabel>();
                                label.text = GetText(TextId.BIG_CARD_LEADER_APPOINT);
                                label.NoLocalize();
                            }
                        }
                    }
                }
            }
            else
            {
                // A click plays a sound and opens the shortcut menu scene added just below.
                EventDelegate.Add(goSubMenu.GetComponent<UIButton>().onClick, OnClickSubMenuButton);

                // Player loads assign playerInfoExtends.playerInfo before their first yield, so
                // for a player card the shortcut menu receives that player here.
                SceneManager.AddScene(ScenePattern.ShortCutMenu, new object[]{playerInfoExtends.playerInfo});

                // This mirrors the branch above with the two buttons swapped: Button_Leader is
                // shown and wired, and Button_Leader2 is hidden.
                if (dispType == BigCardDispType.Other)
                {
                    var ButtonLeader = Root.gameObject.FindChild("Button_Leader");
                    if (ButtonLeader != null)
                    {
                        NGUITools.SetActive(ButtonLeader, true);
                        UIButton UIB1 = ButtonLeader.GetComponent<UIButton>();
                        EventDelegate.Add(UIB1.onClick, OnClickAppointLeader);

                        if (isLeader)
                        {
                            UIB1.isEnabled = false;
                            GameObject bttonLabelObj = ButtonLeader.FindChild("Label");
                            if (bttonLabelObj != null)
                            {
                                UILabel label = bttonLabelObj.GetComponent<UILabel>();
                                label.text = GetText(TextId.BIG_CARD_LEADER_SETTING_UP);
                                label.NoLocalize();
                            }
                        }
                        else
                        {
                            GameObject bttonLabelObj = ButtonLeader.FindChild("Label");
                            if (bttonLabelObj != null)
                            {
                                UILabel label = bttonLabelObj.GetComponent<UILabel>();
                                label.text = GetText(TextId.BIG_CARD_LEADER_APPOINT);
                                label.NoLocalize();
                            }
                        }
                    }

                    var ButtonLeader2 = Root.gameObject.FindChild("Button_Leader2");
                    if (ButtonLeader2 != null)
                    {
                        NGUITools.SetActive(ButtonLeader2, false);
                    }
                }
            }
        }

        /// <summary>
        /// The card scale drives the scene's lifetime. A scale of at least 1 means the opening
        /// animation is done. A scale back at 0 after that means the closing animation is done.
        /// </summary>
        private void Update()
        {
            // Runs once per card. The top bar is moved out of view at y 10000 and input is
            // released. The manager check is an else-if, so it is only tested in frames where the
            // player condition fails.
            if (cardAnimationObj.transform.localScale.x >= 1f && !sceneStartFlag)
            {
                WindowManager.ChangeTopBarPosition(new Vector3(0f, 10000f));
                WindowManager.InputGuard(false);
                sceneStartFlag = true;
            }
            else if (cardManagerAnimationObj.transform.localScale.x >= 1f && !sceneManagerStartFlag)
            {
                WindowManager.ChangeTopBarPosition(new Vector3(0f, 10000f));
                WindowManager.InputGuard(false);
                sceneManagerStartFlag = true;
            }

            // After the player card has opened, a scale of 0 schedules TerminateBigCardScene by
            // name 0.3 seconds later. The flag is cleared first so this schedules only once, and
            // the return skips the manager check for that frame.
            if (sceneStartFlag)
            {
                if (cardAnimationObj.transform.localScale.x <= 0f)
                {
                    sceneStartFlag = false;
                    Invoke("TerminateBigCardScene", 0.3f);
                    return;
                }
            }
            // The manager card follows the same close detection, again scheduling termination
            // once.
            if (sceneManagerStartFlag)
            {
                if (cardManagerAnimationObj.transform.localScale.x <= 0f)
                {
                    sceneManagerStartFlag = false;
                    Invoke("TerminateBigCardScene", 0.3f);
                }
            }

        }

        /// <summary>
        /// The top bar is restored here only for a transition, because TerminateBigCardScene
        /// already restores it on a normal close. Unused assets are unloaded after this worker's
        /// objects are released.
        /// </summary>
        public override void OnDestroy()
        {
            if (transition)
            {
                WindowManager.ChangeTopBarPosition(Vector3.zero);
                TopBarSceneWorker top = SceneManager.FindWorker<TopBarSceneWorker>();
                if (top != null)
                    top.TopBarArea.SetActive(true);
            }
            base.OnDestroy();
            RemoveCueReceiver(this);
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// The top bar is put back at the origin before the scene is terminated, since the opening
        /// animation moved it out of view.
        /// </summary>
        private void TerminateBigCardScene()
        {
            WindowManager.ChangeTopBarPosition(Vector3.zero);        
            TerminateScene();
        }

        /// <summary>
        /// The callback table is built on the first cue and reused afterwards. CloseAct runs
        /// CloseButtonClick, and DecideTransitionMenu runs the transition handler.
        /// </summary>
        public void OnReceivedCue(BigCardCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<BigCardCue>()
                {
                    {BigCardCue.Id.CloseAct, x=>{ CloseButtonClick();}},
                    {BigCardCue.Id.DecideTransitionMenu, OnReceivedCue_DecideTransitionMenu}
                };
            }
            callBackTable.Execute(cue);
        }

        private Cue.CallBackTable<BigCardCue> callBackTable;

        /// <summary>
        /// Looks up both leader buttons by name under the scene root and deactivates whichever of
        /// them exist.
        /// </summary>
        private void DeactiveLeaderButton()
        {
            var ButtonLeader = Root.gameObject.FindChild("Button_Leader");
            if (ButtonLeader != null)
            {
                NGUITools.SetActive(ButtonLeader, false);
            }

            var ButtonLeader2 = Root.gameObject.FindChild("Button_Leader2");
            if (ButtonLeader2 != null)
            {
                NGUITools.SetActive(ButtonLeader2, false);
            }
        }

        /// <summary>
        /// Once the manager card has opened, the manager card is flipped. Otherwise the player card
        /// is flipped according to its current rotation.
        /// </summary>
        public void CardRotation()
        {
            if (sceneManagerStartFlag)
            {
                ManagerCardRotation();
            }
            else
            {
                // A quaternion with a zero y component has no turn about the Y axis, so the card
                // is treated as facing front and tweened from 0 to -180 degrees. Any other
                // rotation starts a tween from the current rotation to the rotation passed to
                // Begin.
                if (cardParent.transform.localRotation.y == 0)
                {
                    TweenRotation tween = TweenRotation.Begin(cardParent, cardTurnRate, new Quaternion(0, 0, 0, 0));
                    tween.from = new Vector3(0f, 0f);
                    tween.to = new Vector3(0f, -180f);
                }
                else
                {
                    TweenRotation tween = TweenRotation.Begin(cardParent, cardTurnRate, new Quaternion(0, 0, 0, 0));
                }
            }
        }

        public void ManagerCardRotation()
        {
            // Same flip rule as the player card, applied to managerCardParent.
            if (managerCardParent.transform.localRotation.y == 0)
            {
                TweenRotation tween = TweenRotation.Begin(managerCardParent, cardTurnRate, new Quaternion(0, 0, 0, 0));
                tween.from = new Vector3(0f, 0f);
                tween.to = new Vector3(0f, -180f);
            }
            else
            {
                TweenRotation tween = TweenRotation.Begin(managerCardParent, cardTurnRate, new Quaternion(0, 0, 0, 0));
            }
        }

        /// <summary>
        /// Swaps the two skill pages, so exactly one page is active after each click.
        /// </summary>
        public void OnClickSkillPageButton()
        {
            if (Skill_Page_1.activeSelf)
            {
                Skill_Page_1.SetActive(false);
                Skill_Page_2.SetActive(true);
            }
            else
            {
                Skill_Page_1.SetActive(true);
                Skill_Page_2.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the started coroutine so callers can yield on the whole load. The optional
        /// action runs after the card is built, just before the open tween plays.
        /// </summary>
        public Coroutine SetPlayerInfoExtends(PlayerInfo playerInfo, Zentenix.Define.BigCard.BigCardDispType dispType, System.Action action = null)
        {
            return StartCoroutine(CoOpenPlayerScene(playerInfo, dispType, action));
        }
        /// <summary>
        /// Order of work: load assets, replace the old card, fill the scene and card views, apply
        /// the logo and boost marks, wait one frame, adjust for the Other type, start the team
        /// particle, then set the leader icon. playerInfoLoadCard becomes true only near the end.
        /// </summary>
        IEnumerator CoOpenPlayerScene(PlayerInfo playerInfo, Zentenix.Define.BigCard.BigCardDispType dispType, System.Action action = null)
        {
            // The spec is read up front because its team number later picks the particle effect
            // and targetTweenGroup.
            PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(playerInfo);

            // This assignment happens before the first yield, so code that starts this coroutine
            // can read playerInfoExtends.playerInfo as soon as the call returns.
            playerInfoExtends.playerInfo = playerInfo;
            BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.ForDetailScreen, this.playerInfoExtends);
            yield return loader.LoadAsset();
            // Old children are destroyed only after the assets have loaded, so the previous card
            // stays visible during loading and a reload replaces it instead of stacking cards.
            UnityExtention.DestroyChildren(cardAnimationObj);
            this.cardParent = loader.CreateBigCard(cardAnimationObj, SceneCamera);

            var scene = GetComponent<BigCardSceneValues>();
            // The scene view is told whether the player has a special boost parameter only when
            // boosting is enabled for this card.
            if (spEffectBoost)
            {
                scene.SetSpEffectBoot(playerInfoExtends.IsSpecialBoostParameter());
            }
            scene.SetPlayerImage(loader.Asset.PersonImage, dispType, loader.Asset.IsFoundPersonImage);
            scene.SetViewData(playerInfoExtends, null, dispType);

            // cardValues is refreshed from the new card. SetRemainContract and ChangeLeaderIcon
            // use whatever card this last pointed at.
            cardValues = cardParent.GetComponent<BigCardValues>();
            if (spEffectBoost && playerInfoExtends.IsSpecialBoostParameter())
            {
                cardValues.SetSpEffectBoost(true);
            }
            cardValues.SetAssets(loader);
            // A team logo id of 0 keeps the card's default logo. This is applied after SetAssets
            // and before SetViewData.
            if (teamLogoId != 0)
            {
                cardValues.SetTeamLogo(teamLogoId);
            }
            cardValues.SetViewData(playerInfoExtends, null, dispType, false);

            // The boost flash is started before the one-frame wait. Its labels are revealed one
            // second later by CoFlashingParamLabel.
            if (spEffectBoost && playerInfoExtends.IsSpecialBoostParameter())
            {
                FlashSpecialBoostParameter(playerInfo);
            }

            // Waits one frame after the views are filled before the display-type adjustments and
            // the open tween.
            yield return null;

            // For the Other type, the position tween's end is set to its start so the card stays
            // in place, and the background fades only to 0.8 alpha.
            if (dispType == Zentenix.Define.BigCard.BigCardDispType.Other)
            {
                var obj = cardAnimationObj.GetComponent<TweenPosition>();
                if (obj != null)
                {
                    obj.to = obj.from;
                }

                if (tweenAlphaBG)
                {
                    tweenAlphaBG.to = 0.8f;
                }
            }

            // Every team particle is stopped first, so exactly one team effect is running after
            // the start below.
            foreach (var a in tweenParticleList)
            {
                a.ParticleStop();
            }

            if (dispType == Zentenix.Define.BigCard.BigCardDispType.Other)
            {
                goRotation.SetActive(false);
            }

            if (action != null)
            {
                action.Invoke();
            }
            playerInfoLoadCard = true;
            // Setting the flag before the open tween lets any waiting CoSetDiffParameter proceed
            // on its next poll.
            CardOpenTween.Play(true);

            int teamNumber = (int)spec.TeamNumber;

            // The team number must be a valid index into tweenParticleList. It is also stored so
            // CloseButtonClick can stop the same effect.
            tweenParticleList[teamNumber].ParticleStart();
            targetTweenGroup = teamNumber;

            // Non-Other cards show the leader icon from the player's isLeader flag. Other cards
            // always hide the icon, the leader buttons and the total power.
            if (dispType != Zentenix.Define.BigCard.BigCardDispType.Other)
            {
                ChangeLeaderIcon(playerInfo.isLeader != 0);
            }
            else
            {
                ChangeLeaderIcon(false);
                DeactiveLeaderButton();
                SetActiveTotalPower(false);
            }
        }

        /// <summary>
        /// Uses the card from the most recent player or original load. It requires that load to
        /// have created the card.
        /// </summary>
        public void SetRemainContract(int remain)
        {
            cardValues.RemainingLabelShow(remain);
        }
        /// <summary>
        /// A hit result carries the player before and after evolution, and both are passed on for
        /// comparison.
        /// </summary>
        public void SetDiffParameter(HitPlayerInfo player)
        {
            SetDiffParameter(player.player, player.evolutionPlayer);
        }
        /// <summary>
        /// Builds before and after views of two player states and flashes their differences. The
        /// remaining-count change is after minus before: 10 before and 30 after gives 20. Type 1
        /// players get fielder icon flashing; every other type gets pitcher icon flashing.
        /// </summary>
        public void SetDiffParameter(PlayerInfo beforeP, PlayerInfo afterP)
        {
            var newInfo = new PlayerInfoExtends(afterP);
            var oldInfo = new PlayerInfoExtends(beforeP);
            int diffRemaining = afterP.remaining - beforeP.remaining;
            var deffParamList = TypePlayerParamMaker.TypePlayerParameter(oldInfo, newInfo, diffRemaining);

            DiffParameterFlashing(deffParamList);
            if (beforeP.type == 1)
            {
                DiffParameterFielderIconFlashing(oldInfo, newInfo);
            }
            else
            {
                DiffParameterPitcherIconFlashing(oldInfo, newInfo);
            }
        }

        /// <summary>
        /// Produces two lists parallel to the player's capabilities. Bonus is the event power when
        /// positive and -1 otherwise. Rank is the new rank only when adding the bonus raises it,
        /// and -1 otherwise. For example, an event power of 0 yields (-1, -1), and a bonus of 30
        /// that leaves the rank unchanged yields (30, -1).
        /// </summary>
        public static void SpecialBoostParameter(PlayerInfoExtends info, out List<int> boostParams, out List<int> boostParamRanks)
        {
            boostParams = new List<int>();
            boostParamRanks = new List<int>();
            foreach (var capacity in info.playerCapabilities)
            {
                int bonus = -1;
                if (capacity.playerParam.paramGameEventPower > 0)
                {
                    bonus = capacity.playerParam.paramGameEventPower;
                }

                boostParams.Add(bonus);

                int rank = -1;
                if (bonus > 0)
                {
                    int beforeRank = CardDefines.GetBasicParamerterRank(capacity.CapabilitySum);
                    int afterRank = CardDefines.GetBasicParamerterRank(capacity.CapabilitySum + bonus);
                    if (afterRank > beforeRank)
                    {
                        rank = afterRank;
                    }
                }
                boostParamRanks.Add(rank);
            }
        }

        /// <summary>
        /// Flashes the special boost values, then runs icon flashing with the same info as both
        /// before and after. With eventPowerBoost set, each icon compares its value plus event
        /// power against its plain value.
        /// </summary>
        public void FlashSpecialBoostParameter(PlayerInfo i)
        {
            var info = new PlayerInfoExtends(i);
            List<int> boostParams;
            List<int> boostParamRanks;
            SpecialBoostParameter(info, out boostParams, out boostParamRanks);

            FlashSpecialBoostParameterInner(boostParams, boostParamRanks);
            if (i.type == 1)
            {
                DiffParameterFielderIconFlashing(info, info, true);
            }
            else
            {
                DiffParameterPitcherIconFlashing(info, info, true);
            }
        }


        /// <summary>
        /// Builds marker structures in which paramBase 1 means flash that icon and 0 means its
        /// sense id did not change. For example, if the top batting order sense id is 3 before and
        /// 4 after, top stays 1. Batting order aptitudes never include event power; the six defence
        /// positions add it only when eventPowerBoost is set.
        /// </summary>
        private void DiffParameterFielderIconFlashing(PlayerInfoExtends before, PlayerInfoExtends after, bool eventPowerBoost = false)
        {
            BattingOrderAptitude BoAFla = new BattingOrderAptitude();

            BoAFla.top = new PlayerParam() { paramBase = 1 };
            BoAFla.cleanup = new PlayerParam() { paramBase = 1 };
            BoAFla.bottom = new PlayerParam() { paramBase = 1 };
            int flashSense = 0;
            int currentSense = CardDefines.GetBattingSenseId(before.playerInfo.battingOrderAptitude.top);
            flashSense = CardDefines.GetBattingSenseId(after.playerInfo.battingOrderAptitude.top);
            if ((flashSense - currentSense) == 0)
            {
                BoAFla.top.paramBase = 0;
            }
            currentSense = CardDefines.GetBattingSenseId(before.playerInfo.battingOrderAptitude.cleanup);
            flashSense = CardDefines.GetBattingSenseId(after.playerInfo.battingOrderAptitude.cleanup);
            if ((flashSense - currentSense) == 0)
            {
                BoAFla.cleanup.paramBase = 0;
            }
            currentSense = CardDefines.GetBattingSenseId(before.playerInfo.battingOrderAptitude.bottom);
            flashSense = CardDefines.GetBattingSenseId(after.playerInfo.battingOrderAptitude.bottom);
            if ((flashSense - currentSense) == 0)
            {
                BoAFla.bottom.paramBase = 0;
            }

            ReactionLevel ReLF = before.playerInfo.reactionLevel;
            ReactionLevel ReAF = after.playerInfo.reactionLevel;
            ReactionLevel ReMax = new ReactionLevel()
            {
                firstBase = new PlayerParam() { paramBase = 1 },
                secondBase = new PlayerParam() { paramBase = 1 },
                thirdBase = new PlayerParam() { paramBase = 1 },
                shortBase = new PlayerParam() { paramBase = 1 },
                outfield = new PlayerParam() { paramBase = 1 },
                catcher = new PlayerParam() { paramBase = 1 },
            };
            // Bonus stays 0 for every position unless eventPowerBoost is set, in which case each
            // position overwrites it with that position's own event power.
            int bonus = 0;
            if (eventPowerBoost)
            {
                bonus = ReAF.firstBase.paramGameEventPower;
            }
            flashSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReAF.firstBase) + bonus);
            currentSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReLF.firstBase));
            if ((flashSense - currentSense) == 0)
            {
                ReMax.firstBase.paramBase = 0;
            }
            if (eventPowerBoost)
            {
                bonus = ReAF.secondBase.paramGameEventPower;
            }
            flashSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReAF.secondBase) + bonus);
            currentSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReLF.secondBase));
            if ((flashSense - currentSense) == 0)
            {
                ReMax.secondBase.paramBase = 0;
            }
            if (eventPowerBoost)
            {
                bonus = ReAF.thirdBase.paramGameEventPower;
            }
            flashSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReAF.thirdBase) + bonus);
            currentSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReLF.thirdBase));
            if ((flashSense - currentSense) == 0)
            {
                ReMax.thirdBase.paramBase = 0;
            }
            if (eventPowerBoost)
            {
                bonus = ReAF.shortBase.paramGameEventPower;
            }
            flashSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReAF.shortBase) + bonus);
            currentSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReLF.shortBase));
            if ((flashSense - currentSense) == 0)
            {
                ReMax.shortBase.paramBase = 0;
            }
            if (eventPowerBoost)
            {
                bonus = ReAF.outfield.paramGameEventPower;
            }
            flashSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReAF.outfield) + bonus);
            currentSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReLF.outfield));
            if ((flashSense - currentSense) == 0)
            {
                ReMax.outfield.paramBase = 0;
            }
            if (eventPowerBoost)
            {
                bonus = ReAF.catcher.paramGameEventPower;
            }
            flashSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReAF.catcher) + bonus);
            currentSense = CardDefines.GetDefenceSenseId(PlayerInfoExtends.PlayerParamSum(ReLF.catcher));
            if ((flashSense - currentSense) == 0)
            {
                ReMax.catcher.paramBase = 0;
            }

            // The after state supplies the values displayed, and the markers decide which icons
            // keep expanding.
            var scene = gameObject.GetComponent<BigCardSceneValues>();
            scene.SetTypeOfFielderViewStopExpansion(after, BoAFla, ReMax);
        }
        /// <summary>
        /// Compares each pitch entry's parameter id between the two states and writes 0 into
        /// after's value where the id did not change, so the after list is modified in place.
        /// Before must have at least as many entries as after.
        /// </summary>
        private void DiffParameterPitcherIconFlashing(PlayerInfoExtends before, PlayerInfoExtends after, bool eventPowerBoost = false)
        {
            for (int i = 0; i < after.typeOfPtichInfoList.Count; i++)
            {
                // When before and after are the same object, as in the boost flash, each entry is
                // compared before it is zeroed, so the comparison still sees the original value.
                int bonus = 0;
                if (eventPowerBoost)
                {
                    bonus = after.typeOfPtichInfoList[i].eventPower;
                }
                int flashingParameterId = CardDefines.GetPitchingParameterId(after.typeOfPtichInfoList[i].value + bonus);
                int currentParameterId = CardDefines.GetPitchingParameterId(before.typeOfPtichInfoList[i].value);
                if (flashingParameterId - currentParameterId == 0)
                {
                    after.typeOfPtichInfoList[i].value = 0;
                }
            }

            var scene = gameObject.GetComponent<BigCardSceneValues>();
            scene.SetTypeOfPitchViewStopExpansion(after);
        }

        /// <summary>
        /// Polls once per frame until the player card has loaded, then reruns SetDiffParameter,
        /// which now takes the direct path.
        /// </summary>
        private IEnumerator CoSetDiffParameter(List<int> list, PlayerInfo playerInfo)
        {
            while (!playerInfoLoadCard)
            {
                yield return null;
            }
            this.SetDiffParameter(list, playerInfo);
        }

        /// <summary>
        /// Rebuilds the old state by subtracting each gain from the matching capability sum in list
        /// order. For example, gains {5, 0, 12} lower capability 0 by 5 and capability 2 by 12. The
        /// new state is the scene's shared playerInfoExtends. Before the card has loaded, the call
        /// is deferred.
        /// </summary>
        public void SetDiffParameter(List<int> list, PlayerInfo playerInfo)
        {
            if (playerInfoLoadCard == false)
            {
                StartCoroutine(CoSetDiffParameter(list, playerInfo));
                return;
            }
            var oldInfo = new PlayerInfoExtends(playerInfo);
            int ii = 0;
            foreach (var i in list)
            {
                oldInfo.playerCapabilities[ii].CapabilitySum -= i;
                ii += 1;
            }
            var deffParamList = TypePlayerParamMaker.TypePlayerParameter(oldInfo, playerInfoExtends);

            DiffParameterFlashing(deffParamList);
            if (playerInfo.type == 1)
            {
                DiffParameterFielderIconFlashing(oldInfo, playerInfoExtends);
            }
            else
            {
                DiffParameterPitcherIconFlashing(oldInfo, playerInfoExtends);
            }
        }


        /// <summary>
        /// Writes "+n" into each diff label with a positive gain. Tweens are removed from labels
        /// and gauges without a gain so they do not animate, and the endless flash loop is then
        /// started.
        /// </summary>
        private void DiffParameterFlashing(List<int> deffParamList)
        {
            var labelSumDiffList = gameObject.GetComponent<BigCardSceneValues>().capabilityValues.paramertersSumDiff;
            var labelSumList = gameObject.GetComponent<BigCardSceneValues>().capabilityValues.paramertersSum;
            var gaugeObjList = gameObject.GetComponent<BigCardSceneValues>().capabilityValues.paramerters;
            // Each call adds two more UIPlayTween components. The fields keep only the newest
            // pair, which is what the flash loop plays.
            playTween = gameObject.AddComponent<UIPlayTween>();
            playTween.includeChildren = true;
            playTween.resetOnPlay = true;
            playTween.tweenTarget = Big_Card_Animation;

            playTween2 = gameObject.AddComponent<UIPlayTween>();
            playTween2.includeChildren = true;
            playTween2.resetOnPlay = true;
            playTween2.tweenTarget = Status;

            int count = 0;
            int flashCount = 0;
            List<UILabel> flashLabels = new List<UILabel>();
            // ParamLabels both returns the sorted values and appends to flashLabels through ref.
            // The label entries are read from index 0, and the gauge entries from index 8.
            List<int> sortParam = PlayerParameterFlashing.ParamLabels(ref flashLabels, deffParamList, this.cardValues);

            foreach (var i in labelSumDiffList)
            {
                if (sortParam[count] > 0)
                {
                    // A gain of 12 shows as "+12", and the label is added to the labels revealed
                    // by the flash loop.
                    i.text = "+" + sortParam[count];
                    flashCount++;
                    flashLabels.Add(i);
                }
                else
                {
                    // Without a gain, the alpha tweens on both the diff label and the sum label
                    // are destroyed so neither fades, and the diff text is cleared.
                    var diffTweenAlphas = labelSumDiffList[count].gameObject.GetComponents<TweenAlpha>();
                    var sumTweenAlphas = labelSumList[count].gameObject.GetComponents<TweenAlpha>();

                    foreach (var item in diffTweenAlphas)
                    {
                        Destroy(item);
                    }

                    foreach (var item in sumTweenAlphas)
                    {
                        Destroy(item);
                    }
                    i.text = string.Empty;
                }
                count++;
            }

            // Gauge k reads sortParam at index 8 + k. For example, the third gauge uses index 10,
            // so sortParam must extend that far for every gauge.
            count = 8;
            foreach (var i in gaugeObjList)
            {
                // Gauges with no positive gain lose their scale tweens and stay still while the
                // other gauges pulse.
                if (sortParam[count] <= 0)
                {
                    var tweenScales = i.GetComponents<TweenScale>();
                    foreach (var item in tweenScales)
                    {
                        Destroy(item);
                    }
                }
                count++;
            }

            StartCoroutine(CoFlashingParamLabel(flashCount, flashLabels));
        }

        /// <summary>
        /// Collects boost labels from both the card and the scene view into one list and starts the
        /// flash loop only when at least one label exists.
        /// </summary>
        void FlashSpecialBoostParameterInner(List<int> boostParams, List<int> boostParamRanks)
        {
            var cardLabelList = PlayerParameterFlashing.SetBoostParamsForCard(boostParams, boostParamRanks, cardValues);
            var sceneLabelList = PlayerParameterFlashing.SetBoostParamsForScene(boostParams, boostParamRanks, GetComponent<BigCardSceneValues>());

            playTween = gameObject.AddComponent<UIPlayTween>();
            playTween.includeChildren = true;
            playTween.resetOnPlay = true;
            playTween.tweenTarget = Big_Card_Animation;

            playTween2 = gameObject.AddComponent<UIPlayTween>();
            playTween2.includeChildren = true;
            playTween2.resetOnPlay = true;
            playTween2.tweenTarget = Status;

            cardLabelList.AddRange(sceneLabelList);
            if (cardLabelList.Count > 0)
            {
                StartCoroutine(CoFlashingParamLabel(cardLabelList.Count, cardLabelList));
            }
        }

        /// <summary>
        /// After one second, every given label is shown. If a loop is already running, the
        /// coroutine ends there. Otherwise it loops forever, every two seconds playing both tweens
        /// in group 11, then 10, then 11 again, and replaying the special effect each time.
        /// </summary>
        IEnumerator CoFlashingParamLabel(int num, List<UILabel> labels)
        {
            //Status/Status_Animation/Parameter/Special_Effect
            if (num > 0)
            {
                bool even = false;
                // The special effect under the status panel is reset to its start before the
                // one-second wait, so its first replay starts from the beginning.
                var sp = UnityExtention.FindGo(Root.gameObject, "Status/Status_Animation/Parameter/Special_Effect");
                if (sp)
                {
                    sp.ResetToBeginning(0);
                }

                yield return new WaitForSeconds(1);
                foreach (var i in labels)
                {
                    i.gameObject.SetActive(true);
                }
                if (isFlashing) yield break;
                isFlashing = true;
                while (true)
                {
                    if (even)
                    {
                        playTween.tweenGroup = playTween2.tweenGroup = 10;
                    }
                    else
                    {
                        playTween.tweenGroup = playTween2.tweenGroup = 11;
                    }
                    playTween.Play(true);
                    playTween2.Play(true);
                    if (sp)
                    {
                        sp.ResetToBeginningWithPlay(0);
                    }
                    yield return new WaitForSeconds(2);
                    even = !even;
                }

            }
        }

        /// <summary>
        /// Starts the manager load without returning it, so callers cannot wait on it.
        /// </summary>
        public void SetManagerInfoExtends(ManagerCard managerInfo, Zentenix.Define.BigCard.BigCardDispType dispType)
        {
            StartCoroutine(CoOpenManagerScene(managerInfo, dispType));
        }

        /// <summary>
        /// Loads and builds the manager card, swaps the visible animation and status roots from
        /// player to manager, fills both manager views, and starts the team particle. It sets
        /// neither cardValues nor playerInfoLoadCard.
        /// </summary>
        IEnumerator CoOpenManagerScene(ManagerCard managerInfo, Zentenix.Define.BigCard.BigCardDispType dispType)
        {
            var loader = BigCardLoader.Create(BigCardLoader.Mode.ForDetailScreen, managerInfo.info);
            yield return loader.LoadAsset();

            UnityExtention.DestroyChildren(cardManagerAnimationObj);
            this.managerCardParent = loader.CreateBigCard(cardManagerAnimationObj, SceneCamera);

            // The manager roots are switched on and the player roots off, so the flash loop
            // targets and the player card are hidden for managers.
            Big_Card_Manager_Animation.SetActive(true);
            Status_Manager.SetActive(true);
            Big_Card_Animation.SetActive(false);
            Status.SetActive(false);

            var scene = GetComponent<BigManagerCardSceneValues>();
            scene.SetManagerImage(loader.Asset.PersonImage);
            scene.SetViewData(managerInfo, dispType);

            var cardValue = managerCardParent.GetComponent<BigManagerCardValues>();
            cardValue.SetAssets(loader);
            cardValue.SetViewData(managerInfo, dispType, false);

            foreach (var a in tweenParticleManagerList)
            {
                a.ParticleStop();
            }


            // For the Other type, the same adjustment as the player card applies: the position
            // tween's end is set to its start and the background alpha target to 0.8.
            if (dispType == Zentenix.Define.BigCard.BigCardDispType.Other)
            {
                var obj = cardManagerAnimationObj.GetComponent<TweenPosition>();
                if (obj != null)
                {
                    obj.to = obj.from;
                }

                if (tweenAlphaBG)
                {
                    tweenAlphaBG.to = 0.8f;
                }
            }

            CardOpenTween.Play(true);

            // The manager spec's team number indexes the manager particle list and becomes the
            // close-time index.
            tweenParticleManagerList[(int)managerInfo.spec.TeamNumber].ParticleStart();
            targetTweenGroup = (int)managerInfo.spec.TeamNumber;
        }

        /// <summary>
        /// Builds the card for an original player. The first current condition is overwritten with
        /// a fixed value before either view reads it, the remaining-count label is hidden, and the
        /// particle is chosen by the user's fan team id instead of a spec.
        /// </summary>
        public IEnumerator SetOriginalPlayerInfoExtends(OriginalPlayerInfoEx opInfoEx, Zentenix.Define.BigCard.BigCardDispType dispType = Zentenix.Define.BigCard.BigCardDispType.Full)
        {
            var componet = gameObject.GetComponent<BigCardSceneValues>();
            var loader = BigCardLoader.Create(BigCardLoader.Mode.ForDetailScreen, opInfoEx);
            yield return loader.LoadAsset();
            UnityExtention.DestroyChildren(cardAnimationObj);
            this.cardParent = loader.CreateBigCard(cardAnimationObj, SceneCamera);

            cardValues = cardParent.GetComponent<BigCardValues>();

            // This mutates the caller's object, so the changed first condition persists after the
            // scene closes.
            opInfoEx.playerInfo.currentConditions[0] = 4;
            componet.SetPlayerImage(loader.Asset.PersonImage, dispType, loader.Asset.IsFoundPersonImage);
            componet.SetViewData(opInfoEx, opInfoEx.playerSpec, dispType);
            cardValues.SetPlayerImage(loader.Asset.PersonImage);
            cardValues.SetViewData(opInfoEx, opInfoEx.playerSpec, dispType, false);
            cardValues.RemainingLabelHide();

            foreach (var a in tweenParticleList)
            {
                a.ParticleStop();
            }
            CardOpenTween.Play(true);
            // The fan team id must be a valid index into tweenParticleList, and into the manager
            // list used by CloseButtonClick.
            var fanTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.fanTeamId;
            tweenParticleList[fanTeamId].ParticleStart();
            targetTweenGroup = fanTeamId;
        }

        void OnClickSubMenuButton()
        {
            SeHandler.Instance.Play(SeHandler.AudioID.SE_501);
            ShortcutMenuSceneWorker.OpenShortCutMenu();
        }

        /// <summary>
        /// There are three outcomes. Without appoint permission, a guide dialog is shown. With
        /// remaining at 0 or less, an error dialog is shown. Otherwise a confirm dialog appears,
        /// and its Left button disables both leader buttons and sends the appoint request.
        /// </summary>
        public void OnClickAppointLeader()
        {
            if (canAppointLeader)
            {
                if (playerInfo.remaining > 0)
                {
                    var title = GetText(TextId.COMM_CONFIRM);
                    var messageKey = isPitcher ? TextId.BIG_CARD_LEADER_APPOINT_PITCHER_TEXT : TextId.BIG_CARD_LEADER_APPOINT_FIELDER_TEXT;
                    var message = GetText(messageKey);
                    var ok = GetText(TextId.COMM_OK);
                    var cancel = GetText(TextId.COMM_CANCEL);
                    // Both leader buttons are disabled before the request is sent, so repeated
                    // clicks cannot queue more requests while one is pending.
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, ok, cancel, (SystemDialogManager.Button btn) =>
                    {
                        if (btn == SystemDialogManager.Button.Left)
                        {
                            var ButtonLeader = Root.gameObject.FindChild("Button_Leader");
                            if (ButtonLeader != null)
                            {
                                ButtonLeader.GetComponent<UIButton>().isEnabled = false;
                            }
                            var ButtonLeader2 = Root.gameObject.FindChild("Button_Leader2");
                            if (ButtonLeader2 != null)
                            {
                                ButtonLeader2.GetComponent<UIButton>().isEnabled = false;
                            }
                            AppointLeader request = new AppointLeader();
                            request.request.player_id = m_PlayerID;
                            request.onReceiveResponse += OnReceiveResponse;
                            ProtocolManager.Request(request);
                        }
                    });
                }
                else
                {
                    var title = GetText(TextId.ERROR_CRITICAL_DIALOG_CAPTION);
                    var message = GetText(TextId.BIG_CARD_LEADER_REMAINING_DAY_TEXT);
                    var ok = GetText(TextId.COMM_OK);
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton(title, message, ok);
                }
            }
            else
            {
                var title = GetText(TextId.COMM_CONFIRM);
                var message = GetText(TextId.BIG_CARD_LEADER_GUIDE_TEXT);
                var ok = GetText(TextId.COMM_OK);
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, ok);
            }
        }

        /// <summary>
        /// Only an OK status changes anything: both buttons are relabelled as setting up, the
        /// leader change is remembered, and the card icon is turned on. Any other status leaves
        /// both buttons disabled.
        /// </summary>
        void OnReceiveResponse(ProtocolServiceBase res)
        {
            m_AppointLeader = res.responseObject as AppointLeader.Response;

            if (m_AppointLeader.status == (int)StatusCode.OK)
            {
                var ButtonLeader = Root.gameObject.FindChild("Button_Leader");
                if (ButtonLeader != null)
                {
                    ButtonLeader.GetComponent<UIButton>().isEnabled = false;

                    GameObject bttonLabelObj = ButtonLeader.FindChild("Label");
                    if (bttonLabelObj != null)
                    {
                        UILabel label = bttonLabelObj.GetComponent<UILabel>();
                        label.text = GetText(TextId.BIG_CARD_LEADER_SETTING_UP);
                        label.NoLocalize();
                    }
                }

                var ButtonLeader2 = Root.gameObject.FindChild("Button_Leader2");
                if (ButtonLeader2 != null)
                {
                    ButtonLeader2.GetComponent<UIButton>().isEnabled = false;

                    GameObject bttonLabelObj = ButtonLeader2.FindChild("Label");
                    if (bttonLabelObj != null)
                    {
                        UILabel label = bttonLabelObj.GetComponent<UILabel>();
                        label.text = GetText(TextId.BIG_CARD_LEADER_SETTING_UP);
                        label.NoLocalize();
                    }
                }

                // The team organization side learns of the new leader only when the scene closes.
                changeLeader = true;
                ChangeLeaderIcon(true);
            }
        }

        /// <summary>
        /// Hides the rotation control, restores the top bar and plays the close sound. It then
        /// stops the particle at the same index in both the player and manager lists, so that index
        /// must exist in both.
        /// </summary>
        public void CloseButtonClick()
        {
            if (goRotation.activeSelf)
            {
                goRotation.SetActive(false);
            }

            WindowManager.ChangeTopBarPosition(Vector3.zero);
            SeHandler.Instance.Play(SeHandler.AudioID.SE_500);

            tweenParticleList[targetTweenGroup].ParticleStop();
            tweenParticleManagerList[targetTweenGroup].ParticleStop();

            // Passes the stored player to the team organization worker only after a successful
            // appointment and only if that worker is still present.
            if (changeLeader)
            {
                TeamOrganizationSceneWorker worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
                if (worker != null)
                {
                    worker.ChangeLeader(playerInfo);
                }
            }
        }

        /// <summary>
        /// Relies on cardValues, so it needs a player or original card to have been created.
        /// </summary>
        private void ChangeLeaderIcon(bool enable)
        {
            cardValues.ChangeLeaderIcon(enable);
        }

        private void SetActiveTotalPower(bool enable)
        {
            BigCardSceneValues scene = GetComponent<BigCardSceneValues>();
            scene.SetActiveTotalPower(enable);
        }

        #region PlayerInfo cache
        /// <summary>
        /// Shared across all instances and keyed first by team id, then by player id. It is created
        /// lazily by AddCachePlayer and DeleteCachePlayer, and emptied by ClearCachePlayers when a
        /// transition is confirmed.
        /// </summary>
        private static MultipleDictionary<long, long, PlayerInfoExtends> PlayerInfoCache;

        /// <summary>
        /// The first entry for a team and player pair is kept, and later adds of the same pair are
        /// ignored. The entry is a new PlayerInfoExtends built from the given player's info.
        /// </summary>
        public static void AddCachePlayer(long teamId, PlayerInfoExtends player)
        {
            Debug.Log("||||| AddCachePlayer playerid : " + player.playerInfo.playerId);
            if (PlayerInfoCache == null)
                PlayerInfoCache = new MultipleDictionary<long, long, PlayerInfoExtends>();

            if (PlayerInfoCache.ContainsKey(teamId, player.playerInfo.playerId))
            {
                return;
            }
            PlayerInfoCache.Add(teamId, player.playerInfo.playerId, new PlayerInfoExtends(player.playerInfo));
        }

        /// <summary>
        /// Returns false while the cache has never been created.
        /// </summary>
        public static bool CheckCachePlayer(long teamId, long playerId)
        {
            Debug.Log("||||| CheckCachePlayer  teamId: " + teamId + " playerId : " + playerId);
            if (PlayerInfoCache == null)
                return false;
            return PlayerInfoCache.ContainsKey(teamId, playerId);
        }

        /// <summary>
        /// On a miss this returns a fresh PlayerInfo rather than null, so callers should check
        /// CheckCachePlayer first to tell a miss from a real entry.
        /// </summary>
        public static PlayerInfo GetCachePlayer(long teamId, long playerId)
        {
            if (PlayerInfoCache == null || !PlayerInfoCache.ContainsKey(teamId, playerId))
                return new PlayerInfo();

            return PlayerInfoCache[teamId][playerId].playerInfo;
        }

        /// <summary>
        /// Replaces only an existing entry, with a new PlayerInfoExtends built from the given info.
        /// It reads the cache without creating it, so the cache must already exist.
        /// </summary>
        public static void UpdateCachePlayer(long teamId, long playerId, PlayerInfoExtends player)
        {
            if (!PlayerInfoCache.ContainsKey(teamId, playerId))
            {
                return;
            }
            PlayerInfoCache[teamId][playerId] = new PlayerInfoExtends(player.playerInfo);
        }

        /// <summary>
        /// The cache is created here if missing, so removing an absent pair is a no-op.
        /// </summary>
        public static void DeleteCachePlayer(long teamId, long playerId)
        {
            if (PlayerInfoCache == null)
                PlayerInfoCache = new MultipleDictionary<long, long, PlayerInfoExtends>();

            if (!PlayerInfoCache.ContainsKey(teamId, playerId))
            {
                return;
            }
            PlayerInfoCache.Remove(teamId, playerId);
        }

        /// <summary>
        /// Drops all cached players by starting a new, empty cache.
        /// </summary>
        public static void ClearCachePlayers()
        {
            PlayerInfoCache = new MultipleDictionary<long, long, PlayerInfoExtends>();
        }

        public static void AddBigCardScene(long teamId, PlayerInfo player)
        {
            AddBigCardScene(teamId, player.playerId, true);
        }

        /// <summary>
        /// Player id 0 always bypasses the cache. On a hit, the cached info opens the scene
        /// directly. On a miss, one player is requested from the server; an empty reply opens
        /// nothing, and otherwise the scene opens with the positional parameters and the player is
        /// cached.
        /// </summary>
        public static void AddBigCardScene(long teamId, long playerId, bool isUseCache = true, Zentenix.Define.BigCard.BigCardDispType dispType = Zentenix.Define.BigCard.BigCardDispType.Full, int teamLogo = 0)
        {
            if (playerId == 0)
            {
                isUseCache = false;
            }
            if (isUseCache && CheckCachePlayer(teamId, playerId))
            {
                PlayerInfo info = GetCachePlayer(teamId, playerId);
                if (info == null)
                    return;
                SceneManager.AddScene(ScenePattern.BigCard, info, dispType, teamLogo);
            }
            else
            {
                List<long> targetLisy = new List<long>() { playerId };
                ProtocolCommon.GetPlayersList(targetLisy, teamId,
                    (response) =>
                    {
                        if (response.players.Count == 0)
                            return;

                        SceneManager.AddScene(ScenePattern.BigCard, response.players[0], dispType, teamLogo);
                        PlayerInfoExtends info = new PlayerInfoExtends(response.players[0]);
                        AddCachePlayer(teamId, info);
                    });
            }
        }

        /// <summary>
        /// Targets param.Player's id when a player is given, or param.PlayerId otherwise, and id 0
        /// skips the cache. On a hit, the cache is updated whenever the leader flag or the current
        /// condition differs from the caller's player, and the resulting info is placed in
        /// param.Player before the scene opens.
        /// </summary>
        public static void AddBigCardScene(long teamId, BigCardParam param, bool isUseCache = true)
        {
            long targetId = param.Player == null ? param.PlayerId : param.Player.playerId;
            if (targetId == 0)
            {
                isUseCache = false;
            }
            if (isUseCache && CheckCachePlayer(teamId, targetId))
            {
                PlayerInfo info = GetCachePlayer(teamId, targetId);
                if (info == null)
                    return;
                // The caller's leader flag overrides the cached one, so the cache entry is
                // refreshed before the scene opens.
                if (param.Player != null && param.Player.isLeader != info.isLeader)
                {
                    info.isLeader = param.Player.isLeader;
                    UpdateCachePlayer(teamId, targetId, new PlayerInfoExtends(info));
                }
                // The caller's current condition is copied into the first condition slot and the
                // entry is refreshed again, so both changes end up in the cache.
                if (param.Player != null && param.Player.CurrentCondition() != info.CurrentCondition())
                {
                    info.currentConditions[0] = param.Player.CurrentCondition();
                    UpdateCachePlayer(teamId, targetId, new PlayerInfoExtends(info));
                }
                param.Player = info;
                SceneManager.AddScene(ScenePattern.BigCard, param);
            }
            else
            {
                List<long> targetLisy = new List<long>() { targetId };
                ProtocolCommon.GetPlayersList(targetLisy, teamId,
                    (response) =>
                    {
                        // An empty server reply opens no scene and caches nothing.
                        if (response.players.Count == 0)
                            return;
                        // The caller's current condition wins over the server's value, so the
                        // scene shows the condition the caller passed.
                        if (param.Player != null && response.players[0].CurrentCondition() != param.Player.CurrentCondition())
                        {
                            response.players[0].currentConditions[0] = param.Player.CurrentCondition();
                        }

                        param.Player = response.players[0];
                        SceneManager.AddScene(ScenePattern.BigCard, param);
                        PlayerInfoExtends info = new PlayerInfoExtends(response.players[0]);
                        AddCachePlayer(teamId, info);
                    });
            }
        }
        #endregion
        #region debug
        /// <summary>
        /// Builds a fixed pitcher for preview display: type 2, its own pitcher parameters, zero
        /// fielder parameters apart from one study-abroad value, and a single study entry.
        /// </summary>
        public void CreatetestDataPitcher()
        {
            testDataPitcher = new PlayerInfo();
            testDataPitcher.playerId = 1;
            testDataPitcher.cardId = 20;
            testDataPitcher.team = 1;
            testDataPitcher.type = 2;
            testDataPitcher.contractFlag = 0;
            testDataPitcher.mainPositionId = 2;
            testDataPitcher.originalConditions = new List<int>() { 1, 2, 3, 4, -1, 3, -1 };
            testDataPitcher.currentConditions = new List<int>() { 1, -1, 3, 4, -1, 3, 0 };
            testDataPitcher.remaining = 10;
            testDataPitcher.exchange = 10;
            testDataPitcher.popularity = 600;
            testDataPitcher.rare = 3;
            testDataPitcher.legend = 0;
            testDataPitcher.fatigue = 600;
            testDataPitcher.fatigueFlag = 1;
            testDataPitcher.orverlapCount = 1;
            testDataPitcher.flashRate = 5;

            testDataPitcher.pitcher_param1 = new PlayerParam();
            testDataPitcher.pitcher_param1.paramBase = 250;
            testDataPitcher.pitcher_param1.paramEventValue = 50;
            testDataPitcher.pitcher_param1.paramSkill = 150;
            testDataPitcher.pitcher_param1.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param2 = new PlayerParam();
            testDataPitcher.pitcher_param2.paramBase = 250;
            testDataPitcher.pitcher_param2.paramEventValue = 50;
            testDataPitcher.pitcher_param2.paramSkill = 150;
            testDataPitcher.pitcher_param2.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param3 = new PlayerParam();
            testDataPitcher.pitcher_param3.paramBase = 20;
            testDataPitcher.pitcher_param3.paramEventValue = 50;
            testDataPitcher.pitcher_param3.paramSkill = 150;
            testDataPitcher.pitcher_param3.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param4 = new PlayerParam();
            testDataPitcher.pitcher_param4.paramBase = 100;
            testDataPitcher.pitcher_param4.paramEventValue = 50;
            testDataPitcher.pitcher_param4.paramSkill = 50;
            testDataPitcher.pitcher_param4.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param5 = new PlayerParam();
            testDataPitcher.pitcher_param5.paramBase = 250;
            testDataPitcher.pitcher_param5.paramEventValue = 50;
            testDataPitcher.pitcher_param5.paramSkill = 150;
            testDataPitcher.pitcher_param5.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param6 = new PlayerParam();
            testDataPitcher.pitcher_param6.paramBase = 50;
            testDataPitcher.pitcher_param6.paramEventValue = 50;
            testDataPitcher.pitcher_param6.paramSkill = 50;
            testDataPitcher.pitcher_param6.paramStudyAbroad = 50;

            testDataPitcher.pitcher_param7 = new PlayerParam();
            testDataPitcher.pitcher_param7.paramBase = 200;
            testDataPitcher.pitcher_param7.paramEventValue = 50;
            testDataPitcher.pitcher_param7.paramSkill = 10;
            testDataPitcher.pitcher_param7.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param8 = new PlayerParam();
            testDataPitcher.pitcher_param8.paramBase = 250;
            testDataPitcher.pitcher_param8.paramEventValue = 50;
            testDataPitcher.pitcher_param8.paramSkill = 150;
            testDataPitcher.pitcher_param8.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param9 = new PlayerParam();
            testDataPitcher.pitcher_param9.paramBase = 250;
            testDataPitcher.pitcher_param9.paramEventValue = 50;
            testDataPitcher.pitcher_param9.paramSkill = 150;
            testDataPitcher.pitcher_param9.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param10 = new PlayerParam();
            testDataPitcher.pitcher_param10.paramBase = 250;
            testDataPitcher.pitcher_param10.paramEventValue = 50;
            testDataPitcher.pitcher_param10.paramSkill = 150;
            testDataPitcher.pitcher_param10.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param11 = new PlayerParam();
            testDataPitcher.pitcher_param11.paramBase = 250;
            testDataPitcher.pitcher_param11.paramEventValue = 50;
            testDataPitcher.pitcher_param11.paramSkill = 150;
            testDataPitcher.pitcher_param11.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param12 = new PlayerParam();
            testDataPitcher.pitcher_param12.paramBase = 250;
            testDataPitcher.pitcher_param12.paramEventValue = 50;
            testDataPitcher.pitcher_param12.paramSkill = 150;
            testDataPitcher.pitcher_param12.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param13 = new PlayerParam();
            testDataPitcher.pitcher_param13.paramBase = 250;
            testDataPitcher.pitcher_param13.paramEventValue = 50;
            testDataPitcher.pitcher_param13.paramSkill = 150;
            testDataPitcher.pitcher_param13.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param14 = new PlayerParam();
            testDataPitcher.pitcher_param14.paramBase = 250;
            testDataPitcher.pitcher_param14.paramEventValue = 50;
            testDataPitcher.pitcher_param14.paramSkill = 150;
            testDataPitcher.pitcher_param14.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param15 = new PlayerParam();
            testDataPitcher.pitcher_param15.paramBase = 250;
            testDataPitcher.pitcher_param15.paramEventValue = 50;
            testDataPitcher.pitcher_param15.paramSkill = 150;
            testDataPitcher.pitcher_param15.paramStudyAbroad = 250;

            testDataPitcher.pitcher_param16 = new PlayerParam();
            testDataPitcher.pitcher_param16.paramBase = 250;
            testDataPitcher.pitcher_param16.paramEventValue = 50;
            testDataPitcher.pitcher_param16.paramSkill = 150;
            testDataPitcher.pitcher_param16.paramStudyAbroad = 250;

            testDataPitcher.pitcher_breaking_ball_type_list = new List<int>();
            // Ten breaking ball types, numbered i + 2 for i from 0 to 9, so the values run from 2
            // to 11.
            for (int i = 0; i < 10; i++)
            {
                testDataPitcher.pitcher_breaking_ball_type_list.Add(i + 2);
            }

            testDataPitcher.fielder_param1 = new PlayerParam();
            testDataPitcher.fielder_param1.paramBase = 0;
            testDataPitcher.fielder_param1.paramEventValue = 0;
            testDataPitcher.fielder_param1.paramSkill = 0;
            testDataPitcher.fielder_param1.paramStudyAbroad = 0;

            testDataPitcher.fielder_param2 = new PlayerParam();
            testDataPitcher.fielder_param2.paramBase = 0;
            testDataPitcher.fielder_param2.paramEventValue = 0;
            testDataPitcher.fielder_param2.paramSkill = 0;
            testDataPitcher.fielder_param2.paramStudyAbroad = 0;

            testDataPitcher.fielder_param3 = new PlayerParam();
            testDataPitcher.fielder_param3.paramBase = 0;
            testDataPitcher.fielder_param3.paramEventValue = 0;
            testDataPitcher.fielder_param3.paramSkill = 0;
            testDataPitcher.fielder_param3.paramStudyAbroad = 0;

            testDataPitcher.fielder_param4 = new PlayerParam();
            testDataPitcher.fielder_param4.paramBase = 0;
            testDataPitcher.fielder_param4.paramEventValue = 0;
            testDataPitcher.fielder_param4.paramSkill = 0;
            testDataPitcher.fielder_param4.paramStudyAbroad = 0;

            testDataPitcher.fielder_param5 = new PlayerParam();
            testDataPitcher.fielder_param5.paramBase = 0;
            testDataPitcher.fielder_param5.paramEventValue = 0;
            testDataPitcher.fielder_param5.paramSkill = 0;
            testDataPitcher.fielder_param5.paramStudyAbroad = 0;

            testDataPitcher.fielder_param6 = new PlayerParam();
            testDataPitcher.fielder_param6.paramBase = 0;
            testDataPitcher.fielder_param6.paramEventValue = 0;
            testDataPitcher.fielder_param6.paramSkill = 0;
            testDataPitcher.fielder_param6.paramStudyAbroad = 0;

            testDataPitcher.fielder_param7 = new PlayerParam();
            testDataPitcher.fielder_param7.paramBase = 0;
            testDataPitcher.fielder_param7.paramEventValue = 0;
            testDataPitcher.fielder_param7.paramSkill = 0;
            testDataPitcher.fielder_param7.paramStudyAbroad = 0;

            testDataPitcher.fielder_param8 = new PlayerParam();
            testDataPitcher.fielder_param8.paramBase = 0;
            testDataPitcher.fielder_param8.paramEventValue = 0;
            testDataPitcher.fielder_param8.paramSkill = 0;
            testDataPitcher.fielder_param8.paramStudyAbroad = 50;

            testDataPitcher.fielder_param9 = new PlayerParam();
            testDataPitcher.fielder_param9.paramBase = 0;
            testDataPitcher.fielder_param9.paramEventValue = 0;
            testDataPitcher.fielder_param9.paramSkill = 0;
            testDataPitcher.fielder_param9.paramStudyAbroad = 0;

            testDataPitcher.fielder_param10 = new PlayerParam();
            testDataPitcher.fielder_param10.paramBase = 0;
            testDataPitcher.fielder_param10.paramEventValue = 0;
            testDataPitcher.fielder_param10.paramSkill = 0;
            testDataPitcher.fielder_param10.paramStudyAbroad = 0;

            testDataPitcher.fielder_param11 = new PlayerParam();
            testDataPitcher.fielder_param11.paramBase = 0;
            testDataPitcher.fielder_param11.paramEventValue = 0;
            testDataPitcher.fielder_param11.paramSkill = 0;
            testDataPitcher.fielder_param11.paramStudyAbroad = 0;

            testDataPitcher.fielder_param12 = new PlayerParam();
            testDataPitcher.fielder_param12.paramBase = 0;
            testDataPitcher.fielder_param12.paramEventValue = 0;
            testDataPitcher.fielder_param12.paramSkill = 0;
            testDataPitcher.fielder_param12.paramStudyAbroad = 0;

            testDataPitcher.battingOrderAptitude = new BattingOrderAptitude();

            testDataPitcher.battingOrderAptitude.top = new PlayerParam() { paramBase = 500 };
            testDataPitcher.battingOrderAptitude.cleanup = new PlayerParam() { paramBase = 800 };
            testDataPitcher.battingOrderAptitude.bottom = new PlayerParam() { paramBase = 700 };

            testDataPitcher.resultList = new List<double>() { 31, 0.1245d, 20, 10, 50, 50, 12 };
            testDataPitcher.mvp_count = 41;
            testDataPitcher.daily_count = 10;
            testDataPitcher.reactionLevel = new ReactionLevel();
            testDataPitcher.reactionLevel.catcher = new PlayerParam();
            testDataPitcher.reactionLevel.catcher.paramBase = 50;
            testDataPitcher.reactionLevel.catcher.paramEventValue = 100;
            testDataPitcher.reactionLevel.catcher.paramSkill = 100;
            testDataPitcher.reactionLevel.catcher.paramStudyAbroad = 100;

            testDataPitcher.reactionLevel.firstBase = new PlayerParam();
            testDataPitcher.reactionLevel.firstBase.paramBase = 100;
            testDataPitcher.reactionLevel.firstBase.paramEventValue = 100;
            testDataPitcher.reactionLevel.firstBase.paramSkill = 100;
            testDataPitcher.reactionLevel.firstBase.paramStudyAbroad = 100;

            testDataPitcher.reactionLevel.secondBase = new PlayerParam();
            testDataPitcher.reactionLevel.secondBase.paramBase = 100;
            testDataPitcher.reactionLevel.secondBase.paramEventValue = 100;
            testDataPitcher.reactionLevel.secondBase.paramSkill = 100;
            testDataPitcher.reactionLevel.secondBase.paramStudyAbroad = 100;

            testDataPitcher.reactionLevel.thirdBase = new PlayerParam();
            testDataPitcher.reactionLevel.thirdBase.paramBase = 200;
            testDataPitcher.reactionLevel.thirdBase.paramEventValue = 100;
            testDataPitcher.reactionLevel.thirdBase.paramSkill = 100;
            testDataPitcher.reactionLevel.thirdBase.paramStudyAbroad = 100;

            testDataPitcher.reactionLevel.shortBase = new PlayerParam();
            testDataPitcher.reactionLevel.shortBase.paramBase = 100;
            testDataPitcher.reactionLevel.shortBase.paramEventValue = 100;
            testDataPitcher.reactionLevel.shortBase.paramSkill = 100;
            testDataPitcher.reactionLevel.shortBase.paramStudyAbroad = 100;

            testDataPitcher.reactionLevel.outfield = new PlayerParam();
            testDataPitcher.reactionLevel.outfield.paramBase = 900;
            testDataPitcher.reactionLevel.outfield.paramEventValue = 100;
            testDataPitcher.reactionLevel.outfield.paramSkill = 100;
            testDataPitcher.reactionLevel.outfield.paramStudyAbroad = 100;

            testDataPitcher.studyInfoList = new List<StudyInfo>();
            var stu1 = new StudyInfo();
            stu1.placeId = 13;
            stu1.status = StudyInfo.STATUS_DUSE;
            testDataPitcher.skillSlot = 4;
            testDataPitcher.skillList = new List<int>() { 1, 2, 3 };
            testDataPitcher.studyInfoList.Add(stu1);
        }

        /// <summary>
        /// Builds a fixed type 1 sample player, the type the diff routines treat as a fielder, with
        /// zero pitcher parameters and equal fielder parameters.
        /// </summary>
        public void CreatetestDataBatter()
        {
            testDataBatter = new PlayerInfo();
            testDataBatter.playerId = 1;
            testDataBatter.cardId = 7041;
            testDataBatter.team = 5;
            testDataBatter.type = 1;
            testDataBatter.originalConditions = new List<int>() { 1, 2, 3, 4, -1 };
            testDataBatter.currentConditions = new List<int>() { 1, 1, 3, 4, -1 };
            testDataBatter.remaining = 30;
            testDataBatter.exchange = 10;
            testDataBatter.popularity = 600;
            testDataBatter.rare = 4;
            testDataBatter.legend = 0;                  // legendFlag:FALSE
            testDataBatter.fatigue = 700;
            testDataBatter.fatigueFlag = 0;
            testDataBatter.orverlapCount = 2;
            testDataBatter.flashRate = 5;
            testDataBatter.contractFlag = 1;
            testDataBatter.pitcher_param1 = new PlayerParam();
            testDataBatter.pitcher_param1.paramBase = 0;
            testDataBatter.pitcher_param1.paramEventValue = 0;
            testDataBatter.pitcher_param1.paramSkill = 0;
            testDataBatter.pitcher_param1.paramStudyAbroad = 0;

            testDataBatter.pitcher_param2 = new PlayerParam();
            testDataBatter.pitcher_param2.paramBase = 0;
            testDataBatter.pitcher_param2.paramEventValue = 0;
            testDataBatter.pitcher_param2.paramSkill = 0;
            testDataBatter.pitcher_param2.paramStudyAbroad = 0;

            testDataBatter.pitcher_param3 = new PlayerParam();
            testDataBatter.pitcher_param3.paramBase = 0;
            testDataBatter.pitcher_param3.paramEventValue = 0;
            testDataBatter.pitcher_param3.paramSkill = 0;
            testDataBatter.pitcher_param3.paramStudyAbroad = 0;

            testDataBatter.pitcher_param4 = new PlayerParam();
            testDataBatter.pitcher_param4.paramBase = 0;
            testDataBatter.pitcher_param4.paramEventValue = 0;
            testDataBatter.pitcher_param4.paramSkill = 0;
            testDataBatter.pitcher_param4.paramStudyAbroad = 0;

            testDataBatter.pitcher_param5 = new PlayerParam();
            testDataBatter.pitcher_param5.paramBase = 0;
            testDataBatter.pitcher_param5.paramEventValue = 0;
            testDataBatter.pitcher_param5.paramSkill = 0;
            testDataBatter.pitcher_param5.paramStudyAbroad = 0;

            testDataBatter.pitcher_param6 = new PlayerParam();
            testDataBatter.pitcher_param6.paramBase = 0;
            testDataBatter.pitcher_param6.paramEventValue = 0;
            testDataBatter.pitcher_param6.paramSkill = 0;
            testDataBatter.pitcher_param6.paramStudyAbroad = 0;

            testDataBatter.pitcher_param7 = new PlayerParam();
            testDataBatter.pitcher_param7.paramBase = 0;
            testDataBatter.pitcher_param7.paramEventValue = 0;
            testDataBatter.pitcher_param7.paramSkill = 0;
            testDataBatter.pitcher_param7.paramStudyAbroad = 0;

            testDataBatter.pitcher_param8 = new PlayerParam();
            testDataBatter.pitcher_param8.paramBase = 0;
            testDataBatter.pitcher_param8.paramEventValue = 0;
            testDataBatter.pitcher_param8.paramSkill = 0;
            testDataBatter.pitcher_param8.paramStudyAbroad = 0;

            testDataBatter.pitcher_param9 = new PlayerParam();
            testDataBatter.pitcher_param9.paramBase = 0;
            testDataBatter.pitcher_param9.paramEventValue = 0;
            testDataBatter.pitcher_param9.paramSkill = 0;
            testDataBatter.pitcher_param9.paramStudyAbroad = 0;

            testDataBatter.pitcher_param10 = new PlayerParam();
            testDataBatter.pitcher_param10.paramBase = 0;
            testDataBatter.pitcher_param10.paramEventValue = 0;
            testDataBatter.pitcher_param10.paramSkill = 0;
            testDataBatter.pitcher_param10.paramStudyAbroad = 0;

            testDataBatter.pitcher_param11 = new PlayerParam();
            testDataBatter.pitcher_param11.paramBase = 0;
            testDataBatter.pitcher_param11.paramEventValue = 0;
            testDataBatter.pitcher_param11.paramSkill = 0;
            testDataBatter.pitcher_param11.paramStudyAbroad = 0;

            testDataBatter.pitcher_param12 = new PlayerParam();
            testDataBatter.pitcher_param12.paramBase = 0;
            testDataBatter.pitcher_param12.paramEventValue = 0;
            testDataBatter.pitcher_param12.paramSkill = 0;
            testDataBatter.pitcher_param12.paramStudyAbroad = 0;

            testDataBatter.pitcher_param13 = new PlayerParam();
            testDataBatter.pitcher_param13.paramBase = 0;
            testDataBatter.pitcher_param13.paramEventValue = 0;
            testDataBatter.pitcher_param13.paramSkill = 0;
            testDataBatter.pitcher_param13.paramStudyAbroad = 0;

            testDataBatter.pitcher_param14 = new PlayerParam();
            testDataBatter.pitcher_param14.paramBase = 0;
            testDataBatter.pitcher_param14.paramEventValue = 0;
            testDataBatter.pitcher_param14.paramSkill = 0;
            testDataBatter.pitcher_param14.paramStudyAbroad = 0;

            testDataBatter.pitcher_param15 = new PlayerParam();
            testDataBatter.pitcher_param15.paramBase = 0;
            testDataBatter.pitcher_param15.paramEventValue = 0;
            testDataBatter.pitcher_param15.paramSkill = 0;
            testDataBatter.pitcher_param15.paramStudyAbroad = 0;

            testDataPitcher.pitcher_param16 = new PlayerParam();
            testDataPitcher.pitcher_param16.paramBase = 0;
            testDataPitcher.pitcher_param16.paramEventValue = 0;
            testDataPitcher.pitcher_param16.paramSkill = 0;
            testDataPitcher.pitcher_param16.paramStudyAbroad = 0;

            testDataBatter.fielder_param1 = new PlayerParam();
            testDataBatter.fielder_param1.paramBase = 300;
            testDataBatter.fielder_param1.paramEventValue = 100;
            testDataBatter.fielder_param1.paramSkill = 200;
            testDataBatter.fielder_param1.paramStudyAbroad = 50;

            testDataBatter.fielder_param2 = new PlayerParam();
            testDataBatter.fielder_param2.paramBase = 300;
            testDataBatter.fielder_param2.paramEventValue = 100;
            testDataBatter.fielder_param2.paramSkill = 200;
            testDataBatter.fielder_param2.paramStudyAbroad = 50;

            testDataBatter.fielder_param3 = new PlayerParam();
            testDataBatter.fielder_param3.paramBase = 300;
            testDataBatter.fielder_param3.paramEventValue = 100;
            testDataBatter.fielder_param3.paramSkill = 200;
            testDataBatter.fielder_param3.paramStudyAbroad = 50;

            testDataBatter.fielder_param4 = new PlayerParam();
            testDataBatter.fielder_param4.paramBase = 300;
            testDataBatter.fielder_param4.paramEventValue = 100;
            testDataBatter.fielder_param4.paramSkill = 200;
            testDataBatter.fielder_param4.paramStudyAbroad = 50;

            testDataBatter.fielder_param5 = new PlayerParam();
            testDataBatter.fielder_param5.paramBase = 300;
            testDataBatter.fielder_param5.paramEventValue = 100;
            testDataBatter.fielder_param5.paramSkill = 200;
            testDataBatter.fielder_param5.paramStudyAbroad = 50;

            testDataBatter.fielder_param6 = new PlayerParam();
            testDataBatter.fielder_param6.paramBase = 300;
            testDataBatter.fielder_param6.paramEventValue = 100;
            testDataBatter.fielder_param6.paramSkill = 200;
            testDataBatter.fielder_param6.paramStudyAbroad = 50;

            testDataBatter.fielder_param7 = new PlayerParam();
            testDataBatter.fielder_param7.paramBase = 300;
            testDataBatter.fielder_param7.paramEventValue = 100;
            testDataBatter.fielder_param7.paramSkill = 200;
            testDataBatter.fielder_param7.paramStudyAbroad = 50;

            testDataBatter.fielder_param8 = new PlayerParam();
            testDataBatter.fielder_param8.paramBase = 300;
            testDataBatter.fielder_param8.paramEventValue = 100;
            testDataBatter.fielder_param8.paramSkill = 200;
            testDataBatter.fielder_param8.paramStudyAbroad = 50;

            testDataBatter.fielder_param9 = new PlayerParam();
            testDataBatter.fielder_param9.paramBase = 300;
            testDataBatter.fielder_param9.paramEventValue = 100;
            testDataBatter.fielder_param9.paramSkill = 200;
            testDataBatter.fielder_param9.paramStudyAbroad = 50;

            testDataBatter.fielder_param10 = new PlayerParam();
            testDataBatter.fielder_param10.paramBase = 300;
            testDataBatter.fielder_param10.paramEventValue = 100;
            testDataBatter.fielder_param10.paramSkill = 200;
            testDataBatter.fielder_param10.paramStudyAbroad = 50;

            testDataBatter.fielder_param11 = new PlayerParam();
            testDataBatter.fielder_param11.paramBase = 300;
            testDataBatter.fielder_param11.paramEventValue = 100;
            testDataBatter.fielder_param11.paramSkill = 200;
            testDataBatter.fielder_param11.paramStudyAbroad = 50;

            testDataBatter.fielder_param12 = new PlayerParam();
            testDataBatter.fielder_param12.paramBase = 300;
            testDataBatter.fielder_param12.paramEventValue = 100;
            testDataBatter.fielder_param12.paramSkill = 200;
            testDataBatter.fielder_param12.paramStudyAbroad = 50;

            testDataBatter.battingOrderAptitude = new BattingOrderAptitude();
            testDataBatter.battingOrderAptitude.top = new PlayerParam() { paramBase = 500 };
            testDataBatter.battingOrderAptitude.cleanup = new PlayerParam() { paramBase = 800 };
            testDataBatter.battingOrderAptitude.bottom = new PlayerParam() { paramBase = 700 };

            testDataBatter.resultList = new List<double>() { 29, 0.345d, 50, 200, 100, 20, 0.855d };
            testDataBatter.mvp_count = 41;
            testDataBatter.daily_count = 10;
            testDataBatter.reactionLevel = new ReactionLevel();
            testDataBatter.reactionLevel.catcher = new PlayerParam();
            testDataBatter.reactionLevel.catcher.paramBase = 250;
            testDataBatter.reactionLevel.catcher.paramEventValue = 100;
            testDataBatter.reactionLevel.catcher.paramSkill = 100;
            testDataBatter.reactionLevel.catcher.paramStudyAbroad = 100;

            testDataBatter.reactionLevel.firstBase = new PlayerParam();
            testDataBatter.reactionLevel.firstBase.paramBase = 200;
            testDataBatter.reactionLevel.firstBase.paramEventValue = 100;
            testDataBatter.reactionLevel.firstBase.paramSkill = 100;
            testDataBatter.reactionLevel.firstBase.paramStudyAbroad = 100;

            testDataBatter.reactionLevel.secondBase = new PlayerParam();
            testDataBatter.reactionLevel.secondBase.paramBase = 200;
            testDataBatter.reactionLevel.secondBase.paramEventValue = 100;
            testDataBatter.reactionLevel.secondBase.paramSkill = 100;
            testDataBatter.reactionLevel.secondBase.paramStudyAbroad = 100;

            testDataBatter.reactionLevel.thirdBase = new PlayerParam();
            testDataBatter.reactionLevel.thirdBase.paramBase = 200;
            testDataBatter.reactionLevel.thirdBase.paramEventValue = 100;
            testDataBatter.reactionLevel.thirdBase.paramSkill = 100;
            testDataBatter.reactionLevel.thirdBase.paramStudyAbroad = 100;

            testDataBatter.reactionLevel.shortBase = new PlayerParam();
            testDataBatter.reactionLevel.shortBase.paramBase = 200;
            testDataBatter.reactionLevel.shortBase.paramEventValue = 100;
            testDataBatter.reactionLevel.shortBase.paramSkill = 100;
            testDataBatter.reactionLevel.shortBase.paramStudyAbroad = 100;

            testDataBatter.reactionLevel.outfield = new PlayerParam();
            testDataBatter.reactionLevel.outfield.paramBase = 200;
            testDataBatter.reactionLevel.outfield.paramEventValue = 100;
            testDataBatter.reactionLevel.outfield.paramSkill = 100;
            testDataBatter.reactionLevel.outfield.paramStudyAbroad = 100;

            testDataBatter.studyInfoList = new List<StudyInfo>();
            var stu2 = new StudyInfo();
            stu2.placeId = 13;
            stu2.status = StudyInfo.STATUS_DUSE;
            testDataPitcher.skillSlot = 5;
            testDataBatter.studyInfoList.Add(stu2);
        }
        #endregion
        #region transition
        /// <summary>
        /// Picking the training camp is ignored unless that mode is active. Otherwise the choice is
        /// stored and team organization is asked to transition; the actual scene change waits for a
        /// DecideTransitionMenu cue.
        /// </summary>
        private void TransitionScene(ScenePattern pattern)
        {

            SeHandler.Instance.Play(SeHandler.AudioID.SE_501);
            if (pattern == ScenePattern.TrainingCamp && MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCamp == false)
                return;

            this.currentPattern = pattern;
            PostCueNR(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TransitionPlayerScene));
        }

        /// <summary>
        /// isConfirmed is true only when the parameter is a boolean true. With no choice pending or
        /// no confirmation, a ScenePattern parameter records the choice and anything else closes
        /// the scene. For example, Shop then true changes to Shop, while Shop then false ends up
        /// closing the scene.
        /// </summary>
        void OnReceivedCue_DecideTransitionMenu(BigCardCue cue)
        {
            bool isConfirmed = cue.parameter != null && cue.parameter is bool && (bool)cue.parameter == true;
            if (currentPattern == ScenePattern.BigCard || isConfirmed == false)
            {
                if ((cue.parameter != null) && (cue.parameter is ScenePattern))
                {
                    this.currentPattern = (ScenePattern)cue.parameter;
                }
                else
                {
                    currentPattern = ScenePattern.BigCard;
                    TerminateBigCardScene();
                }
                return;
            }

            // Skill and SupportCenter receive the current player. The other listed scenes change
            // without a parameter, and the training camp opens through a coroutine. Any other
            // pattern changes no scene but still clears the cache and restores the top bar.
            this.transition = true;
            switch (currentPattern)
            {
                case ScenePattern.Skill:
                case ScenePattern.SupportCenter_New:
                    SceneManager.ChangeScene(currentPattern, this.playerInfoExtends.playerInfo);
                    break;
                case ScenePattern.StudyAbroad_New:
                case ScenePattern.Contract_New:
                case ScenePattern.Training_New:
                case ScenePattern.Shop:
                case ScenePattern.ContractFree:
                    SceneManager.ChangeScene(currentPattern);
                    break;
                case ScenePattern.TrainingCamp:
                    StartCoroutine(AddTrainingCamp());
                    break;
            }

            // The cache is cleared whenever a confirmed transition leaves this scene, so the next
            // card fetch goes to the server.
            ClearCachePlayers();
            WindowManager.ChangeTopBarPosition(Vector3.zero);
            TopBarSceneWorker top = SceneManager.FindWorker<TopBarSceneWorker>();
            if (top != null)
                top.TopBarArea.SetActive(true);
        }

        /// <summary>
        /// Opens the training camp after checking the trainer. If the deferment flag is then set,
        /// it asks team organization and the excite match to close, waits until both workers are
        /// gone, and ends this scene.
        /// </summary>
        public IEnumerator AddTrainingCamp()
        {
            yield return StartCoroutine(GoToTrainingCamp(true));

            if (MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampDeferment)
            {
                yield return PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TransitionPlayerScene));
                yield return PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));

                while (SceneManager.FindWorker<TeamOrganizationSceneWorker>() != null || SceneManager.FindWorker<ExciteMatchSceneWorker>() != null)
                {
                    yield return null;
                }

                TerminateScene();
            }
        }

        /// <summary>
        /// Returns at once if a camp worker already exists or deferment is off. Otherwise input is
        /// guarded, the trainer's presence is optionally checked and errors are shown, several
        /// sounds stop, the camp scene is added in compact top bar mode, and the coroutine waits
        /// for the worker to be ready before opening its top view and releasing input.
        /// </summary>
        public static IEnumerator GoToTrainingCamp(bool checkTrainer = false)
        {
            if (SceneManager.FindWorker<EventTrainingCampSceneWorker>() != null)
            {
                yield break;
            }

            if (MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampDeferment == false)
            {
                yield break;
            }

            WindowManager.InputGuard(true);
            CheckTrainerExistence.Response response = null;
            bool isEnd;
            if (checkTrainer)
            {
                isEnd = false;
                EventTrainingCampSceneWorker.RequestCheckTrainerExistence((res) =>
                {
                    isEnd = true;
                    response = res;
                });

                // The request callback sets isEnd, and this loop polls it once per frame, so the
                // coroutine blocks until the server replies.
                while (!isEnd)
                {
                    yield return null;
                }

                // A non-OK status shows the status error dialog and releases input before
                // returning, so no camp scene is added.
                if (response.status != (int)StatusCode.OK)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, (button) =>
                    {
                    });
                    WindowManager.InputGuard(false);
                    yield break;
                }
            }

            SeHandler.Stop(SeHandler.AudioID.SE_113);
            SeHandler.Stop(SeHandler.AudioID.SE_114);
            SeHandler.Stop(SeHandler.AudioID.SE_112);
            SeHandler.Stop(SeHandler.AudioID.SE_155);
            FlightObjectManager.StopAllSe();

            SceneManager.AddScene(ScenePattern.TrainingCamp);
            TopBarSceneWorker topBarScene = SceneManager.FindWorker<TopBarSceneWorker>();
            topBarScene.ChangeMode(TopBarSceneWorker.Mode.CompactHomeTown, false);

            var task = MonoBehaviourSingleton<CueManager>.Instance.Post(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.InitalizeCameraZoom));

            // The camp worker may appear a few frames after AddScene, so the loop keeps yielding
            // until it exists and reports IsReady.
            while (true)
            {
                var worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
                if (worker == null)
                {
                    yield return null;
                    continue;
                }

                while (!worker.IsReady)
                {
                    yield return null;
                }
                HomeTownSceneWorker.isHomeTown = false;

                // Without a trainer check, input is released as soon as the worker is ready and no
                // top view is opened.
                if (!checkTrainer)
                {
                    WindowManager.InputGuard(false);
                    yield break;
                }

                if (response != null)
                {
                    // The trainer existence value from the reply is cast to the worker's coach
                    // appearance state.
                    worker.OpenTop((EventTrainingCampSceneWorker.CoachAppearState)response.isExistence);
                }
                WindowManager.InputGuard(false);
                break;
            }
        }
        #endregion

        /// <summary>
        /// Lets other code read the pending transition choice. It reports BigCard when no card
        /// scene is open.
        /// </summary>
        public static ScenePattern GetCurrentScenePattern()
        {
            BigCardSceneWorker worker = SceneManager.FindWorker<BigCardSceneWorker>();
            if (worker == null)
                return ScenePattern.BigCard;
            return worker.currentPattern;
        }
    }
}
