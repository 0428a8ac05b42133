/*
 * Counts a remaining time down and writes it to one main label and a list of extra labels on every
 * frame. SetEndTime records a clock reading in startTime and the total span. Update then works out
 * the remaining time by subtracting the elapsed seconds. At zero or below it stops, shows zero and
 * invokes the finish callback. The clock is either the game-time source or the application clock,
 * chosen for each run by useGameTime. Clear resets callbacks, flags and the label list, and
 * SetEndTime calls it by default, so callbacks and extra labels must be registered after
 * SetEndTime.
 */
using System;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// CountDownTimer.
    /// </summary>
    public class CountDownTimer : MonoBehaviourExtends
    {
        /// <summary>
        /// カウントダウンのLabel.
        /// </summary>
        public UILabel labelCountDown;

        /// <summary>
        /// Extra labels get the plain time string and never go through the wildcard text; Clear
        /// replaces this list with an empty one.
        /// </summary>
        public List<UILabel> labelList = new List<UILabel>();

        /// <summary>
        /// ゲーム内の時間を使う。
        /// </summary>
        private bool useGameTime = true;

        /// <summary>
        /// 終了時刻.
        /// </summary>
        private TimeSpan timeSpanEnd;

        /// <summary>
        /// タイマー起動時刻.
        /// </summary>
        private int startTime;

        /// <summary>
        /// 現在のカウンタの残り時間.
        /// </summary>
        public TimeSpan span;

        /// <summary>
        /// 最後に通過した時
        /// </summary>
        private int _lastHour;

        /// <summary>
        /// 0分になった時に呼ばれるコールバック .
        /// </summary>
        private Action zeroMinCallback;

        /// <summary>
        /// カウントダウン終了時のコールバック
        /// </summary>
        private Action callback;

        /// <summary>
        /// 動作中のフラグ.
        /// </summary>
        private bool _isRunning;

        /// <summary>
        /// 再実行フラグ.
        /// </summary>
        private bool isRepeat;

        /// <summary>
        /// ワイルドカード文字列
        /// </summary>
        private TextWildCard wildCard;

        /// <summary>
        /// 特定文字変換用フラグ.
        /// </summary>
        private bool IsWildCard;

        /// <summary>
        /// ワイルドカードに渡すID
        /// </summary>
        private string textId = string.Empty;

        /// <summary>
        ///  Hide seconds
        /// </summary>
        [NonSerialized]
        public bool noUseSeconds = false;

        /// <summary>
        /// 初回起動時処理.
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// 更新処理.
        /// </summary>
        private void Update()
        {
            if (this == null)
            {
                return;
            }

            // A nonzero startTime is what marks the timer as set; timeout, Clear, OnDestroy and
            // ForcedTermination put it back to zero, after which every frame skips all work.
            if (startTime > 0) // Timer Set
            {
                // Refreshes the public span field each frame so other code can read the remaining
                // time without recomputing it.
                span = getCurrentTimeSpan();
                if (labelCountDown != null)
                {
                    labelCountDown.text = GetCountDownWildCard(TimeUtility.TimeSpanToStr(span, false, false, noUseSeconds));
                }

                foreach(var label in labelList)
                {
                    if (label != null)
                    {
                        label.text = TimeUtility.TimeSpanToStr(span, false, false, noUseSeconds);
                    }
                }

                // A late frame can push the remaining time below zero, so it is clamped to zero
                // and the labels are written again with the zero string.
                if (span <= TimeSpan.Zero) // Timer End
                { // タイムアップ
                    span = TimeSpan.Zero;
                    startTime = 0;
                    _isRunning = false;

                    if (labelCountDown != null)
                    {
                        labelCountDown.text = GetCountDownWildCard(TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, noUseSeconds));

                    }

                    foreach (var label in labelList)
                    {
                        if (label != null)
                        {
                            label.text = TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, noUseSeconds);
                        }
                    }

                    if (callback != null)
                    {
                        callback();
                        // Without repeat, Clear drops both callbacks and the label list. With
                        // repeat they are kept, but startTime is already zero, so counting resumes
                        // only after another SetEndTime call, such as one with clearCallback
                        // false.
                        if (!this.isRepeat)
                        {
                            this.Clear();
                        }
                    }
                }
                else if (span.Hours != this._lastHour)
                {
                    // Hours Update
                    this._lastHour = span.Hours;
                    // Fires whenever the hours component (0 to 23, not TotalHours) changes, so
                    // going from 2:00:01 to 1:59:59 triggers it; it also fires on the first frame
                    // of a run, because _lastHour starts at -1.
                    if (zeroMinCallback != null)
                    {
                        zeroMinCallback();
                    }
                }
            }
        }

        /// <summary>
        /// Callbackリセット.
        /// </summary>
        private void OnDestroy()
        {
            // Zeroing startTime stops the Update work, and dropping the finish callback keeps it
            // from running after destruction; zeroMinCallback is left as it is.
            this.startTime = 0;
            this.callback = null;
        }

        /// <summary>
        /// 終了時刻を指定する.
        /// </summary>
        /// <param name='restTime'> 残り時間(TimeSpanのtoString形式). </param>
        public void SetEndTime(String restTime, bool isRepeat = false, bool useGameTime = true, bool clearCallback = true)
        {
            // Accepts "h:m:s", "m:s" or plain seconds, and a field may exceed 59, so "90" becomes
            // 0:01:30 and "1:75:00" becomes 2:15:00; four or more parts give a zero span, which
            // leaves the counter stopped.
            String[] array = restTime.Split(':');
            try
            {
                TimeSpan span = TimeSpan.Zero;
                if (array.Length == 3)
                {
                    span = new TimeSpan(int.Parse(array[0]), int.Parse(array[1]), int.Parse(array[2]));
                }
                else if (array.Length == 2)
                {
                    span = new TimeSpan(0, int.Parse(array[0]), int.Parse(array[1]));

                }
                else if (array.Length == 1)
                {
                    span = new TimeSpan(0, 0, int.Parse(array[0]));
                }
                else
                {
                    span = new TimeSpan(0, 0, 0);
                }
                this.SetEndTime(span, isRepeat, useGameTime, clearCallback);

            }
            catch (Exception)
            {
                // A non-numeric or out-of-range part lands here; only the main label is set, while
                // the extra labels, callbacks and timer state stay as they were.
                if (labelCountDown != null)
                {
                    labelCountDown.text = GetCountDownWildCard(TimeSpan.Zero.ToString());
                }
            }
        }

        /// <summary>
        /// 終了時刻を指定する.
        /// </summary>
        /// <param name='span'> 残りの時間. </param>
        /// <param name='isRepeat'> 再度実行するかどうか. </param>
        public void SetEndTime(TimeSpan span, bool isRepeat = false, bool useGameTime = true, bool clearCallback = true)
        {
            // Clearing first makes a restart discard the callbacks and extra labels set before
            // this call; pass false to keep them.
            if (clearCallback)
            {
                this.Clear();
            }
            this.isRepeat = isRepeat;
            this.useGameTime = useGameTime;
            timeSpanEnd = span;
            // A zero or negative span never starts counting: the labels show zero and, unlike a
            // timeout, no callback runs.
            if (timeSpanEnd <= TimeSpan.Zero)
            {// カウンタ停止
                if (labelCountDown != null)
                {
                    labelCountDown.text = GetCountDownWildCard(TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, noUseSeconds));
                }
                foreach (var label in labelList)
                {
                    if (label == null)
                        continue;
                    label.text = TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, noUseSeconds);
                }
            }
            else
            {// カウンタ起動
                // Hours of a positive span is never -1, so the hourly callback fires on the first
                // Update of the run.
                this._lastHour = -1;
                // This reading and the one in getCurrentTimeSpan both follow useGameTime, so a run
                // never mixes the two clocks; both are cut to whole seconds.
                this.startTime = useGameTime ? (int)VariableSpeedTime.HomeTownTimer() : (int)ApplicationCore.SinceStartup;
                this._isRunning = true;


            }
        }

        /// <summary>
        /// Parametatrize label.
        /// </summary>
        /// <param name='label'> カウンタ表示用Label</param>
        public void AddLabelList(UILabel label)
        {
            // Adds the label only once, then prunes every entry that compares equal to null,
            // including a null that was just added.
            if (!labelList.Exists(x => x == label))
            {
                labelList.Add(label);
            }

            labelList.RemoveAll(x => x == null);
        }

        /// <summary>
        /// ゼロになった時に呼ばれるCallback
        /// </summary>
        /// <param name='callback'> Callback Function wuth No Arguments </param>
        public void SetFinishCallback(Action callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// 残り時間の「時」が変わった時に呼ばれるCallback.
        /// </summary>
        /// <param name='callback'> Callback Function with No Arguments </param>
        public void SetZeroMinCallback(Action callback)
        {
            this.zeroMinCallback = callback;
        }

        /// <summary>
        /// 時間表示文字列を返す.
        /// </summary>
        /// <returns> 時間表示文字列 </returns>
        public string GetTimeString()
        {
            if (labelCountDown != null)
            {
                return labelCountDown.text;
            }
            // Without a main label it falls back to the span's default TimeSpan format; a zero
            // span gives an empty string.
            if (span != default(TimeSpan))
            {
                return span.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 動作状態を初期化する.
        /// </summary>
        public void Clear()
        {
            // Resets every run field except span, timeSpanEnd and the wildcard settings;
            // useGameTime goes back to true.
            this.callback = null;
            this.zeroMinCallback = null;
            this._lastHour = 0;

            this.startTime = 0;
            this._isRunning = false;
            this.isRepeat = false;
            this.useGameTime = true;
            this.labelList = new List<UILabel>();
        }

        /// <summary>
        /// 残り時間を返す.
        /// </summary>
        /// <returns> TimeSpan </returns>
        public TimeSpan GetTimeSpan()
        {
            return this.getCurrentTimeSpan();
        }

        /// <summary>
        /// 動作中かどうか.
        /// </summary>
        /// <value> 動作中かどうか. </value>
        public bool IsRunning
        {
            get
            {
                return this._isRunning;
            }
        }

        /// <summary>
        /// Get the remaining time span.
        /// </summary>
        /// <returns> Remaining TimeSpan </returns>
        private TimeSpan getCurrentTimeSpan()
        {
            // Remaining time is the set span minus the whole seconds elapsed on the chosen clock:
            // timeSpanEnd 0:10:00, startTime 500 and a reading of 560 give 60 seconds elapsed and
            // 0:09:00 left.
            int currentTime =  useGameTime ? (int)VariableSpeedTime.HomeTownTimer() : (int)ApplicationCore.SinceStartup;
            TimeSpan subtract = TimeSpan.FromSeconds(currentTime - startTime);// 経過時間.
            TimeSpan ret = timeSpanEnd - subtract; // 残り時間.
            return ret;
        }

        /// <summary>
        /// Force to terminate counting.
        /// </summary>
        public void ForcedTermination()
        {
            // Ends the count at once and follows the same path as a natural timeout, including
            // showing zero.
            startTime = 0;
            _isRunning = false;
            span = TimeSpan.Zero;
            if (labelCountDown != null)
            {
                labelCountDown.text = GetCountDownWildCard(TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, noUseSeconds));
            }
            foreach (var label in labelList)
            {
                if (label == null)
                    continue;
                label.text = TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, noUseSeconds);
            }

            // The finish callback runs even though time did not run out, and without repeat Clear
            // follows, as in Update.
            if (callback != null)
            {
                callback();
                if (!isRepeat)
                {
                    Clear();
                }
            }
        }

        /// <summary>
        /// Turns on wildcard formatting for the main label only; neither Clear nor anything else
        /// here turns it off.
        /// </summary>
        public void SetCountDownWildCard(string id, TextWildCard wild)
        {
            textId = id;
            wildCard = wild;
            IsWildCard = true;
        }

        /// <summary>
        /// ワイルドカードを適用した時間表示文字列を返す.
        /// </summary>
        /// <returns> 表示文字列 </returns>
        private string GetCountDownWildCard(string time)
        {
            // Without wildcard mode, or with an empty id, the time string is shown as given.
            if (!IsWildCard || textId == string.Empty)
                return time;
            // In wildcard mode, the string TimeSpanToStr gives for zero becomes an empty label, so
            // the main label goes blank at timeout instead of showing zero.
            if (time == TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, noUseSeconds))
                return string.Empty;
            // Hands GetText the stored id with the time as the value for the stored wildcard key.
            return GetText(textId, new Dictionary<TextWildCard, string>()
            {
                {wildCard,time}
            });        
        }
    }
}
