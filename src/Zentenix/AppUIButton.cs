/*
 * Wraps an NGUI button GameObject, using the first of its UIButtonRepeat, UIButtonCustom or
 * UIButton components that is present, and turns its NGUI callbacks into AppUIEventHandler events.
 * A click goes through OnClickUIButton. That handler acts only when the parent control (if any)
 * and this button are both enabled, and then plays the OnClick tween, plays the sound mapped to
 * the button type and raises onClick. End notifications from the tween controller are raised again
 * with this button as sender. Finalize removes the NGUI callbacks; Destroy calls it and then
 * destroys the GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix;

namespace Zentenix
{
	public class AppUIButton : AppUIControl
	{
		// ボタン種別
		public enum Type
		{
			None,
			Ok,
			Cancel,
			Yes,
			No,
			Positive,
			Negative,
			TabSwitch,
			Main, // メインボタンはSceneDirecor内で処理
			Close,
			Num,
		};

		/// <summary>
		/// Button kind; it selects the click sound in playClickSE and is what GetType returns.
		/// </summary>
		protected Type m_type;
		protected GameObject m_gameObject;
		protected UIButton m_uiButton;
		protected UIButtonCustom m_uiButtonCustom;
		protected UIButtonRepeat m_uiButtonRepeat;
		protected UILabel m_uiLabel;
		protected UIToggle m_uiToggle;
		
		AppUIPlayTweenController m_playTweenControllerOnClick;

		/// <summary>
		/// 生成時に渡されたGameObject（UITweenの発生元で使用されることがあるため）
		/// </summary>
		private GameObject m_tweenTargetGameObject = null;

		/// <summary>
		/// ボタン押下イベント
		/// </summary>
		public event AppUIEventHandler onPress;

		/// <summary>
		/// ボタンクリックイベント
		/// </summary>
		public event AppUIEventHandler onClick;

		public event AppUIEventHandler onPlayAnimatonStart;
		public event AppUIEventHandler onPlayAnimationFinished;
		public event AppUIEventHandler onPlayTweenEnd;

		/// <summary>
		/// Shared by all text buttons; it is loaded from Resources on the first CreateTextButton
		/// call and reused after that.
		/// </summary>
		private static GameObject m_buttonPrefab = null;

		/// <summary>
		/// Types missing here, None and Num, play no click sound; Main and Close use the cancel
		/// sound.
		/// </summary>
		private static Dictionary<Type, SystemSeID> m_buttonTypeToSeIDTbl = new Dictionary<Type, SystemSeID>()
		{
			{Type.Ok, SystemSeID.Click},
			{Type.Cancel, SystemSeID.Cancel},
			{Type.Yes, SystemSeID.Click},
			{Type.No, SystemSeID.Cancel},
			{Type.Positive, SystemSeID.Click},
			{Type.Negative, SystemSeID.Cancel},
			{Type.TabSwitch, SystemSeID.TabSwitch},
			{Type.Main, SystemSeID.Cancel},
			{Type.Close, SystemSeID.Cancel},
		};
		public object UserData;

		public static AppUIButton CreateTextButton(GameObject parentObject, string name)
		{
			if (m_buttonPrefab == null)
			{
				m_buttonPrefab = (GameObject)Resources.Load("BuiltIn_Prefabs/Button_Debug");
			}

			// The copy is parented under parentObject and named with a Button_ prefix, so
			// CreateTextButton(parent, "Retry") gives an object named Button_Retry labelled Retry.
			GameObject obj = NGUITools.AddChild(parentObject, m_buttonPrefab);
			obj.name = "Button_" + name;
			AppUIButton button = new AppUIButton(obj, Type.None);
			button.Text = name;
			return button;
		}

		public static void Destroy(AppUIButton button)
		{
			// Callbacks are removed before the GameObject is destroyed, and the reference is then
			// nulled so a second Destroy skips the destroy step.
			button.Finalize();
			if (button.gameObject != null)
			{
				MonoBehaviour.Destroy(button.gameObject);
				button.gameObject = null;
			}
		}



		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AppUIButton(GameObject go, Type type = Type.None)
			: base(go)
		{
			m_type = type;

			m_uiButtonRepeat = go.GetComponent<UIButtonRepeat>();
			m_uiButtonCustom = go.GetComponent<UIButtonCustom>();
			m_uiButton = go.GetComponent<UIButton>();

			// On a repeat button, a press plays the tween and raises onPress. Each repeat tick
			// goes through the click handler, so onClick and the sound fire again and again while
			// the button is held.
			if (m_uiButtonRepeat != null)
			{
				setButtonText(m_type);
				EventDelegate.Add(m_uiButtonRepeat.onPress, OnPressUIButtonRepeat);
				EventDelegate.Add(m_uiButtonRepeat.onRepeat, OnClickUIButton);
			}
			else if (m_uiButton != null)
			{
				setButtonText(m_type);
				EventDelegate.Add(m_uiButton.onClick, OnClickUIButton);
			}

			// The original tween target is saved here so the TweenTarget setter can restore it
			// after it has been cleared.
			if (m_uiButtonRepeat != null)
			{
				m_tweenTargetGameObject = m_uiButtonRepeat.tweenTarget;
			}
			else if (m_uiButtonCustom != null)
			{
				m_tweenTargetGameObject = m_uiButtonCustom.tweenTarget;
			}
			else if (m_uiButton)
			{
				m_tweenTargetGameObject = m_uiButton.tweenTarget;
			}

			// ボタンラベルの取得
			GameObject uiLabelObject = UnityExtention.FindChild(go, "Label", true);
			if (uiLabelObject != null)
			{
				m_uiLabel = uiLabelObject.GetComponent<UILabel>();
			}

			m_uiToggle = go.GetComponent<UIToggle>();
			// Created for every button, so the animation methods do not depend on which button
			// component was found.
			m_playTweenControllerOnClick = new AppUIPlayTweenController(go, AnimationOrTween.Trigger.OnClick);
			m_playTweenControllerOnClick.onPlayAllTweenerEnd += _OnPlayAnimationFinised;
			m_playTweenControllerOnClick.onPlayTweenEnd += _OnPlayTweenEnd;
		}


		/// <summary>
		/// 終了処理
		/// </summary>
		public void Finalize()
		{
			// コールバック処理を解除する。
			if (m_uiButtonRepeat != null)
			{
				EventDelegate.Remove(m_uiButtonRepeat.onPress, OnPressUIButtonRepeat);
				EventDelegate.Remove(m_uiButtonRepeat.onRepeat, OnClickUIButton);
			}
			else if (m_uiButton != null)
			{
				EventDelegate.Remove(m_uiButton.onClick, OnClickUIButton);
			}

			// 渡されたオブジェクトは破棄しない
		}

		/// <summary>
		/// ボタン更新
		/// </summary>
		public void TweenUpdate(float elapsedTime)
		{
			m_playTweenControllerOnClick.TweenUpdate(elapsedTime);
		}

		/// <summary>
		/// ボタンが操作可能かどうかを切り替える
		/// </summary>
		public bool Enabled
		{
			set
			{
				// Only the first component present is updated, in the same order as the
				// constructor; the base class then records the flag that the getter returns.
				if (m_uiButtonRepeat != null)
				{
					m_uiButtonRepeat.isEnabled = value;
				}
				else if (m_uiButtonCustom != null)
				{
					m_uiButtonCustom.isEnabled = value;
				}
				else if (m_uiButton != null)
				{
					m_uiButton.isEnabled = value;
				}
				base.Enabled = value;
			}
			get { return m_enabled; }
		}

		/// <summary>
		/// ボタンタップでのTween動作のON\OFF
		/// </summary>
		public bool TweenTarget
		{
			// Turning this off clears the component's tween target so clicks no longer animate;
			// turning it on puts back the target saved at construction.
			set
			{
				if (value) // ON
				{
					if (m_uiButtonRepeat != null)
					{
						m_uiButtonRepeat.tweenTarget = m_tweenTargetGameObject;
					}
					else if (m_uiButtonCustom != null)
					{
						m_uiButtonCustom.tweenTarget = m_tweenTargetGameObject;
					}
					else if (m_uiButton != null)
					{
						m_uiButton.tweenTarget = m_tweenTargetGameObject;
					}
				}
				else // OFF
				{
					if (m_uiButtonRepeat != null)
					{
						m_uiButtonRepeat.tweenTarget = null;
					}
					else if (m_uiButtonCustom != null)
					{
						m_uiButtonCustom.tweenTarget = null;
					}
					else if (m_uiButton != null)
					{
						m_uiButton.tweenTarget = null;
					}
				}
			}
			get
			{
				// Reports whether the active component has a tween target right now; returns false
				// when the GameObject has no button component.
				if (m_uiButtonRepeat != null)
				{
					return m_uiButtonRepeat.tweenTarget != null;
				}
				else if (m_uiButtonCustom != null)
				{
					return m_uiButtonCustom.tweenTarget != null;
				}
				else if (m_uiButton != null)
				{
					return m_uiButton.tweenTarget != null;
				}
				return false;
			}
		}

		/// <summary>
		/// ボタンの表示テキスト
		/// </summary>
		public string Text
		{
			set
			{
				// Without a child named Label, the setter does nothing and the getter returns
				// null.
				if (m_uiLabel != null)
				{
					m_uiLabel.text = value;
				}
			}
			get
			{
				if (m_uiLabel != null)
				{
					return m_uiLabel.text;
				}
				return null;
			}
		}

		/// <summary>
		/// ボタン種別の取得
		/// </summary>
		public Type GetType()
		{
			// This parameterless GetType hides object.GetType, so on an AppUIButton reference it
			// returns the button kind, not the runtime class.
			return m_type;
		}

		/// <summary>
		/// ボタン種別の設定
		/// </summary>
		public void SetType(Type type)
		{
			m_type = type;
		}

		public void SetToggleState(bool state)
		{
			// Has no effect when the GameObject has no UIToggle.
			if (m_uiToggle != null)
			{
				m_uiToggle.Set(state);
			}
		}

		/// <summary>
		/// リピートボタン押下コールバック
		/// </summary>
		void OnPressUIButtonRepeat()
		{
			// Unlike a click, a repeat-button press plays no sound.
			if( Parent == null || Parent.Enabled )
			{
				if (Enabled)
				{
					if (m_playTweenControllerOnClick != null)
					{
						m_playTweenControllerOnClick.Play();
					}

					if (onPress != null)
					{
						onPress(this, null);
					}
				}
			}
		}

		/// <summary>
		/// ボタン押下コールバック
		/// </summary>
		void OnClickUIButton()
		{
			if( Parent == null || Parent.Enabled ) {
				if( Enabled )
				{
					if( m_playTweenControllerOnClick != null ) {
						m_playTweenControllerOnClick.Play();
					}
					// The sound comes from m_buttonTypeToSeIDTbl, so a Type.None button clicks
					// silently.
					playClickSE( m_type );

					if( onClick != null ) {
						onClick( this, null );
					}
				}
			}
		}

		/// <summary>
		/// ボタンのテキスト設定
		/// </summary>
		void setButtonText(Type type)
		{
			string text = string.Empty;
			switch (type)
			{
				// 何も指定しない場合に「OK」にしていましたが、名称変更等が発生した場合にケアしづらくなるので、これ以上一切ケアしないことに決めました。
				case Type.Ok:
					text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_OK, false );
					break;
			}

			if (text != string.Empty)
			{
			}
		}

		/// <summary>
		/// クリック音を鳴らす
		/// </summary>
		void playClickSE( Type type )
		{
			if( m_buttonTypeToSeIDTbl.ContainsKey( type ) ) {
				SystemSeID seId = m_buttonTypeToSeIDTbl[ type ];
				SeHandler.Instance.Play( seId );
			}
		}

		/// <summary>
		/// ボタンアニメーションの開始
		/// </summary>
		/// <param name="trigger">発動トリガ</param>
		public void PlayAnimation( AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick )
		{
			// Only the OnClick trigger has a controller; any other trigger does nothing here, and
			// the same holds for Stop, Reset and Skip.
			switch( trigger )
			{
			case AnimationOrTween.Trigger.OnClick:
				if( m_playTweenControllerOnClick != null ) {
					if(onPlayAnimatonStart != null ) {
						onPlayAnimatonStart( this, m_playTweenControllerOnClick );
					}
					m_playTweenControllerOnClick.Play();
				}
				break;
			}
		}


		/// <summary>
		/// ボタンアニメーションを一時停止する。
		/// </summary>
		/// <param name="trigger">発動トリガ</param>
		public void StopAnimation( AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick )
		{
			switch( trigger )
			{
			case AnimationOrTween.Trigger.OnClick:
				if( m_playTweenControllerOnClick != null ) {
					m_playTweenControllerOnClick.Stop();
				}
				break;
			}
		}

		/// <summary>
		/// ボタンアニメーションをリセットする
		/// </summary>
		/// <param name="trigger">発動トリガ</param>
		public void ResetAnimation( AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick)
		{
			switch( trigger )
			{
			case AnimationOrTween.Trigger.OnClick:
				if( m_playTweenControllerOnClick != null ) {
					m_playTweenControllerOnClick.Reset();
				}
				break;
			}
		}

		/// <summary>
		/// ボタンアニメーションを現在の時間をスキップする
		/// </summary>
		/// <param name="trigger">発動トリガ</param>
		public void SkipAnimation(AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick)
		{
			switch (trigger)
			{
				case AnimationOrTween.Trigger.OnClick:
					if (m_playTweenControllerOnClick != null)
					{
						m_playTweenControllerOnClick.Skip();
					}
					break;
			}
		}

		void _OnPlayAnimationFinised(object sender,object args)
		{
			// Raised again with this button as sender instead of the tween controller.
			if( onPlayAnimationFinished != null ) {
				onPlayAnimationFinished( this, args );
			}
		}

		void _OnPlayTweenEnd( object sender, object args)
		{
			if (onPlayTweenEnd != null)
			{
				onPlayTweenEnd(this, args);
			}
		}

		public void SetNoWait( bool state )
		{
			// This is not an else-if chain: both the repeat and custom components are set if
			// present, and a plain UIButton is left unchanged.
			if (m_uiButtonRepeat != null)
			{
				m_uiButtonRepeat.NoWait = state;
			}
			if (m_uiButtonCustom != null)
			{
				m_uiButtonCustom.NoWait = state;
			}
		}
	};
}
