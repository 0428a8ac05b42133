/*
 * Cross-fades two UISprites in a loop driven by Update calls. The visible sprite waits and fades
 * out, a short pause follows, then the other sprite fades in, and the roles swap each cycle. One
 * seconds counter is shared across states: it counts down as a wait timer and counts up from 0 to
 * 1 as fade progress. Nothing animates until Resume is called, since construction leaves the
 * drawer paused.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// 2つのスプライトの入れ替わりを制御します.
    /// </summary>
    public class SpriteSwitchDrawer
    {

        #region types

        /// <summary>
        /// The cycle runs in this order; Update moves through these states in sequence and then
        /// back to WaitFadeOut.
        /// </summary>
        private enum State : int
        {
            WaitFadeOut = 0,
            FadeOut,
            WaitFadeIn,
            FadeIn
        }

        #endregion

        #region fields

        /// <summary>
        /// 待機時間 FadeOut.
        /// </summary>
        private const float FadeOutWaitSeconds = 2.0f;

        /// <summary>
        /// 待機時間 FadeIn.
        /// </summary>
        private const float FadeInWaitSeconds = 0.2f;

        /// <summary>
        /// フェードアウトの速さ.
        /// </summary>
        private const float FadeOutSpeed = 2.0f;

        /// <summary>
        /// フェードインの速さ.
        /// </summary>
        private const float FadeInSpeed = 2.0f;

        /// <summary>
        /// プライマリ.
        /// </summary>
        private UISprite primary;

        /// <summary>
        /// セカンダリ.
        /// </summary>
        private UISprite secondary;

        /// <summary>
        /// ポーズしているどうか.
        /// </summary>
        private bool isPause;

        /// <summary>
        /// プライマリを表示中かどうか.
        /// </summary>
        private bool isPrimary;

        /// <summary>
        /// 待機時間.
        /// </summary>
        private float seconds;

        /// <summary>
        /// 現在の表示状態.
        /// </summary>
        private State currentState;

        #endregion

        #region method

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SpriteSwitchDrawer(UISprite primary, UISprite secondary)
        {
            // Alphas are not touched here; Resume sets them.
            this.primary = primary;
            this.secondary = secondary;
            this.isPause = true;
            this.isPrimary = true;
            this.currentState = State.WaitFadeOut;
            this.seconds = FadeOutWaitSeconds;
        }

        /// <summary>
        /// 再開.
        /// </summary>
        public void Resume()
        {
            // Restarts the cycle from scratch with the primary sprite fully shown, whatever state
            // or sprite was active before.
            this.primary.alpha = 1.0f;
            this.secondary.alpha = 0.0f;
            this.isPause = false;
            this.isPrimary = true;
            this.currentState = State.WaitFadeOut;
            this.seconds = FadeOutWaitSeconds;
        }

        /// <summary>
        /// 一時停止します.
        /// </summary>
        public void Pause()
        {
            // State, timer and isPrimary keep their values, yet Resume resets all of them, so
            // pausing mid-fade and then resuming starts over from a fully shown primary.
            this.primary.alpha = 1.0f;
            this.secondary.alpha = 0.0f;
            this.isPause = true;
        }


        /// <summary>
        /// 更新.
        /// </summary>
        public void Update(float deltaTime)
        {

            // 再生中でなければ何もしない
            if (this.isPause)
            {
                return;
            }

            // States advance at most one step per call, and time past a boundary is discarded. For
            // example, a 2.0 second wait hit with a delta of 2.5 enters FadeOut at 0.
            switch (this.currentState)
            {
                case State.WaitFadeOut:

                    // FadeOut待機時間.
                    this.seconds = this.seconds - deltaTime;

                    // FadeOutへ.
                    if (this.seconds <= 0)
                    {
                        this.currentState = State.FadeOut;
                        this.seconds = 0.0f;
                    }
                    break;
                case State.FadeOut:

                    // FadeOut.
                    this.seconds = this.seconds + deltaTime * FadeOutSpeed;
                    // With speed 2 a fade lasts 0.5 seconds. At 60 updates per second, seconds
                    // climbs about 0.033 each frame while alpha falls from 1 toward 0.
                    if (this.isPrimary) {
                        this.primary.alpha = 1.0f - 1.0f * this.seconds;
                    } else {
                        this.secondary.alpha = 1.0f - 1.0f * this.seconds;
                    }

                    // FadeInへ.
                    if (this.seconds >= 1.0f)
                    {
                        // The last step can push seconds past 1 and leave a negative alpha, so
                        // alpha is set to exactly 0 here. isPrimary then flips, so the fade-in
                        // below applies to the other sprite.
                        this.currentState = State.WaitFadeIn;
                        this.seconds = FadeInWaitSeconds;

                        if (this.isPrimary) {
                            this.primary.alpha = 0.0f;
                        } else {
                            this.secondary.alpha = 0.0f;
                        }
                        this.isPrimary = !this.isPrimary;
                    }
                    break;
                case State.WaitFadeIn:

                    // FadeIn待機時間.
                    this.seconds = this.seconds - deltaTime;
                    if (this.seconds <= 0)
                    {
                        this.seconds = 0.0f;
                        this.currentState = State.FadeIn;
                    }

                    break;
                case State.FadeIn:

                    // FadeIn
                    this.seconds = this.seconds + deltaTime * FadeInSpeed;
                    if (this.isPrimary) {
                        this.primary.alpha = 1.0f * this.seconds;
                    } else {
                        this.secondary.alpha = 1.0f * this.seconds;
                    }

                    // FadeOutへ.
                    if (this.seconds >= 1.0f)
                    {
                        // Sets the incoming sprite to full alpha for the same overshoot reason,
                        // then holds it for the wait before the next fade-out.
                        this.currentState = State.WaitFadeOut;
                        this.seconds = FadeOutWaitSeconds;
                        if (this.isPrimary) {
                            this.primary.alpha = 1.0f;
                        } else {
                            this.secondary.alpha = 1.0f;
                        }
                    }
                    break;
            }
        }


        #endregion

    }
}
