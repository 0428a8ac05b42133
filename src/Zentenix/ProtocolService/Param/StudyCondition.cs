/*
 * Serializable condition pairing a type with a level.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService.Param {
	[Serializable]
	public class StudyCondition {
		public Int32 type;
		public Int32 level;
	}
}
