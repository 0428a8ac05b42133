using System.Collections;

using UnityEngine;

/// <summary>
/// Loads the scene named after this GameObject after storing the night game flag.
/// </summary>
public class SceneBaseballButton : MonoBehaviour
{
	public bool IsNightGame = false;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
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
		// Stored before fading so the loaded scene can read it.
		Zentenix.BaseballPlayerPrefs.Set(Zentenix.BaseballPlayerPrefs.Key.NightGameEnable, IsNightGame);
		// Waits for the 0.4 second fade before switching scenes.
		yield return StartCoroutine(Zentenix.MonoBehaviourSingleton<Zentenix.FadeManager>.Instance.FadeOut(0.4f));

        // The GameObject name must match a scene in the build.
        Application.LoadLevel (this.gameObject.name);

        yield break;
	}
}
