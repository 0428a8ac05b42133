/*
 * Plays a sound effect by ID through SeHandler when the NGUI event chosen by trigger reaches this
 * object. Hover, press, click and select handlers play only for their matching trigger and while
 * canPlay holds, but OnEnable and OnDisable ignore canPlay.
 */
using UnityEngine;

namespace Zentenix
{
    [AddComponentMenu("NGUI/Interaction/Play CRI Sound")]
    public class UIPlayCriSound : MonoBehaviour
    {
        public int playSeId;

        public enum Trigger
        {
            OnClick,
            OnMouseOver,
            OnMouseOut,
            OnPress,
            OnRelease,
            /// <summary>
            /// No handler matches Custom, so the sound plays only when Play is called directly.
            /// </summary>
            Custom,
            OnEnable,
            OnDisable,
            OnSelect,
        }

        public Trigger trigger;

        bool mIsOver = false;

        /// <summary>
        /// With no UIButton on the object, this depends only on enabled.
        /// </summary>
        bool canPlay
        {
            get
            {
                if (!enabled) return false;

                UIButton btn = GetComponent<UIButton>();
                return (btn == null || btn.isEnabled);
            }
        }

        void OnEnable() { if (trigger == Trigger.OnEnable) Play(); }

        void OnDisable() { if (trigger == Trigger.OnDisable) Play(); }

        void OnHover(bool isOver)
        {
            if (trigger == Trigger.OnMouseOver)
            {
                // Two OnHover(true) calls in a row therefore play once.
                if (mIsOver == isOver) return;
                mIsOver = isOver;
            }

            if (canPlay && (isOver && trigger == Trigger.OnMouseOver ||
                !isOver && trigger == Trigger.OnMouseOut))
                Play();
        }

        void OnPress(bool isPressed)
        {
            if (trigger == Trigger.OnPress)
            {
                if (mIsOver == isPressed) return;
                mIsOver = isPressed;
            }

            if (canPlay && (isPressed && trigger == Trigger.OnPress ||
                !isPressed && trigger == Trigger.OnRelease))
                Play();
        }

        void OnClick() { if (canPlay && (trigger == Trigger.OnClick || trigger == Trigger.OnSelect)) Play(); }

        /// <summary>
        /// Under the controller scheme, any select or deselect plays for any trigger; otherwise
        /// only a deselect with the OnSelect trigger plays.
        /// </summary>
        void OnSelect(bool isSelected) { if (canPlay && (!isSelected && trigger == Trigger.OnSelect || UICamera.currentScheme == UICamera.ControlScheme.Controller)) Play(); }

        public void Play() { SeHandler.Instance.Play(playSeId); }
    }
}
