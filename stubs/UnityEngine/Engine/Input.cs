// Stand-in for the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode, IMECompositionMode): plain .NET code
// so the client runs without the engine. There is no keyboard, mouse or touch screen here: every input is idle.
using System;

namespace UnityEngine
{
	public enum KeyCode
	{
		Tab = 9,
		Escape = 27,
		Space = 32,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		C = 99,
		D = 100,
		G = 103,
		L = 108,
		M = 109,
		N = 110,
		P = 112,
		Q = 113,
		R = 114,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F12 = 293,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		LeftAlt = 308,
	}

	public enum TouchPhase
	{
		Began = 0,
	}

	public enum IMECompositionMode
	{
		Auto = 0,
		Off = 2,
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class Input
	{
		public static IMECompositionMode imeCompositionMode { get; set; }

		public static bool GetKey(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		/// <summary>Every axis ("Mouse X", "Mouse ScrollWheel", ...) rests at 0.</summary>
		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		/// <summary>There are no touches, so every index is out of range.</summary>
		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}
	}
}
