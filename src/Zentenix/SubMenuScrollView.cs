/*
 * Turns this object around its Z axis like a drum, so that a row of child buttons scrolls
 * sideways, driven by drag events from child UIEventListeners and by the mouse wheel. Start
 * collects the listeners and buttons, sorts the buttons by angle, gives each one an angle range in
 * which it is shown, and derives the right-hand scroll limit. Each LateUpdate shows or hides
 * button contents for the current angle. While the view is open, it also applies wheel input,
 * reports both limits through callbacks and, once a drag or wheel pause ends, snaps to a multiple
 * of itemRotate clamped to 0..rightMaxRotate. Starting a new snap coroutine always stops the
 * previous one first, while the open and close animations drive TweenRotation components on each
 * button's parent with staggered delays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Linq;

namespace Zentenix
{
    public class SubMenuScrollView : MonoBehaviourExtends
    {
        /// <summary>
        /// Static, so it is shared by every instance; while false, LateUpdate still updates button
        /// visibility but skips wheel input, limit callbacks and snapping.
        /// </summary>
        public static bool IsOpenScrollView = false;

        //スクロールスピード
        public float SubMenuScrollSpeed = 0.1f;
        public float dampenStrength = 9f;

        /// <summary>
        /// Filled in Start, inactive children included; each listener gets the Drag and DragEnd
        /// handlers.
        /// </summary>
        public UIEventListener[] items;
        /// <summary>
        /// Sorted by descending parent angle in InitButtonsActiveRange; that order sets each
        /// button's index for ActiveRange and SetUpButtonsAnimation.
        /// </summary>
        public List<UIButton> buttons;

        /// <summary>
        /// Drag movement accumulated since the last snap; a nonzero value after DragEnd makes
        /// LateUpdate snap, and it is reset to 0 when the snap starts.
        /// </summary>
        float mScroll = 0f;

        bool isDragging = false;

        /// <summary>
        /// Key of the pair is the upper angle bound and Value the lower bound of the range in which
        /// that button's children stay active.
        /// </summary>
        Dictionary<GameObject, KeyValuePair<float, float>> ActiveRange;
        /// <summary>
        /// The running offset coroutine; it is stopped before any new one starts and set to null
        /// when it finishes.
        /// </summary>
        IEnumerator coroutine;

        /// <summary>
        /// Both callbacks receive true while the drum has not reached that limit.
        /// </summary>
        public Action<bool> isLeftLimitAction;
        public Action<bool> isRightLimitAction;

        //ホイール
        public float wheelCoefficient = 20;
        IEnumerator wheelWaitCoroutine;
        bool isWheel = false;
        /// <summary>
        /// Set to 0.2 seconds on every wheel tick and counted down in LateUpdate; the wheel snap
        /// waits until it drops below zero.
        /// </summary>
        float wheelEndTime;

        //アニメーションオブジェクトとアニメーションスピード
        int viewItemCount = 5;
        float itemRotate = 7.5f;
        float rightMaxRotate = 22.5f;
        float delay = 0.1f;
        float duration = 0.3f;
        /// <summary>
        /// Only z is used: it is the start angle of the close tweens, and multiplied by startIdx it
        /// is the start angle of the open tweens.
        /// </summary>
        Vector3 openStartPos = new Vector3(0, 0, -26);

        //Objectにくっつくからゲームオブジェクトを型で取得する
        static Func<Transform, GameObject> gsp = x => x.gameObject;

        /// <summary>
        /// InitButtonsManagemant must run before UpdateEventDelegate, because the latter reads
        /// buttons.Count to set rightMaxRotate.
        /// </summary>
        void Start()
        {
            items = GetComponentsInChildren<UIEventListener>(true);
            InitButtonsManagemant();
            UpdateEventDelegate();
        }

        

        void Update()
        {

        }

		void LateUpdate()
        {
            UpdateButtonsActive();

            //非表示の場合
            if (IsOpenScrollView == false)
            {
                float z = this.transform.localEulerAngles.z;
                if (z != 0) 
                {
				}    
                return;
            }


            // Wheel rotation is applied first so the angle read below already includes it.
            DrumUpdate();

            //座標取得
            var pos = this.transform.localEulerAngles.z;

            float newRot = GetZLocalRotation(pos);

            // With itemRotate 7.5 and rightMaxRotate 22.5, this reports true while newRot is below
            // 19.5.
            if (isRightLimitAction != null) isRightLimitAction(!(newRot >= rightMaxRotate - itemRotate * 0.4f));
            // Reports true once newRot is at least 7.5, one item away from the left end.
            if (isLeftLimitAction != null) isLeftLimitAction(!(newRot < itemRotate));

            //ドラッグ中は移動させない
            //止まってたら移動させない
            if ((isDragging == false))
            {
                //スクロール速度が残ってたら
                if (mScroll != 0f)
                {
                    // Past either end, the drum springs back to the nearest limit; otherwise it
                    // goes to the nearest item step.
                    if (newRot < 0)
                    {
                        if (coroutine != null) { StopCoroutine(coroutine); }
                        coroutine = CoOffsetAnimation(newRot, 0f);
                        StartCoroutine(coroutine);
                        mScroll = 0f;
                    }
                    else if (newRot > rightMaxRotate)
                    {
                        if (coroutine != null) { StopCoroutine(coroutine); }
                        coroutine = CoOffsetAnimation(newRot, rightMaxRotate);
                        StartCoroutine(coroutine);
                        mScroll = 0f;
                    } 
                    else
                    {
                        if (coroutine != null) { StopCoroutine(coroutine); }
						// Math.Round rounds midpoints to even: newRot 10 gives 1.33, rounded to 1,
						// so 7.5; newRot 18.75 gives 2.5, rounded to 2, so 15.
						float offset = (float)(Math.Round(newRot / itemRotate) * itemRotate);
						coroutine = CoOffsetAnimation(newRot, offset);
                        StartCoroutine(coroutine);
                        mScroll = 0f;
                    }
                }

                // Runs only after the wheel countdown has expired, so a burst of wheel ticks
                // produces a single snap at the end.
                if (isWheel && wheelEndTime < 0)
                {

                    if (newRot < 0)
                    {
                        if (coroutine != null) { StopCoroutine(coroutine); }
                        coroutine = CoOffsetAnimation(newRot, 0f);
                        StartCoroutine(coroutine);
                        isWheel = false;
                    }
                    else if (newRot > rightMaxRotate)
                    {
                        if (coroutine != null) { StopCoroutine(coroutine); }
                        coroutine = CoOffsetAnimation(newRot, rightMaxRotate);
                        StartCoroutine(coroutine);
                        isWheel = false;
                    }
                    else
                    {
                        if (coroutine != null) { StopCoroutine(coroutine); }
                        float offset = (float)(Math.Round(newRot / itemRotate) * itemRotate);
                        coroutine = CoOffsetAnimation(newRot, offset);
                        StartCoroutine(coroutine);
                        isWheel = false;
                    }
                }
            }


            //ホイール待機時間
            if (wheelEndTime > 0)
            {
                wheelEndTime -= Time.deltaTime;
            }
        }

        #region ドラム型回転
        void DrumUpdate()
        {
            // Returns without effect when the pointer is outside the UI, per UICamera.IsScreenOut.
            float wheel = Input.GetAxis("Mouse ScrollWheel");

            // SUBMENUの上にいるかの判定
            if (UICamera.IsScreenOut(true)) return;

            float addAngle = 0f;

            if (isDragging == false && wheel != 0)
            {
                isWheel = true;
                wheelEndTime = 0.2f;
                // A wheel axis value of 0.1 with wheelCoefficient 20 rotates the drum by 2
                // degrees.
                addAngle = wheel * wheelCoefficient;
                ChangeRotate(addAngle);


                //座標取得
                var pos = this.transform.localEulerAngles.z;

                float newRot = GetZLocalRotation(pos);



                if (coroutine != null) { StopCoroutine(coroutine); }
                float factor = wheel > 0 ? +1f : -1f;
                // Adds an extra half-item nudge (3.75 degrees) in the wheel direction; the snap in
                // LateUpdate replaces it once the countdown ends.
                coroutine = CoOffsetAnimation(newRot, newRot + itemRotate * 0.5f * factor);
                StartCoroutine(coroutine);

                return;
            }
        }
        #endregion

        void UpdateEventDelegate()
        {
            foreach (var item in items)
            {
                if (item == null) continue;
                // 横軸操作
                item.onDrag = Drag;
                // 横軸操作終了
                item.onDragEnd = DragEnd;

            }

            //現在「,」なしで右ボタンが何個あるか
            if (buttons.Count > viewItemCount)
            {
                // With 8 buttons and 5 visible, the drum can turn (8 - 5) * 7.5 = 22.5 degrees.
                rightMaxRotate = (buttons.Count - viewItemCount) * itemRotate;
            }
            else
            {
                // With five or fewer buttons there is almost no scroll room, only 1 degree.
                rightMaxRotate = 1;
            }
        }

        #region Drag実装
        /// <summary>
        /// The horizontal delta is negated and scaled, so a drag of 30 pixels to the right turns
        /// the drum by -3 degrees.
        /// </summary>
        void Drag(GameObject go, Vector2 delta)
        {
            // ドラッグ速度を変更するのに-1を掛けています
            var deltaX = (delta.x * SubMenuScrollSpeed * -1f);

            ChangeRotate(deltaX);

            // While this is set, LateUpdate does not snap; clearing isWheel drops any pending
            // wheel snap.
            isDragging = true;
            isWheel = false;


            // 動きを保存
            Scroll(deltaX);
        }

        void DragEnd(GameObject go)
        {
            // The next LateUpdate then sees the nonzero mScroll and starts the snap.
            isDragging = false;
        }

        /// <summary>
        /// 横方向のスクロールを登録
        /// </summary>
        void Scroll(float delta)
        {
            mScroll += delta;
        }
        #endregion

        #region コルーチン
        /// <summary>
        /// Tweens from start to end over 0.2 seconds and writes the value to Z every frame; a value
        /// that is not positive is stored as 360 plus the value, which is the same angle written in
        /// the 0..360 range.
        /// </summary>
        IEnumerator CoOffsetAnimation(float start, float end)
        {
            TweenValue tween = TweenValue.Begin(gameObject, start, end, 0.2f);
            while (tween.value != end)
            {
                var value = (tween.value > 0) ? tween.value : (360 + tween.value);

                var vec = new Vector3(0, 0, value);

                transform.localEulerAngles = vec;

                yield return null;
            }

            var restingAngle = (tween.value > 0) ? tween.value : (360 + tween.value);
            transform.localEulerAngles = new Vector3(0, 0, restingAngle);

            // Clears the handle so later callers know no offset animation is running.
            coroutine = null;
            yield break;
        }
        #endregion

        #region 回転させる
        void ChangeRotate(float zRotate)
        {
            transform.Rotate(0, 0, zRotate, Space.World);
        }
        #endregion

        /// <summary>
        /// Turns a 0..360 Euler angle into a signed one: 20 stays 20, 350 becomes -10, and 180
        /// becomes -180.
        /// </summary>
        float GetZLocalRotation(float angle)
        {
            float rot = 360f - angle;

            if (rot > angle)
            {
                rot = angle;
            }
            else
            {
                rot *= -1;
            }

            return rot;
        }

        #region ボタンアニメーション管理
        #region 初期化
        /// <summary>
        /// Removes TweenRotation components from direct children and from this object;
        /// SetUpButtonsAnimation later adds fresh ones where needed.
        /// </summary>
        void InitButtonsManagemant()
        {
            //SubMenuObject以下の全てのボタンをリストに突っ込む
            buttons = new List<UIButton>();
            buttons.AddRange(GetComponentsInChildren<UIButton>(true));


            InitButtonsActiveRange();


            //tweenを削除
            foreach (Transform tran in gameObject.transform)
            {
                var tw = tran.GetComponent<TweenRotation>();
                if (tw != null)
                {
                    Destroy(tw);
                }
            }

            foreach (var tw in this.GetComponents<TweenRotation>())
            {
                Destroy(tw);
            }
        }

        /// <summary>
        /// Button n gets a range from (n - 1 - viewItemCount) * itemRotate + 0.2 * itemRotate up to
        /// n * itemRotate, which is -36 to 7.5 for the first button and -21 to 22.5 for the third.
        /// </summary>
        void InitButtonsActiveRange()
        {
            //回転数で降順にソート
            buttons.Sort((x, y) =>
            {
                if (GetZLocalRotation(x.transform.parent.localEulerAngles.z) < GetZLocalRotation(y.transform.parent.localEulerAngles.z))
                {
                    return 1;
                }
                else if (GetZLocalRotation(x.transform.parent.localEulerAngles.z) > GetZLocalRotation(y.transform.parent.localEulerAngles.z))
                {
                    return -1;
                }
                return 0;
            });

            // ボタンのアクティブの範囲を決める
            ActiveRange = new Dictionary<GameObject, KeyValuePair<float, float>>();
            int itemIndex = 1;
            foreach (var button in buttons)
            {
                float min = 0f;
                float max = 0f;

                // 現在の回転位置
                min = ((itemIndex - 1f - viewItemCount) * itemRotate + itemRotate * 0.2f);
                max = (itemIndex * itemRotate);


                var kv = new KeyValuePair<float, float>(max, min);
                ActiveRange[button.gameObject] = kv;
                itemIndex++;


            }
        }
        #endregion

        #region ボタンOpen
        /// <summary>
        /// A button whose range excludes the current angle has all its descendants deactivated, and
        /// one inside the range has them activated; the button object itself is never toggled, and
        /// only objects whose state differs are changed.
        /// </summary>
        void UpdateButtonsActive()
        {
            // アクティブの範囲内にあるオブジェクトをアクティブにする
            foreach (var pair in ActiveRange)
            {
                float currentAngle = GetZLocalRotation(gameObject.transform.localEulerAngles.z);
                bool SetEnableFlag = (pair.Value.Key < currentAngle || pair.Value.Value > currentAngle) ? true : false;
                var enableObject = pair.Key.GetComponentsInChildren<Transform>(true).Where(x => x != pair.Key.transform).Select(x => x.gameObject);
                foreach (var o in enableObject)
                {
                    if (o.activeSelf == !SetEnableFlag)
                    { 
                        continue;
                    }

                    NGUITools.SetActive(o, !SetEnableFlag);
                }
            }
        }
        #endregion

        #region ボタンアニメーション
        //OPEN 0から少しずつ初めのボタンを右にずらして表示していく
        public IEnumerator OpenButtonsAnimation()
        {
            // Resets the drum to zero before the tweens are set up, so the open animation always
            // starts at the left end.
            transform.localEulerAngles = Vector3.zero;

            //初期化
            SetUpButtonsAnimation();

            yield return null;
        }


        //CLOSE&SELECT
        public IEnumerator CloseButtonsAnimation(Action action = null)
        {

            int startIdx = 1;

            //スクロールして選択している時は
            if (transform.localEulerAngles.z != 0)
            {
                // The index of the selected item comes from the current angle: at 15 degrees, 15 /
                // 7.5 = 2, so startIdx becomes 3.
                startIdx = (int)(transform.localEulerAngles.z / itemRotate);
                startIdx++;
            }
            SetUpButtonsAnimation(true, startIdx);

            yield return null;
            // The callback runs one frame after the tweens are configured, not after they finish.
            if (action != null) action.Call();
        }


        //Close二通り使うから色々と面倒
        public void SetUpButtonsAnimation(bool isClose = false, int startIdx = 1)
        {
            //書くボタンのTweenの値を入れていく

            int idx = 1;
            int count = 1;
            // Buttons up to this index get positive target angles and the rest get negative ones.
            int viewitemHalf = viewItemCount / 2;
            bool isEven = (viewItemCount % 2 == 0);


            foreach (var button in buttons)
            {


                Vector3 from = new Vector3(0, 0, openStartPos.z * startIdx);
                Vector3 to = new Vector3(0, 0, button.transform.parent.localRotation.z);

                //+
                if (idx <= viewitemHalf)
                {
                    // With 5 visible items, the target angles for indexes 1 to 6 are 15, 7.5, 0,
                    // -7.5, -15 and -22.5.
                    float angle = Math.Abs(itemRotate * (viewItemCount - viewitemHalf - idx));
                    to = new Vector3(0, 0, angle);
                }

                //-
                if (idx > viewitemHalf)
                {
                    float angle = Math.Abs(itemRotate * (viewItemCount - viewitemHalf - idx));
                    to = new Vector3(0, 0, -angle);
                }

                //----------

                float delayTime = 0f;
                // When closing, buttons before startIdx jump straight to their target, and the
                // rest animate from openStartPos.z with delays of 0, 0.1, 0.2 seconds and so on.
                if (isClose)
                {

                    from = new Vector3(0, 0, openStartPos.z);
                    if (startIdx > idx)
                    {
                        //停止ボタンの右
                        from = to;
                        button.transform.parent.localEulerAngles = to;
                        delayTime = 0;
                    }
                    else
                    {
                        delayTime = (count - 1) * delay;
                        count++;
                    }
                }
                else
                {

                    // When opening, buttons beyond the visible count are placed directly, and the
                    // visible ones are staggered by delay, up to 0.4 seconds for the fifth.
                    if (viewItemCount < idx || startIdx > idx)
                    {
                        from = to;
                        button.transform.parent.localEulerAngles = to;
                        delayTime = 0;
                    }
                    else
                    {
                        delayTime = (count - 1) * delay;
                        count++;
                    }
                }


                //----------

                TweenRotation r = button.transform.parent.gameObject.GetComponent<TweenRotation>();
                // Reuses an existing tween on the parent or adds one, so each parent holds a
                // single TweenRotation.
                if (r == null)
                {
                    r = button.transform.parent.gameObject.AddComponent<TweenRotation>();
                }
                r.to = to;
                r.from = from;
                r.tweenGroup = 1;

                //ここで待機できる
                r.delay = delayTime;

                //読み込み速度
                r.duration = duration;
                // Resetting to the beginning and zeroing the factor makes the tween restart from
                // its from angle after its delay.
                r.ResetToBeginning();
                r.tweenFactor = 0;
                idx++;
            }
        }

        #endregion
        #endregion
    }
}
