/*
 * Component that holds references to a mesh renderer and a mesh filter.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballGalleryPerson : MonoBehaviour
	{
		public MeshRenderer		meshRenderer;
		public MeshFilter		meshFilter;
	}
}
