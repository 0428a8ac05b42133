/*
 * On start, fades the screen in over 0.4 seconds through the shared FadeManager, and does nothing
 * if that singleton is absent.
 */
using UnityEngine;

using Zentenix;

using System.Collections;
using System.Collections.Generic;

public class AutoFadeIn : MonoBehaviour
{
	private IEnumerator Start()
	{
		if (MonoBehaviourSingleton<FadeManager>.Instance != null) {
			yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeIn(0.4f));
		}
		yield break;
	}

	// Update is called once per frame
	void Update () {}
}
