// Stand-in for the Unity engine (AndroidJavaObject, AndroidJavaClass, AndroidJavaException, AudioSource,
// ColorUtility, MissingReferenceException, ISerializationCallbackReceiver): plain .NET code so the client runs without
// the engine. There is no Java VM here: Java calls do nothing and answer the default value of the type asked for.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return default(FieldType);
		}

	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public sealed class AndroidJavaException : Exception
	{
	}

	/// <summary>Silent: nothing is played.</summary>
	public sealed class AudioSource : Behaviour
	{
	}

	public class ColorUtility
	{
		/// <summary>"RRGGBB" in upper-case hex.</summary>
		public static string ToHtmlStringRGB(Color color)
		{
			return string.Format("{0:X2}{1:X2}{2:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b));
		}

		static int ToByte(float value)
		{
			return (int)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255f);
		}
	}

	/// <summary>Thrown when a destroyed engine object is used.</summary>
	public class MissingReferenceException : Exception
	{
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}
}
