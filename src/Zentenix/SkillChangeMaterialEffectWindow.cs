/*
 * Drives a window with two animated buttons, one for the synthesis effect and one for the
 * acquisition effect. PlayEffect and PlayGetEffect fire each button's OnClick animation in code.
 * When an animation finishes, the button's callback re-raises it as onFinishedEffect or
 * onFinishedGetEffect, with this window as sender and null args. The constructor calls
 * InitializeUI, which wires the button callbacks.
 */
using System;
using UnityEngine;
using Zentenix.Define;
using CombType = System.Int32;
using EffectPosType = System.Int32;

namespace Zentenix{
    public class SkillChangeMaterialEffectWindow : AppUIWindow {

		//---------------------------------------------
		// パネル参照用
		//---------------------------------------------
		private AppUIButton m_effectButton = null;
		private AppUIButton m_getButton = null;

		//---------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		//---------------------------------------------
		public SkillChangeMaterialEffectWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, false, false) {
			// Buttons are looked up once here. A path that is not found leaves its field null with
			// no callback attached.
			InitializeUI();
		}

		//---------------------------------------------
		/// <summary>
		/// UIの初期化
		/// </summary>
		//---------------------------------------------
		public void InitializeUI()
		{
			m_effectButton = GetButton("Control/Button_Effect");
			if (m_effectButton != null)
			{
				m_effectButton.onPlayAnimationFinished += OnFinishedEffect;
			}

			m_getButton = GetButton("Control/Button_Get");
			if (m_getButton != null)
			{
				m_getButton.onPlayAnimationFinished += OnFinishedGetEffect;
			}
		}

		//---------------------------------------------
		/// <summary>
		/// 合成エフェクト開始
		/// </summary>
		//---------------------------------------------
		public void PlayEffect()
		{
			// Needs m_effectButton to have been found. The OnClick trigger plays the button's
			// click animation without any user input.
			m_effectButton.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}

		//---------------------------------------------
		/// <summary>
		/// 入手エフェクト開始
		/// </summary>
		//---------------------------------------------
		public void PlayGetEffect()
		{
			m_getButton.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}


		//---------------------------------------------
		/// <summary>
		/// コールバック	合成エフェクト完了
		/// </summary>
		//---------------------------------------------
		private void OnFinishedEffect(object sender, object args)
		{
			// Raised only when someone has subscribed. The button's sender and args are replaced
			// by this window and null.
			if (onFinishedEffect != null)
			{
				onFinishedEffect(this, null);
			}
		}

		//---------------------------------------------
		/// <summary>
		/// コールバック	入手エフェクト完了
		/// </summary>
		//---------------------------------------------
		private void OnFinishedGetEffect(object sender, object args)
		{
			if (onFinishedGetEffect != null)
			{
				onFinishedGetEffect(this, null);
			}
		}

		/// <summary>
		/// Listeners learn here when the synthesis or acquisition animation has ended, for example
		/// to chain the next step.
		/// </summary>
		public event AppUIEventHandler onFinishedEffect;
		public event AppUIEventHandler onFinishedGetEffect;
	}
}
