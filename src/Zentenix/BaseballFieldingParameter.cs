using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// 野球（シーン）のフィールディングパラメータ
    /// </summary>
    public class BaseballFieldingParameter : ScriptableObject
    {
        /// <summary>
        /// 停止方向（原点は打球方向の逆側）
        /// </summary>
        public FieldingMoveStopDirection moveStopDirection;

        /// <summary>
        /// バントバットパラメータ
        /// </summary>
        [System.Serializable]
        public class TossBatData
        {
            /// <summary>
            /// One entry is kept per play. The list order is the key that ties an entry to its
            /// play, so inserting or removing entries shifts every entry after it.
            /// </summary>
            public Vector3 force;
        }
        /// <summary>
        /// プレイ毎に個別の内容
        /// </summary>
        public List<TossBatData> tossBatData;

        /// <summary>
        /// ゴロ捕球パラメータ
        /// </summary>
        [System.Serializable]
        public class GoroFieldingData
        {
            /// <summary>
            /// This type is reused both for grounders and for buntFildingData. Changing the fields
            /// here changes both blocks of data in the asset.
            /// </summary>
            public float magnitudeMin;
            public float magnitudeMax;
            public float velocityMin;
            public float velocityMax;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public GoroFieldingData goroFieldingData;

        /// <summary>
        /// フライ捕球パラメータ
        /// </summary>
        [System.Serializable]
        public class FlyFieldingData
        {
            public float catchingMagnitude;
            public float arrivalPosMagnitude;
            public float predictivePosOffset;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public FlyFieldingData flyFieldingData;

        /// <summary>
        /// 外野守備パラメータ
        /// </summary>
        [System.Serializable]
        public class OutfieldFieldingData
        {
            /// <summary>
            /// All outfield thresholds sit in one block. The infield block has its own
            /// throwingDirThreshold and magnitudeLongRange, so tuning one does not affect the
            /// other.
            /// </summary>
            public float magnitudeCatchupHit;
            public float intervalSeconds;
            public float delaySecond;
            public float rotationSpeed;
            public float animationSpeed;
            public float jogMovementInSecond;
            public float dashMovementInSecond;
            public float magnitudeTerminateToBattedPoint;

            /// <summary>
            /// ダッシュ前後移動判定
            /// </summary>
            public float dashFowardBackThreshold;

            /// <summary>
            /// ダッシュ左右移動判定
            /// </summary>
            public float dashRightLeftThreshold;

            /// <summary>
            /// 捕球コンボを考慮した捕球判定
            /// </summary>
            public float magnitudeModifiedMargin;

            /// <summary>
            /// 投球するか体だけ回転させるかの判定
            /// </summary>
            public float throwingDirThreshold;

            /// <summary>
            /// 長距離モーションの使用
            /// </summary>
            public float magnitudeLongRange;

            /// <summary>
            /// 反射後の可捕球範囲
            /// </summary>
            public float reflectionCalcDegree;

            /// <summary>
            /// ヒット球の速度で応援音が鳴る
            /// </summary>
            public float playCheerHitMagnitude;

            /// <summary>
            /// 通常の守備でボールの移動先に近づいたとみなす距離
            /// </summary>
            public float followBallStopDistance;

            /// <summary>
            /// 捕球時に距離に応じて座り捕りになる、近い時の距離
            /// </summary>
            public float catchAnimationRangeShort;

            /// <summary>
            /// 捕球時に距離に応じて座り捕りになる、中間の時の距離
            /// </summary>
            public float catchAnimationRangeMiddle;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public OutfieldFieldingData outfieldFieldingData;

        /// <summary>
        /// バント捕球パラメータ
        /// </summary>
        public GoroFieldingData buntFildingData;

        /// <summary>
        /// 内野守備パラメータ
        /// </summary>
        [System.Serializable]
        public class InfieldFieldingData
        {
            /// <summary>
            /// 投球するか体だけ回転させるかの判定
            /// </summary>
            public float throwingDirThreshold;

            /// <summary>
            /// 長距離モーションの使用
            /// </summary>
            public float magnitudeLongRange;

            /// <summary>
            /// 移動可能の場合、ベース到達とみなす距離
            /// </summary>
            public float baseTouchDistance;

            /// <summary>
            /// 捕球モーション発動距離
            /// </summary>
            public float tryCatchDistance;

            /// <summary>
            /// ゴロ捕球高さ
            /// </summary>
            public float tryCatchGrounderHeight;

            /// <summary>
            /// ライナー捕球高さ
            /// </summary>
            public float tryCatchLinerHeight;

            /// <summary>
            /// バント捕球できる最短の打球距離
            /// </summary>
            /// <remarks>
            /// アニメーション位置的にこれより近いと正常に捕球できないので、開始位置を修正・変更するまでの措置です
            /// </remarks>
            public float limitBuntBallDistance;

            /// <summary>
            /// ベース方向に移動開始する方向
            /// </summary>
            public float startDirectionMoveToBase;

            /// <summary>
            /// ベースをカバーする距離
            /// </summary>
            public float coverBaseDistance;

            /// <summary>
            /// 隣接ベースとするカバー距離
            /// </summary>
            /// <remarks>
            /// 主にタッチプレー時に内野手がバックホームやカバーリングする場合に使用しています
            /// </remarks>
            public float coverBaseDistanceAdjoin;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public InfieldFieldingData infieldFieldingData;

        /// <summary>
        /// パスボールバウンド挙動を守備の時に利用するパラメータ
        /// </summary>
        [System.Serializable]
        public class PassballFieldingData
        {
            /// <summary>
            /// パスボールの移動方向に対して投球判定を行う角度を指定
            /// </summary>
            public float magnitude;

            /// <summary>
            /// 捕手が曲げる速度
            /// </summary>
            public float rotationSpeed;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public PassballFieldingData passballFieldingData;

        /// <summary>
        /// 走者守備パラメータ
        /// </summary>
        [System.Serializable]
        public class RunnerFieldingData
        {
            /// <summary>
            /// リードとリードの間の距離 2塁から2.8m、3塁から3.8m
            /// </summary>
            public float baseDistance;

            /// <summary>
            /// リードの距離 塁間から1m
            /// </summary>
            public float LeadDistance;

            /// <summary>
            /// 走塁後に停止する距離 2塁から3m、3塁から5m
            /// </summary>
            public float endupDistance;

            /// <summary>
            /// 中継で停止する場合、ベースから離す距離
            /// </summary>
            public float actionDistanceStopBase;

            /// <summary>
            /// 折り返し位置での、ベースから離す距離
            /// </summary>
            public float actionDistanceStopBaseRound;

            /// <summary>
            /// 1塁に戻る場合、ベースから離す距離
            /// </summary>
            public float actionDistanceStopBaseFirst;

            /// <summary>
            /// 待機塁の場合の戻る距離
            /// </summary>
            public float actionDistanceStopWaitFirst;

            /// <summary>
            /// The runner stop and turn distances are plain floats with no limits applied here. Any
            /// range check belongs to the code that reads them.
            /// </summary>
            public float actionDistanceStopHomeIn;

            public float actionDistanceTrunBase;

            public float actionDistanceRoundBase;

            public float actionDistanceSliding;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public RunnerFieldingData runnerFieldingData;

        /// <summary>
        /// カメラパラメータ
        /// </summary>
        [System.Serializable]
        public class CameraFieldingData
        {
            /// <summary>
            /// These are camera timings and field-of-view values, read by the camera during
            /// fielding and home-in scenes.
            /// </summary>
            public float HomeInWaitTime;   //ホームイン後、リプレイカットまで作っている間。
            public float HomeInAperture;   //ホームインするボールを映している間の最大FOV
            public float lookAtHeightLimit;

            /// <summary>
            /// ボール追従時の注視点を補正する距離
            /// </summary>
            /// <remarks>
            /// 注視点を手前にして、視野を確保するのが目的
            /// </remarks>
            public float lookAtOffsetDistance;

            /// <summary>
            /// 飛球参照オフセット 飛球が決まっている場合は
            /// </summary>
            public float followBallStopDistance;

            public float lookOffsetHeightFly;

            /// <summary>
            /// ズームするレート
            /// </summary>
            public float throwZoomRate;

            /// <summary>
            /// ズームするレート（右投げ想定時）
            /// </summary>
            public float throwZoomRateRight;

            public float followBallSpeed;   //ボールに向かって年移動する速度（FOV/s）

            /// <summary>
            /// エラー時、走者の目的位置にカメラが到着してから、カメラのループを維持する時間
            /// </summary>
            public float errorRunWaitTime;

            /// <summary>
            /// ホームラン時のFOV
            /// </summary>
            public float apertureHomerun;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public CameraFieldingData cameraFieldingData;

        /// <summary>
        /// 中継守備パラメータ
        /// </summary>
        [System.Serializable]
        public class RelayFieldingData
        {
            /// <summary>
            /// The relay, umpire and mask blocks each hold only raw vectors or distances. Their
            /// meaning comes from the code that reads them.
            /// </summary>
            public float magnitude;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public RelayFieldingData relayFieldingData;

        /// <summary>
        /// 審判パラメータ
        /// </summary>
        [System.Serializable]
        public class UmpireData
        {
            public float avoidanceBallDistance;
            public float callFairDistance;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public UmpireData umpireData;

        /// <summary>
        /// キャストマスクパラメータ
        /// </summary>
        [System.Serializable]
        public class CastMaskData
        {
            public Vector3 force;
            public Vector3 torque;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public CastMaskData catcherCastMaskData;

        /// <summary>
        /// エラー守備パラメータ
        /// </summary>
        [System.Serializable]
        public class ErrorFieldingData
        {
            /// <summary>
            /// The bobble vectors are kept apart for ground balls, balls in front, and fly balls,
            /// so each case can be tuned on its own.
            /// </summary>
            public Vector3 bobbleBall;
            public Vector3 bobbleBallFront;
            public Vector3 flyBobbleBall;

            /// <summary>
            /// 目標地点に動くアニメーションの良い箇所を探す時間
            /// </summary>
            /// <remarks>
            /// アニメーションは先の事前にわかるとゲーム的に具合が悪いので、
            /// 移動しようとする段に良さそうなアニメーションを探し出すために必要な時間を記述
            /// </remarks>
            public float targetMatchSecond;

            /// <summary>
            /// 後逸で一定時間たったらコロコロさせるために必要な時間
            /// </summary>
            public float rollSeconds;

            /// <summary>
            /// コロコロし始めてから指定の距離になったら、ボールを滑らせる
            /// </summary>
            public float rollDistance;

            /// <summary>
            /// バンドされるボールの距離に応じて、バンド挙動を調整する
            /// </summary>
            public List<float> boundList;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public ErrorFieldingData errorFieldingData;

        /// <summary>
        /// 投球パラメータ
        /// </summary>
        [System.Serializable]
        public class PitchingData
        {
            /// <summary>
            /// 捕手のアニメーションで立ち上がりから投球に移行する場合に必要な高さ上限値
            /// </summary>
            public float pitchingBeginHeight;

            /// <summary>
            /// 投球開始位置の幅
            /// </summary>
            public float pitchingBeginWidth;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public PitchingData pitchingData;

        /// <summary>
        /// ホームスチール守備パラメータ
        /// </summary>
        [System.Serializable]
        public class StealData
        {
            /// <summary>
            /// The interval and the duration of home-steal throws are tuned separately.
            /// </summary>
            public float throwingIntervalSeconds;

            /// <summary>
            /// 継続時間
            /// </summary>
            public float throwingDuration;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public StealData stealData;

        /// <summary>
        /// 捕球パラメータ
        /// </summary>
        [System.Serializable]
        public class CatchingData
        {
            /// <summary>
            /// 掴み
            /// </summary>
            public Vector3 catchOkOffset;

            /// <summary>
            /// 捕れない（左）ボールのいる向き
            /// </summary>
            public Vector3 catchErrorSideROffset;

            /// <summary>
            /// 捕れない（右）ボールのいる向き
            /// </summary>
            public Vector3 catchErrorSideLOffset;

            /// <summary>
            /// 弾く
            /// </summary>
            public Vector3 catchRelayOffset;

            /// <summary>
            /// 後逸
            /// </summary>
            public Vector3 errorOverOffset;

            /// <summary>
            /// 右にそらす
            /// </summary>
            public Vector3 errorOverROffset;

            /// <summary>
            /// 左にそらす
            /// </summary>
            public Vector3 errorOverLOffset;

            /// <summary>
            /// 変化球キャッチモーションに切り替える必要距離（前）
            /// </summary>
            /// <remarks>
            /// オーバーとは、後に逸らす
            /// </remarks>
            public float cannotCatchOverBeginDistance;

            /// <summary>
            /// 変化球キャッチモーションに切り替える必要距離（横）
            /// </summary>
            public float cannotCatchSideBeginDistance;

            /// <summary>
            /// 変化球キャッチモーションに切り替えてから、どの時間まで捕球するか
            /// </summary>
            /// <remarks>
            /// オーバーとは、後に逸らす
            /// </remarks>
            public float cannotCatchOverEndNormalizedTime;

            /// <summary>
            /// 変化球キャッチモーションに切り替えてから、どの時間まで捕球するか
            /// </summary>
            public float cannotCatchSideEndNormalizedTime;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public CatchingData catchingData;

        /// <summary>
        /// 投擲パラメータ
        /// </summary>
        [System.Serializable]
        public class ThrowingData
        {
            /// <summary>
            /// トス範囲
            /// アウトフィルダーはトスモーションはないので、InFielder用
            /// </summary>
            public float TossRange;

            /// <summary>
            /// 至近仕様範囲
            /// </summary>
            public float CloseRange;

            /// <summary>
            /// 中距離仕様範囲
            /// </summary>
            public float MiddleRange;

            /// <summary>
            /// 中継プレイでバウンドさせないアウトフィルダー専用
            /// </summary>
            public float OutFielderNoBoundRange;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public ThrowingData throwData;

        /// <summary>
        /// タッチプレーパラメータ
        /// </summary>
        [System.Serializable]
        public class TouchPlayData
        {
            /// <summary>
            /// アウトにならない程度の待ち時間。
            /// 内野手の前に走者タッチし、その後ろに走者タッチする間のこと。
            /// </summary>
            public float SafeWait;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public TouchPlayData touchPlayData;

        /// <summary>
        /// インターバル時間
        /// </summary>
        [System.Serializable]
        public class WaitTimeData
        {
            /// <summary>
            /// There is one wait per kind of play, plus a default. A play with no wait of its own
            /// falls back to whatever its caller picks, not to something chosen here.
            /// </summary>
            public float defaultSecond;
            public float catcherFlySecond;
            public float squeezeSecond;
            public float stealSecond;
            public float wildPitchSecond;
            public float passBallSecond;
            public float uncaughtThirdStrikeSecond;
            public float buntSecond;

            /// <summary>
            /// アクションブロック登録後、アクション定義用のコルーチンが起動するまでの時間
            /// </summary>
            public float fieldingActionBeginSeconds;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public WaitTimeData waitTimeData;

        /// <summary>
        /// 派生行動定義パラメータ
        /// </summary>
        [System.Serializable]
        public class BehaviorDefinitionData
        {
            /// <summary>
            /// The stand threshold and the left/right threshold decide which derived behaviour is
            /// chosen.
            /// </summary>
            public float standMagnitude;

            /// <summary>
            /// 左右方向の移動判定
            /// </summary>
            public float leftRightThreshold;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public BehaviorDefinitionData behaviorDefinitionData;

        /// <summary>
        /// UI情報パラメータ
        /// </summary>
        [System.Serializable]
        public class UserInterfaceData
        {
            /// <summary>
            /// These are display and wait timings for score, batted-result, strikeout and walk-off
            /// UI messages.
            /// </summary>
            public float scoreDisplaySecond;
            public float battedResultWaitSecond;
            public float battedResultIntervalSecond;
            public float strikeoutIntervalSecond;
            public float strikeoutIntervalSecondBeforeInningChange;
            public float lookingTime;
            public float sayonaraHitWaitTime;

            /// <summary>
            /// チュートリアルのメッセージ表示待ち時間（フェードイン開始まで待つ時間）
            /// </summary>
            public float tutorialWaitSeconds;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public UserInterfaceData userInterfaceData;

        /// <summary>
        /// ホームランパラメータ
        /// </summary>
        [System.Serializable]
        public class HomerunData
        {
            /// <summary>
            /// The home run scale and the short and long distances are used together to shape home
            /// run scenes.
            /// </summary>
            public float battedBallScale;
            public float shortDistance;
            public float longDistance;
        }
        /// <summary>
        /// 個別のプレイ
        /// </summary>
        public HomerunData homerunData;

        /// <summary>
        /// 許容停止方向
        /// </summary>
        [System.Serializable]
        public class FieldingMoveStopDirection
        {
            /// <summary>
            /// These are the allowed stop directions. Their origin is on the side opposite the
            /// batted ball, as the moveStopDirection comment says.
            /// </summary>
            public float foward;
            public float right;
            public float left;
            public float back;
        }
    }
}
