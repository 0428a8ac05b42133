/*
 * Outstanding work is tracked as disposable handles. GetHandle registers a new handle, disposing a
 * handle unregisters it, and Wait is a coroutine that yields one frame at a time until no handles
 * remain. A handle's name is only stored and plays no part in tracking, so two handles with the
 * same name are counted separately.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// 規定の処理を待たせるのに使うマネージャ.
    /// 
    /// 使い方:
    ///       - 管理するための変数を用意.
    ///         BaseballWaitManager _waitResource = new BaseballWaitManager();
    ///
    ///       - 管理登録.
    ///         using (var _ = _waitResource.GetHandle(“control by resource”))
    ///         using (var _ = _waitResource.GetHandle(“control by sprite”))
    ///         {
    ///         }
    ///
    ///       - 全ての処理が完了したら完了するコルーチンを作る.
    ///         yield return _waitResource.Wait();
    /// </summary>
    public sealed class BaseballWaitManager
    {
        private Dictionary<int, Handle> innerData = new Dictionary<int, Handle>();

        #region public method

        /// <summary>
        /// データが空かどうかを取得.
        /// </summary>
        public bool IsEmpty
        {
            get { return innerData.Count == 0; }
        }

        /// <summary>
        /// ハンドルを取得する.
        /// </summary>
        public Handle GetHandle(string name)
        {
            var handle = new Handle(name, this);
            Register(handle);
            return handle;
        }

        #endregion

        #region private method

        /// <summary>
        /// 登録.
        /// </summary>
        private void Register(Handle d)
        {
            // Handles are keyed by their hash code. Handle does not override GetHashCode, so the
            // key comes from object identity, and a key that is already present is left unchanged.
            int key = d.GetHashCode();
            if (innerData.ContainsKey(key))
            {
                return;
            }
            innerData.Add(key, d);
        }

        /// <summary>
        /// 登録解除.
        /// </summary>
        private void Remove(Handle d)
        {
            int key = d.GetHashCode();
            // Removing an absent key does nothing, so disposing a handle twice does nothing the
            // second time.
            if (innerData.ContainsKey(key))
            {
                innerData.Remove(key);
            }
        }

        /// <summary>
        /// データが空になるまで待つ処理.
        /// </summary>
        public IEnumerator Wait()
        {
            // With no handles registered, the loop is skipped and the coroutine ends without
            // yielding a frame.
            while (!IsEmpty)
            {
                yield return null;
            }
        }
        #endregion

        #region public class
        /// <summary>
        /// IDisposableを利用して登録解除が行えるようにする管理ハンドル.
        /// </summary>
        public sealed class Handle : IDisposable
        {
            private BaseballWaitManager manager;
            public Handle(string n, BaseballWaitManager m)
            {
                name = n;
                manager = m;
            }

            public string name
            {
                get;
                private set;
            }

            public void Dispose()
            {
                manager.Remove(this);
            }
        }
        #endregion
    }
}
