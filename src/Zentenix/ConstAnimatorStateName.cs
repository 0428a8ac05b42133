/*
 * Turns Animator state and name strings into integer hashes, once, so callers can drive and query
 * Unity Animators with ints instead of hashing strings each time. The static field initializers
 * call Animator.StringToHash, and the runtime runs them once, at some point before the first use
 * of any field. Most strings are full paths of the form layer, sub-state machine, state, starting
 * with "Base Layer" and grouped as Batter, Bench, Catcher, Coach, Event, Fielding, Manager,
 * Pitcher, Runner and Umpire. The rest are bare names, most of them paired with a variant ending
 * in " L". A hash is only as good as its text, so each string must match the animator controller's
 * name character for character.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// The class has no instance state: every member is static readonly, so an instance adds
    /// nothing. The values come from a runtime call, not a compile-time constant expression, so
    /// none of them can be a case label in a switch statement. Callers must compare them with == or
    /// if chains, or map them through a dictionary built at runtime.
    /// </summary>
    public class ConstAnimatorStateName
    {
        /// <summary>
        /// A full-path hash like this one can be compared with AnimatorStateInfo.fullPathHash. It
        /// does not equal shortNameHash, which is the hash of the last segment alone. Here the full
        /// path "Base Layer.Batter.Act" and the short "Act" give two different ints, so comparing
        /// this field against shortNameHash never matches.
        /// </summary>
        public static readonly int BatterAct = Animator.StringToHash("Base Layer.Batter.Act");
        public static readonly int BatterBallFour = Animator.StringToHash("Base Layer.Batter.BallFour");
        public static readonly int BatterBuntStance = Animator.StringToHash("Base Layer.Batter.BuntStance");
        public static readonly int BatterBuntSwing = Animator.StringToHash("Base Layer.Batter.BuntSwing");
        public static readonly int BatterBuntTakeback = Animator.StringToHash("Base Layer.Batter.BuntTakeback");
        /// <summary>
        /// The hash depends on every character, including case and spaces. "Base
        /// Layer.Batter.duster" or a double space after "Base" would give an unrelated int. No
        /// error is raised; the value just never matches a state.
        /// </summary>
        public static readonly int BatterDuster = Animator.StringToHash("Base Layer.Batter.Duster");
        public static readonly int BatterFollowThrough = Animator.StringToHash("Base Layer.Batter.FollowThrough");
        public static readonly int BatterHR = Animator.StringToHash("Base Layer.Batter.HR");
        /// <summary>
        /// The full path keeps this Idle apart from the other Idle states under Catcher, Fielding,
        /// Manager, Pitcher and Umpire. Each of those full paths hashes to its own value, while
        /// their short names all hash to the same int as the bare Idle field.
        /// </summary>
        public static readonly int BatterIdle = Animator.StringToHash("Base Layer.Batter.Idle");
        public static readonly int BatterLook = Animator.StringToHash("Base Layer.Batter.Look");
        public static readonly int BatterMissedBunt = Animator.StringToHash("Base Layer.Batter.MissedBunt");
        public static readonly int BatterMissedStrikeout = Animator.StringToHash("Base Layer.Batter.MissedStrikeout");
        public static readonly int BatterOppositeSide = Animator.StringToHash("Base Layer.Batter.OppositeSide");
        public static readonly int BatterPassBall = Animator.StringToHash("Base Layer.Batter.PassBall");
        /// <summary>
        /// Field names join the group name and the state segment with nothing between them, so
        /// "Batter" plus "SharedSqueeze" becomes BatterSharedSqueeze. New entries should follow the
        /// same rule so the state can be found from the field name.
        /// </summary>
        public static readonly int BatterSharedSqueeze = Animator.StringToHash("Base Layer.Batter.SharedSqueeze");
        public static readonly int BatterSharedTBtoBunt = Animator.StringToHash("Base Layer.Batter.SharedTBtoBunt");
        /// <summary>
        /// If the Batter sub-state machine is renamed in the controller, every full path in this
        /// group changes with it. These fields keep their old hashes and silently stop matching.
        /// The compiler cannot catch this, so renames must be copied into each string here.
        /// </summary>
        public static readonly int BatterStance = Animator.StringToHash("Base Layer.Batter.Stance");
        public static readonly int BatterStrikeout = Animator.StringToHash("Base Layer.Batter.Strikeout");
        public static readonly int BatterSwing = Animator.StringToHash("Base Layer.Batter.Swing");
        public static readonly int BatterTakeback = Animator.StringToHash("Base Layer.Batter.Takeback");
        public static readonly int BatterWarmup = Animator.StringToHash("Base Layer.Batter.Warmup");
        /// <summary>
        /// The ten Bench entries differ only by the number at the end, and each is a separate hash.
        /// The class has no array or lookup for them, so a caller holding a number from 1 to 10
        /// must map it to the matching field itself.
        /// </summary>
        public static readonly int BenchAct1 = Animator.StringToHash("Base Layer.Bench.Act1");
        /// <summary>
        /// Fields are declared in text order, so Act10 sits between Act1 and Act2. The order has no
        /// effect: each initializer hashes only its own string and does not read any other field.
        /// </summary>
        public static readonly int BenchAct10 = Animator.StringToHash("Base Layer.Bench.Act10");
        public static readonly int BenchAct2 = Animator.StringToHash("Base Layer.Bench.Act2");
        public static readonly int BenchAct3 = Animator.StringToHash("Base Layer.Bench.Act3");
        public static readonly int BenchAct4 = Animator.StringToHash("Base Layer.Bench.Act4");
        public static readonly int BenchAct5 = Animator.StringToHash("Base Layer.Bench.Act5");
        public static readonly int BenchAct6 = Animator.StringToHash("Base Layer.Bench.Act6");
        public static readonly int BenchAct7 = Animator.StringToHash("Base Layer.Bench.Act7");
        public static readonly int BenchAct8 = Animator.StringToHash("Base Layer.Bench.Act8");
        public static readonly int BenchAct9 = Animator.StringToHash("Base Layer.Bench.Act9");
        /// <summary>
        /// This string has no layer or sub-state machine prefix. Used as a state hash, it can equal
        /// shortNameHash of a state called Bound in any sub-state machine, but never fullPathHash,
        /// because a full path hashes the whole dotted text.
        /// </summary>
        public static readonly int Bound = Animator.StringToHash("Bound");
        /// <summary>
        /// The identifier uses an underscore, but the hashed string has a space: "Bound L".
        /// StringToHash("Bound_L") would give a different int. When adding another pair, copy the
        /// spaced string form, not the field name.
        /// </summary>
        public static readonly int Bound_L = Animator.StringToHash("Bound L");
        /// <summary>
        /// Act appears as a last segment under Batter, Catcher, Event and Umpire. Because whole
        /// paths are hashed, CatcherAct, BatterAct, EventAct and UmpireAct are four distinct
        /// values, even though the short-name hash of each of those states is the same.
        /// </summary>
        public static readonly int CatcherAct = Animator.StringToHash("Base Layer.Catcher.Act");
        public static readonly int CatcherCatch = Animator.StringToHash("Base Layer.Catcher.Catch");
        public static readonly int CatcherCatchIrregular = Animator.StringToHash("Base Layer.Catcher.CatchIrregular");
        public static readonly int CatcherHit = Animator.StringToHash("Base Layer.Catcher.Hit");
        public static readonly int CatcherIdle = Animator.StringToHash("Base Layer.Catcher.Idle");
        public static readonly int CatcherPostIrregular = Animator.StringToHash("Base Layer.Catcher.PostIrregular");
        /// <summary>
        /// PreCatch, Catch and CatchIrregular are separate states with separate hashes. A state
        /// that plays before or after another in the controller has no link to it in this class;
        /// only the controller holds the order of transitions.
        /// </summary>
        public static readonly int CatcherPreCatch = Animator.StringToHash("Base Layer.Catcher.PreCatch");
        public static readonly int CatcherSign = Animator.StringToHash("Base Layer.Catcher.Sign");
        public static readonly int CatcherSit = Animator.StringToHash("Base Layer.Catcher.Sit");
        public static readonly int CatcherThrow = Animator.StringToHash("Base Layer.Catcher.Throw");
        public static readonly int CatcherToSit = Animator.StringToHash("Base Layer.Catcher.ToSit");
        public static readonly int CatcherTouch = Animator.StringToHash("Base Layer.Catcher.Touch");
        public static readonly int CatcherTouchResult = Animator.StringToHash("Base Layer.Catcher.TouchResult");
        public static readonly int CatcherWarmup = Animator.StringToHash("Base Layer.Catcher.Warmup");
        /// <summary>
        /// From here the bare names and the prefixed groups alternate, because fields are sorted by
        /// identifier rather than by kind. Most bare names come as a plain and an " L" pair, and
        /// each member of a pair is hashed on its own.
        /// </summary>
        public static readonly int Changeup = Animator.StringToHash("Changeup");
        public static readonly int Changeup_L = Animator.StringToHash("Changeup L");
        public static readonly int CircleChange = Animator.StringToHash("CircleChange");
        public static readonly int CircleChange_L = Animator.StringToHash("CircleChange L");
        /// <summary>
        /// Here the underscores belong to the hashed state name itself, unlike the _L fields, where
        /// the underscore in the identifier stands for a space. The string must keep
        /// "EV_CO_HR_TOUCH" exactly as written.
        /// </summary>
        public static readonly int CoachEV_CO_HR_TOUCH = Animator.StringToHash("Base Layer.Coach.EV_CO_HR_TOUCH");
        public static readonly int CoachEV_CO_RUN_2 = Animator.StringToHash("Base Layer.Coach.EV_CO_RUN_2");
        /// <summary>
        /// SAFE_1_1 and SAFE_2_1 differ by a single character, which is enough to give them
        /// unrelated hashes. Two strings that look alike are no closer as ints.
        /// </summary>
        public static readonly int CoachEV_CO_SAFE_1_1 = Animator.StringToHash("Base Layer.Coach.EV_CO_SAFE_1_1");
        public static readonly int CoachEV_CO_SAFE_2_1 = Animator.StringToHash("Base Layer.Coach.EV_CO_SAFE_2_1");
        public static readonly int CoachEV_CO_STOP_1 = Animator.StringToHash("Base Layer.Coach.EV_CO_STOP_1");
        public static readonly int CoachEV_CO_WAIT_1 = Animator.StringToHash("Base Layer.Coach.EV_CO_WAIT_1");
        public static readonly int CoachEV_CO_WAIT_2 = Animator.StringToHash("Base Layer.Coach.EV_CO_WAIT_2");
        public static readonly int Curve = Animator.StringToHash("Curve");
        public static readonly int Curve_L = Animator.StringToHash("Curve L");
        public static readonly int Cutter = Animator.StringToHash("Cutter");
        public static readonly int Cutter_L = Animator.StringToHash("Cutter L");
        public static readonly int Drop = Animator.StringToHash("Drop");
        public static readonly int Drop_L = Animator.StringToHash("Drop L");
        /// <summary>
        /// Event has only this one entry. Its full path still needs the "Base Layer.Event." prefix,
        /// since the short name alone would hash to the same value as the other Act states' short
        /// names.
        /// </summary>
        public static readonly int EventAct = Animator.StringToHash("Base Layer.Event.Act");
        /// <summary>
        /// The Fielding group is the largest, and all its entries share the prefix "Base
        /// Layer.Fielding.". L and R at the end are different characters, so BackDashL and
        /// BackDashR hash to different values like any other pair of strings.
        /// </summary>
        public static readonly int FieldingBackDashL = Animator.StringToHash("Base Layer.Fielding.BackDashL");
        public static readonly int FieldingBackDashR = Animator.StringToHash("Base Layer.Fielding.BackDashR");
        public static readonly int FieldingBaseTouch = Animator.StringToHash("Base Layer.Fielding.BaseTouch");
        public static readonly int FieldingBaseTouchLoop = Animator.StringToHash("Base Layer.Fielding.BaseTouchLoop");
        public static readonly int FieldingCannotCatchOver = Animator.StringToHash("Base Layer.Fielding.CannotCatchOver");
        public static readonly int FieldingCannotCatchSide = Animator.StringToHash("Base Layer.Fielding.CannotCatchSide");
        public static readonly int FieldingCatch = Animator.StringToHash("Base Layer.Fielding.Catch");
        public static readonly int FieldingCatchAct = Animator.StringToHash("Base Layer.Fielding.CatchAct");
        public static readonly int FieldingCatchDashGR = Animator.StringToHash("Base Layer.Fielding.CatchDashGR");
        public static readonly int FieldingCatchDashLF = Animator.StringToHash("Base Layer.Fielding.CatchDashLF");
        public static readonly int FieldingCatchDashRF = Animator.StringToHash("Base Layer.Fielding.CatchDashRF");
        public static readonly int FieldingCatchFlyB = Animator.StringToHash("Base Layer.Fielding.CatchFlyB");
        public static readonly int FieldingCatchFlyDiv = Animator.StringToHash("Base Layer.Fielding.CatchFlyDiv");
        /// <summary>
        /// CatchFlyDivAp differs from CatchFlyDiv only by an "Ap" suffix, and CatchFlySldAp from
        /// CatchFlySld in the same way. The suffix makes each a separate state hash, not a variant
        /// the Animator resolves from the shorter name.
        /// </summary>
        public static readonly int FieldingCatchFlyDivAp = Animator.StringToHash("Base Layer.Fielding.CatchFlyDivAp");
        public static readonly int FieldingCatchFlyJog = Animator.StringToHash("Base Layer.Fielding.CatchFlyJog");
        public static readonly int FieldingCatchFlyJog3 = Animator.StringToHash("Base Layer.Fielding.CatchFlyJog3");
        public static readonly int FieldingCatchFlyL090 = Animator.StringToHash("Base Layer.Fielding.CatchFlyL090");
        public static readonly int FieldingCatchFlyR090 = Animator.StringToHash("Base Layer.Fielding.CatchFlyR090");
        public static readonly int FieldingCatchFlySld = Animator.StringToHash("Base Layer.Fielding.CatchFlySld");
        public static readonly int FieldingCatchFlySldAp = Animator.StringToHash("Base Layer.Fielding.CatchFlySldAp");
        public static readonly int FieldingCatchGrFineL2 = Animator.StringToHash("Base Layer.Fielding.CatchGrFineL2");
        public static readonly int FieldingCatchGrFineR2 = Animator.StringToHash("Base Layer.Fielding.CatchGrFineR2");
        public static readonly int FieldingCatchWait = Animator.StringToHash("Base Layer.Fielding.CatchWait");
        public static readonly int FieldingDasDivSet = Animator.StringToHash("Base Layer.Fielding.DasDivSet");
        public static readonly int FieldingDash = Animator.StringToHash("Base Layer.Fielding.Dash");
        public static readonly int FieldingDashCatchMissL = Animator.StringToHash("Base Layer.Fielding.DashCatchMissL");
        public static readonly int FieldingDashCatchMissLinerL = Animator.StringToHash("Base Layer.Fielding.DashCatchMissLinerL");
        public static readonly int FieldingDashCatchMissLinerR = Animator.StringToHash("Base Layer.Fielding.DashCatchMissLinerR");
        public static readonly int FieldingDashCatchMissR = Animator.StringToHash("Base Layer.Fielding.DashCatchMissR");
        /// <summary>
        /// DashLoop and DashLoop2 are distinct strings and so distinct hashes. A caller checking
        /// whether the fielder is in either loop must compare against both fields.
        /// </summary>
        public static readonly int FieldingDashLoop = Animator.StringToHash("Base Layer.Fielding.DashLoop");
        public static readonly int FieldingDashLoop2 = Animator.StringToHash("Base Layer.Fielding.DashLoop2");
        public static readonly int FieldingDashStop180 = Animator.StringToHash("Base Layer.Fielding.DashStop180");
        public static readonly int FieldingDashStop2 = Animator.StringToHash("Base Layer.Fielding.DashStop2");
        public static readonly int FieldingDashStop90L = Animator.StringToHash("Base Layer.Fielding.DashStop90L");
        public static readonly int FieldingDashStop90R = Animator.StringToHash("Base Layer.Fielding.DashStop90R");
        /// <summary>
        /// Short state names such as DPR, DPS and ThrowOT are hashed exactly as written, in
        /// capitals. Any change of case in the controller breaks the match.
        /// </summary>
        public static readonly int FieldingDPR = Animator.StringToHash("Base Layer.Fielding.DPR");
        public static readonly int FieldingDPS = Animator.StringToHash("Base Layer.Fielding.DPS");
        public static readonly int FieldingHandupFineL2 = Animator.StringToHash("Base Layer.Fielding.HandupFineL2");
        public static readonly int FieldingHandupFineR2 = Animator.StringToHash("Base Layer.Fielding.HandupFineR2");
        public static readonly int FieldingIdle = Animator.StringToHash("Base Layer.Fielding.Idle");
        public static readonly int FieldingIdleAct = Animator.StringToHash("Base Layer.Fielding.IdleAct");
        public static readonly int FieldingJogLoop = Animator.StringToHash("Base Layer.Fielding.JogLoop");
        public static readonly int FieldingJogSet = Animator.StringToHash("Base Layer.Fielding.JogSet");
        public static readonly int FieldingJogStart180 = Animator.StringToHash("Base Layer.Fielding.JogStart180");
        public static readonly int FieldingJogStop = Animator.StringToHash("Base Layer.Fielding.JogStop");
        public static readonly int FieldingJogStop180 = Animator.StringToHash("Base Layer.Fielding.JogStop180");
        public static readonly int FieldingJogStop90L = Animator.StringToHash("Base Layer.Fielding.JogStop90L");
        public static readonly int FieldingJogStop90R = Animator.StringToHash("Base Layer.Fielding.JogStop90R");
        public static readonly int FieldingJogStopFront = Animator.StringToHash("Base Layer.Fielding.JogStopFront");
        public static readonly int FieldingLookHomerun = Animator.StringToHash("Base Layer.Fielding.LookHomerun");
        public static readonly int FieldingNoRelay = Animator.StringToHash("Base Layer.Fielding.NoRelay");
        public static readonly int FieldingNoThrow = Animator.StringToHash("Base Layer.Fielding.NoThrow");
        public static readonly int FieldingOnWaitBase = Animator.StringToHash("Base Layer.Fielding.OnWaitBase");
        public static readonly int FieldingRelay = Animator.StringToHash("Base Layer.Fielding.Relay");
        /// <summary>
        /// The Shared entries are ordinary states under Fielding, like the others. Their hashes
        /// come from the full path with "Shared" as part of the state segment, for example "Base
        /// Layer.Fielding.SharedCatch".
        /// </summary>
        public static readonly int FieldingSharedCatch = Animator.StringToHash("Base Layer.Fielding.SharedCatch");
        public static readonly int FieldingSharedDasDiv = Animator.StringToHash("Base Layer.Fielding.SharedDasDiv");
        public static readonly int FieldingSharedErrorCatch = Animator.StringToHash("Base Layer.Fielding.SharedErrorCatch");
        public static readonly int FieldingSharedErrorThrow = Animator.StringToHash("Base Layer.Fielding.SharedErrorThrow");
        public static readonly int FieldingSharedFlyCatch = Animator.StringToHash("Base Layer.Fielding.SharedFlyCatch");
        public static readonly int FieldingSharedSteal = Animator.StringToHash("Base Layer.Fielding.SharedSteal");
        public static readonly int FieldingSharedStealCover = Animator.StringToHash("Base Layer.Fielding.SharedStealCover");
        public static readonly int FieldingSharedThrowFirst = Animator.StringToHash("Base Layer.Fielding.SharedThrowFirst");
        public static readonly int FieldingSharedThrowSecond = Animator.StringToHash("Base Layer.Fielding.SharedThrowSecond");
        public static readonly int FieldingSharedThrowThird = Animator.StringToHash("Base Layer.Fielding.SharedThrowThird");
        public static readonly int FieldingSharedTouch = Animator.StringToHash("Base Layer.Fielding.SharedTouch");
        public static readonly int FieldingSitDown = Animator.StringToHash("Base Layer.Fielding.SitDown");
        public static readonly int FieldingStandHomerun = Animator.StringToHash("Base Layer.Fielding.StandHomerun");
        public static readonly int FieldingStandNoThrow = Animator.StringToHash("Base Layer.Fielding.StandNoThrow");
        public static readonly int FieldingStandNoThrowB = Animator.StringToHash("Base Layer.Fielding.StandNoThrowB");
        public static readonly int FieldingStandRelayF = Animator.StringToHash("Base Layer.Fielding.StandRelayF");
        public static readonly int FieldingStandStep = Animator.StringToHash("Base Layer.Fielding.StandStep");
        public static readonly int FieldingStandThrowF = Animator.StringToHash("Base Layer.Fielding.StandThrowF");
        public static readonly int FieldingStandThrowL = Animator.StringToHash("Base Layer.Fielding.StandThrowL");
        public static readonly int FieldingStandThrowR = Animator.StringToHash("Base Layer.Fielding.StandThrowR");
        /// <summary>
        /// Stop, StopLoop and StopWall share the start "Stop", but hashing works on the whole
        /// string, so nothing here lets a caller match all three with one comparison.
        /// </summary>
        public static readonly int FieldingStop = Animator.StringToHash("Base Layer.Fielding.Stop");
        public static readonly int FieldingStopLoop = Animator.StringToHash("Base Layer.Fielding.StopLoop");
        public static readonly int FieldingStopWall = Animator.StringToHash("Base Layer.Fielding.StopWall");
        public static readonly int FieldingThrowOT = Animator.StringToHash("Base Layer.Fielding.ThrowOT");
        public static readonly int FieldingThrowStop = Animator.StringToHash("Base Layer.Fielding.ThrowStop");
        public static readonly int FieldingTurn = Animator.StringToHash("Base Layer.Fielding.Turn");
        public static readonly int FieldingWait = Animator.StringToHash("Base Layer.Fielding.Wait");
        public static readonly int FieldingWarmup = Animator.StringToHash("Base Layer.Fielding.Warmup");
        public static readonly int Fork = Animator.StringToHash("Fork");
        public static readonly int Fork_L = Animator.StringToHash("Fork L");
        public static readonly int HardShoot = Animator.StringToHash("HardShoot");
        public static readonly int HardShoot_L = Animator.StringToHash("HardShoot L");
        public static readonly int HardSlider = Animator.StringToHash("HardSlider");
        public static readonly int HardSlider_L = Animator.StringToHash("HardSlider L");
        /// <summary>
        /// A bare "Idle" hash equals the shortNameHash of every state named Idle, including Base
        /// Layer.Batter.Idle and Base Layer.Umpire.Idle. Comparing shortNameHash against this field
        /// therefore cannot tell which role's Idle is playing.
        /// </summary>
        public static readonly int Idle = Animator.StringToHash("Idle");
        public static readonly int Knuckle = Animator.StringToHash("Knuckle");
        public static readonly int Knuckle_L = Animator.StringToHash("Knuckle L");
        public static readonly int ManagerIdle = Animator.StringToHash("Base Layer.Manager.Idle");
        /// <summary>
        /// The state segment is hashed exactly as spelled here. The controller's state must carry
        /// the same spelling, or this field, and the two Fielder variants below it, will not match.
        /// </summary>
        public static readonly int ManagerSwitingCall = Animator.StringToHash("Base Layer.Manager.SwitingCall");
        public static readonly int ManagerSwitingCallFielder = Animator.StringToHash("Base Layer.Manager.SwitingCallFielder");
        public static readonly int ManagerSwitingCallFielderHome = Animator.StringToHash("Base Layer.Manager.SwitingCallFielderHome");
        public static readonly int ManagerWalkLoop = Animator.StringToHash("Base Layer.Manager.WalkLoop");
        public static readonly int Palm = Animator.StringToHash("Palm");
        public static readonly int Palm_L = Animator.StringToHash("Palm L");
        public static readonly int PitcherAfterAct = Animator.StringToHash("Base Layer.Pitcher.AfterAct");
        public static readonly int PitcherIdle = Animator.StringToHash("Base Layer.Pitcher.Idle");
        public static readonly int PitcherSetPitch = Animator.StringToHash("Base Layer.Pitcher.SetPitch");
        public static readonly int PitcherWarmup = Animator.StringToHash("Base Layer.Pitcher.Warmup");
        /// <summary>
        /// WindupPitch and SetPitch are separate full paths. Code that asks whether the pitcher is
        /// mid-pitch must test fullPathHash against both.
        /// </summary>
        public static readonly int PitcherWindupPitch = Animator.StringToHash("Base Layer.Pitcher.WindupPitch");
        public static readonly int RunnerHeadSliding = Animator.StringToHash("Base Layer.Runner.HeadSliding");
        public static readonly int RunnerHomeIn = Animator.StringToHash("Base Layer.Runner.HomeIn");
        /// <summary>
        /// The string is "HomeIn 0", with a space before the digit. As with the " L" pairs, the
        /// identifier puts an underscore where the space is, and the result differs from
        /// RunnerHomeIn.
        /// </summary>
        public static readonly int RunnerHomeIn_0 = Animator.StringToHash("Base Layer.Runner.HomeIn 0");
        public static readonly int RunnerHomerun3rd = Animator.StringToHash("Base Layer.Runner.Homerun3rd");
        public static readonly int RunnerHomerunHomeInHome = Animator.StringToHash("Base Layer.Runner.HomerunHomeInHome");
        public static readonly int RunnerHomerunHomeInVisitor = Animator.StringToHash("Base Layer.Runner.HomerunHomeInVisitor");
        public static readonly int RunnerHomerunTouch = Animator.StringToHash("Base Layer.Runner.HomerunTouch");
        public static readonly int RunnerJogLoop = Animator.StringToHash("Base Layer.Runner.JogLoop");
        public static readonly int RunnerLeadLoop = Animator.StringToHash("Base Layer.Runner.LeadLoop");
        public static readonly int RunnerLeadMoveLoop = Animator.StringToHash("Base Layer.Runner.LeadMoveLoop");
        public static readonly int RunnerLeadToReturn = Animator.StringToHash("Base Layer.Runner.LeadToReturn");
        public static readonly int RunnerLeadToRun = Animator.StringToHash("Base Layer.Runner.LeadToRun");
        public static readonly int RunnerLeadToWalk = Animator.StringToHash("Base Layer.Runner.LeadToWalk");
        /// <summary>
        /// The underscores are part of the hashed name, "R_RE_DASH". The _2 variant is a separate
        /// state whose string itself ends in "_2", not a space-suffixed variant like HomeIn 0.
        /// </summary>
        public static readonly int RunnerR_RE_DASH = Animator.StringToHash("Base Layer.Runner.R_RE_DASH");
        public static readonly int RunnerR_RE_DASH_2 = Animator.StringToHash("Base Layer.Runner.R_RE_DASH_2");
        /// <summary>
        /// The three RoundStop entries differ only in their final "1st", "2nd" or "3rd". A caller
        /// that picks one by base number has to choose the field itself, since the class provides
        /// no indexed form.
        /// </summary>
        public static readonly int RunnerRoundStop1st = Animator.StringToHash("Base Layer.Runner.RoundStop1st");
        public static readonly int RunnerRoundStop2nd = Animator.StringToHash("Base Layer.Runner.RoundStop2nd");
        public static readonly int RunnerRoundStop3rd = Animator.StringToHash("Base Layer.Runner.RoundStop3rd");
        public static readonly int RunnerRun = Animator.StringToHash("Base Layer.Runner.Run");
        public static readonly int RunnerRunGiveUp = Animator.StringToHash("Base Layer.Runner.RunGiveUp");
        public static readonly int RunnerRunLoop = Animator.StringToHash("Base Layer.Runner.RunLoop");
        public static readonly int RunnerRunRound = Animator.StringToHash("Base Layer.Runner.RunRound");
        public static readonly int RunnerRunRoundSecond = Animator.StringToHash("Base Layer.Runner.RunRoundSecond");
        public static readonly int RunnerRunStop1 = Animator.StringToHash("Base Layer.Runner.RunStop1");
        public static readonly int RunnerRunStop2 = Animator.StringToHash("Base Layer.Runner.RunStop2");
        public static readonly int RunnerRunToFirstBase1 = Animator.StringToHash("Base Layer.Runner.RunToFirstBase1");
        public static readonly int RunnerRunToFirstBase2 = Animator.StringToHash("Base Layer.Runner.RunToFirstBase2");
        public static readonly int RunnerRunWaitReturn = Animator.StringToHash("Base Layer.Runner.RunWaitReturn");
        public static readonly int RunnerRunWaitStart = Animator.StringToHash("Base Layer.Runner.RunWaitStart");
        public static readonly int RunnerRunWaitStop = Animator.StringToHash("Base Layer.Runner.RunWaitStop");
        public static readonly int RunnerSetLead = Animator.StringToHash("Base Layer.Runner.SetLead");
        public static readonly int RunnerSliding = Animator.StringToHash("Base Layer.Runner.Sliding");
        /// <summary>
        /// Sliding, Sliding1 and Sliding3 are three separate hashes. The plain Sliding field does
        /// not stand for the numbered ones.
        /// </summary>
        public static readonly int RunnerSliding1 = Animator.StringToHash("Base Layer.Runner.Sliding1");
        public static readonly int RunnerSliding3 = Animator.StringToHash("Base Layer.Runner.Sliding3");
        public static readonly int RunnerSlidingDP = Animator.StringToHash("Base Layer.Runner.SlidingDP");
        public static readonly int RunnerSlidingHandTouch = Animator.StringToHash("Base Layer.Runner.SlidingHandTouch");
        public static readonly int RunnerSlidingOut = Animator.StringToHash("Base Layer.Runner.SlidingOut");
        public static readonly int RunnerSlidingToRun = Animator.StringToHash("Base Layer.Runner.SlidingToRun");
        /// <summary>
        /// RunnerStand and UmpireStand share the short name "Stand". Only their full-path hashes
        /// tell them apart.
        /// </summary>
        public static readonly int RunnerStand = Animator.StringToHash("Base Layer.Runner.Stand");
        public static readonly int RunnerStopBase = Animator.StringToHash("Base Layer.Runner.StopBase");
        public static readonly int RunnerTagUpDash = Animator.StringToHash("Base Layer.Runner.TagUpDash");
        public static readonly int RunnerTagUpReturn = Animator.StringToHash("Base Layer.Runner.TagUpReturn");
        public static readonly int RunnerTagUpWait = Animator.StringToHash("Base Layer.Runner.TagUpWait");
        public static readonly int RunnerTurnRight = Animator.StringToHash("Base Layer.Runner.TurnRight");
        public static readonly int RunnerWaitLoop = Animator.StringToHash("Base Layer.Runner.WaitLoop");
        public static readonly int RunnerWalkLoop = Animator.StringToHash("Base Layer.Runner.WalkLoop");
        public static readonly int RunnerWalkReturn = Animator.StringToHash("Base Layer.Runner.WalkReturn");
        public static readonly int RunnerWarmup = Animator.StringToHash("Base Layer.Runner.Warmup");
        public static readonly int Screw = Animator.StringToHash("Screw");
        public static readonly int Screw_L = Animator.StringToHash("Screw L");
        public static readonly int Sff = Animator.StringToHash("Sff");
        public static readonly int Sff_L = Animator.StringToHash("Sff L");
        public static readonly int Shoot = Animator.StringToHash("Shoot");
        public static readonly int Shoot_L = Animator.StringToHash("Shoot L");
        public static readonly int Sinker = Animator.StringToHash("Sinker");
        public static readonly int Sinker_L = Animator.StringToHash("Sinker L");
        public static readonly int Slider = Animator.StringToHash("Slider");
        public static readonly int Slider_L = Animator.StringToHash("Slider L");
        public static readonly int SlowCurve = Animator.StringToHash("SlowCurve");
        public static readonly int SlowCurve_L = Animator.StringToHash("SlowCurve L");
        /// <summary>
        /// Straight and StraightFast share a prefix but are different strings, so their hashes are
        /// unrelated. A shortNameHash that equals StraightFast can never equal Straight.
        /// </summary>
        public static readonly int Straight = Animator.StringToHash("Straight");
        public static readonly int Straight_L = Animator.StringToHash("Straight L");
        public static readonly int StraightFast = Animator.StringToHash("StraightFast");
        public static readonly int StraightFast_L = Animator.StringToHash("StraightFast L");
        public static readonly int TwoSeam = Animator.StringToHash("TwoSeam");
        public static readonly int TwoSeam_L = Animator.StringToHash("TwoSeam L");
        /// <summary>
        /// The Umpire group follows the same full-path pattern. BarelyOut and Out are different
        /// state names, so a check for Out does not catch BarelyOut unless both fields are tested.
        /// </summary>
        public static readonly int UmpireAct = Animator.StringToHash("Base Layer.Umpire.Act");
        public static readonly int UmpireBarelyOut = Animator.StringToHash("Base Layer.Umpire.BarelyOut");
        public static readonly int UmpireBarelySafe = Animator.StringToHash("Base Layer.Umpire.BarelySafe");
        public static readonly int UmpireBaseBatted = Animator.StringToHash("Base Layer.Umpire.BaseBatted");
        public static readonly int UmpireBatted = Animator.StringToHash("Base Layer.Umpire.Batted");
        public static readonly int UmpireCall = Animator.StringToHash("Base Layer.Umpire.Call");
        public static readonly int UmpireFair1st = Animator.StringToHash("Base Layer.Umpire.Fair1st");
        public static readonly int UmpireFair3rd = Animator.StringToHash("Base Layer.Umpire.Fair3rd");
        public static readonly int UmpireIdle = Animator.StringToHash("Base Layer.Umpire.Idle");
        public static readonly int UmpireOut = Animator.StringToHash("Base Layer.Umpire.Out");
        public static readonly int UmpireSafe = Animator.StringToHash("Base Layer.Umpire.Safe");
        public static readonly int UmpireSit = Animator.StringToHash("Base Layer.Umpire.Sit");
        public static readonly int UmpireStand = Animator.StringToHash("Base Layer.Umpire.Stand");
        public static readonly int UmpireSwitch = Animator.StringToHash("Base Layer.Umpire.Switch");
        public static readonly int VerticalSlider = Animator.StringToHash("VerticalSlider");
        /// <summary>
        /// The last " L" pair. Like the others, its string ends in a space and capital L, so
        /// renaming the controller state to use an underscore or a lowercase l would leave this
        /// hash unmatched.
        /// </summary>
        public static readonly int VerticalSlider_L = Animator.StringToHash("VerticalSlider L");
    }
}
