/*
 * Steps an integer up or down between a minimum and a maximum using two buttons, optionally
 * wrapping from one end to the other. Each click updates the value at once and raises onChanged if
 * the value moved, then restarts a timer. Update advances that timer, and once no click has come
 * for StableTime seconds, onSelected fires with the settled value. Update must be called every
 * frame for onSelected to fire.
 */
using System;

using UnityEngine;

namespace Zentenix
{
/// <summary>
/// スピンボタン
/// </summary>
public class AppUISpinButton
{
	// 下限値
	private int m_minValue;
	// 上限値
	private int m_maxValue;
	// 増減値
	private int m_deltaValue = 1;
	// 値
	private int m_currentValue;
	// ループ
	private bool m_isLoop;

	// 前へのボタン
	private AppUIButton m_prevButton;
	// 次へのボタン
	private AppUIButton m_nextButton;

	// 前回クリックしてからの経過時間
	private float m_elapsedFromLastClickTime = -1.0f;
	// クリックが落ち着いたと判断するまでの時間
	private float m_stableTime = 0.3f;

	// 選択しているイベントハンドラ
	public event AppUIEventHandler onSelected;
	// 変更したイベントハンドラ
	public event AppUIEventHandler onChanged;

	// コントロールを作成
	public AppUISpinButton(GameObject prevButtonRoot, GameObject nextButtonRoot,
		int defaultValue,
		int minValue,
		int maxValue,
		bool isLoop)
	{
		// The default value is stored as given, without clamping to the range.
		this.m_currentValue = defaultValue;
		this.m_minValue = minValue;
		this.m_maxValue = maxValue;
		this.m_isLoop = isLoop;

		this.m_prevButton = new AppUIButton(prevButtonRoot, AppUIButton.Type.None);
		this.m_prevButton.onClick += OnClickPrevButton;

		this.m_nextButton = new AppUIButton(nextButtonRoot, AppUIButton.Type.None);
		this.m_nextButton.onClick += OnClickNextButton;
	}

	/// <summary>
	/// 終了
	/// </summary>
	public void Finalize()
	{
		this.m_prevButton.Finalize();
		this.m_prevButton = null;

		this.m_nextButton.Finalize();
		this.m_nextButton = null;
	}

	/// <summary>
	/// アップデート
	/// </summary>
	public void Update(float elapedTime)
	{
		// A negative elapsed time means no click is pending. Example: with StableTime 0.3 and 0.1
		// s frames, onSelected fires on the third frame after the last click, and the timer is
		// then switched off.
		if (this.m_elapsedFromLastClickTime >= 0)
		{
			this.m_elapsedFromLastClickTime += elapedTime;
			if (this.m_elapsedFromLastClickTime >= this.m_stableTime)
			{
				if (this.onSelected != null) {
					this.onSelected(this, CurrentValue);
				}
				this.m_elapsedFromLastClickTime = -1.0f;
			}
		}
	}

	// コントロールの情報を再設定
	public void SetControlValueInfo(int defaultValue, int minValue, int maxValue, bool isLoop)
	{
		// Replaces the value and range without clamping, raising events or touching the pending
		// timer.
		this.m_currentValue = defaultValue;
		this.m_minValue = minValue;
		this.m_maxValue = maxValue;
		this.m_isLoop = isLoop;
	}

	/// <summary>
	/// 現在の値
	/// </summary>
	public int CurrentValue
	{
		get
		{
			return this.m_currentValue;
		}
		set
		{
			// Assignments are clamped to the range without wrapping, and they raise no events.
			if (value > this.m_maxValue)
			{
				this.m_currentValue = this.m_maxValue;
			}
			else if (value < this.m_minValue)
			{
				this.m_currentValue = this.m_minValue;
			}
			else
			{
				this.m_currentValue = value;
			}
		}
	}

	/// <summary>
	/// クリックが落ち着いたと判断するまでの時間
	/// </summary>
	public float StableTime
	{
		get
		{
			return this.m_stableTime;
		}
		set
		{
			this.m_stableTime = value;
		}
	}

	/// <summary>
	/// 前のボタンがクリックされた
	/// </summary>
	private void OnClickPrevButton(object sender, object args)
	{
		int backValue = this.m_currentValue;

		// 現フレームの値を更新
		this.m_currentValue -= this.m_deltaValue;
		// Going below the minimum wraps to the maximum when looping, otherwise it stays at the
		// minimum. With range 1-5 at 1, a click gives 5 or 1.
		if (this.m_currentValue < this.m_minValue)
		{
			if (this.m_isLoop)
			{
				this.m_currentValue = this.m_maxValue;
			}
			else
			{
				this.m_currentValue = this.m_minValue;
			}
		}

        // 値が変わったかどうかを判定し、変わったときはイベントを発行
        if (backValue != this.m_currentValue && this.onChanged != null) {
            this.onChanged(this, this.m_currentValue);
        }

		// 経過時間のカウントを開始
		this.m_elapsedFromLastClickTime = 0;
	}

	/// <summary>
	/// 次のボタンがクリックされた
	/// </summary>
	private void OnClickNextButton(object sender, object args)
	{
        int backValue = this.m_currentValue;

        // 現フレームの値を更新
		this.m_currentValue += this.m_deltaValue;
		// Going above the maximum wraps to the minimum when looping, otherwise it stays at the
		// maximum.
		if (this.m_currentValue > this.m_maxValue)
		{
			if (this.m_isLoop)
			{
				this.m_currentValue = this.m_minValue;
			}
			else
			{
				this.m_currentValue = this.m_maxValue;
			}
		}

        // 値が変わったかどうかを判定し、変わったときはイベントを発行
        if(backValue != this.m_currentValue && this.onChanged != null) {
            this.onChanged(this, this.m_currentValue);
        }

		// 経過時間のカウントを開始
		this.m_elapsedFromLastClickTime = 0;
	}
}
}
