/*
 * On Awake, assigns the serialized render queue value to every material of this object's
 * MeshRenderer, if one exists.
 */
using UnityEngine;

namespace Zentenix{
	public class SetRenderQueue : MonoBehaviour {
		[SerializeField] private int renderQueue;

		// Use this for initialization
		void Awake () {
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			if(meshRenderer != null){
				for(int i = 0; i < meshRenderer.materials.Length; ++i){
					meshRenderer.materials[i].renderQueue = renderQueue;
				}			
			}
		}
	}
}
