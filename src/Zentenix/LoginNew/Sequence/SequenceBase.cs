/*
 * Base class for login steps that a scene worker switches on and off and that report completion
 * through Finished. Setting IsEnable to true activates the GameObject and, one frame later, starts
 * the step once. If the object has a UIPlayTween, the start tweens and sound play and their
 * onFinished calls startPlayTween_onFinished; otherwise that hook runs at once. The default hook
 * raises Finished, and subclasses override it to do their own work first.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Zentenix.LoginNew.Sequence
{
    [Serializable]
    public abstract class SequenceBase : MonoBehaviour, IEquatable<SequenceBase>
    {
        [HideInInspector]
        public event Action<SequenceBase> Finished;
        [HideInInspector]
        private bool _isEnable;
        [HideInInspector]
        public Sequences Id { get; protected set; }
        protected UIPlayTween startPlayTween;
        private bool started = false;

        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                // The object is activated before StartCoroutine is called, because Unity cannot
                // start a coroutine on an inactive object.
                gameObject.SetActive(value);
                _isEnable = value;
                if (value)
                {
                    StartCoroutine(CoStartSequence());
                }
            }
        }

        public virtual void Reset()
        {
            StopAllCoroutines();
            ResetStartTweens();
            ResetStartSound();
            started = false;
            // started is cleared so the next enable runs StartSequence again, and IsEnable = false
            // deactivates the object.
            IsEnable = false;
        }

        private IEnumerator CoStartSequence()
        {
            yield return null;
            StartSequence();
        }

        protected virtual void StartSequence()
        {
            if (!started)
            {
                started = true;
                if (startPlayTween != null)
                {
                    ResetStartTweens();
                    ResetStartSound();
                    PlayStartTweens();
                    PlayStartSound();
                }
                else
                {
                    startPlayTween_onFinished();
                }
            }
        }

        public virtual void startPlayTween_onFinished()
        {
            OnFinished();
        }

        protected virtual void Awake()
        {
            startPlayTween = gameObject.GetComponent<UIPlayTween>();
            if (startPlayTween != null)
            {
                EventDelegate.Add(startPlayTween.onFinished, startPlayTween_onFinished);
            }
            // Awake ends with a reset, so every step starts inactive until the worker enables it.
            Reset();
        }

        protected virtual void OnDestroy()
        {
            Reset();
            startPlayTween = null;
        }

        protected virtual void OnFinished()
        {
            if (Finished != null)
            {
                Finished(this);
            }
        }

        protected virtual void ResetStartTweens()
        {
            if (startPlayTween != null)
            {
                startPlayTween.ResetToBeginning(startPlayTween.tweenTarget, startPlayTween.tweenGroup);
            }
        }

        protected virtual void PlayStartTweens()
        {
            if (startPlayTween != null)
            {
                startPlayTween.Play(true);
            }
        }

        protected virtual void ResetStartSound() { }
        protected virtual void PlayStartSound() { }

        public override int GetHashCode()
        {
            // The hash and equality use only Id, so two steps with the same Id count as equal.
            return (int)Id;
        }

        public bool Equals(SequenceBase other)
        {
            return other.Id == this.Id;
        }
    }
}
