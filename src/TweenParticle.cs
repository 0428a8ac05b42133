/*
 * Ties a ParticleSystem on the same object to a tween: the first update after arming starts
 * emission, and a later update at the end or while reversing stops and clears the particles and
 * rearms startFlag for the next play.
 */
using UnityEngine;


/// <summary>
/// Tweenに合わせてパーティクルを再生・停止する
/// </summary>
public class TweenParticle : UITweener
{
	bool startFlag = true;

	public static TweenParticle Begin(GameObject go, float duration)
	{
		TweenParticle comp = UITweener.Begin<TweenParticle>(go, duration);
		// A zero or negative duration samples the end state at once and disables the tween without
		// ever starting particles.
		if (duration <= 0f)
		{
			comp.startFlag = false;
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if( startFlag ) {
			ParticleStart();
			startFlag = false;
		}
		else {
			if( factor>=1f || direction==AnimationOrTween.Direction.Reverse){
				startFlag = true;
				ParticleStop();
			}
		}
	}

	//! パーティクル再生
	public void ParticleStart()
	{
		enabled =  true;
		GetComponent<ParticleSystem>().enableEmission = true;
		GetComponent<ParticleSystem>().Play(true);
	}
	//! パーティクル停止
	public void ParticleStop()
	{
		enabled = false;
		GetComponent<ParticleSystem>().enableEmission = false;
		GetComponent<ParticleSystem>().Stop(true);
		GetComponent<ParticleSystem>().Clear(true);
	}

}
