using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Draws the renderers on this object (particles, lines) just in front of or just behind the
	/// NGUI widget Target, by setting their render queue from the target's draw call.
	/// </summary>
	public class UIRenderOrderController : MonoBehaviour
	{
		public enum OrderType
		{
			Back,
			Front,
		}

		public UIWidget Target;

		public OrderType Order = OrderType.Front;

		void LateUpdate()
		{
			if (Target == null || Target.drawCall == null) return;
			int queue = Target.drawCall.renderQueue + (Order == OrderType.Front ? 1 : -1);
			foreach (Renderer r in GetComponents<Renderer>())
			{
				if (r.sharedMaterial != null)
				{
					r.material.renderQueue = queue;
				}
			}
		}
	}
}
