/*
 * Holds a path sprite's number, position, game object and sprite name.
 */
using UnityEngine;

namespace Zentenix {
	public class PathSpriteProperty {
		public int No;
		public float X;
		public float Y;
		public GameObject Obj;
		public string SpriteName;
		public PathSpriteProperty()
		{
		}
	}
}
