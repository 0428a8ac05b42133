// Stand-in for the CRIWARE ADX2 audio library (CriAtom, CriAtomEx, CriAtomExAcb, CriAtomExPlayer,
// CriAtomExPlayback, CriAtomServer, CriWare): plain .NET code so the client runs without the audio
// device. Nothing is heard: cue sheets and ACB files are only noted by name and path, a player
// started on a cue ends at once (a cue of no length), one started without a playable cue reports
// Error, a stopped one Stop.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class CriWare
{
	public static string streamingAssetsPath
	{
		get { return Application.streamingAssetsPath; }
	}
}

public static class CriAtomEx
{
	public enum Parameter
	{
		Volume = 0,
	}

	public enum ResumeMode
	{
		AllPlayback = 0,
		PlaybackOnly = 1,
	}

	/// <summary>Path of the ACF file registered last, or null.</summary>
	public static string acfPath;

	/// <summary>Name of the DSP bus setting attached last, or null.</summary>
	public static string dspBusSetting;

	public static void RegisterAcf(object binder, string acfPath)
	{
		CriAtomEx.acfPath = acfPath;
	}

	public static void AttachDspBusSetting(string settingName)
	{
		dspBusSetting = settingName;
	}
}

/// <summary>
/// A loaded cue sheet. The stand-in reads no cue table from the file, so it holds no cue.
/// </summary>
public class CriAtomExAcb : IDisposable
{
	public readonly string acbPath;
	public readonly string awbPath;

	private CriAtomExAcb(string acbPath, string awbPath)
	{
		this.acbPath = acbPath;
		this.awbPath = awbPath;
	}

	/// <summary>Null when the ACB file is not there, as the library answers.</summary>
	public static CriAtomExAcb LoadAcbFile(object binder, string acbPath, string awbPath)
	{
		if (string.IsNullOrEmpty(acbPath) || !File.Exists(acbPath))
		{
			return null;
		}
		return new CriAtomExAcb(acbPath, awbPath);
	}

	public bool Exists(string cueName)
	{
		return false;
	}

	public void Dispose()
	{
	}
}

/// <summary>Cue sheets added by name.</summary>
public static class CriAtom
{
	private static readonly Dictionary<string, CriAtomExAcb> cueSheets = new Dictionary<string, CriAtomExAcb>();

	public static void AddCueSheet(string name, string acbFile, string awbFile, object binder)
	{
		cueSheets[name] = CriAtomExAcb.LoadAcbFile(binder, acbFile, awbFile);
	}

	public static void RemoveCueSheet(string name)
	{
		CriAtomExAcb acb;
		if (cueSheets.TryGetValue(name, out acb))
		{
			if (acb != null)
			{
				acb.Dispose();
			}
			cueSheets.Remove(name);
		}
	}

	public static CriAtomExAcb GetAcb(string cueSheetName)
	{
		CriAtomExAcb acb;
		return cueSheets.TryGetValue(cueSheetName, out acb) ? acb : null;
	}
}

/// <summary>A started playback.</summary>
public struct CriAtomExPlayback
{
	public int blockIndex;

	public void SetNextBlockIndex(int index)
	{
		blockIndex = index;
	}
}

public class CriAtomExPlayer : IDisposable
{
	public enum Status
	{
		Stop = 0,
		Prep,
		Playing,
		PlayEnd,
		Error,
	}

	private CriAtomExAcb acb;
	private string cueName;
	private float volume = 1.0f;
	private Status status = Status.Stop;
	private readonly Dictionary<string, float> aisac = new Dictionary<string, float>();

	public int voicePriority;
	public bool paused;

	public void SetCue(CriAtomExAcb acb, string name)
	{
		this.acb = acb;
		this.cueName = name;
	}

	public CriAtomExPlayback Start()
	{
		paused = false;
		status = (acb != null && !string.IsNullOrEmpty(cueName) && acb.Exists(cueName)) ? Status.PlayEnd : Status.Error;
		return new CriAtomExPlayback();
	}

	public void Stop()
	{
		paused = false;
		status = Status.Stop;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume(CriAtomEx.ResumeMode mode)
	{
		paused = false;
	}

	public void SetVolume(float volume)
	{
		this.volume = volume;
	}

	public void SetAisac(string controlName, float value)
	{
		aisac[controlName] = value;
	}

	public void SetVoicePriority(int priority)
	{
		voicePriority = priority;
	}

	public Status GetStatus()
	{
		return status;
	}

	public void Update(CriAtomExPlayback playback)
	{
	}

	public void UpdateAll()
	{
	}

	public float GetParameterFloat32(CriAtomEx.Parameter parameter)
	{
		return parameter == CriAtomEx.Parameter.Volume ? volume : 0.0f;
	}

	public void Dispose()
	{
		status = Status.Stop;
		acb = null;
	}
}

/// <summary>The library's server object; it raises the pause events the application registers.</summary>
public class CriAtomServer
{
	public static readonly CriAtomServer instance = new CriAtomServer();

	public Action<bool> onApplicationPausePreProcess;
	public Action<bool> onApplicationPausePostProcess;
}
