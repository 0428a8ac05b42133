/*
 * Turns Unity's profiler with binary logging to profiler.log on or off. It also copies the log and
 * its .data file into a ProfilerLog folder beside the project's data path, under a timestamped
 * name.
 */
using System;
using System.IO;
using UnityEngine;

namespace Zentenix
{
	public class ProfilerLog
	{
		public ProfilerLog() {}

		// ログ出力を有効にする
		public static void LogEnable()
		{
			Profiler.logFile = "profiler.log";
			Profiler.enableBinaryLog = true;
			Profiler.enabled = true;
		}

		// ログ出力を無効にする
		public static void LogDisable()
		{
			Profiler.logFile = string.Empty;
			Profiler.enableBinaryLog = false;
			Profiler.enabled = false;
		}

		// ログファイルを開く
		public static void OpenLogFile(string path)
		{
		}

		/// <summary>
		/// ログファイルを日時付きのファイル名でバックアップする
		/// </summary>
		public static void BackupLogFile()
		{
			try
			{
				DateTime time = DateTime.Now;

				var directory = Application.dataPath + "/../ProfilerLog/";

				Directory.CreateDirectory( directory );
				// File.Copy does not overwrite, so two backups within the same second fail; any
				// failure is logged and skips the copies after it.
				File.Copy( "profiler.log"     , directory + "profiler_" + time.ToString("yyyy_MMdd_HHmm_ss") + ".log" );
				File.Copy( "profiler.log.data", directory + "profiler_" + time.ToString("yyyy_MMdd_HHmm_ss") + ".log.data");
			}
			catch ( Exception e )
			{
				Debug.LogError( e.Message );
			}
		}
	}
}
