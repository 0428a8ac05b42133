/*
 * Notification carrying a stream, category, integer id, optional sender and parameter, plus a
 * SimpleTask that listeners can keep open. A new cue's task starts done; each StartTask adds a
 * worker and marks it pending, and it completes only when FinishTask has removed every worker,
 * taking the success flag and result from the last one. With and Sender return the same cue for
 * chaining, and CallBackTable maps ids to typed handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Zentenix
{
    /// <summary>
    /// 画面遷移やイベントの通知を行うキューです
    /// </summary>
    public partial class Cue
    {
        public enum Category
        {
            Data,           // 受けて::データ
            UI,             // 受けて::表示（即時反応）
        }

        public enum Stream
        {
            Undefined,          //!< 未定義
            Common,             //!< 共通
            MainMenu,           //!< メインメニュー
            TopBar,             //!< トップバー

            TownDraw,           //!< タウン描画

            /// <summary>
            /// The pinned values 5 and 22 equal the positions these members would get anyway;
            /// inserting a member above either one makes it share that number.
            /// </summary>
            HomeTownUI = 5,     //!< 本拠地ストリーム(UI)
            HomeTown,           //!< 本拠地ストリーム(データ)

            TeamOrganization,   //!< 組織
            Manager,            //!< マネージャー
            Pennant,            //!< ペナント
            TownType,           //!< 街の種類を増やす
            TeamColor,          //!< チームカラー
            Training,           //!< 練習場
            OriginalPlayer,     //!< オリジナル選手
            Sponsor,            //!< スポンサー
            LevelUp,            //!< レベルアップ
            GameResult,         //!< 試合結果確認
            Present,            //!< プレゼント
            ExciteMatch,        //!< 激突ペナントリーグ
            Medal,              //!< メダル
            ExciteMatchRanking, //!< 激突ペナントリーグ
            Quest,              //!< クエスト
            RandomOrganization = 22,    //!< ランダム組織
            MySet,              //!< マイセット
            EventLog,           //!< イベントログ
            StudyAbroad,        //!< 海外留学
            EventPlayer,        //!< イベント選手
            OwnerInformation,   //!< 情報の確認
            UniformLogoEdit,    //!< MyUni.ロゴ編集
            FanClub,            //!< チーム応援

            Tutorial,           //!< チュートリアル
            Scout,              //!< スカウト
            Friend,             //!< 友達
            Shop,               //!< ショップ
            BigCard,            //!< ビッグカード

            WebView,            //!< WebView　
        }

        #region Property

        /// <summary>
        /// 通知の作成者
        /// </summary>
        public MonoBehaviour sender { get; protected set; }
        /// <summary>
        /// ストリーム
        /// </summary>
        public Stream stream { get; protected set; }
        /// <summary>
        /// 通知の意図
        /// </summary>
        public Category category { get; protected set; }
        /// <summary>
        /// 番号
        /// </summary>
        public int id { get; protected set; }

        /// <summary>
        /// 追加データの標準パラメータ
        /// </summary>
        public System.Object parameter { get; protected set; }

        /// <summary>
        /// この通知により生成したタスク
        /// </summary>
        public SimpleTask task { get; protected set; }
        /// <summary>
        /// Workers that called StartTask and have not finished yet; null until the first StartTask.
        /// </summary>
        public List<MonoBehaviour> taskWorker { get; protected set; }

        #region devepp

        /// <summary>
        /// Subclasses override this to print the id by name; the base prints the number.
        /// </summary>
        protected virtual string idName
        {
            get
            {
                return id.ToString();
            }
        }

        #endregion 

        #endregion

        #region Methods

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Cue(MonoBehaviour sender, Stream stream, Category category, int id)
        {
            this.sender = sender;
            this.stream = stream;
            this.category = category;
            this.id = id;

            // The task starts done, so a cue on which no worker starts a task counts as finished
            // at once.
            task = new SimpleTask { IsDone = true, };
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Cue(Stream stream, Category category, int id)
        {
            this.stream = stream;
            this.category = category;
            this.id = id;

            task = new SimpleTask { IsDone = true, };
        }

        /// <summary>
        /// Stores the parameter on this cue and returns it, so calls can be chained.
        /// </summary>
        public Cue With(System.Object parameter)
        {
            this.parameter = parameter;
            return this;
        }

        public Cue Sender(MonoBehaviour sender)
        {
            this.sender = sender;
            return this;
        }

        public override string ToString()
        {
            return string.Format("stream={0} category={1} id={2} sender={3}", stream, category, idName, sender);
        }

        #endregion

        #region public static method

        /// <summary>
        /// The cast throws InvalidCastException when this cue is not a C.
        /// </summary>
        public void Execute<C>(Action<C> action) where C : Cue
        {
            action((C)this);
        }

        /// <summary>
        /// A null parameter with a value-type T throws on unboxing.
        /// </summary>
        public void Execute<C,T>(Action<C, T> action) where C : Cue
        {
            action((C)this, (T)parameter);
        }

        #endregion

        /// <summary>
        /// タスクあり
        /// </summary>
        public void StartTask(MonoBehaviour worker)
        {
            taskWorker = taskWorker ?? new List<MonoBehaviour>();
            taskWorker.Add(worker);

            // The same worker can be added twice, and Remove drops one occurrence per FinishTask,
            // so it must finish twice.
            task.IsDone = false;
        }

        /// <summary>
        /// タスク終了
        /// </summary>
        /// <param name="result">
        /// このタスクの結果
        /// </param>
        public void FinishTask(MonoBehaviour worker, bool isSuccess = true, System.Object result = null)
        {
            // NOTE : Yield中にキューが破棄されるとnull

            if(taskWorker != null)
            {
                // Only the last worker to finish sets IsError and Result; if A fails and then B
                // succeeds, IsError ends false. An unknown worker with an empty list still
                // rewrites the task, and with no StartTask ever called nothing happens.
                taskWorker.Remove(worker);
                if (taskWorker.Count == 0)
                {
                    task.IsError = !isSuccess;
                    task.IsDone = true;
                    task.Result = result;
                }
            }
        }

        /// <summary>
        /// コールバックテーブル
        /// Listenerでにキューのidからcallbackを呼び出したい場合使用
        /// </summary>
        /// <typeparam name="CUE">対象の通知</typeparam>
        public class CallBackTable<CUE> : System.Collections.IEnumerable where CUE : Cue
        {
            /// <summary>
            /// Values are Action&lt;CUE&gt; stored as object and cast back in Execute.
            /// </summary>
            Dictionary<int, System.Object> dict = new Dictionary<int, System.Object>();

            public void Add(IConvertible id, Action<CUE> action)
            {
                // Convert.ToInt32 lets an enum value and its number share a key; adding the same
                // id twice throws, and Add together with IEnumerable allows collection-initializer
                // syntax.
                dict.Add(Convert.ToInt32(id), action);
            }

            public void Execute(CUE cue)
            {
                System.Object obj;
                // Ids with no handler are ignored.
                if (dict.TryGetValue(cue.id, out obj))
                {
                    var a = obj as Action<CUE>;
                    a(cue);
                }
            }

            // for Linq execute

            public System.Collections.IEnumerator GetEnumerator()
            {
                // Yields the KeyValuePair<int, object> entries of the dictionary.
                return dict.GetEnumerator();
            }
        }
    }
}
