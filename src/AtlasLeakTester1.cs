/*
 * Runs a two-button test screen. One button loads the AtlasLeakTest2 scene asynchronously. The
 * other releases inactive NGUI draw calls, then managed memory, then unused assets, with a
 * one-frame yield between steps, and then logs the name of each UIAtlas still loaded.
 */
using System.Collections;
using UnityEngine;

public class AtlasLeakTester1 : MonoBehaviour
{
	public UIButton NextButton;

	public UIButton UnloadButton;

	private void Start()
	{
		NextButton.GetComponentInChildren<UILabel>().text = "Next Scene";
		EventDelegate.Add(NextButton.onClick, OnClickNext);
		UnloadButton.GetComponentInChildren<UILabel>().text = "Unload";
		EventDelegate.Add(UnloadButton.onClick, OnClickUnload);
	}

	private void Update()
	{
	}

	private void OnClickNext()
	{
		StartCoroutine(CoNext());
	}

	private void OnClickUnload()
	{
		StartCoroutine(CoUnload());
	}

	private IEnumerator CoNext()
	{
		yield return null;
		Debug.Log("AtlasLeakTest2へ遷移開始");
		yield return Application.LoadLevelAsync("AtlasLeakTest2");
		Debug.Log("AtlasLeakTest2へ遷移完了");
	}

	private IEnumerator CoUnload()
	{
		Debug.Log("Unload 開始");
		yield return null;
		UIDrawCall.ReleaseInactive();
		yield return null;
		System.GC.Collect();
		yield return null;
		Resources.UnloadUnusedAssets();
		yield return null;
		Debug.Log("Unload 終了");
		// FindObjectsOfTypeAll also returns loaded assets that are not placed in any scene, so the
		// log lists every atlas held in memory, not only those used by scene objects.
		UIAtlas[] atlasArray = Resources.FindObjectsOfTypeAll<UIAtlas>();
		foreach (UIAtlas atlas in atlasArray)
		{
			Debug.Log(atlas.name);
		}
	}
}
