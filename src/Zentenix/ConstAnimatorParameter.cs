/*
 * Precomputes integer hashes of animator names for batter, ball, runner, catcher and fielder
 * animations, so callers can pass these IDs to Animator methods instead of hashing strings on each
 * call. Each field is set once when the class is first used and is readonly afterwards.
 */
namespace Zentenix
{
    using UnityEngine;

    /// <summary>
    /// Holds only static fields, so no instance is needed to read them.
    /// </summary>
    public class ConstAnimatorParameter
    {
        /// <summary>
        /// Each string must match the name in the animator controller exactly, including case and
        /// the "@" separator, or its hash will match nothing there.
        /// </summary>
        public static readonly int BatterSwingDest = Animator.StringToHash("Batter@SwingDest");
        public static readonly int BatterStanceDest = Animator.StringToHash("Batter@StanceDest");
        public static readonly int BatterSwing = Animator.StringToHash("Batter@Swing");
        public static readonly int BatterStrikeout = Animator.StringToHash("Batter@Strikeout");
        public static readonly int BatterBallFour = Animator.StringToHash("Batter@BallFour");
        public static readonly int BallBlend = Animator.StringToHash("Ball@Blend");
        public static readonly int BatterDuster = Animator.StringToHash("Batter@Duster");


        /// <summary>
        /// Runner names follow the same pattern of role, then "@", then action.
        /// </summary>
        public static readonly int RunnerRoundBase = Animator.StringToHash("Runner@RoundBase");
        public static readonly int RunnerStopBase = Animator.StringToHash("Runner@StopBase");
        public static readonly int RunnerStopOnBase = Animator.StringToHash("Runner@StopOnBase");
        public static readonly int RunnerStopFirstBase = Animator.StringToHash("Runner@StopFirstBase");
        public static readonly int RunnerReturn2nd = Animator.StringToHash("Runner@Return2nd");
        public static readonly int RunnerStop1st = Animator.StringToHash("Runner@Stop1st");
        public static readonly int RunnerError = Animator.StringToHash("Runner@Error");
        public static readonly int RunnerSlidingType = Animator.StringToHash("Runner@SlidingType");
        public static readonly int RunnerHomeInType = Animator.StringToHash("Runner@HomeInType");
        public static readonly int RunnerStopBaseType = Animator.StringToHash("Runner@StopBaseType");

        public static readonly int CatcherIntentional = Animator.StringToHash("Catcher@Intentional");

        /// <summary>
        /// A new name is added as another static readonly field hashed the same way.
        /// </summary>
        public static readonly int FielderStop = Animator.StringToHash("Fielder@Stop");
        public static readonly int FielderFollowGrounder = Animator.StringToHash("Fielder@FollowGrounder");
        public static readonly int FielderWaitMotionSwitch = Animator.StringToHash("Fielder@WaitMotionSwitch");
        public static readonly int FielderJogStop = Animator.StringToHash("Fielder@JogStop");
    }
}
