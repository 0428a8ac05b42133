/*
 * A logo step that plays a jingle once its alpha tween first reaches full opacity and, from then
 * on, lets a tap skip ahead in the fade.
 */
using System;
using UnityEngine;

namespace Zentenix.LoginNew.Sequence
{
    [Serializable]
    public class LogoSequence : SequenceBase
    {
        public TweenAlpha tweenAlpha;
        public UIEventTrigger TapArea;

        private bool sePlayed;

        protected override void Awake()
        {
            Id = Sequences.Logo;
            base.Awake();
        }

        protected override void StartSequence()
        {
            sePlayed = false;
            base.StartSequence();
        }

        protected void Update()
        {
            // Checked every frame. sePlayed makes the jingle and the tap handler fire only once
            // per run, and StartSequence clears it again.
            if (!sePlayed && tweenAlpha.value == 1.0f)
            {
                var se = SeHandler.Instance;
                if (se != null)
                {
                    se.Play((int)CommonSE.Battle.jingle);
                }
                sePlayed = true;
                EventDelegate.Add(TapArea.onClick, OnSkip);
            }
        }

        protected void OnSkip()
        {
            Keyframe[] keys = tweenAlpha.animationCurve.keys;
            // A skip only works on a six-key curve whose fourth key is fully opaque and not yet
            // reached. For example, with that key at time 0.6 and tweenFactor at 0.3, the factor
            // jumps to 0.6 and the tap handler is removed.
            if (keys.Length == 6 && keys[3].value == 1.0f && tweenAlpha.tweenFactor < keys[3].time)
            {
                tweenAlpha.tweenFactor = keys[3].time;
                EventDelegate.Remove(TapArea.onClick, OnSkip);
            }
        }

        protected override void ResetStartSound()
        {
            base.ResetStartSound();
            var se = SeHandler.Instance;
            if (se != null)
            {
                se.Stop((int)CommonSE.Battle.jingle);
            }
        }
    }
}
