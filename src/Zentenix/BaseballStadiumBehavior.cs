/*
 * Sets up the stadium. It loads the playback engine scene additively, waits for its data, then
 * collects child objects whose names end in _pccam (the high-resolution ground) or _firstup,
 * registers itself for stadium-layer messages, rebuilds procedural textures and starts the
 * advertisement importer. After that it reacts to two messages: one switches the _pccam objects on
 * and the _firstup objects off, or the reverse, and the other puts the scoreboard UI material onto
 * meshes named Score_Board, Score_Board_01 or Score_Board_02.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix {

public class BaseballStadiumBehavior : MonoBehaviour, IBaseballMessageBehavior {

	private List<GameObject> pccamObjects = new List<GameObject>();
	private List<GameObject> firstupObjects = new List<GameObject>();

	IEnumerator Start(){
		AsyncOperation async =
						UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("BaseballPlaybackEngine", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        yield return async;
		// Finishing the scene load is not enough, so the static dataReady flag is polled each
		// frame before any setup runs.
		while(!BaseballPlaybackEngine.dataReady) {
			yield return null;
		}

		// まずは高解像度、低解像度のグラウンドがひとつずつ配置されている前提
		// メッシュらしい名前から探す
		FindTargetObjectsRecursively(pccamObjects, this.gameObject, "_pccam");
		// Both lists are filled before registering and before the first toggle, so incoming
		// messages and the initial call have objects to switch.
		FindTargetObjectsRecursively(firstupObjects, this.gameObject, "_firstup");

		if(BaseballMessageManager.Instance != null) {
			BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.Stadium, this);
		} else {
			Debug.LogError("not found BaseballMessageManager.");
		}

		RebuildProceduralTexturesRecursively(this.gameObject);
		// Starts with the high-resolution _pccam objects hidden and the _firstup ones shown.
		ShowHighresStadiumGroundModel(false);

		BaseballAdvertiseImporter advertiseManager = gameObject.AddComponent<BaseballAdvertiseImporter>();
		if(advertiseManager != null) {
			advertiseManager.BeginSetup();
		}

		yield break;
	}

	void Update () {
	}

	private void FindTargetObjectsRecursively(List<GameObject> list, GameObject obj, string suffix) {
		// Checks the object itself and then each child depth-first, so the root can match too; for
		// example, a child named Ground_pccam goes into the pccam list.
		if(obj.name.EndsWith(suffix)){
			list.Add(obj);
		}
		for(int i = 0; i < obj.transform.childCount; ++i) {
			FindTargetObjectsRecursively(list, obj.transform.GetChild(i).gameObject, suffix);
		}
	}

	
	private void RebuildProceduralTexturesRecursively(GameObject obj) {
		MeshRenderer[] renderers = obj.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer renderer in renderers) {
			// Uses shared materials, so each rebuild acts on the material asset that every
			// renderer using it shares, not on a per-renderer copy.
			foreach (Material mat in renderer.sharedMaterials) {
				ProceduralMaterial procmat = mat as ProceduralMaterial;
				if (procmat != null) {
					// Materials whose name contains the advertise keyword are skipped here.
					if (procmat.name.Contains(BaseballAdvertiseImporter.proceduralMaterialKeyword)) {
						continue;
					}
					// A rebuild starts only when the material is not already processing.
					if (!ProceduralUtility.IsProcessing(procmat)) {
						ProceduralUtility.Rebuild(procmat, true);	// 負荷が大きすぎてポーズになる処理なので、1つのprocで完了するように注意
					}
				}
			}
		}
	}

	/// <summary>
	/// IBaseballMessageBehavior override
	/// </summary>
	public bool activeListener {
		// Always reports itself as listening.
		get {
			return true;
		}
	}

	/// <summary>
	/// IBaseballMessageBehavior override
	/// </summary>
	public void ReceiveEventMessage(BaseballEventMessage message) {
		// メッセージがグラウンドの高解像度モデルに関わるものなら、切り替える
		if(message.message == BaseballEventMessage.MessageType.HighresStadiumGround) {
			// A message of this type that is not the expected subclass is ignored.
			BaseballHighresStadiumGroundEventMessage data = message as BaseballHighresStadiumGroundEventMessage;
			if(data != null) {
				this.ShowHighresStadiumGroundModel(data.enable);
			}
		}

		// メッセージが球場のスコアボードにRenderTextureを貼り付けるものであれば
		else if(message.message == BaseballEventMessage.MessageType.SetupStadiumScoreboard) {
			this.ChangeScoreboardMaterial();
		}

	}

	/// <summary>
	/// 高解像度球場モデルの表示/非表示切り替え。オンにすると1st-upの描画を消す
	/// </summary>
	private void ShowHighresStadiumGroundModel(bool enable) {
		foreach(GameObject obj in pccamObjects) {
			obj.SetActive(enable);
		}
		foreach(GameObject obj in firstupObjects) {
			obj.SetActive(!enable);
		}
	}

	private void ChangeScoreboardMaterial() {
		// On the mobile stadium the method returns without changing any material.
		if( BaseballPlatform.UseMobileStadium ) {
			return;
		}
		BaseballUIStadiumScoreBoard scoreBoard = GameObject.FindObjectOfType<BaseballUIStadiumScoreBoard>();
		if(scoreBoard == null) {
			Debug.LogError("not found stadium scoreboard.");
			return;
		}
		Material uibmp = scoreBoard.scoreBoardMaterial;
		if(uibmp == null) {
			Debug.LogError("not found scoreboard render texture.");
			return;
		}

		List<MeshRenderer> scoreboarlList = new List<MeshRenderer>();
		this.FindScoreboardObjects(this.gameObject, scoreboarlList);
		if(scoreboarlList.Count == 0) {
			Debug.LogWarning("not found scoreboard object.");
			return;
		}
		foreach(MeshRenderer renderer in scoreboarlList) {
			// Every matching renderer gets the same material, so each scoreboard mesh shows the
			// same UI output.
			renderer.material = uibmp;
		}
	}

	/// <summary>
	/// 指定のオブジェクトとその子孫すべてからスコアボードを再帰的に探索する
	/// </summary>
	private void FindScoreboardObjects(GameObject parnet, List<MeshRenderer> list) {
		// Only these three exact names count, and a matching object without a MeshRenderer is
		// skipped. The search goes on into the children either way.
		if(parnet.name.Equals("Score_Board")) {
			MeshRenderer scoreboard = parnet.GetComponent<MeshRenderer>();
			if(scoreboard != null) {
				list.Add(scoreboard);
			}
		} else if(parnet.name.Equals("Score_Board_01")) {
			MeshRenderer scoreboard = parnet.GetComponent<MeshRenderer>();
			if(scoreboard != null) {
				list.Add(scoreboard);
			}
		} else if(parnet.name.Equals("Score_Board_02")) {
			MeshRenderer scoreboard = parnet.GetComponent<MeshRenderer>();
			if(scoreboard != null) {
				list.Add(scoreboard);
			}
		}

		for(int i = 0; i < parnet.transform.childCount; ++i) {
			Transform trans = parnet.transform.GetChild(i);
			if(trans != null) {
				this.FindScoreboardObjects(trans.gameObject, list);
			}
		}
	}

}

}
