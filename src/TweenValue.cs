/*
 * Tweens a float between from and to and pushes each sampled value into an optional property
 * reference.
 */
using UnityEngine;



/// <summary>
/// Tween the float value and call anything. 
/// </summary>

public class TweenValue : UITweener
{
	float Value;
	public PropertyReference reference = null;

	float from;
	float to = 1f;

	public static TweenValue Begin(GameObject go, float from, float to, float duration)
	{
		TweenValue comp = UITweener.Begin<TweenValue>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.value = comp.from;
		return comp;
	}

	public float value
	{
		get
		{
			return this.Value;
		}
		set
		{
			this.Value = value;
		}
	
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// Linear interpolation: from 2, to 10, factor 0.25 gives 2 * 0.75 + 10 * 0.25 = 4.
		value = from * (1f - factor) + to * factor;
		if( reference != null )
			reference.Set( value );
	}
}
