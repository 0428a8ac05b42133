/*
 * Loads a list of atlases through AtlasManager and maps each sprite name to the atlas that holds
 * it. Each instance registers itself by Type in a static table on Awake, so the static Select
 * finds the latest proxy of that type; OnDestroy unloads its atlases and removes the table entry
 * only if it still points at this proxy. LoadPrefab instantiates a proxy prefab and runs
 * LoadAtlas, after which Select can find its sprites.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Zentenix
{
    public class AtlasProxy : MonoBehaviourExtends
    {
        #region Type

        public enum AtlasType
        {
            PlayerImageSmall,   // 選手画像(小)
            Item,               // アイテム（スキル、特能など）
        }

        public class PrefabName
        {
            public const string PlayerImageSmall = "AtlasProxy_PlayerImage_Small";
            public const string Item = "AtlasProxy_Item";
        }

        #endregion

        #region Field

        public AtlasType Type;
        public List<string> AtlasNameList = new List<string>();

        List<UIAtlas> loadedAtlasList = new List<UIAtlas>();
        /// <summary>
        /// When several atlases hold the same sprite name, the one later in AtlasNameList wins.
        /// </summary>
        Dictionary<string, UIAtlas> spriteTable = new Dictionary<string, UIAtlas>();

        #endregion

        #region Global

        // 全てのProxyを名前指定で検索可能にします
        static Dictionary<AtlasType, AtlasProxy> table = new Dictionary<AtlasType, AtlasProxy>();

        #endregion

        #region MonoBehaviour

        public override void Awake()
        {
            base.Awake();

            // テーブルに登録
            table[Type] = this;
        }

        void OnDestroy()
        {
            UnLoadAll();

            // Removes the entry by Type only while it still points at this proxy.
            AtlasProxy current;
            if ( table.TryGetValue( Type, out current ) && current == this )
            {
                table.Remove( Type );
            }
        }

        #endregion


        /// <summary>
        /// 登録済みのAtlasソースから検索します
        /// </summary>
        public static UIAtlas Select( AtlasType atlasType, string spriteName )
        {
            AtlasProxy proxy;
            if ( table.TryGetValue( atlasType, out proxy ) )
            {
                // Returns null when no proxy of that type is registered or the sprite name is
                // unknown.
                return proxy.Select( spriteName );
            }
            return null;
        }

        /// <summary>
        /// 登録済みのAtlasソースから検索します
        /// </summary>
        public UIAtlas Select( string spriteName )
        {
            UIAtlas atlas;
            if ( spriteTable.TryGetValue( spriteName, out atlas ) )
            {
                return atlas;
            }
            return null;
        }

        /// <summary>
        /// 登録済みのAtlasをロード
        /// </summary>
        public IEnumerator LoadAtlas()
        {
            // Loads one atlas at a time in list order; if any comes back null, those already
            // loaded are released and no sprite table is built.
            foreach ( var atlasName in AtlasNameList )
            {
                yield return AtlasManager.Instance.Load( atlasName );

                UIAtlas atlas = AtlasManager.Instance.GetLoadedAtlas( atlasName );

                if ( atlas == null )
                {
                    UnLoadAll();
                    yield break;
                }
                loadedAtlasList.Add( atlas );
            }

            CreateSpriteTable();
        }

        /// <summary>
        /// Prefabをロードしてインスタンス生成します
        /// </summary>
        public static IEnumerator LoadPrefab( GameObject parent, string prefabName )
        {
            var loader = AssetLoader.Create();
            yield return loader.LoadAsync<GameObject>( AssetLoader.Type.AtlasProxy, prefabName );

            var prefab = loader.GetAsset<GameObject>();
            // If the prefab did not load, nothing is created and the coroutine just ends.
            if ( prefab )
            {
                var go = NGUITools.AddChild( parent, prefab );
                var proxy = go.GetComponent<AtlasProxy>();
                // The new proxy runs LoadAtlas on itself and the caller waits for it to finish.
                yield return proxy.StartCoroutine( proxy.LoadAtlas() );
            }
        }

        void CreateSpriteTable()
        {
            spriteTable.Clear();
            foreach ( var atlas in loadedAtlasList )
            {
                if ( !atlas || atlas.spriteList.IsNullOrEmpty() )
                {
                    continue;
                }

                foreach ( var sprite in atlas.spriteList )
                {
                    spriteTable[sprite.name] = atlas;
                }
            }
        }

        // 読み込んだアトラスを破棄します
        void UnLoadAll()
        {
            foreach ( var atlas in loadedAtlasList )
            {
                if ( !atlas )
                {
                    continue;
                }
                // Unloads by the instance name, which AtlasManager normalizes, for example by
                // stripping "(Clone)", to find its entry.
                AtlasManager.Instance.UnLoad( atlas.name );
            }
        }
    }

}
