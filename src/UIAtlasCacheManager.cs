/*
 * Keeps one instantiated copy of each UI atlas, keyed by name, under an inactive child object, and
 * rewires sprites onto those copies. A second map groups atlas names by a cache type string so a
 * whole group can be destroyed at once. ConvertCacheAtlases is the main entry: it looks each
 * sprite's atlas up by name, adds a copy on a miss and swaps the sprite onto it, while RemoveCache
 * and RemoveCacheFromType destroy copies and keep both maps in step.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

/// <summary>
/// アトラスのキャッシュを管理
/// </summary>
public class UIAtlasCacheManager : MonoBehaviourSingleton<UIAtlasCacheManager>
{
	/// <summary>キャッシュ群</summary>
	public Dictionary<string, UIAtlas> chacheAtlases;
	/// <summary>アトラス種別ごとのキャッシュ群</summary>
	public Dictionary<string, HashSet<string>> chacheAtlasesFromType;
	/// <summary>キャッシュ置き場</summary>
	public GameObject atlasPlace;

	#region MonoBehaviour functions
	void Start()
	{
		Init();
	}

	void Update()
	{
	}

	void OnDestroy()
	{
		if( chacheAtlases != null )
		{
			chacheAtlases.Clear();
		}
		if( chacheAtlasesFromType != null )
		{
			chacheAtlasesFromType.Clear();
		}
	}
	#endregion

	#region public functions
	/// <summary>
	/// 初期化
	/// </summary>
	void Init()
	{
		// Init runs from Start, so before Start atlasPlace is null and InstantiateAtlas returns
		// null, making AddCache fail.
		atlasPlace = NGUITools.AddChild(gameObject);
		atlasPlace.name = "CachePlace";
		NGUITools.SetActive(atlasPlace, false);
		InitCache();
		InitCacheFromType();
	}

	/// <summary>
	/// キャッシュの初期化
	/// </summary>
	void InitCache()
	{
		chacheAtlases = new Dictionary<string, UIAtlas>();
	}

	/// <summary>
	/// アトラス種別ごとのキャッシュの初期化
	/// </summary>
	void InitCacheFromType()
	{
		chacheAtlasesFromType = new Dictionary<string, HashSet<string>>();
	}

	/// <summary>
	/// キャッシュが存在するかどうか
	/// </summary>
	/// <param name="atlas">アトラス</param>
	/// <returns>true : キャッシュあり,  false : キャッシュなし</returns>
	public bool IsExistCache(UIAtlas atlas)
	{
		if( atlas == null )
		{
			return false;
		}

		return IsExistCache( atlas.name );
	}

	/// <summary>
	/// キャッシュが存在するかどうか
	/// </summary>
	/// <param name="atlasName">アトラス名</param>
	/// <returns>true : キャッシュあり,  false : キャッシュなし</returns>
	public bool IsExistCache(string atlasName)
	{
		// A null map is created here and reported as empty; the type map is created too so later
		// additions can use it.
		if( chacheAtlases == null )
		{
			InitCache();
			return false;
		}

		if( chacheAtlasesFromType == null )
		{
			InitCacheFromType();
		}

		return chacheAtlases.ContainsKey( atlasName );
	}

	/// <summary>
	/// キャッシュ追加
	/// </summary>
	/// <param name="atlas">アトラス</param>
	/// <param name="cacheType">キャッシュ種別</param>
	public UIAtlas AddCache(UIAtlas atlas, string cacheType = "Common", bool overWrite = false)
	{
		if( atlas == null )
		{
			return null;
		}

		return AddCache( atlas.name, atlas, cacheType, overWrite );
	}

	/// <summary>
	/// キャッシュ追加
	/// </summary>
	/// <param name="atlasName">アトラス名</param>
	/// <param name="atlas">アトラス</param>
	/// <param name="cacheType">キャッシュ種別</param>
	public UIAtlas AddCache(string atlasName, UIAtlas atlas, string cacheType, bool overWrite)
	{
		if( atlas == null )
		{
			return null;
		}

		if( chacheAtlases == null )
		{
			InitCache();
		}

		if( chacheAtlasesFromType == null )
		{
			InitCacheFromType();
		}

		var existCache = IsExistCache( atlasName );

		// Three cases: an existing name with overWrite gets a fresh copy in its slot, a new name
		// is added, and an existing name without overWrite returns null rather than the cached
		// copy.
		if( existCache == true && overWrite == true )
		{
			var newAtlas = InstantiateAtlas( atlas );

			if( newAtlas == null )
			{
				return null;
			}

			chacheAtlases[ atlasName ] = newAtlas;

			AddCacheFromType( cacheType, atlasName );

			return chacheAtlases[ atlasName ];
		}
		else if( existCache == false )
		{
			var newAtlas = InstantiateAtlas( atlas );

			if( newAtlas == null )
			{
				return null;
			}

			chacheAtlases.Add( atlasName, newAtlas );

			AddCacheFromType( cacheType, atlasName );

			return chacheAtlases[ atlasName ];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// アトラス種別ごとのキャッシュ追加
	/// </summary>
	void AddCacheFromType( string cacheType, string atlasName )
	{
		if( chacheAtlasesFromType == null )
		{
			InitCacheFromType();
		}

		// The per-type set keeps one entry per name, though the same name can also sit under other
		// types.
		var existType = chacheAtlasesFromType.ContainsKey( cacheType );

		if( existType == false )
		{
			chacheAtlasesFromType.Add( cacheType, new HashSet<string>() );
		}

		if( chacheAtlasesFromType[ cacheType ].Contains( atlasName ) == true )
		{
			return;
		}

		chacheAtlasesFromType[ cacheType ].Add( atlasName );
	}

	/// <summary>
	/// アトラス生成
	/// </summary>
	UIAtlas InstantiateAtlas(UIAtlas atlas)
	{
		if( atlas == null )
		{
			return null;
		}

		if( atlasPlace == null )
		{
			return null;
		}

		// The clone gets the source name back instead of Unity's "(Clone)" suffix, because every
		// lookup keys on atlas.name.
		var newAtlas = Instantiate(atlas) as UIAtlas;
		newAtlas.transform.parent = atlasPlace.transform;
		newAtlas.transform.localPosition = Vector3.zero;
		newAtlas.name = atlas.name;

		return newAtlas;
	}

	/// <summary>
	/// キャッシュ取得
	/// </summary>
	/// <param name="atlas">アトラス</param>
	public UIAtlas GetCache(UIAtlas atlas)
	{
		if( atlas == null )
		{
			return null;
		}

		return GetCache( atlas.name );
	}

	/// <summary>
	/// キャッシュ取得
	/// </summary>
	/// <param name="atlasName">アトラス名</param>
	public UIAtlas GetCache(string atlasName)
	{
		if( IsExistCache(atlasName) == false )
		{
			return null;
		}

		return chacheAtlases[atlasName];
	}

	/// <summary>
	/// キャッシュ削除
	/// </summary>
	/// <param name="atlas">アトラス</param>
	public void RemoveCache(UIAtlas atlas)
	{
		if( atlas == null )
		{
			return;
		}

		RemoveCache( atlas.name );
	}

	/// <summary>
	/// キャッシュ削除
	/// </summary>
	/// <param name="atlasName">アトラス名</param>
	public void RemoveCache(string atlasName, bool removeWithType = true)
	{
		if( IsExistCache(atlasName) == false )
		{
			return;
		}

		// The copy's GameObject is destroyed immediately rather than at the end of the frame.
		DestroyImmediate(chacheAtlases[atlasName].gameObject);
		chacheAtlases.Remove(atlasName);

		if( removeWithType == false )
		{
			return;
		}

		// The loop walks a shallow copy of the outer map because it removes type keys from the
		// original; the inner sets are shared, so the name removal acts on the real sets. Example:
		// type A holds only x, so removing x empties A and drops key A.
		var chacheAtlasesFromTypeClone = new Dictionary<string, HashSet<string>>(chacheAtlasesFromType);

		foreach( var typeAtlases in chacheAtlasesFromTypeClone )
		{
			if( typeAtlases.Value.Contains( atlasName ) == false )
			{
				continue;
			}

			typeAtlases.Value.Remove( atlasName );

			if( typeAtlases.Value.Count > 0 )
			{
				continue;
			}

			chacheAtlasesFromType.Remove( typeAtlases.Key );
		}
	}

	/// <summary>
	/// アトラス種別ごとのキャッシュ削除
	/// </summary>
	/// <param name="cacheType">キャッシュ種別</param>
	public void RemoveCacheFromType(string cacheType)
	{
		if( chacheAtlasesFromType == null )
		{
			InitCacheFromType();
			return;
		}

		if( chacheAtlasesFromType.ContainsKey( cacheType ) == false )
		{
			return;
		}

		foreach(var atlasName in chacheAtlasesFromType[cacheType] )
		{
			// removeWithType false skips per-type cleanup, so the set being iterated is not
			// changed during the loop; the whole type entry is removed right after.
			RemoveCache( atlasName, false );
		}

		chacheAtlasesFromType.Remove( cacheType );
	}

	/// <summary>
	/// アトラスのキャッシュ化
	/// </summary>
	public void ConvertCacheAtlases(GameObject go, string cacheType = "Common", bool isCache = true)
	{
		// With facility atlas preloading enabled, the call does nothing and sprites keep their own
		// atlases.
		if( SystemSetting.PreloadFacilityAtlasEnable == true )
		{
			return;
		}

		if( go == null )
		{
			return;
		}

		var sprites = go.GetComponentsInChildren<UISprite>(true);

		for( var i=0; i<sprites.Length; i++ )
		{
			if( sprites[i].atlas == null )
			{
				continue;
			}

			sprites[i].atlas = ConvertCacheAtlas( sprites[i].atlas.name, sprites[i].atlas, cacheType, isCache );
		}

		var sprite = go.GetComponent<UISprite>();

		if( sprite != null &&
			sprite.atlas != null )
		{
			sprite.atlas = ConvertCacheAtlas( sprite.atlas.name, sprite.atlas, cacheType, isCache );
		}
	}

	/// <summary>
	/// キャッシュアトラスに変換
	/// </summary>
	UIAtlas ConvertCacheAtlas( string atlasName, UIAtlas atlas, string cacheType, bool isCache)
	{
		// An existing copy wins even when isCache is false. On a miss, the original is returned
		// when caching is off; otherwise a copy is added with overWrite true, and the original is
		// returned if that copy fails.
		var cacheAtlas = GetCache( atlasName );

		if( cacheAtlas != null )
		{
			return cacheAtlas;
		}

		if( isCache == false )
		{
			return atlas;
		}

		var newCacheAtlas = AddCache( atlasName, atlas, cacheType, true );

		if( newCacheAtlas == null )
		{
			return atlas;
		}

		return newCacheAtlas;
	}

	/// <summary>
	/// キャッシュに含まれているアトラスのログを書き出す
	/// </summary>
	void PutChacheLog()
	{
		var logStr = "|||====== PutChacheLog =====\n";
		foreach( var keyValue in chacheAtlases )
		{
			logStr += ( " key : " + keyValue.Key + " UIAtlasName : " + keyValue.Value.name + "\n" );
		}
		logStr += ( "==================" );
		logStr = "|||====== PutChacheLog : chacheAtlasesFromType =====\n";
		foreach( var typeAtlases in chacheAtlasesFromType )
		{
			logStr += ( "key : " + typeAtlases.Key + " \n" );
			logStr += ( "values : " );

			foreach( var atlasName in typeAtlases.Value )
			{
				logStr += ( " " + atlasName + ", " );
			}

			logStr += ( "\n" );
		}

		logStr += ( "==================" );
	}
	#endregion
}
