// Stand-in for the Unity engine (UnityEngine.Random, UnityEngine.LayerMask, UnityEngine.Ray, UnityEngine.RaycastHit):
// plain .NET code so the client runs without the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random s_Random = new System.Random();
		static int s_Seed = Environment.TickCount;
		static readonly object s_Lock = new object();

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				lock (s_Lock)
				{
					s_Seed = value;
					s_Random = new System.Random(value);
				}
			}
		}

		/// <summary>A float from min to max, both inclusive.</summary>
		public static float Range(float min, float max)
		{
			lock (s_Lock)
			{
				// NextDouble is below 1; stretch it so max itself can come out.
				double t = s_Random.Next(0, 0x1000001) / (double)0x1000000;
				return (float)(min + (max - min) * t);
			}
		}

		/// <summary>An int from min (inclusive) to max (exclusive); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			lock (s_Lock)
			{
				if (min == max) return min;
				if (max > min) return min + (int)(s_Random.NextDouble() * ((long)max - min));
				return min - (int)(s_Random.NextDouble() * ((long)min - max));
			}
		}

		public static float value
		{
			get { return Range(0f, 1f); }
		}
	}

	[Serializable]
	public struct LayerMask
	{
		// The project's layer table lives in the engine's project settings, which are not part of the tree:
		// the built-in layers keep their engine numbers and every other name gets the next free user layer (8..31).
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			// The NGUI layers at the numbers WindowManager's constants (and code comparing with 9 and 10) give them.
			{ "NGUI : Town", 8 }, { "NGUI : UI", 9 }, { "NGUI : UITop", 10 },
		};
		static int s_NextUserLayer = 11;

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (s_Layers)
			{
				int layer;
				if (s_Layers.TryGetValue(layerName, out layer)) return layer;
				if (s_NextUserLayer > 31) return -1;
				layer = s_NextUserLayer++;
				s_Layers[layerName] = layer;
				return layer;
			}
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			if (layerNames == null) return mask;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public override string ToString()
		{
			return string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
		}
	}

	/// <summary>What a ray hit; Physics (the engine helper's) fills it in.</summary>
	public struct RaycastHit
	{
		Vector3 m_Point;
		Collider m_Collider;

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Collider collider { get { return m_Collider; } internal set { m_Collider = value; } }
	}
}
