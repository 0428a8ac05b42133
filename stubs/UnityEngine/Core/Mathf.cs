// Stand-in for the Unity engine (UnityEngine.Mathf): plain .NET code so the client runs without the engine.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI * 2f / 360f;
		public const float Rad2Deg = 1f / Deg2Rad;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Log(float f) { return (float)Math.Log(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}
		public static int Clamp(int value, int min, int max)
		{
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}
		public static float Clamp01(float value)
		{
			if (value < 0f) return 0f;
			if (value > 1f) return 1f;
			return value;
		}

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
		public static float Repeat(float t, float length)
		{
			return Clamp(t - Floor(t / length) * length, 0f, length);
		}
		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);
		}

		// Improved Perlin noise (Ken Perlin, 2002) in two dimensions, mapped to 0..1.
		static readonly int[] s_Perm = BuildPermutation();

		static int[] BuildPermutation()
		{
			int[] p = new int[512];
			var rnd = new System.Random(0);
			int[] basePerm = new int[256];
			for (int i = 0; i < 256; i++) basePerm[i] = i;
			for (int i = 255; i > 0; i--)
			{
				int j = rnd.Next(i + 1);
				int t = basePerm[i]; basePerm[i] = basePerm[j]; basePerm[j] = t;
			}
			for (int i = 0; i < 512; i++) p[i] = basePerm[i & 255];
			return p;
		}

		static float Fade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }
		static float Grad(int hash, float x, float y)
		{
			int h = hash & 7;
			float u = h < 4 ? x : y;
			float v = h < 4 ? y : x;
			return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
		}

		public static float PerlinNoise(float x, float y)
		{
			int xi = FloorToInt(x) & 255;
			int yi = FloorToInt(y) & 255;
			float xf = x - Floor(x);
			float yf = y - Floor(y);
			float u = Fade(xf);
			float v = Fade(yf);
			int[] p = s_Perm;
			int aa = p[p[xi] + yi], ab = p[p[xi] + yi + 1];
			int ba = p[p[xi + 1] + yi], bb = p[p[xi + 1] + yi + 1];
			float x1 = LerpUnclamped(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u);
			float x2 = LerpUnclamped(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u);
			float n = LerpUnclamped(x1, x2, v);
			// Unity documents that its PerlinNoise can return values slightly below 0 or slightly
			// above 1. This stub clamps the result into 0..1, so those small overshoots never
			// appear here.
			return Clamp01((n + 1f) * 0.5f);
		}
	}
}
