/*
 * Asset storing a serializable list of named entries, each with u and v values, animation frame
 * text, speed and type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class BaseballGalleryScriptable : ScriptableObject
	{
		[System.Serializable]
		public class animaData
		{
			public string name;
			public int u;
			public int v;
			public string animationFrame;
			public int animationSpeed;
			public int animationType;
		}
		
		public List<animaData> innerData = new List<animaData>();

	}
}
