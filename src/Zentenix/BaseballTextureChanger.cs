/*
 * Swaps the main texture of the serialized renderer's material for one entry of the serialized
 * texture array, picked by index.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballTextureChanger : MonoBehaviour
	{
		[SerializeField]
		private Renderer targetRenderer;

		[SerializeField]
		private Texture2D[] textures;

		private void Start()
		{
		}

		private void Update()
		{
		}

		private void SetupTexture(int textureIndex)
		{
			if (targetRenderer != null && textureIndex < textures.Length)
			{
				targetRenderer.material.mainTexture = textures[textureIndex];
			}
		}
	}
}
