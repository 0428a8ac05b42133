// Stand-in for the CRIWARE file system library (CriFsUtility, CriFsLoadFileRequest): plain .NET code
// that reads the local file at once.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class CriFsLoadFileRequest
{
	public readonly string path;
	public byte[] bytes;
	public string error;
	public bool isDone;

	public CriFsLoadFileRequest(string path)
	{
		this.path = path;
	}

	/// <summary>Waits (in a coroutine) until the load has ended.</summary>
	public IEnumerator WaitForDone(MonoBehaviour owner)
	{
		while (!isDone)
		{
			yield return null;
		}
	}
}

public static class CriFsUtility
{
	public static CriFsLoadFileRequest LoadFile(string path, int readUnitSize)
	{
		var request = new CriFsLoadFileRequest(path);
		try
		{
			request.bytes = File.ReadAllBytes(path);
		}
		catch (Exception e)
		{
			request.error = e.Message;
		}
		request.isDone = true;
		return request;
	}
}
