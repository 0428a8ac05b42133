/*
 * A base coach state with two paths chosen on entry. A third-base coach with the home-run touch
 * flag set is placed at a fixed spot and plays the home-run touch motion. When that motion ends,
 * the coach turns to a fixed angle, plays the first wait pose and matches its facing toward home.
 * Any other coach is pushed away from the batted-ball position, and first- and third-base coaches
 * turn toward their bases. phase tracks progress: 0 does nothing further, 1 waits for the touch
 * motion to end, and 2 is final.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// プレイを見守るコーチ.
    /// </summary>
    public class BaseballActionWatchPlayCoach : BaseballActionState
    {
        /// <summary>ハイタッチフラグ</summary>
        private bool hiTouch;

        /// <summary>
        /// フェーズ番号.
        /// </summary>
        private int phase;

        /// <summary>
        /// 打球にこれ以上近ければ、打球から離れる。
        /// </summary>
        private readonly float limitDistance = 5.0f;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionWatchPlayCoach()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // 最初のフェーズ
            this.phase = 0;

            // ホームランなら、特定の場所に配置する。
            if (this.Context.behavior.role == ConstBaseballScene.Role.Coach3rd
                && (BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_HOMERUN_TOUCH) != 0)
            {
                // ポジションの座標を更新
                this.Context.behavior.transform.position = new Vector3(18.6f, 0.02549821f, -18.8f);
                this.Context.behavior.transform.rotation = Quaternion.Euler(0.0f, 44.638f, 0.0f);

                // タッチを表すモーションへ
                this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_HR_TOUCH, 0.0f);
                // Phase 1 makes OnUpdate watch for the end of the touch motion.
                this.phase = 1;
            }
            else
            {
                // 打球から離れる。
                Vector3 targetPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
                // This is the flat offset from the batted ball to the coach; it is used for both
                // the distance test and the push direction.
                Vector3 toTargetDirection = (this.Context.transform.position - targetPosition);
                toTargetDirection.y = 0.0f;

                if (toTargetDirection.magnitude < this.limitDistance)
                {
                    // The coach moves a further limitDistance along the same line, so the new gap
                    // is the old gap plus 5; a coach 2 units away ends up 7 away. If the gap is
                    // zero, the normalized vector is zero and the coach stays where it is.
                    this.Context.transform.position = this.Context.transform.position + (toTargetDirection.normalized * this.limitDistance);
                }

                // ポジションの向きを指定の方へ向ける（1,3Coach のみ）
                switch (this.Context.behavior.role)
                {
                    // Roles other than the first- and third-base coaches keep their current
                    // facing.
                    case ConstBaseballScene.Role.Coach1st:
                        this.Context.behavior.transform.LookAt(this.GetPosition(ConstBaseballScene.Area.FirstBase));
                        break;
                    case ConstBaseballScene.Role.Coach3rd:
                        this.Context.behavior.transform.LookAt(this.GetPosition(ConstBaseballScene.Area.ThirdBase));
                        break;
                }
            }
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // Phase 2 has no case, so nothing more happens once the wait pose has been set up.
            switch (this.phase)
            {
                // 開始
                case 0:
                    break;

                // ホームランのタッチが終わったら待機モーションへ移行
                case 1:
                    if (!this.IsAnimating(ConstAnimatorStateName.CoachEV_CO_HR_TOUCH, 1.0f))
                    {
                        // ポジションの向きを指定の方へ向ける
                        this.Context.behavior.transform.rotation = Quaternion.Euler(0.0f, -128.0f, 0.0f);

                        // 最初のポーズへ遷移
                        this.animator.CrossFade(ConstAnimatorStateName.CoachEV_CO_WAIT_1, 0.0f);

                        // ホームの方向を向かせる。
                        Vector3 vForward = Vector3Utility.FlattenDirection(this.Context.transform.position, GetPosition(ConstBaseballScene.Area.Home));
                        // The position weight is zero and the rotation weight is 1, so only the
                        // facing toward home is matched, over normalized times 0.0 to 0.7.
                        this.SetMatchTarget(ConstAnimatorStateName.CoachEV_CO_WAIT_1, () =>
                        {
                            this.animator.MatchTarget(
                                new Vector3(0, 0, 0),
                                Quaternion.LookRotation(vForward),
                                AvatarTarget.Root,
                                new MatchTargetWeightMask(new Vector3(0, 0, 0), 1.0f),
                                0.0f, 0.7f);
                        });

                        // Moving to phase 2 keeps this block from running again on later frames.
                        this.phase = 2;
                    }

                    break;
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
        }
    }
}
