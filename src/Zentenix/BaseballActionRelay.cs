/*
 * A relay fielder state that covers catching a throw and throwing it on. On entry it advances the
 * action list. If the current throwing data names a base, it plays the relay motion turned toward
 * that base. Otherwise it plays a no-throw motion turned toward first base. Events drive the rest:
 * CatchThrowingBall grabs the ball and, when there is no throw, reports the runner result;
 * GrabSwitch hands the ball to the bare hand; ThrowBall throws at the target fixed on entry. When
 * the chosen motion ends, the state moves to BeLazy.
 */
using UnityEngine;
using Zentenix.Baseball;
using Zentenix.Define.Player;

namespace Zentenix
{
    /// <summary>
    /// リレープレイでキャッチから送球するまでの演出.
    /// </summary>
    public class BaseballActionRelay : BaseballActionState
    {
        /// <summary>アニメションステートのハッシュ.</summary>
        private int nameHash;

        /// <summary>送球のターゲット位置.</summary>
        private Vector3 targetPosition;

        /// <summary>トスボールにつかうインデックス.</summary>
        private int throwCategory;

        /// <summary>
        /// 送球の動作をするか、しないか。
        /// </summary>
        private bool doThrowingAction;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BaseballActionRelay()
        {
        }

        /// <summary>
        /// ステート開始時に呼ぶ関数.
        /// </summary>
        public override void OnEnter()
        {
            // 送球先の基準座標ができるのは、
            // ステートに入ってからなのでナビの進行をここで行い基準座標を更新する。
            this.Context.property.ActionList.StepNext();

            // This must be read after StepNext, so that it is the throwing data of the step just
            // advanced to.
            BaseballSceneFielderThrowingInfoRawData throwingData = this.Context.property.ActionList.CurrentThrowingData;

            // 送球モードか
            this.doThrowingAction = (throwingData.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid);

            // 送球モードの場合のアニメーション
            if (this.doThrowingAction)
            {
                ////捕球＋送球前の移動はここで
                this.nameHash = ConstAnimatorStateName.FieldingRelay;
                // Play starts the relay motion at once. The CrossFade below then targets the same
                // state again.
                this.animator.Play(this.nameHash);

                // 向きを進行方向に合わせる
                Vector3 targetDirection = Vector3Utility.FlattenDirection(
                    this.Context.transform.position,
                    this.GetCurrentBasePosition(throwingData.m_targetBaseId.ToBaseId()));

                // The facing toward the target base is computed before the lambda, so the match
                // uses this fixed rotation.
                Quaternion rotation = Quaternion.LookRotation(targetDirection);

                // アニメーションのイベンと時間を求める
                AnimationClip clip = this.GetAnimationClipToFilePathHash(this.nameHash);
                // The GrabBall and ThrowBall event times mark the window in which the root
                // rotation is matched.
                AnimationEvent eventMessageStart = AnimationClipUtility.GetAnimationEvent(clip, BaseballEventMessage.MessageType.GrabBall);
                AnimationEvent eventMessageEnd = AnimationClipUtility.GetAnimationEvent(clip, BaseballEventMessage.MessageType.ThrowBall);
                // If either event is missing, that end of the window falls back to the whole clip:
                // 0.0 for the start and 1.0 for the end.
                float startNormalizeTime = 0.0f;
                float endNormalizeTime = 1.0f;

                if (eventMessageStart != null)
                {
                    // Dividing the event time by the clip length gives a normalized time. For
                    // example, an event at 0.3 s in a 1.2 s clip gives 0.25.
                    startNormalizeTime = eventMessageStart.time / clip.length;
                }

                if (eventMessageEnd != null)
                {
                    endNormalizeTime = eventMessageEnd.time / clip.length;
                }

                // startNormalizeTime is used both as this CrossFade's transition length and as the
                // start of the rotation match.
                this.animator.CrossFade(this.nameHash, startNormalizeTime);
                this.SetMatchTarget(this.nameHash, () =>
                {
                    // The position weight is zero and the rotation weight is 1, so only the root's
                    // facing is matched, not its position.
                    this.animator.MatchTarget(
                        Vector3.zero,
                        rotation,
                        AvatarTarget.Root,
                        new MatchTargetWeightMask(Vector3.zero, 1.0f),
                        startNormalizeTime,
                        endNormalizeTime);
                });
            }
            else
            {
                // 送球しない場合のアニメーション
                if (BaseballSceneQuery.GetBaseSituation(this.CurrentAtBatData) == ConstBaseballScene.BaseSituation.None)
                {
                    // When the base situation is None the no-throw motion is used; any other
                    // situation uses the no-relay motion.
                    this.nameHash = ConstAnimatorStateName.FieldingNoThrow;
                }
                else
                {
                    this.nameHash = ConstAnimatorStateName.FieldingNoRelay;
                }

                // 向きを一塁の方に合わせる
                Vector3 firstBaseDirection = Vector3Utility.FlattenDirection(
                    this.Context.transform.position,
                    this.GetCurrentBasePosition(ConstBaseballCommon.BaseId.First));

                // Without a throw, the fielder's facing is matched toward first base instead.
                Quaternion rotation = Quaternion.LookRotation(firstBaseDirection);

                this.animator.CrossFade(this.nameHash, 0.2f);
                this.SetMatchTarget(this.nameHash, () =>
                {
                    // In this branch the facing is matched between normalized times 0.2 and 0.8.
                    this.animator.MatchTarget(
                        Vector3.zero,
                        rotation,
                        AvatarTarget.Root,
                        new MatchTargetWeightMask(Vector3.zero, 1.0f),
                        0.2f,
                        0.8f);
                });
            }

            // The throw category and target are computed only in throwing mode. Otherwise both
            // fields keep whatever values they held before.
            if (this.doThrowingAction)
            {
                // 送球アニメーションのインデックス --------------------------------------------
                this.throwCategory = this.GetThrowingCategory(this.Context.behavior.role, throwingData);

                // 送球を送球分類によって変える
                this.targetPosition = this.Context.property.ActionList.GetThrowingTargetPosition(this.Context.transform.position);
                // In a loose play the target is shifted by the fixed vLoosePlayFielderOffset.
                if (BaseballPlaybackEngine.Instance.persistentData.scenePlayingType == BaseballScenePersistentData.ScenePlayingType.LoosePlay)
                {
                    this.targetPosition += BaseballScenePersistentData.vLoosePlayFielderOffset;
                }
            }
        }

