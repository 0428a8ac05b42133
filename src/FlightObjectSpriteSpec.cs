using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// FlightObjectSprite.Specクラス 
/// </summary>
[System.Serializable]
public class FlightObjectSpriteSpec 
{
	/// <summary>
	/// オブジェクトID
	/// </summary>
	public long  ObjectId ;
	/// <summary>
	/// 方向
	/// </summary>
	public int  Direction ;
	/// <summary>
	/// スプライト名
	/// </summary>
	public string  SpriteName ;
}

/// <summary>
/// FlightObjectSprite.Specながーいリスト 
/// </summary>
public class FlightObjectSpriteSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the sprite rows; one object can have one sprite per direction.
	/// </summary>
	public List<FlightObjectSpriteSpec> list = new List<FlightObjectSpriteSpec>();
}
