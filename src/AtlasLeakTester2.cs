/*
 * Counterpart of AtlasLeakTester1. On start it instantiates Prefab under Workspace and labels the
 * button. A click waits one frame, then loads AtlasLeakTest1 asynchronously and logs before and
 * after the load.
 */
using System.Collections;
using UnityEngine;

public class AtlasLeakTester2 : MonoBehaviour
{
	public UIButton Button;

	public GameObject Prefab;

	public GameObject Workspace;

	private void Start()
	{
		NGUITools.AddChild(Workspace, Prefab);
		Button.GetComponentInChildren<UILabel>().text = "Return Scene";
		EventDelegate.Add(Button.onClick, OnClick);
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		StartCoroutine(CoTest());
	}

	private IEnumerator CoTest()
	{
		yield return null;
		Debug.Log("AtlasLeakTest1へ遷移開始");
		yield return Application.LoadLevelAsync("AtlasLeakTest1");
		Debug.Log("AtlasLeakTest1へ遷移完了");
	}
}
