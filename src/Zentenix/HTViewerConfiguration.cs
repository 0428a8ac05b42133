/*
 * Plain data held in public fields: a list of object entries with id, file path and pattern, and a
 * list of town map entries with position and size.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Zentenix
{
public class HTViewerConfiguration
{
	/// <summary>オブジェクト情報</summary>
	public class ObjectInfo
	{
		public int Id;					//< ID
		public string FilePath;			//< ファイルのパス
		public string Pattern;
	}

	public class TownMap
	{
		public int Id;
		public int X;
		public int Y;
		public int SizeX;
		public int SizeY;
	}

	public List<ObjectInfo>	objectInfoList	= new List<ObjectInfo>();
	public List<TownMap>	townMapList		= new List<TownMap>();
}
}
