/*
 * On start, makes every procedural material on child skinned mesh renderers that is not already
 * processing regenerate its textures synchronously, within that frame.
 */
using UnityEngine;

namespace Zentenix {
public class BaseballProceduralAutoApply : MonoBehaviour {

	void Start () {
		SkinnedMeshRenderer[] list = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer renderer in list) {
			foreach (Material mat in renderer.materials) {
				ProceduralMaterial procmat = mat as ProceduralMaterial;
				if (procmat != null) {
					if (!procmat.isProcessing) {
						procmat.RebuildTexturesImmediately();	// 負荷が大きすぎてポーズになる処理なので、1つのprocで完了するように注意
					}
				}
			}
		}
	}
	
	void Update () {
	
	}
}

}
