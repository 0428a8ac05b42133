/*
 * Keeps a static registry of the live SceneWorker objects and drives scene loading, adding, reset
 * and teardown for them. Each SceneWorker registers itself in Awake through AddWorker and leaves
 * in OnDestroy through RemoveWorker. Both calls start per-worker coroutines that tell the other
 * registered workers about the change one frame later. ChangeScene and AddScene store arguments
 * and the caller scene per ScenePattern. When the ApplicationCore singleton exists, they then run
 * a coroutine on it that guards input, waits for BGM loading, loads the scene and broadcasts
 * OnSceneLoaded. ResetScene destroys the registered workers, clears most of the shared tables and
 * reloads ApplicationCore, and the new ApplicationCore registration clears IsReseting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{

    // シーンの管理を行う
    public static class SceneManager
    {
        /// <summary>
        /// リムーブされたが、Destroy未完了のWorker
        /// </summary>
        public class RemovedWorker
        {
            /// <summary>
            /// Held as the GameObject so CoCleanUpAfterDestroy can test it with Unity's
            /// destroyed-object check. It stays null when the worker passed in is null or already
            /// destroyed, and such an entry counts as destroyed on the first check.
            /// </summary>
            public GameObject worker;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="worker"></param>
            public RemovedWorker(SceneWorker worker)
            {
                if (worker)
                {
                    this.worker = worker.gameObject;
                }
            }
        }

        /// <summary>
        /// SceneWorkerのリスト、全てのシーン情報がここで管理
        /// </summary>
        static List<SceneWorker> workerList = new List<SceneWorker>();

        // デバッグログを出力する
        public static bool DebugLog = false;

        // シーン引数管理
        private static Dictionary<ScenePattern, object[]> paramStocker = new Dictionary<ScenePattern, object[]>();

        // 遷移元シーン記録
        private static Dictionary<ScenePattern, ScenePattern> fromSceneStocker = new Dictionary<ScenePattern, ScenePattern>();

        // 再生中AsyncOperation記録
        private static Dictionary<ScenePattern, AsyncOperation> loadingSceneList = new Dictionary<ScenePattern, AsyncOperation>();

        /// <summary>
        /// リセット中フラグ。リセットプロセスはフレームをまたぐのでワーカー追加等が行われうるので。
        /// </summary>
        public static bool IsReseting = false;

        /// <summary>
        /// 破棄完了待ちのWorkerリスト
        /// </summary>
        private static List<RemovedWorker> removedWorkerWaitList = new List<RemovedWorker>();

        /// <summary>
        /// シーンを切り替える
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public static Coroutine ChangeScene(ScenePattern pattern, params object[] paramArray)
        {
            // Passes Unknown as the caller, so GetSceneCaller for this pattern reports Unknown
            // afterwards.
            return ChangeScene(pattern, ScenePattern.Unknown, paramArray);
        }

        /// <summary>
        /// 遷移元を指定してシーンを切り替える
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="fromScene"></param>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public static Coroutine ChangeScene(ScenePattern pattern, ScenePattern fromScene, params object[] paramArray)
        {
            // A null name means the pattern has no scene. In that case nothing is stored or loaded
            // and null is returned.
            string sceneName = SceneName.GetName(pattern);

            if (sceneName != null)
            {
                if (DebugLog)
                {
                    string log = "Load : " + sceneName;

                    for (int i = 0; i < paramArray.Length; i++)
                    {
                        log = string.Concat(new object[] { log, "\nparam", i, "=", paramArray[i] });
                    }
                }

                // 引数をストックする
                if (paramArray.Length > 0)
                {
                    // Arguments are stored only when some were given. A call with none leaves any
                    // earlier arguments for this pattern in the stock, and GetParameter then hands
                    // those out once.
                    paramStocker[pattern] = paramArray;
                }

                // The caller scene is overwritten on every call, even with Unknown, and unlike the
                // arguments it is not consumed when read.
                fromSceneStocker[pattern] = fromScene;

                // With the ApplicationCore singleton present, loading runs as a coroutine on it.
                // The caller can yield on the returned Coroutine until the scene has loaded and
                // OnSceneLoaded has been broadcast.
                if (MonoBehaviourSingleton<ApplicationCore>.IsExist)
                {
                    return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoWaitInLoading(pattern, sceneName));
                }

                // Without ApplicationCore the scene is replaced directly, with no input guard, BGM
                // handling or OnSceneLoaded broadcast, and the method returns null.
                Application.LoadLevelAsync(sceneName);
            }

            return null;
        }

        /// <summary>
        /// シーンを追加する
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public static Coroutine AddScene(ScenePattern pattern, params object[] paramArray)
        {
            // Passes Unknown as the caller, the same as the ChangeScene overload.
            return AddScene(pattern, ScenePattern.Unknown, paramArray);
        }

        /// <summary>
        /// 遷移元を指定してシーンを追加する
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="fromScene"></param>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public static Coroutine AddScene(ScenePattern pattern, ScenePattern fromScene, params object[] paramArray)
        {
            // すでに存在するなら追加しない
            if (IsExistWorker(pattern))
            {
                // Returns null without storing arguments when IsExistWorker reports the scene as
                // present or still loading. Only the BigCard pattern is checked there.
                return null;
            }

            string sceneName = SceneName.GetName(pattern);

            if (sceneName != null)
            {
                if (DebugLog)
                {
                    string log = "Load Add : " + sceneName;

                    for (int i = 0; i < paramArray.Length; i++)
                    {
                        log = string.Concat(new object[] { log, "\nparam", i, "=", paramArray[i] });
                    }
                }

                // 引数をストックする
                if (paramArray.Length > 0)
                {
                    paramStocker[pattern] = paramArray;
                }

                fromSceneStocker[pattern] = fromScene;

                if (MonoBehaviourSingleton<ApplicationCore>.IsExist)
                {
                    // Same flow as ChangeScene, but the coroutine loads additively, so the scenes
                    // already loaded stay.
                    return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoWaitInAddictiveLoading(pattern, sceneName));
                }

                // Fallback with no ApplicationCore: an additive load with no guard, BGM handling
                // or broadcast.
                Application.LoadLevelAdditiveAsync(sceneName);
            }

            return null;
        }

        /// <summary>
        /// 全てのシーンを削除する
        /// </summary>
        public static Coroutine ResetScene(ScenePattern nextScene)
        {
            if (DebugLog)
            {
            }

            // A second reset while one is running returns null. The flag stays set across frames
            // until AddWorker sees a new worker named ApplicationCore.
            if (IsReseting)
            {
                if (DebugLog)
                {
                }

                return null;
            }

            IsReseting = true;

            AppUISystem.RemoveAllScenes();

            // Iterates a copy because DestroyImmediate runs each worker's OnDestroy at once, which
            // calls RemoveWorker and edits workerList.
            List<SceneWorker> tempList = GetWorkerList();

            foreach (SceneWorker sw in tempList)
            {
                if (sw == null)
                {
                    continue;
                }

                // Cameraがアタッチされたオブジェクトは一番最後に破棄するようにしないとImageEffectで落ちるバグがある
                if (sw.gameObject.name == "ApplicationCore")
                {
                    continue;
                }

                // Because IsReseting is already true, RemoveWorker adds nothing to the cleanup
                // wait list, but it still sends removal notices to the remaining workers.
                Object.DestroyImmediate(sw.gameObject);
            }

            foreach (SceneWorker sw in tempList)
            {
                if (sw == null)
                {
                    continue;
                }

                // Workers destroyed in the first pass compare equal to null through Unity's
                // operator and are skipped. This pass therefore only destroys what the first pass
                // left, which is the object named ApplicationCore.
                if (!sw)
                {
                    continue;
                }

                Object.DestroyImmediate(sw.gameObject);
            }

            // Drops any entry still registered. Arguments, cached loads and the cleanup wait list
            // are cleared too, while fromSceneStocker keeps its entries.
            workerList.Clear();

            paramStocker.Clear();
            loadingSceneList.Clear();
            removedWorkerWaitList.Clear();

            // 最初のシーンだけ作る
            ChangeScene(ScenePattern.ApplicationCore);

            UIDrawCall.ReleaseInactive();
            Resources.UnloadUnusedAssets();

            // Returns AddScene's Coroutine for nextScene. That is null when the pattern has no
            // scene name, when IsExistWorker reports it present, or when the fallback path ran.
            return AddScene(nextScene);
        }

        /// <summary>
        /// 管理リストにシーンを追加する
        /// </summary>
        /// <param name="worker"></param>
        public static void AddWorker(SceneWorker worker)
        {
            if (DebugLog)
            {
            }

            // The snapshot is taken before adding, so the new worker is not told about itself.
            // Each earlier worker gets one OnAddedWorker call a frame later.
            List<SceneWorker> tempList = new List<SceneWorker>(workerList);

            workerList.Add(worker);

            BroadcastAddedWorker(worker, tempList);
            // Registering a BigCard worker drops its cached AsyncOperation, so from then on
            // IsExistWorker relies on FindWorker alone.
            ReleaseCaChe(worker);

            if (IsReseting)
            {
                // ApplicationCoreが作られ直したということは初期化が終わったということ
                if (worker.gameObject.name == "ApplicationCore")
                {
                    IsReseting = false;

                    if (DebugLog)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// 管理リストからシーンを削除する
        /// </summary>
        /// <param name="worker"></param>
        public static void RemoveWorker(SceneWorker worker)
        {
            if (DebugLog)
            {
            }

            // Remove does nothing when the worker is not in the list.
            workerList.Remove(worker);

            // During a reset nothing is queued; ResetScene clears the wait list and unloads assets
            // itself.
            if (!IsReseting)
            {
                removedWorkerWaitList.Add(new RemovedWorker(worker));

                // The cleanup coroutine starts only when the list goes from empty to one entry.
                // While it runs, it also drains entries added later.
                if (removedWorkerWaitList.Count == 1 && MonoBehaviourSingleton<ApplicationCore>.IsExist)
                {
                    MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoCleanUpAfterDestroy());
                }
            }

            // The broadcast runs after the removal, so the removed worker is not notified about
            // itself.
            BroadcastRemovedWorker(worker);
        }

        /// <summary>
        /// リムーブ対象から削除されるのを待って後片付けする
        /// </summary>
        /// <returns></returns>
        private static IEnumerator CoCleanUpAfterDestroy()
        {
            // 1フレーム待つ
            yield return null;

            List<RemovedWorker> tempList = new List<RemovedWorker>();

            // Each frame drops the entries whose GameObject Unity reports destroyed. Destroy
            // completes at the end of a frame, so an entry may stay for one or more passes.
            while (removedWorkerWaitList.Count > 0)
            {
                // 破棄されているWorkerを検索
                foreach (RemovedWorker removedWorker in removedWorkerWaitList)
                {
                    if (!removedWorker.worker)
                    {
                        tempList.Add(removedWorker);
                    }
                }

                // リストから削除する
                foreach (RemovedWorker removedWorker in tempList)
                {
                    removedWorkerWaitList.Remove(removedWorker);
                }

                tempList.Clear();

                // 1フレーム待つ
                yield return null;
            }

            // Runs only once every queued worker object is gone, so the assets those scenes held
            // can be unloaded in one go.
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 全てのワーカーに「増えたよ」と通知する
        /// </summary>
        /// <param name="currentList"></param>
        private static void BroadcastAddedWorker(SceneWorker AddedWorker, List<SceneWorker> currentList)
        {
            foreach (SceneWorker sw in currentList)
            {
                // The pair carries target and subject into the coroutine: the worker at index 0 is
                // told about the worker at index 1.
                SceneWorker[] workers = new SceneWorker[] { sw, AddedWorker };

                if (sw == null)
                {
                    continue;
                }

                // Started on the target worker itself, so the notice is lost if that worker is
                // destroyed before the frame passes.
                sw.StartCoroutine(CoNotifyAddedWorker(workers));
            }
        }

        /// <summary>
        /// 全てのワーカーに「減ったよ」と通知する
        /// </summary>
        /// <param name="RemovedWorker"></param>
        private static void BroadcastRemovedWorker(SceneWorker RemovedWorker)
        {
            List<SceneWorker> currentList = new List<SceneWorker>(workerList);

            foreach (SceneWorker sw in currentList)
            {
                SceneWorker[] workers = new SceneWorker[] { sw, RemovedWorker };

                if (sw == null)
                {
                    continue;
                }

                sw.StartCoroutine(CoNotifyRemovedWorker(workers));
            }
        }

        /// <summary>
        /// 追加通知を発行する　
        /// </summary>
        /// <param name="workers"></param>
        /// <returns></returns>
        private static IEnumerator CoNotifyAddedWorker(SceneWorker[] workers)
        {
            // 他のLateUpdateとの兼ね合いで1frame待つ
            yield return 0;

            SceneWorker notifyTarget = workers[0];
            SceneWorker addedWorker = workers[1];

            // Runs one frame after the add; by then the added worker may already be destroyed, and
            // it is passed as it is.
            notifyTarget.OnAddedWorker(addedWorker);
        }

        /// <summary>
        /// 削除通知を発行する
        /// </summary>
        /// <param name="workers"></param>
        private static IEnumerator CoNotifyRemovedWorker(SceneWorker[] workers)
        {
            // 他のLateUpdateとの兼ね合いで1frame待つ
            yield return 0;

            SceneWorker notifyTarget = workers[0];
            SceneWorker removedWorker = workers[1];

            notifyTarget.OnRemovedWorker(removedWorker);
        }

        /// <summary>
        /// シーンのリストを取得する
        /// </summary>
        /// <returns></returns>
        public static List<SceneWorker> GetWorkerList()
        {
            // Returns a copy, so callers may destroy workers while iterating it.
            return new List<SceneWorker>(workerList);
        }

        /// <summary>
        /// 指定したタイプのシーンを検索する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static T FindWorker<T>() where T : SceneWorker
        {
            // Returns the first registered match in registration order. Subclasses of T match too.
            foreach (SceneWorker sw in workerList)
            {
                if (sw is T)
                {
                    return sw as T;
                }
            }

            return null;
        }

        /// <summary>
        /// 指定したタイプのシーンを終了する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static void TerminateWorker<T>() where T : SceneWorker
        {
            T worker = FindWorker<T>();

            if (worker != null)
            {
                // Only the first match is terminated.
                worker.TerminateScene();
            }
        }

        /// <summary>
        /// シーン遷移時に渡されたパラメータを取得する
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static object[] GetParameter(ScenePattern pattern)
        {
            object[] param;

            // 初回ならストックから取ってストックから破棄
            if (paramStocker.TryGetValue(pattern, out param))
            {
                // Arguments are handed out once. A second call for the same pattern returns null
                // until new arguments are stored.
                paramStocker.Remove(pattern);

                return param;
            }

            return null;
        }

        /// <summary>
        /// 遷移元のシーンを取得する
        /// 取得時にストックから破棄されることはない
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static ScenePattern GetSceneCaller(ScenePattern pattern)
        {
            ScenePattern ret;

            if (fromSceneStocker.TryGetValue(pattern, out ret))
            {
                return ret;
            }

            // Also Unknown when the pattern was never loaded through ChangeScene or AddScene.
            return ScenePattern.Unknown;
        }

        /// <summary>
        /// 指定したシーンのアクティブ状態を切り替える
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="active"></param>
        public static void ChangeActiveWorker<T>(bool active) where T : SceneWorker
        {
            T worker = FindWorker<T>();

            // A missing worker or a missing Root makes this a no-op.
            if (worker != null && worker.Root != null)
            {
                NGUITools.SetActive(worker.Root.gameObject, active);
            }
        }

        /// <summary>
        /// 生成前シーンがすでに存在しているか
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static bool IsExistWorker(ScenePattern pattern)
        {
            switch (pattern)
            {
                case ScenePattern.BigCard:
                    {
                        // Counts as present when a BigCard worker is registered, or when a cached
                        // load exists with progress at most 0.9. Progress reaches 1 when the
                        // operation is done, so a finished load whose worker has not registered
                        // yet no longer blocks.
                        if (FindWorker<BigCardSceneWorker>())
                        {
                            return true;
                        }
                        else if (loadingSceneList.ContainsKey(pattern) && loadingSceneList[pattern].progress <= 0.9f)
                        {
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// AsyncOperation保存
        /// </summary>
        /// <param name="pattern"></param>
        private static void CacheAsyncOperation(ScenePattern pattern, AsyncOperation ao)
        {
            switch (pattern)
            {
                case ScenePattern.BigCard:
                    {
                        // Only BigCard loads are cached; every other pattern is ignored here.
                        loadingSceneList[pattern] = ao;
                    }
                    break;

            }
        }

        /// <summary>
        /// AsyncOperation解放
        /// </summary>
        /// <param name="worker"></param>
        private static void ReleaseCaChe(SceneWorker worker)
        {
            if (worker is BigCardSceneWorker)
            {
                loadingSceneList.Remove(ScenePattern.BigCard);
            }
        }

        /// <summary>
        /// AsyncOperationを待つワーカー
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static IEnumerator CoWaitInAddictiveLoading(ScenePattern pattern, string name)
        {
            // The loading display and the input guard stay on until the end of this coroutine,
            // which is what lets the ChangeScene caller wait on one Coroutine for the whole
            // switch.
            MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);

            // 入力を受け付けないようにしておく
            WindowManager.InputGuard(WindowManager.InputGuardType.Scene, true);

            // シーン切り替え開始を通知する
            MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitchStart(pattern);

            // The scene load starts only after BgmSelector stops reporting that it is loading.
            while (BgmSelector.IsLoading)
            {
                yield return null;
            }

            // The operation is stored right away so IsExistWorker can see the load while it is in
            // flight.
            AsyncOperation ao = Application.LoadLevelAdditiveAsync(name);

            // AsyncOperation保存
            CacheAsyncOperation(pattern, ao);

            // Polls once per frame until Unity reports the load finished.
            while (!ao.isDone)
            {
                yield return null;
            }

            // BGM再生要求後が指定されていない場合BGM再生要求
            if (!MonoBehaviourSingleton<BgmSelector>.Instance.IsLateStartBgm(pattern))
            {
                // When IsLateStartBgm is true for the pattern, this call is skipped and nothing in
                // this coroutine starts the BGM.
                MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(pattern);
            }

            // 入力を受け付けるようにする
            WindowManager.InputGuard(WindowManager.InputGuardType.Scene, false);

            // シーン生成が終わった後にブロードキャスト
            BroadcastSceneLoaded(pattern);

            // Hides the display shown at the top, after input is released and the workers have
            // been told.
            MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
        }

        /// <summary>
        /// LoadLevelAsyncを待つワーカー
        /// </summary>
        /// <param name="pattern"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static IEnumerator CoWaitInLoading(ScenePattern pattern, string name)
        {

            // Same sequence as CoWaitInAddictiveLoading, except the load replaces the current
            // scene instead of adding to it.
            MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);

            // 入力を受け付けないようにしておく
            WindowManager.InputGuard(WindowManager.InputGuardType.Scene, true);

            // シーン切り替え開始を通知する
            MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitchStart(pattern);

            while (BgmSelector.IsLoading)
            {
                yield return null;
            }

            // Replacing the scene destroys objects not kept with DontDestroyOnLoad, and their
            // OnDestroy removes them from the registry.
            AsyncOperation ao = Application.LoadLevelAsync(name);

            // AsyncOperation保存
            CacheAsyncOperation(pattern, ao);

            while (!ao.isDone)
            {
                yield return null;
            }

            // BGM再生要求後が指定されていない場合BGM再生要求
            if (!MonoBehaviourSingleton<BgmSelector>.Instance.IsLateStartBgm(pattern))
            {
                MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(pattern);
            }

            // 入力を受け付けるようにする
            WindowManager.InputGuard(WindowManager.InputGuardType.Scene, false);

            // シーン生成が終わった後にブロードキャスト
            BroadcastSceneLoaded(pattern);

            // Hides the display shown at the top once the broadcast has gone out.
            MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
        }

        /// <summary>
        /// シーンのロードが終了したときに、自身の子供にメッセージをブロードキャストするための処理
        /// </summary>
        /// <param name="pattern"></param>
        private static void BroadcastSceneLoaded(ScenePattern pattern)
        {
            foreach (SceneWorker sw in workerList)
            {
                if (sw)
                {
                    // このタイミングでブロードキャストしないと、シーン生成時に不要なtouchを反応させてしまう
                    sw.BroadcastMessage("OnSceneLoaded", pattern, SendMessageOptions.DontRequireReceiver);

                    // Root is messaged separately because it may sit outside the worker's own
                    // hierarchy. If Root is a child of the worker, its receivers get the message
                    // from both calls.
                    if (sw.Root)
                    {
                        sw.Root.BroadcastMessage("OnSceneLoaded", pattern, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    // 各シーンの振る舞いを管理するクラス
    public class SceneWorker : UIElement
    {
        /// <summary>
        /// シーンのMono階層
        /// </summary>
        public UIRoot Root;

        /// <summary>
        /// テスト用ブートかどうか
        /// </summary>
        protected bool isPreview = false;

        /// <summary>
        /// ブートしたシーン
        /// </summary>
        public static SceneWorker booter = null;

        /// <summary>
        /// アプリケーション終了中フラグ
        /// </summary>
        protected bool isApplicationQuit = false;

        /// <summary>
        /// 破棄されているかどうか
        /// </summary>
        protected bool isDestroiedFlag = false;

        /// <summary>
        /// 起動時処理
        /// </summary>
        public override void Awake()
        {
            // Set before the base Awake runs, so the base sees the value already in place.
            AutoAllowInput = false;

            //既定のAwakeを実行
            base.Awake();

            // No object named ApplicationCore means this scene was opened on its own. It then
            // loads ApplicationCore additively and marks itself as booter in preview mode.
            if (!GameObject.Find("ApplicationCore"))
            {
                SceneManager.AddScene(ScenePattern.ApplicationCore);

                booter = this;
                isPreview = true;
            }

            // マネージャーリストに追加する
            SceneManager.AddWorker(this);
        }

        /// <summary>
        /// 破棄時処理
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            // Mono階層が残っていたら削除しておく
            if (Root && Root.gameObject)
            {
                // Root is destroyed with the worker because it may be a separate object that would
                // otherwise outlive it.
                GameObject.Destroy(Root.gameObject);
            }

            // マネージャーリストから削除する
            if (!isApplicationQuit)
            {
                // Skipped while quitting; OnApplicationQuit runs before OnDestroy then, so the
                // registry is left as it is.
                SceneManager.RemoveWorker(this);
            }

            // ブート解除
            if (booter == this)
            {
                // Clears booter only when this worker is the one that booted.
                booter = null;
            }

            // Set last, so IsDestroied reports true for code that runs after OnDestroy.
            isDestroiedFlag = true;
        }

        /// <summary>
        /// シーン終了通知
        /// </summary>
        public virtual void OnApplicationQuit()
        {
            isApplicationQuit = true;
        }

        /// <summary>
        /// ワーカー追加通知
        /// </summary>
        /// <param name="addedWorker"></param>
        public virtual void OnAddedWorker(SceneWorker addedWorker)
        {
        }

        /// <summary>
        /// ワーカー削除通知
        /// </summary>
        /// <param name="removedWorker"></param>
        public virtual void OnRemovedWorker(SceneWorker removedWorker)
        {
        }

        /// <summary>
        /// シーンを削除する
        /// </summary>
        public virtual void TerminateScene()
        {
            // 子階層が残っていたら削除しておく
            if (Root && Root.gameObject)
            {
                // Destroy is deferred to the end of the frame, so OnDestroy and RemoveWorker run
                // then, not inside this call.
                GameObject.Destroy(Root.gameObject);
            }

            // シーンを終了する
            GameObject.Destroy(this.gameObject);
        }

        protected override void OnAllowInput()
        {
            //後処理無し
        }

        protected override void OnDisallowInput()
        {
            //後処理無し
        }

        /// <summary>
        /// 破棄されているかどうか
        /// </summary>
        /// <returns></returns>
        public override bool IsDestroied()
        {
            // True when either the base check or this worker's OnDestroy has marked it.
            return base.IsDestroied() || isDestroiedFlag;
        }

        /// <summary>
        /// 非同期アセットロードの完了を待ってから表示する
        /// </summary>
        protected Coroutine WaitForLoadAsset()
        {
            // The returned Coroutine lets a subclass yield until the panel becomes visible again.
            return StartCoroutine(CoWaitForLoadAsset());
        }

        /// <summary>
        /// 最初にRootを非表示にしておく
        /// </summary>
        protected void HideRootFirst()
        {
            if (!Root)
            {
                return;
            }

            UIPanel panel = Root.GetComponent<UIPanel>();

            if (!panel)
            {
                return;
            }

            // Alpha 0 only hides the panel. CoWaitForLoadAsset sets it back to 1 once atlas
            // loading ends.
            panel.alpha = 0;
        }

        /// <summary>
        /// 非同期アセットロードの完了を待ってから表示する
        /// </summary>
        protected IEnumerator CoWaitForLoadAsset()
        {
            // シーンにAtlasがない可能性を考慮する
            if (!Root)
            {
                yield break;
            }

            UIPanel panel = Root.GetComponent<UIPanel>();

            if (!panel)
            {
                yield break;
            }

            // Without Root or a UIPanel, the coroutine ends at once and alpha is left untouched.
            panel.alpha = 0;

            // Atlas読み込みが終わるまで待つ
            while (AtlasManager.IsLoading)
            {
                yield return null;
            }

            // Restored only after AtlasManager stops reporting loading, checked once per frame.
            panel.alpha = 1;
        }

        /// <summary>
        /// 親階層も含めて削除する
        /// </summary>
        protected void TerminateSceneWorker()
        {
            // A top-level worker terminates itself and its Root. A child worker destroys its
            // parent, which also takes this worker with it.
            if (this.transform.parent == null)
            {
                TerminateScene();
            }
            else
            {
                // 親も削除する
                GameObject.Destroy(this.transform.parent.gameObject);
            }
        }

        /// <summary>
        /// シーン読み込み時に破棄されないようにする
        /// </summary>
        /// <param name="worker"></param>
        protected void DontDestroySceneWorker(SceneWorker worker)
        {
            if (worker.transform.parent == null)
            {
                // DontDestroyOnLoad works on root objects, so a top-level worker keeps both itself
                // and its separate Root. A child worker keeps its parent and, with it, itself.
                GameObject.DontDestroyOnLoad(worker.gameObject);
                GameObject.DontDestroyOnLoad(worker.Root.gameObject);
            }
            else
            {
                GameObject.DontDestroyOnLoad(worker.transform.parent.gameObject);
            }
        }
    }
}
