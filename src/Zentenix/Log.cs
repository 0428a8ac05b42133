/*
 * Provides tag-filtered debug logging: every LogTag gets a prefix and an on/off switch in a static
 * table, and each output method checks that switch before writing to Unity's console with a
 * timestamp. The SetFilter overloads flip the switches by single tag, tag list, space-separated
 * name string, or all at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// ログユーティリティ
	/// </summary>
	public static class Log
	{
		/// <summary>
		/// ログ情報
		/// </summary>
		private class TagProperty
		{
			// プレフィックス(出力文字列の先頭に表示される文字)
			public string Prefix;
			public bool IsEnable;
		}

		// ログ情報テーブル
		private static Dictionary<LogTag, Log.TagProperty> tagTable;

		// 静的コンストラクタ
		static Log()
		{
			Log.tagTable = new Dictionary<LogTag, Log.TagProperty>();
			// Every enum value gets an entry, enabled, whose prefix is the tag name in square
			// brackets followed by a space, so the indexer lookups below find every tag.
			foreach (LogTag tag in System.Enum.GetValues(typeof(LogTag)))
			{
				var info = new Log.TagProperty()
				{
					Prefix = "[" + tag.ToString() + "] ",
					IsEnable = true
				};

				Log.tagTable.Add(tag, info);
			}
		}

		// 現在時刻
		private static string time
		{
			// Includes milliseconds and ends in a space, so the tag prefix can follow directly.
			get { return System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff "); }
		}

		// 出力制限フィルタの設定
		// isEnable: trueなら出力、falseなら非出力
		public static void SetFilter(bool isEnable, LogTag tag)
		{
			Log.tagTable[tag].IsEnable = isEnable;
		}

		// 出力制限フィルタの設定
		// isEnable: trueなら出力、falseなら非出力
		public static void SetFilter(bool isEnable, params LogTag[] tags)
		{
			foreach (LogTag tag in tags)
			{
				Log.tagTable[tag].IsEnable = isEnable;
			}
		}

		// 出力制限フィルタの設定
		// isEnable: trueなら出力、falseなら非出力
		public static void SetFilterAll(bool isEnable)
		{
			foreach (var info in Log.tagTable.Values)
			{
				info.IsEnable = isEnable;
			}
		}

		// 出力制限フィルタの設定
		// isEnable: trueなら出力、falseなら非出力
		public static void SetFilter(bool isEnable, string tags)
		{
			try
			{
				// Names are split on single spaces and parsed case-sensitively. The first unknown
				// name, or an empty piece from doubled spaces, throws; the exception is logged,
				// the remaining names are skipped, and the earlier ones stay applied.
				string[] strTags = tags.Split(' ');
				foreach (string str in strTags)
				{
					Log.SetFilter(isEnable, (LogTag)Enum.Parse(typeof(LogTag), str));
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		// プロのプログラマはDebug.LogFormatは使わない
		// ※ リリース版の実行速度に影響するため

		// ログ出力
		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public static void l(LogTag tag, string message, UnityEngine.Object context = null)
		{
			// Calls to these methods are removed entirely unless ZENTENIX_DEBUG is defined, arguments
			// included, so message building costs nothing in release builds.
			Log.TagProperty info = tagTable[tag];
			if (info.IsEnable)
			{
				Debug.Log(time + info.Prefix + message, context);
			}
		}

		// 警告出力
		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public static void w(LogTag tag, string message, UnityEngine.Object context = null)
		{
			Log.TagProperty info = tagTable[tag];
			if (info.IsEnable)
			{
				UnityEngine.Debug.LogWarning(time + info.Prefix + message, context);
			}
		}

		// エラー出力
		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public static void e(LogTag tag, string message, UnityEngine.Object context = null)
		{
			Log.TagProperty info = tagTable[tag];
			if (info.IsEnable)
			{
				Debug.LogError(time + info.Prefix + message, context);
			}
		}

		// 例外出力
		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public static void Exc(LogTag tag, Exception exception, UnityEngine.Object context = null)
		{
			Log.TagProperty info = tagTable[tag];
			if (info.IsEnable)
			{
				// Unlike the other outputs, exceptions are logged without the time or the tag
				// prefix; the tag only decides whether to log.
				Debug.LogException(exception, context);
			}
		}

		// アサート出力
		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public static void a(bool condition, LogTag tag, string message, UnityEngine.Object context = null)
		{
			if (condition)
			{
			}
		}
	}
}
