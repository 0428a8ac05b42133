/*
 * Drives the Animator's look-at IK toward a target given through IBaseballLookTarget, fading the
 * look weight in and out over time. SetLookAt starts a fade-in from zero. Update raises or lowers
 * currentWeight each frame according to the state. OnAnimatorIK sends the target position and
 * weights to the Animator during the IK pass. ResetLookAt either stops the look at once or
 * switches to End, so Update fades it out and then returns to Idle.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// 視線コントロールクラス
    /// </summary>
    public class BaseballLookController : MonoBehaviour
    {
        /// <summary>
        /// 視線の状態
        /// </summary>
        public enum State
        {
            Invalid = -1,
            Idle,
            LookAt,
            End
        }

        /// <summary>
        /// ウエイトパラメータ
        /// </summary>
        [System.Serializable]
        public class WeightParameter
        {
            /// <summary>
            /// Ceiling for currentWeight during LookAt; it never reaches the Animator itself, since
            /// only currentWeight is sent.
            /// </summary>
            public float weight;
            public float bodyWeight;
            public float headWeight;
            public float eyesWeight;
            public float clampWeight;

            public WeightParameter()
            {
                weight = 0.8f;
                bodyWeight = 0.2f;
                headWeight = 1.0f;
                eyesWeight = 0.0f;
                clampWeight = 0.5f;
            }
        }

        /// <summary>
        /// 現在の状態
        /// </summary>
        State currentState;

        /// <summary>
        /// 状態取得
        /// </summary>
        public State CurrentState { get { return currentState; } }
        /// <summary>
        /// 視線の対象
        /// </summary>
        IBaseballLookTarget targetObj;
        /// <summary>
        /// ウエイトパラメータ
        /// </summary>
        WeightParameter weightParameter = new WeightParameter();
        /// <summary>
        /// アニメーター
        /// </summary>
        Animator animator;
        /// <summary>
        /// 現在のウエイト
        /// </summary>
        float currentWeight;

        /// <summary>
        /// Start
        /// </summary>
        void Start()
        {
            animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
            // Weight changes by 1.0 per unit of Yto3Time.deltaTime, so with the default 0.8
            // ceiling a look reaches full strength after about 0.8 s, and fading from there takes
            // about 0.8 s more.
            switch (currentState)
            {
                case State.Invalid:
                case State.Idle:
                    break;
                case State.LookAt:
                    currentWeight += 1.0f * Yto3Time.deltaTime;
                    currentWeight = Mathf.Min(currentWeight, weightParameter.weight);
                    break;
                case State.End:
                    currentWeight -= 1.0f * Yto3Time.deltaTime;
                    // The target is kept until the weight reaches zero, so the head keeps
                    // following it while fading; any negative overshoot is reset to 0.
                    if (currentWeight <= 0.0f)
                    {
                        targetObj = null;
                        currentWeight = 0.0f;
                        currentState = State.Idle;
                    }
                    break;
            }
        }

        /// <summary>
        /// OnAnimatorIKコールバック
        /// </summary>
        /// <param name="layerIndex">layer </param>
        void OnAnimatorIK(int layerIndex)
        {
            // End also passes this check, so a fading look keeps tracking its target until Update
            // sets Idle; a target whose activeLookTarget is false leaves IK untouched for this
            // pass.
            if (currentState != State.Idle && animator != null && targetObj != null)
            {
                if (targetObj.activeLookTarget)
                {
                    animator.SetLookAtPosition(targetObj.lookPosition);
                    animator.SetLookAtWeight(currentWeight,
                                       weightParameter.bodyWeight, weightParameter.headWeight, weightParameter.eyesWeight, weightParameter.clampWeight);
                }
            }
        }

        /// <summary>
        /// LookAtの登録
        /// </summary>
        public void SetLookAt(IBaseballLookTarget obj)
        {
            // Weight restarts at zero even while a look is running, so switching targets always
            // fades in again.
            targetObj = obj;
            currentState = State.LookAt;
            currentWeight = 0.0f;
        }

        /// <summary>
        /// LookAtのリセット
        /// </summary>
        /// <param name="interpolate">補間の有無</param>
        public void ResetLookAt(bool interpolate = true)
        {
            // Calling this with interpolation while Idle just returns to Idle on the next Update.
            if (interpolate == false)
            {
                targetObj = null;
                currentWeight = 0.0f;
                currentState = State.Idle;
            }
            else
            {
                currentState = State.End;
            }
        }

        /// <summary>
        /// ウエイトパラメーターのセット
        /// </summary>
        /// <param name="weight"></param>
        /// <param name="bodyWeight"></param>
        /// <param name="headWeight"></param>
        /// <param name="eyesWeight"></param>
        /// <param name="clampWeight"></param>
        public void SetWeightParameter(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
        {
            // If the new weight is below currentWeight during LookAt, the next Update lowers
            // currentWeight through Mathf.Min.
            weightParameter.weight = weight;
            weightParameter.bodyWeight = bodyWeight;
            weightParameter.headWeight = headWeight;
            weightParameter.eyesWeight = eyesWeight;
            weightParameter.clampWeight = clampWeight;
        }
    }
}
