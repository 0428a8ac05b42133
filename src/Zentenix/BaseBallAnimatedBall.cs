/*
 * Plays a pitch back as an Animator clip on a ball object instead of moving it by physics. A
 * release message picks an animator state from the pitch type and the pitcher's throwing hand and
 * works out playback speed and a blend value. It also places a shared root object so the clip
 * starts along the line toward the chosen target. While the ball is updating, each Update compares
 * the ball's z position with a set of thresholds and sends each event message (prepare, swing,
 * impact, catch, irregular, hit by pitch, squeeze) once per pitch to the batter's box and UI
 * layers. Reposition, catch, impact and fielding messages hide the ball again. Start must run
 * before any message arrives, because it fills the dispatch table and the state-name tables and
 * fetches the Animator.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;
using SceneType = Zentenix.Baseball.ConstBaseballScene.SceneType;
using PitBatType = Zentenix.Baseball.ConstBaseballScene.PitBatType;
using CatchingCourse = Zentenix.Baseball.ConstBaseballScene.CatchingCourse;

namespace Zentenix
{
    public class BaseballAnimatedBall : BaseballAbstractBall
    {
        /// <summary>
        /// Animator state-name hashes for right-handed pitchers, keyed by breaking ball type;
        /// Straight is not in this table because GetAnimatorStateNameHash handles it before looking
        /// here.
        /// </summary>
        Dictionary<ConstBaseballCommon.BreakingBallType, int> nameHashRight;
        /// <summary>
        /// Left-handed counterpart of nameHashRight, with the same keys mapped to the _L states.
        /// </summary>
        Dictionary<ConstBaseballCommon.BreakingBallType, int> nameHashLeft;
        /// <summary>
        /// Message-to-handler table filled in Start; OnReceiveEventMessage drops any message type
        /// that has no entry here.
        /// </summary>
        protected Dictionary<BaseballEventMessage.MessageType, System.Action<BaseballEventMessage>> responseCallback { get; private set; }
        MeshRenderer meshRenderer;
        /// <summary>
        /// Scene object found by name in Start; each pitch starts by putting animateRoot at this
        /// object's position.
        /// </summary>
        GameObject referenceObject;
        Animator animator;
        /// <summary>
        /// Parent of the ball during a pitch; it is looked up by name on the first ToAnimated call
        /// and then reused.
        /// </summary>
        GameObject animateRoot;
        /// <summary>
        /// Each of these seven flags becomes true once its message has been sent, and ToAnimated
        /// clears them all, so each message goes out at most once per pitch.
        /// </summary>
        bool swingNotified;
        bool impactNotified;
        bool irregularNotified;
        bool prepareNotified;
        bool catchNotified;
        bool hitByPitchNotified;
        bool squeezeNotified;
        /// <summary>
        /// Per-pitch thresholds from position1dData, based on playback speed and pitch type; the
        /// other five thresholds are read directly from position1dData on every check.
        /// </summary>
        float  swingPos1d;
        float  impactPos1d;
        /// <summary>
        /// Set for warmup pitches so Update skips the messaging; ResponseReleaseBall clears it
        /// again.
        /// </summary>
        bool dontSendMessage;

        void Start()
        {
            // The Animator and MeshRenderer must be fetched before the ToSleep call at the end of
            // Start, because ToSleep uses both.
            animator = GetComponent<Animator>();
            //---- AbstractEventMessageHandlerのメンバ取得
            responseCallback = new Dictionary<BaseballEventMessage.MessageType, System.Action<BaseballEventMessage>>();
            // StandBy and Reposition share one handler, so both reset the ball in the same way.
            responseCallback.Add(BaseballEventMessage.MessageType.StandBy, ResponseReposition);
            responseCallback.Add(BaseballEventMessage.MessageType.Reposition, ResponseReposition);
            responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBall, ResponseReleaseBall);
            responseCallback.Add(BaseballEventMessage.MessageType.ReleaseWarmupBall, ResponseReleaseWarmupBall);
            responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
            responseCallback.Add(BaseballEventMessage.MessageType.ImpactBall, ResponseImpactBall);
            responseCallback.Add(BaseballEventMessage.MessageType.FieldingBallBegin, ResponseFieldingBallBegin);
            //---- 特殊アニメーションStateNameハッシュ格納
            nameHashRight = new Dictionary<ConstBaseballCommon.BreakingBallType, int>();
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Shoot, ConstAnimatorStateName.Shoot);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.HighShoot, ConstAnimatorStateName.HardShoot);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.TwoSeam, ConstAnimatorStateName.TwoSeam);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Sinker, ConstAnimatorStateName.Sinker);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Screw, ConstAnimatorStateName.Screw);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Changeup, ConstAnimatorStateName.Changeup);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Fork, ConstAnimatorStateName.Fork);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Sff, ConstAnimatorStateName.Sff);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Vslider, ConstAnimatorStateName.VerticalSlider);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Palm, ConstAnimatorStateName.Palm);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Knuckle, ConstAnimatorStateName.Knuckle);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Curve, ConstAnimatorStateName.Curve);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Slowcurve, ConstAnimatorStateName.SlowCurve);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Slider, ConstAnimatorStateName.Slider);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Drop, ConstAnimatorStateName.Drop);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Cutball, ConstAnimatorStateName.Cutter);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.CircleChange, ConstAnimatorStateName.CircleChange);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.HighSlider, ConstAnimatorStateName.HardSlider);
            nameHashRight.Add(ConstBaseballCommon.BreakingBallType.Bound, ConstAnimatorStateName.Bound);
            // 左投げ用
            nameHashLeft = new Dictionary<ConstBaseballCommon.BreakingBallType, int>();
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Shoot, ConstAnimatorStateName.Shoot_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.HighShoot, ConstAnimatorStateName.HardShoot_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.TwoSeam, ConstAnimatorStateName.TwoSeam_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Sinker, ConstAnimatorStateName.Sinker_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Screw, ConstAnimatorStateName.Screw_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Changeup, ConstAnimatorStateName.Changeup_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Fork, ConstAnimatorStateName.Fork_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Sff, ConstAnimatorStateName.Sff_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Vslider, ConstAnimatorStateName.VerticalSlider_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Palm, ConstAnimatorStateName.Palm_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Knuckle, ConstAnimatorStateName.Knuckle_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Curve, ConstAnimatorStateName.Curve_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Slowcurve, ConstAnimatorStateName.SlowCurve_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Slider, ConstAnimatorStateName.Slider_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Drop, ConstAnimatorStateName.Drop_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Cutball, ConstAnimatorStateName.Cutter_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.CircleChange, ConstAnimatorStateName.CircleChange_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.HighSlider, ConstAnimatorStateName.HardSlider_L);
            nameHashLeft.Add(ConstBaseballCommon.BreakingBallType.Bound, ConstAnimatorStateName.Bound_L);

            meshRenderer = GetComponent<MeshRenderer>();

            // Looked up once here; ToAnimated reads its position on every pitch.
            referenceObject = GameObject.Find("BaseballCalculatedBall");

            // The ball starts hidden and idle until a release message arrives.
            ToSleep();
        }

        void Update()
        {
            // isUpdating becomes true only in the two release handlers and goes back to false in
            // ToSleep and ResponseReposition.
            if (!isUpdating) { return; }
            //------ メッセージ送信
            if (!dontSendMessage)
            {
                NotifyMessageToObjects();
            }
        }

        /// <summary>
        /// Hides and freezes the ball but leaves its parent and position alone; ResponseReposition
        /// is what puts it back at the origin.
        /// </summary>
        public override void ToSleep()
        {
            animator.enabled = false;
            isUpdating = false;
            meshRenderer.enabled = false;
            shadowCast = false;
        }

        public override void OnReceiveEventMessage(BaseballEventMessage message)
        {
            // Message types without a handler are ignored silently.
            if (responseCallback.ContainsKey(message.message))
            {
                 responseCallback[message.message](message);
            }
        }



        /**
         * 初期ポジションへリポジション応答.
         * 
         */
        void ResponseReposition(BaseballEventMessage message)
        {
            // Turns the animator back on and jumps to Idle with no fade. The local transform is
            // reset relative to whatever parent the ball has, which after a pitch is animateRoot.
            // The ball stays hidden and does not update.
            animator.enabled = true;
            animator.CrossFade(ConstAnimatorStateName.Idle, 0f);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            isUpdating = false;
            meshRenderer.enabled = false;
        }


        /**
         * ボール投球応答.
         * 
         */
        void ResponseReleaseBall(BaseballEventMessage message)
        {
            // Uses the current at-bat data to choose the state, speed, blend and target, then
            // shows the ball and turns event messages back on.
            var data = message.GetUserData<BaseballSceneAtBatData>();
            SetupAnimator(data);
            this.isUpdating = true;
            meshRenderer.enabled = true;
            dontSendMessage = false;
        }



        /**
         * ウォームアップボール投球応答.
         * 
         */
        void ResponseReleaseWarmupBall(BaseballEventMessage message)
        {
            //---- 狙うコースを決定
            Vector3 targetPos = BaseballPlaybackEngine.Instance.ballParameter.GetPitchingTarget(4f, 4f);
            //---- ボールを投げる(固定値でタイプを渡す)
            SetupAnimator(140, ConstBaseballCommon.BreakingBallType.Straight, RightAndLeft.RIGHT, 500, targetPos);
            // A warmup throw always uses fixed values: 140 km/h, Straight, right hand, level 500,
            // aimed at course (4, 4). With Straight at 140, the state is Straight and the blend is
            // 0. Messages stay off, so a warmup throw never sends swing or catch events.
            isUpdating = true;
            meshRenderer.enabled = true;
            dontSendMessage = true;
        }


        /**
         * ボールキャッチ応答.
         * 
         */
        void ResponseCatchBall(BaseballEventMessage message)
        {
            // Catching ends the pitch.
            ToSleep();
        }


        /**
         * ボール打撃応答.
         * 
         */
        void ResponseImpactBall(BaseballEventMessage message)
        {
            var data = message.GetUserData<BaseballSceneAtBatData>();
            // Only NORMAL scenes play a sound and put the ball to sleep; in other scene types the
            // ball keeps animating.
            if (data.SceneType == SceneType.NORMAL)
            {
                // Sound ID used when no branch below changes it.
                int seId = 1002; // デフォルト
                // バント
                if (data.IsBunt || data.IsSqueezePlay || data.IsBatterBunt())
                {
                    // Any bunt or squeeze takes this branch first, ahead of the home run and hit
                    // checks.
                    seId = 1003;
                }
                // 本塁打
                else if (data.IsHR)
                {
                    // Home runs with distance rate up to 1.05 use 1004 for three of the four
                    // SceneHash remainders. For example, rate 1.0 with hash 10 gives remainder 2
                    // and ID 1004, and hash 11 gives remainder 3 and ID 1012; rates above 1.05
                    // always give 1012.
                    if (data.BattedResultInfo.BattedBallDistanceRate <= 1.05 && data.SceneHash % 4 < 3)
                    {
                        seId = 1004;
                    }
                    else
                    {
                        seId = 1012;
                    }
                }
                // その他
                else
                {
                    // 速報（打球がでた時間を計算）
                    float fastpitchTime = data.BattedResultInfo.BattedBallDistanceRate / BaseballPlaybackEngine.Instance.persistentData.ToFielderReachSeconds;

                    // 速報によりフライが打った瞬間に落ちてくる
                    bool isFastpich = (fastpitchTime >= 0.23f);
                    // ヒット
                    if (data.IsHit)
                    {
                        // Hits default to 1004. Only singles can fall back to 1002, and only when
                        // isFastpich is false and SceneHash % 3 is 0 or 1.
                        seId = 1004;
                        // 一塁打の場合
                        if (data.BattedResultInfo.BattedTotalBases == 1)
                        {
                            // 速報でない場合は三分の二で通常打音
                            if (!isFastpich && (data.SceneHash % 3 < 2))
                            {
                                seId = 1002;
                            }
                        }
                    }
                    // ヒット以外
                    else
                    {
                        // Outs default to 1002 and switch to 1004 on a fastpitch, a fine play, or
                        // a distance rate of at least 0.8 when SceneHash % 3 is 0 or 1.
                        seId = 1002;
                        // 速報は打音を出す
                        if (isFastpich
                        // ファインプレー
                        || data.BattedResultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FinePlay
                        // 80％以上の飛距離は三分の二で打音
                        || (data.BattedResultInfo.BattedBallDistanceRate >= 0.8f && (data.SceneHash % 3 < 2)))
                        {
                            seId = 1004;
                        }
                    }
                }
                // The sound plays first and the ball is hidden after it.
                SeHandler.Instance.Play(seId);
                ToSleep();
            }
        }


        /**
         * グラブキャッチ応答.
         * 
         */
        void ResponseFieldingBallBegin(BaseballEventMessage message)
        {
            // Fielding ends the animated pitch in the same way as a catch.
            ToSleep();
        }
        
        // アニメーション諸々設定
        void SetupAnimator(BaseballSceneAtBatData data)
        {
            // The pitch type comes from the engine's persistent data, not from the at-bat data.
            // The throwing hand falls back to RIGHT when no spec is found.
            ConstBaseballCommon.BreakingBallType breakingBallType = BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType;
            int ballSpeedKm = data.BallSpeedKm;
            PlayerSpec pitcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(data.Pitcher.PersonalInfo);
            RightAndLeft throwsType = (pitcherSpec != null) ? pitcherSpec.ThrowsType : RightAndLeft.RIGHT;
            // This blend uses the original speed and is only passed to GetPitchingTarget in the
            // normal branch; the other overload works out its own blend from the speed that may be
            // overridden below.
            float blend = GetBlendTreeValue(data.BallSpeedKm, breakingBallType, data.PitchedBallLevel);
            Vector3 target = Vector3.zero;
            //---- ウエストスクイズ
            if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_MASK) != 0) {
                BaseballBallParameter.IntentionalData intentionalData = null;
                // A second flag bit chooses between the F and H data sets for the wasted squeeze.
                if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_F) != 0) {
                    intentionalData = BaseballPlaybackEngine.Instance.ballParameter.wastedSqueezeDataF;
                }
                else {
                    intentionalData = BaseballPlaybackEngine.Instance.ballParameter.wastedSqueezeDataH;
                }
                // The course side follows the batter's concrete strikes side: RIGHT uses
                // pitchingCourseR, and any other value uses pitchingCourseL.
                if (BaseballPlayerSpecExtension.GetConcreteStrikesType(BaseballPlayerSpecProxy.GetPlayerSpec(data.Batter.PersonalInfo)) == RightAndLeft.RIGHT) {
                    target = new Vector3(intentionalData.pitchingCourseR.x, intentionalData.pitchingCourseR.y);
                }
                else {
                    target = new Vector3(intentionalData.pitchingCourseL.x, intentionalData.pitchingCourseL.y);
                }
                // The fixed speed from the data set replaces the recorded pitch speed.
                ballSpeedKm = intentionalData.speed;
            }
            //---- スクイズ
            else if (!BaseballSceneQuery.IsSqueezeToSafe(data)) {
                BaseballBallParameter.IntentionalData squeezeData = BaseballPlaybackEngine.Instance.ballParameter.squeezeData;
                if (BaseballPlayerSpecExtension.GetConcreteStrikesType(BaseballPlayerSpecProxy.GetPlayerSpec(data.Batter.PersonalInfo)) == RightAndLeft.RIGHT) {
                    target = new Vector3(squeezeData.pitchingCourseR.x, squeezeData.pitchingCourseR.y);
                }
                else {
                    target = new Vector3(squeezeData.pitchingCourseL.x, squeezeData.pitchingCourseL.y);
                }
                ballSpeedKm = squeezeData.speed;
            }
            //---- 敬遠
            else if (data.PitBatResult == PitBatType.Intentional) {
                BaseballBallParameter.IntentionalData intentionalData = BaseballPlaybackEngine.Instance.ballParameter.intentionalData;
                if (BaseballPlayerSpecExtension.GetConcreteStrikesType(BaseballPlayerSpecProxy.GetPlayerSpec(data.Batter.PersonalInfo)) == RightAndLeft.RIGHT) {
                    target = new Vector3(intentionalData.pitchingCourseR.x, intentionalData.pitchingCourseR.y);
                }
                else {
                    target = new Vector3(intentionalData.pitchingCourseL.x, intentionalData.pitchingCourseL.y);
                }
                ballSpeedKm = intentionalData.speed;
            }
            //---- 暴投
            else if (data.PitBatResult == PitBatType.WildPitch) {
                BaseballBallParameter.IntentionalData wildpitData = BaseballPlaybackEngine.Instance.ballParameter.wildpitData;
                if (BaseballPlayerSpecExtension.GetConcreteStrikesType(BaseballPlayerSpecProxy.GetPlayerSpec(data.Batter.PersonalInfo)) == RightAndLeft.RIGHT) {
                    target = new Vector3(wildpitData.pitchingCourseR.x, wildpitData.pitchingCourseR.y);
                }
                else {
                    target = new Vector3(wildpitData.pitchingCourseL.x, wildpitData.pitchingCourseL.y);
                }
                ballSpeedKm = wildpitData.speed;
            }
            //---- 捕逸
            else if (data.PitBatResult == PitBatType.PassedBall) {
                BaseballBallParameter.IntentionalData passBallData = BaseballPlaybackEngine.Instance.ballParameter.passBallData;
                // For a passed ball the side comes from the catching course, not the batter. The L
                // and M courses use pitchingCourseL, the R courses use pitchingCourseR, and any
                // other value leaves the target at zero.
                CatchingCourse catchingCourse = data.GetCatchingCourse(BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData);
                switch (catchingCourse) {
                case CatchingCourse.LH:
                case CatchingCourse.LL:
                case CatchingCourse.LM:
                case CatchingCourse.MH:
                case CatchingCourse.ML:
                case CatchingCourse.MM:
                    target = new Vector3(passBallData.pitchingCourseL.x, passBallData.pitchingCourseL.y);
                    break;
                case CatchingCourse.RH:
                case CatchingCourse.RL:
                case CatchingCourse.RM:
                    target = new Vector3(passBallData.pitchingCourseR.x, passBallData.pitchingCourseR.y);
                    break;
                }
                ballSpeedKm = passBallData.speed;
            }
            //---- 通常投球
            else {
                //---- 選択したコースを取得
                Vector2 pitchingCourse = BaseballPlaybackEngine.Instance.persistentData.ModifiedPitchingCourse;
                //---- 狙うコースを決定
                target = BaseballPlaybackEngine.Instance.ballParameter.GetPitchingTarget(pitchingCourse.x, pitchingCourse.y, blend, data);
                // ブレイキングボールタイプごとの2d座標調整
                if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound) {
                    // Bound pitches always aim at a fixed height of 1.25, whatever course was
                    // chosen.
                    target.y = 1.25f;
                }
            }
            // 球速と狙った座標を渡す
            SetupAnimator(ballSpeedKm, breakingBallType, throwsType, data.PitchedBallLevel, target);
        }
        
        // アニメーション諸々設定
        void SetupAnimator(int ballSpeedKm, ConstBaseballCommon.BreakingBallType breakingBallType, RightAndLeft throwsType, int pitchedBallLevel, Vector3 target)
        {
            // 正規化したスピードを求める
            BaseballBreakingBallScriptableObject param = BaseballPlaybackEngine.Instance.breakingBallParameter;
            // The speed is clamped to the asset's range and then mapped over 20 to 162 km/h. For
            // example, 140 gives (140 - 20) / 142 ≈ 0.845 before the ratio is applied.
            float ballSpeedKmClamp = Mathf.Clamp((float)ballSpeedKm, param.minBallSpeedKm, param.maxBallSpeedKm);
            // 平均最低時速20km 平均最高スピード162km
            float speed = (ballSpeedKmClamp - 20f) / 142f;
            // ボールのタイプにより再生速度を調節
            float ratio = param.GetSpeedRatio(breakingBallType);
            // This per-type ratio scales the playback speed, and the swing and impact thresholds
            // in ToAnimated depend on the result.
            speed *= ratio;
            // AnimatorState名ハッシュ値取得
            int stateNameHash = GetAnimatorStateNameHash(ballSpeedKm, breakingBallType, throwsType);
            // AnimationBlendTree用パラマーター取得
            float blend = GetBlendTreeValue(ballSpeedKm, breakingBallType, pitchedBallLevel);
            // 設定開始
            ToAnimated(stateNameHash, speed, blend, target, breakingBallType);
        }
        
        /**
         * 変化球タイプによるBlendTree値を算出.
         *
         */
        float GetBlendTreeValue(int ballSpeedKm, ConstBaseballCommon.BreakingBallType breakingBallType, int pitchedBallLevel)
        {
            // For Straight, 150 or more returns 0.5, 110 to 149 returns 0, and below 110 also
            // returns 0.5. Other types clamp the level to 0 to 1000 and ask the breaking ball
            // asset for the ratio.
            if (breakingBallType == ConstBaseballCommon.BreakingBallType.Straight)
            {
                // ----- ストレートと高速ストレートの判定(150km以上はハードストレート)
                if (ballSpeedKm >= 150)
                {
                    return 0.5f;
                }
                // 球速が110km以上
                else if (ballSpeedKm >= 110)
                {
                    return 0f;
                }
                return 0.5f;
            }
            // パラメーターには0-1000の範囲で変化球ごとの再設定する
            int level = Mathf.Clamp(pitchedBallLevel, 0, 1000);
            return BaseballPlaybackEngine.Instance.breakingBallParameter.GetBlendRatio(breakingBallType, level);
        }
        
        /**
         * 変化球タイプからStateNameハッシュ値取得.
         *
         */
        int GetAnimatorStateNameHash(int ballSpeedKm, ConstBaseballCommon.BreakingBallType breakingBallType, RightAndLeft throwsType)
        {
            // Straight picks its state by the same 150 km/h limit as GetBlendTreeValue; other
            // types are looked up by throwing hand.
            if (breakingBallType == ConstBaseballCommon.BreakingBallType.Straight)
            {
                // 対象球速以上の場合はハードストレートを勧める
                if (ballSpeedKm >= 150)
                {
                    return throwsType == RightAndLeft.RIGHT ? ConstAnimatorStateName.StraightFast : ConstAnimatorStateName.StraightFast_L;
                }
                return throwsType == RightAndLeft.RIGHT ? ConstAnimatorStateName.Straight : ConstAnimatorStateName.Straight_L;
            }
            // 右投げ
            if (throwsType == RightAndLeft.RIGHT)
            {
                // 登録済みの球種か判定(右投げ)
                if (nameHashRight.ContainsKey(breakingBallType))
                {
                    return nameHashRight[breakingBallType];
                }
            }
            // 左投げ
            else
            {
                // 登録済みの球種か判定(左投げ)
                if (nameHashLeft.ContainsKey(breakingBallType))
                {
                    return nameHashLeft[breakingBallType];
                }
            }
            // A type missing from the table logs an error and returns hash 0.
            Debug.LogError(string.Format("not found animation clip[ {0} ].", breakingBallType));
            return 0;
        }


        /**
         * ボールにモーションをリクエスト.
         * @param	nameHash          stateNameのハッシュ値.
         * @param	speed             再生速度.
         * @param	blend             BlendValue.
         * @param	target            狙った座標.
         * @param	breakingBallType  変化球タイプ.
         */
        void ToAnimated(int nameHash, float speed, float blend, Vector3 target, ConstBaseballCommon.BreakingBallType breakingBallType)
        {
            // 各球種ごとのポジションを取得
            if (animateRoot == null)
            {
                // Looked up only once, then cached in the field.
                animateRoot = GameObject.Find("AnimateRoot");
            }
            // Each pitch starts by putting the root back at the reference object.
            animateRoot.transform.position = referenceObject.transform.position;
            Vector3 dir = (target - animateRoot.transform.position).normalized;
            BaseballBallParameter ballParameter = BaseballPlaybackEngine.Instance.ballParameter;
            // releasePointLength is the clip's full path length, and magnitude is the horizontal
            // distance to the target with y removed. For example, a length of 18 and a distance of
            // 16 give animatedTime 2/18 ≈ 0.11, and the root is pulled back 2 units along -dir. If
            // the distance is longer than the length, both results turn negative.
            float releasePointLength = ballParameter.pitchingReleasePointData.animatorLength;
            Vector3 pos = target - animateRoot.transform.position;
            pos.y = 0f;
            float magnitude = pos.magnitude;
            float animatedTime = (releasePointLength - magnitude) / releasePointLength;
            animateRoot.transform.position += (-dir * (releasePointLength - magnitude));
            // The root faces the target, so the clip's forward axis points at it.
            animateRoot.transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
            // The ball becomes a child of the root with an identity local transform, so the clip
            // plays relative to the root.
            transform.parent = animateRoot.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
            // Jumps on layer 0 with no fade, straight to normalized time animatedTime. The blend
            // and speed are set next, and a manual Update by Yto3Time.deltaTime applies them right
            // away.
            animator.CrossFade(nameHash, 0f, 0, animatedTime);
            animator.SetFloat(ConstAnimatorParameter.BallBlend, blend);
            animator.speed = speed;
            animator.enabled = true;
            animator.Update(Yto3Time.deltaTime);
            // Clearing the flags here lets each message fire again for this pitch.
            this.swingNotified = false;
            this.impactNotified = false;
            this.prepareNotified = false;
            this.catchNotified = false;
            this.irregularNotified = false;
            this.hitByPitchNotified = false;
            this.squeezeNotified = false;
            this.shadowCast = true;
            //---- 座標1d値算出
            swingPos1d = ballParameter.position1dData.SwingPos1d(speed, breakingBallType);
            impactPos1d = ballParameter.position1dData.ImpactPos1d(speed, breakingBallType);
        }


        /**
         * Ball の z 座標に応じて, 指定の message を投げる.
         */
        void NotifyMessageToObjects()
        {
            // All seven checks run on every frame and do not depend on each other, so several
            // messages can go out in one frame, in the order written here.
            BaseballBallParameter.Position1dData position1dData = BaseballPlaybackEngine.Instance.ballParameter.position1dData;
            //---- 送球・待ち構える開始
            if (!prepareNotified) {
                prepareNotified = IsMessageNotified(
                    BaseballEventMessage.MessageType.CatchBallBegin,
                    position1dData.prepare.farPos1d,
                    position1dData.prepare.magnitude,
                    false, // 補正なし
                    Color.white
                );
            }
            //---- なめらかなスイング開始
            if (!swingNotified) {
                swingNotified = IsMessageNotified(
                    BaseballEventMessage.MessageType.Swing,
                    swingPos1d,
                    position1dData.swing.magnitude,
                    false, // 補正なし
                    Color.green
                );
            }
            //---- 打撃判定開始
            if (!impactNotified) {
                // Impact and catch use correctPos, which snaps the ball's z onto the threshold as
                // the message is sent.
                impactNotified = IsMessageNotified(
                    BaseballEventMessage.MessageType.ImpactBall,
                    impactPos1d,
                    position1dData.impact.magnitude,
                    true, // 補正あり
                    Color.black
                );
            }
            //---- キャッチャーボール
            if (!catchNotified) {
                catchNotified = IsMessageNotified(
                    BaseballEventMessage.MessageType.CatchBall,
                    position1dData.catching.farPos1d,
                    position1dData.catching.magnitude,
                    true, // 補正あり
                    Color.yellow
                );
            }
            //---- イレギュラーボール捕球開始
            if (!irregularNotified) {
                irregularNotified = IsMessageNotified(
                    BaseballEventMessage.MessageType.CatchIrregularBallBegin,
                    position1dData.irregular.farPos1d,
                    position1dData.irregular.magnitude,
                    false, // 補正なし
                    Color.red
                );
            }
            //---- デッドボール
            if (!hitByPitchNotified) {
                hitByPitchNotified = IsMessageNotified(
                    BaseballEventMessage.MessageType.HitByPitch,
                    position1dData.hitByPitch.farPos1d,
                    position1dData.hitByPitch.magnitude,
                    false, // 補正なし
                    Color.red
                );
            }
            //---- スクイズ瞬間
            if (!squeezeNotified) {
                squeezeNotified = IsMessageNotified(
                    BaseballEventMessage.MessageType.Squeeze,
                    position1dData.squeeze.farPos1d,
                    position1dData.squeeze.magnitude,
                    false, // 補正なし
                    Color.blue
                );
            }
        }
        
        /// <summary>
        /// The threshold point sits at z = -pos1d, and only the z difference is kept. The message
        /// fires when the ball is within magnitude of that point or has already passed it in +z.
        /// For example, with pos1d 10 and magnitude 1, a ball at z -12 does not fire, one at -10.5
        /// does, and any z of -10 or more always does, so a skipped frame cannot miss the event.
        /// </summary>
        bool IsMessageNotified(BaseballEventMessage.MessageType messageType, float pos1d, float magnitude, bool correctPos, Color col) {
            Vector3 wpos = new Vector3(0, 0, -pos1d);
            Vector3 a = wpos - transform.position;
            a.x = 0f;
            a.y = 0f;
            if (a.sqrMagnitude <= magnitude*magnitude || Vector3.Dot(a, Vector3.forward) <= 0f) {
                if (correctPos) {
                    // z座標をシンクロかせる
                    Vector3 pos = transform.position;
                    // Moves the ball onto the exact threshold z so that receivers see a consistent
                    // position.
                    pos.z = -pos1d;
                    transform.position = pos;
                }
                // Both layers get their own message instance built from the current at-bat data.
                BaseballSceneAtBatData sceneAtBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
                // バッターボックスレイヤーにメッセージ送信
                BaseballMessageManager.Instance.SendEventMessage(
                    BaseballMessageManager.LayerGroup.BattersBox,
                    new BaseballEventMessage(messageType, sceneAtBatData)
                );
                // UIレイヤーにメッセージ送信
                BaseballMessageManager.Instance.SendEventMessage(
                    BaseballMessageManager.Layer.UI,
                    new BaseballEventMessage(messageType, sceneAtBatData)
                );
                // Returning true latches the caller's flag, so the message is not sent again this
                // pitch.
                return true;
            }
            return false;
        }

    }
}
