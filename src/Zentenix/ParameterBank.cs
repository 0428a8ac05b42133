/*
 * Uses a static Hashtable keyed by Key to carry values between callers. Put stores a value,
 * Retrieve reads it once and clears the slot, Peek reads without clearing, and the signal methods
 * store or clear a shared marker object.
 */
using System.Collections;
namespace Zentenix
{
	public class ParameterBank
	{
		public static readonly object Signal = new object ();
		public enum Key  {
			Replay,
			SkipSceneEvent,
			BaseCovering
		}
		private static Hashtable table = new Hashtable ();
		public static Hashtable Repositories {
			get {
                return table;
			}
		}
		
		public static void Put (Key specifier, object val)
		{
			table[specifier] = val;
		}
		
		public static T Retrieve<T>(Key specifier, T defaultVal)
		{
			object val = table[specifier];
			if (val == null) return defaultVal;
			// The slot is cleared before the type check, so a value of the wrong type is still
			// consumed.
			table[specifier] = null;
			
			return (val.GetType () == typeof(T))? (T)val : defaultVal;
		}
		
		public static T Peek<T>(Key specifier, T defaultVal)
		{
			object val = table[specifier];
			if (val == null) return defaultVal;
	
			return (val.GetType () == typeof(T))? (T)val : defaultVal;
		}
		
		public static bool IsSignal (Key specifier)
		{
			// Peek<object> needs a runtime type of exactly object, so only Signal-like markers
			// count; a stored bool makes this false.
			return (Peek<object> (specifier, null) != null);
		}
		public static void SetSignal (Key specifier)
		{
			Put (specifier, Signal);
		}
		public static void ResetSignal (Key specifier)
		{
			Put (specifier, null);
		}
	}
}
