// Stand-in for Unity Standard Assets image effects (UnityStandardAssets.ImageEffects.Bloom, BlurOptimized,
// DepthOfField, DepthOfFieldDeprecated): plain .NET code so the client runs without the engine. Nothing is drawn;
// the components keep the settings the client gives them.
using System;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : UnityEngine.MonoBehaviour
	{
	}

	public class BlurOptimized : UnityEngine.MonoBehaviour
	{
		public float blurSize = 3.0f;
	}

	public class DepthOfField : UnityEngine.MonoBehaviour
	{
		public float focalLength = 10.0f;
		public float focalSize = 0.05f;
		public float aperture = 0.5f;
	}

	public class DepthOfFieldDeprecated : UnityEngine.MonoBehaviour
	{
	}
}