        /// <summary>
        /// 毎フレーム呼ぶ関数.
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public override void OnUpdate(float deltaTime)
        {
            // ------------------------------------------------------------
            // アニメーションが終わったら待機へ遷移.
            // ------------------------------------------------------------
            if (!this.IsAnimating(this.nameHash, 1.0f))
            {
                // Once the motion chosen on entry, whether relay, no-throw or no-relay, has played
                // through, the fielder moves to BeLazy.
                this.ChangeState(BaseballActionState.BeLazy);
            }
        }

        /// <summary>
        /// ステート終了時に呼ぶ関数.
        /// </summary>
        public override void OnLeave()
        {
        }

        /// <summary>
        /// アサインされているポジションと、送球結果によって、スローテーブルから１つ選出。
        /// 返す値は、選手の種類のスロー動作数と対応するように返して欲しい。
        /// 該当なしの場合は -1。
        /// </summary>
        /// <param name="role">ポジション</param>
        /// <param name="throwingData">送球データ</param>
        /// <returns>スローテーブルのインデックス</returns>
        private int GetThrowingCategory(ConstBaseballScene.Role role, BaseballSceneFielderThrowingInfoRawData throwingData)
        {
            // Only the Right, Left and Center roles throwing to a target other than Relay get
            // category 4. Every other case returns -1, and that value reaches ThrowTo unchanged.
            if (role == ConstBaseballScene.Role.Right
                || role == ConstBaseballScene.Role.Left
                || role == ConstBaseballScene.Role.Center)
            {
                if (throwingData.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Relay)
                {
                    return 4;
                }
            }

            // 該当なし
            return -1;
        }

        /// <summary>
        /// イベントメッセージを受け取る
        /// </summary>
        /// <param name="message">送られてきたイベントメッセージ</param>
        public override void ReceiveEventMessage(BaseballEventMessage message)
        {
            switch (message.message)
            {
                case BaseballEventMessage.MessageType.CatchThrowingBall:

                    // The cast result is checked for null, and only the fielder whose role matches
                    // the message's receiver reacts.
                    BaseballCatchThrowingBallEventMessage receiveMessage = message as BaseballCatchThrowingBallEventMessage;
                    if (receiveMessage != null && receiveMessage.receiver == this.Context.behavior.role)
                    {
                        // GrabBall(true) runs in both the throwing and the non-throwing case.
                        this.GrabBall(true);

                        // 送球が行われないなら、走者の結果を通知する
                        if (!doThrowingAction)
                        {
                            // 単打の場合。
                            if (this.CurrentAtBatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit
                                && this.CurrentAtBatData.BattedResultInfo.m_battedTotalBases == 1)
                            {
                                // A hit with exactly one total base reports first base, with 0.0
                                // as the last argument. Anything else, such as a two-base hit or a
                                // non-hit, reports Invalid with 0.5.
                                this.SignalRunnerResult(ConstBaseballCommon.TargetBaseId.First, true, BaseballActionProperty.FildingActionCondition.None, 0.0f);
                            }
                            else
                            {
                                this.SignalRunnerResult(ConstBaseballCommon.TargetBaseId.Invalid, true, BaseballActionProperty.FildingActionCondition.None, 0.5f);
                            }
                        }
                    }
                    break;

                case BaseballEventMessage.MessageType.GrabSwitch:
                    BaseballBehaviorBall ballBehavior = this.BallBehavior;
                    if (ballBehavior != null)
                    {
                        // The ball behaviour is given this fielder's equipment and throwing side.
                        ballBehavior.HoldInBareHand(this.Context.equipment, this.Context.behavior.appearanceData.ThrowsType);
                    }

                    break;

                case BaseballEventMessage.MessageType.ThrowBall:
                    // The sound plays only for a throw home on an at-bat that counts as a home-in.
                    // The number is passed to SeHandler as it stands.
                    if (this.Context.property.ActionList.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Home
                        && BaseballSceneQuery.IsHomeIn(this.CurrentAtBatData))
                    {
                        // ホームインの場合はSEを鳴らす
                        SeHandler.Play(1026);
                    }

                    // The target and category used here are the ones fixed in OnEnter, not
                    // recomputed when the throw happens.
                    this.ThrowTo(this.targetPosition, this.throwCategory);
                    // カメラにシグナル通知
                    this.SignalThrowingToCamera(targetPosition);

                    break;
            }
        }
    }
}
