using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Puts a plain mesh renderer on this object (e.g. a radar chart) into NGUI's draw order: the
	/// renderer's material is drawn right after the panel's widgets whose depth is below this
	/// widget's depth, so it shows above them and below the widgets of greater depth.
	/// By default the render queue is set on the renderer's own copy of its material; with
	/// allowSharedMaterial it is set on the shared material itself.
	/// </summary>
	public class UIRenderDepthController : UIWidget
	{
		public bool allowSharedMaterial = false;

		void LateUpdate()
		{
			Renderer target = GetComponent<Renderer>();
			if (target == null || panel == null) return;

			if (target.sharedMaterial == null) return;
			Material mat = allowSharedMaterial ? target.sharedMaterial : target.material;

			int queue = panel.startingRenderQueue;
			int below = int.MinValue;
			foreach (UIWidget w in panel.widgets)
			{
				if (w == this || w.drawCall == null || w.depth >= depth || w.depth < below) continue;
				below = w.depth;
				queue = w.drawCall.renderQueue + 1;
			}
			mat.renderQueue = queue;
		}
	}
}
