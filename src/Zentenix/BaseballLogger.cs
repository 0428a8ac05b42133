/*
 * Category-filtered logging routed through a single live instance. Awake makes this component the
 * static target and OnDestroy clears it. The static Info, Error and Assert methods forward to that
 * instance. Info only reaches the Unity console when the permission table allows its category.
 */
using System.Diagnostics;
using UnityEngine;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace Zentenix
{
	/// <summary>
	/// Calls are dropped entirely unless ZENTENIX_DEBUG is defined, and do nothing until an instance
	/// has run Awake.
	/// </summary>
	public class BaseballLogger : MonoBehaviour
	{
		private static BaseballLogger instance;

		public enum Category
		{
			All = 0,
			System,
			Scene,
			Result,
			Action,
			UI,
			Props,
			Substance,
			Message,
			Resource,
			Instantiate,
			AnimationEvent,
			Camera,
			AssetManager,
		}
		/// <summary>
		/// Every Category value has an entry, so lookups never miss. All entries start off, so Info
		/// prints nothing until a flag is set through ModifyPermissionFlag.
		/// </summary>
		public Dictionary<Category, bool> permission = new Dictionary<Category, bool>() {
			{ Category.All,				false },
			{ Category.System,			false },
			{ Category.Scene,			false },
			{ Category.Result,			false },
			{ Category.Action,			false },
			{ Category.UI,				false },
			{ Category.Props,			false },
			{ Category.Substance,		false },
			{ Category.Message,			false },
			{ Category.Resource,		false },
			{ Category.Instantiate,		false },
			{ Category.AnimationEvent,	false },
			{ Category.Camera,			false },
			{ Category.AssetManager,	false },
		};

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			instance = null;
		}

		[Conditional("ZENTENIX_DEBUG")]
		public static void Info(string message)
		{
			if (instance != null)
			{
				instance.InternalInfo(message);
			}
		}
		[Conditional("ZENTENIX_DEBUG")]
		public static void Info(Category category, string message)
		{
			if (instance != null)
			{
				instance.InternalInfo(category, message);
			}
		}

		[Conditional("ZENTENIX_DEBUG")]
		public static void Error(string message)
		{
			if (instance != null)
			{
				instance.InternalError(message);
			}
		}

		[Conditional("ZENTENIX_DEBUG")]
		public static void Assert(bool condition, string message)
		{
			if (instance != null)
			{
				instance.InternalAssert(condition, message);
			}
		}

		/// <summary>
		/// An uncategorised message needs the All flag.
		/// </summary>
		void InternalInfo(string message)
		{
			if (permission[Category.All])
			{
				Debug.Log(message);
			}
		}
		/// <summary>
		/// A categorised message prints when either All or its own category is on. For example,
		/// enabling only Camera shows Camera messages but not UI ones.
		/// </summary>
		void InternalInfo(Category category, string message)
		{
			if (permission[Category.All] || permission[category])
			{
				Debug.Log(message);
			}
		}

		void InternalError(string message)
		{
			Debug.LogError(message);
		}

		void InternalAssert(bool condition, string message)
		{
			if (condition)
			{
				Debug.LogError(message);
			}
		}
		public void ModifyPermissionFlag(Category category, bool flag)
		{
			permission[category] = flag;
		}
	}
}
