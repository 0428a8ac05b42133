/*
 * On click, waits for the shared FadeManager's FadeOut(0.4f) coroutine to finish, then loads the
 * scene named after this button's GameObject.
 */
using System.Collections;

using UnityEngine;

public class SceneSelectorButton : MonoBehaviour
{
	/// <summary>
	/// セレクトボタン用Start
	/// </summary>
	void Start ()
	{
		
	}

	/// <summary>
	/// セレクトボタン用Update
	/// </summary>
	void Update ()
	{
		
	}
	
	/// <summary>
	///  ボタンのIDに割り当てられたシーンを読み込む
	/// </summary>
	public void OnClick()
	{
		StartCoroutine (CoLoadLevel ());
	}
	
	private IEnumerator CoLoadLevel()
	{
		yield return StartCoroutine(Zentenix.MonoBehaviourSingleton<Zentenix.FadeManager>.Instance.FadeOut(0.4f));

        // Loading runs after the yield, so the scene switches only once the fade has completed.
        Application.LoadLevel (this.gameObject.name);

        yield break;
	}
}
