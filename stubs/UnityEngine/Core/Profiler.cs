// Stand-in for the Unity engine (UnityEngine.Profiler, the engine 5.x location): plain .NET code so the client runs
// without the engine. Nothing is profiled; the memory figures come from the .NET garbage collector.
using System;

namespace UnityEngine
{
	public sealed class Profiler
	{
		public static string logFile { get; set; }
		public static bool enableBinaryLog { get; set; }
		public static bool enabled { get; set; }

		public static uint GetMonoUsedSize()
		{
			return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
		}

		public static uint GetMonoHeapSize()
		{
			return (uint)Math.Min(uint.MaxValue, Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false)));
		}

		public static uint GetTotalAllocatedMemory()
		{
			return (uint)Math.Min(uint.MaxValue, Environment.WorkingSet);
		}

		public static uint GetTotalReservedMemory()
		{
			return (uint)Math.Min(uint.MaxValue, Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes + Environment.WorkingSet, Environment.WorkingSet));
		}
	}
}
