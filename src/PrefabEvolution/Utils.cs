/*
 * IsBuildingPlayer always reports false, and Create always returns null.
 */
using UnityEngine;

namespace PrefabEvolution {
	public static class Utils {
        public static bool IsBuildingPlayer { get { return false; } }

        public static T Create<T>() where T : class, new() { return null; }
    }
}
