/*
 * Game-wide pause: Pause and Resume set a shared flag, which makes the deltaTime wrappers report
 * zero, and set the speed of each Animator found at that moment to 0 or 1.
 */
using UnityEngine;

public class Yto3Time
{
	static public bool IsPause { get; private set; }
	static public float deltaTime { get { return IsPause == true ? 0f : Time.deltaTime; } }
	static public float unscaledDeltaTime { get { return IsPause == true ? 0f : Time.unscaledDeltaTime; } }
	
	static public void Pause()
	{
		IsPause = true;
		Animator[] animators = Object.FindObjectsOfType<Animator>();
		foreach(Animator a in animators)
		{
			a.speed = 0.0f;
		}
	}

	static public void Resume()
	{
		IsPause = false;
		Animator[] animators = Object.FindObjectsOfType<Animator>();
		foreach(Animator a in animators)
		{
			a.speed = 1.0f;
		}
	}
}
