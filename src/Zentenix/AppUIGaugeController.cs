/*
 * Drives an NGUI UISlider as the ratio of a value to its maximum, either set at once with Set or
 * animated with Play. Play starts a coroutine on ApplicationCore that moves the value linearly
 * from its current amount to the target over the given seconds, using Time.deltaTime. The
 * coroutine redraws the slider every frame and raises onAnimationFinished with the slider object
 * when done. A target below the current value is treated as wrapping forward past the maximum.
 */
using UnityEngine;
using System.Collections;

using Zentenix;

namespace Zentenix
{
	/// <summary>
	/// ゲージコントローラ
	/// </summary>
	public class AppUIGaugeController
	{
		public const float ANIMATION_SEC = 1.0f;

		private GameObject m_sliderObject;
		private UISlider m_uiSlider;

		private float m_value;
		private float m_valueMax;

		private float m_startValue;
		private float m_targetValue;
		private float m_animationSec;
		private float m_animationTargetSec;
		private bool m_isLoop;

		private bool m_Skip;

		/// <summary>
		/// ゲージの変動終了通知
		/// </summary>
		public event AppUIEventHandler onAnimationFinished;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AppUIGaugeController( GameObject sliderObject, bool isLoop = false )
		{
			m_sliderObject = sliderObject;
			if( m_sliderObject != null )
			{
				m_uiSlider = m_sliderObject.GetComponent<UISlider>();
			}
			m_isLoop = isLoop;

			m_Skip = false;
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		public void Dispose()
		{
			m_sliderObject = null;
			m_uiSlider = null;
		}

		/// <summary>
		/// ゲージ設定
		/// </summary>
		public void Set( float value, float value_max )
		{
			m_value = value;
			m_valueMax = value_max;
			UpdateGauge( m_isLoop );
		}

		/// <summary>
		/// ゲージアニメーション再生
		/// </summary>
		public void Play( float target_value, float animation_sec = ANIMATION_SEC )
		{
			m_startValue = m_value;
			m_targetValue = target_value;
			if(m_targetValue< m_startValue)
			{
				// Example: with max 100 and value 80, Play(20) makes the target 120, so the gauge
				// fills past full and wraps. At three quarters of the time the value is 110,
				// stored as 10, and it ends at 120, stored as 20.
				m_targetValue = m_valueMax + m_targetValue;
			}


			m_animationSec = 0.0f;
			m_animationTargetSec = animation_sec;

			m_Skip = false;

			// Equal start and target values finish at once, with no coroutine.
			if( m_startValue == m_targetValue )
			{
				if (onAnimationFinished != null)
				{
					onAnimationFinished(this, m_sliderObject);
				}
			}
			else
			{
				MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoUpdate() );
			}
		}

		public void Skip()
		{
			m_Skip = true;
		}

		/// <summary>
		/// ゲージ更新
		/// </summary>
		IEnumerator CoUpdate()
		{
			while( m_animationSec < m_animationTargetSec )
			{	
				m_animationSec += Time.deltaTime;
				// Skip takes effect on the next frame and jumps straight to the target.
				if (m_Skip)
				{
					m_animationSec = m_animationTargetSec;
				}
				if ( m_animationSec >= m_animationTargetSec )
			    {
					m_animationSec = m_animationTargetSec;
					m_value = m_targetValue;
				}
				else
				{
					m_value = m_startValue + ( m_targetValue - m_startValue ) * ( m_animationSec / m_animationTargetSec );
				}

				if (m_value > m_valueMax)
				{
					m_value -= m_valueMax;
				}

				UpdateGauge( m_isLoop );

				yield return null;
			}

			if (onAnimationFinished != null)
			{
				onAnimationFinished(this, m_sliderObject);
			}
		}

		/// <summary>
		/// ゲージ更新
		/// </summary>
		private void UpdateGauge( bool loop )
		{
			// With loop, a value above the maximum wraps by modulo, so 250 of 100 shows half.
			// Without loop it is clamped to full, and a negative value shows empty.
			float workValue = m_value;

			if( workValue > m_valueMax )
			{
				if( loop )
				{
					workValue = workValue % m_valueMax;
				}
				else
				{
					workValue = m_valueMax;
				}
			}

			if( workValue < 0.0f )
			{
				if( loop )
				{
					workValue = m_valueMax - workValue % m_valueMax;
				}
				else
				{
					workValue = 0.0f;
				}
			}

			float valuePercent = workValue / m_valueMax;

			m_uiSlider.value = valuePercent;
		}
	}
}
