/*
 * Defines the shared base for ball objects. Most movement and prediction methods are empty
 * virtuals that return neutral values (false, zero, an empty string) until a subclass overrides
 * them. Protected helpers read joint offsets and the current batted-ball data from
 * BaseballPlaybackEngine.Instance, and they broadcast home-run and batted-timing messages through
 * BaseballMessageManager. A small outfield-hit cheer tracker shares four private fields.
 * SetupCheerHit must run for each at-bat before UpdateCheerHit is polled, and ResetCheerHit
 * disarms the tracker until the next setup.
 */
using System.Collections.Generic;
using Zentenix;
using Zentenix.Baseball;
using Zentenix.Define;
using Zentenix.Define.Player;
using UnityEngine;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
/// <summary>
/// Subclasses must implement message handling and sleeping; every other behaviour is optional to
/// override.
/// </summary>
public abstract class BaseballAbstractBall : MonoBehaviour
{
    /// <summary>
    /// ボール受け取り相手
    /// </summary>
    public Role Receiver { get; set; }
    /// <summary>
    /// ボールを受け取った野手
    /// </summary>
    public Role ReceivedFielder { get; set; }

    /// <summary>
    /// ボールの挙動をアップデートするか
    /// </summary>
    public bool isUpdating { get; protected set; }

    /// <summary>
    /// ボールの向きを強制的に制御するか
    /// </summary>
    public bool isForceLook { get; protected set; }

    /// <summary>
    /// ボールが影を落とす
    /// </summary>
    public bool shadowCast { get; protected set; }

    /// <summary>
    /// 外野フライヒット音のChを制御するためのフラグ
    /// </summary>
    private bool isOuterHit = false;

    /// <summary>
    /// ホームランか
    /// </summary>
    private bool isHomeRun = false;

    /// <summary>
    /// 外野フライ着地の歓声再生済みか
    /// </summary>
    private bool cheerHitPlayed = false;

    /// <summary>
    /// 外野フライ着地の歓声を再生するサイズ(Magnitudeの2乗)
    /// </summary>
    private float playSqrMagnitude = 0f;

    /// <summary>
    /// ボールをグラブ側の手に配置する
    /// </summary>
    public virtual void HoldInGloveHand(BaseballPlayerEquipment equipment, RightAndLeft throwsType)
    {
    }

    /// <summary>
    /// ボールを素手の側に配置する
    /// </summary>
    /// <param name="equipment"></param>
    /// <param name="throwsType"></param>
    public virtual void HoldInBareHand(BaseballPlayerEquipment equipment, RightAndLeft throwsType)
    {
    }

    /// <summary>
    /// 指定位置に移動開始する
    /// </summary>
    /// <param name="target">目標位置</param>
    /// <param name="param">動作パラメータ</param>
    /// <param name="receiver"></param>
    public virtual void ThrowTo(Vector3 target, BaseballAbstractBall.MovementParameter param, Role receiver)
    {
    }

    /// <summary>
    /// 着弾予測位置を取得する
    /// </summary>
    /// <param name="point">着弾する位置</param>
    /// <param name="seconds">発射から着弾までの秒数</param>
    /// <returns></returns>
    public virtual bool TryGetPredictivePoint(out Vector3 point, out float seconds)
    {
        // The base ball can't predict a landing point, so it reports failure with zeroed outputs;
        // callers should check the return value before using point or seconds.
        point = Vector3.zero;
        seconds = 0.0f;
        return false;
    }

    /// <summary>
    /// ボールの現在速度を取得する
    /// </summary>
    /// <returns></returns>
    public virtual Vector3 GetVelocity()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// 力を加える
    /// </summary>
    /// <param name="force"></param>
    public virtual void AddForce(Vector3 force, Role receiver)
    {
    }

    /// <summary>
    /// 力を加える
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="force"></param>
    public virtual void AddForce(Vector3 pos, Vector3 force, Role receiver)
    {
    }

    /// <summary>
    /// 野手の移動終了タイミングと比較し指定した秒数以内にボールが到着するか否か
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public virtual bool LessReachRemainingSeconds(float seconds, Role role)
    {
        // The base ball never reports reaching the role within the given time.
        return false;
    }

    /// <summary>
    /// 現在位置におけるボールの到達予定秒数
    /// </summary>
    /// <returns></returns>
    public virtual float getRemainingSeconds()
    {
        return 0f;
    }

    /// <summary>
    /// デバッグ文字列を取得する
    /// </summary>
    /// <returns></returns>
    public virtual string GetDebugString()
    {
        return string.Empty;
    }

    /// <summary>
    /// ボールの移動パラメータ
    /// </summary>
    [System.Serializable]
    public class MovementParameter
    {
        /// <summary>
        /// 動作ID
        /// </summary>
        public int Id;

        /// <summary>
        /// 動作時間（秒）
        /// </summary>
        public float totalSeconds;

        /// <summary>
        /// 動作の境界位置（totalSecondsに対する割合）
        /// 空の場合はtotalSecondsの1区間のみ
        /// </summary>
        public List<float> bounds;

        /// <summary>
        /// 境界で区切った各区間の秒数
        /// </summary>
        public List<float> Seconds
        {
            get
            {
                // bounds is read without a null check, so it must be non-null; an empty list
                // yields a single segment of totalSeconds.
                if (bounds.Count > 0)
                {
                    // Bounds are cumulative fractions in ascending order, so N bounds make N+1
                    // segments; for example, totalSeconds 2 with bounds [0.25, 0.75] gives [0.5,
                    // 1.0, 0.5].
                    List<float> seconds = new List<float>(bounds.Count + 1);
                    float prev = 0.0f;
                    foreach (var b in bounds)
                    {
                        seconds.Add(totalSeconds * (b - prev));
                        prev = b;
                    }

                    // The last segment runs from the final bound to 1.0, so the segment lengths
                    // sum to totalSeconds.
                    seconds.Add(totalSeconds * (1.0f - prev));
                    return seconds;
                }
                else
                {
                    return new List<float>() {totalSeconds};
                }
            }
        }
    }

    /// <summary>
    /// 動的なボールの移動パラメータ(力を加える用)
    /// </summary>
    public class DynamicMovementParameter
    {
        /// <summary>
        /// 動作ID
        /// </summary>
        public int Id;

        /// <summary>
        /// ボールに力を加える向き
        /// </summary>
        public Vector3 vec;
    }

    /// <summary>
    /// ボールのジョイント位置を取得する
    /// </summary>
    /// <returns></returns>
    protected Vector3 GetJointPosition(bool mirror)
    {
        // Mirroring negates only the local x offset, so the same joint data serves the other hand;
        // for example, (0.05, 0.1, 0.02) becomes (-0.05, 0.1, 0.02).
        if (mirror)
        {
            BaseballCharacterParameter.EquipmentJointData jointData =
                BaseballPlaybackEngine.Instance.characterParameter.ballJointData;
            Vector3 mirroredPos = new Vector3(jointData.localPosition.x * -1.0f, jointData.localPosition.y,
                jointData.localPosition.z);
            return mirroredPos;
        }
        else
        {
            BaseballCharacterParameter.EquipmentJointData jointData =
                BaseballPlaybackEngine.Instance.characterParameter.ballJointData;
            return jointData.localPosition;
        }
    }

    /// <summary>
    /// ボールの掴みジョイント位置を取得する
    /// </summary>
    /// <returns></returns>
    protected Vector3 GetGroveJointPosition(bool mirror)
    {
        // Same mirroring rule as GetJointPosition, applied to the grab-joint offset instead of the
        // ball joint.
        if (mirror)
        {
            BaseballCharacterParameter.EquipmentJointData jointData =
                BaseballPlaybackEngine.Instance.characterParameter.ballGroveJointData;
            Vector3 mirroredPos = new Vector3(jointData.localPosition.x * -1.0f, jointData.localPosition.y,
                jointData.localPosition.z);
            return mirroredPos;
        }
        else
        {
            BaseballCharacterParameter.EquipmentJointData jointData =
                BaseballPlaybackEngine.Instance.characterParameter.ballGroveJointData;
            return jointData.localPosition;
        }
    }

    /// <summary>
    /// 打球が物理ベースの挙動かを判定する
    /// </summary>
    /// <returns></returns>
    protected bool IsPhysicalbased(BaseballSceneAtBatData data)
    {
        // The result comes from the engine's current batted ball in persistent data, not from the
        // passed at-bat data.
        BaseballBattedBallParameter.BattedDetail battedDetail = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall;
        return battedDetail.movementType == BaseballBattedBallParameter.MovementType.Physicalbased;
    }

    /// <summary>
    /// Sends the same ShowHomerunUI message, carrying the current at-bat, to the UI, Stadium and
    /// Camera layers; nothing is sent if the message manager is absent.
    /// </summary>
    protected void NotifyHR()
    {
        if (BaseballMessageManager.Instance != null)
        {
            BaseballSceneAtBatData atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.UI, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowHomerunUI, atbatData));
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowHomerunUI, atbatData));
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Camera, new BaseballEventMessage(BaseballEventMessage.MessageType.ShowHomerunUI, atbatData));
        }
    }

    protected void NotifyPlayingSeconds(Vector3 start,Vector3 end)
    {
        float playingSeconds = BaseballPlaybackEngine.Instance.persistentData.TotalPlayingSeconds;
        // Nothing is sent unless a positive total playing time has been recorded.
        if (playingSeconds > 0f)
        {
            BaseballSceneAtBatData atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            // Only the first fielder-throwing entry is used; an empty list leaves throwingInfo
            // null and suppresses both messages.
            BaseballSceneFielderThrowingInfoRawData throwingInfo = atbatData.fielderThrowingInfoList.Count > 0
                ? atbatData.fielderThrowingInfoList[0]
                : null;
            if (throwingInfo != null && BaseballMessageManager.Instance != null)
            {
                // A separate message instance is created for each layer, with the same throwing
                // info, start, end and duration.
                BaseballMessageManager.Instance.SendEventMessage(
                    BaseballMessageManager.Layer.FieldPlayer, BaseballThrowingBeginEventMessage.CreateBatted(throwingInfo,start,end, playingSeconds));
                BaseballMessageManager.Instance.SendEventMessage(
                    BaseballMessageManager.Layer.Player, BaseballThrowingBeginEventMessage.CreateBatted(throwingInfo, start,end,playingSeconds));
            }
        }
    }

    /// <summary>
    /// Must run before UpdateCheerHit for each at-bat, because it arms the tracker and sets the
    /// distance threshold.
    /// </summary>
    public void SetupCheerHit(BaseballSceneAtBatData atbatData)
    {
        isOuterHit = false;

        isHomeRun = atbatData.IsHR;

        cheerHitPlayed = false;

        // The threshold is squared once here so that each update compares squared distances
        // without a square root; for example, 60 becomes 3600.
        playSqrMagnitude = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.playCheerHitMagnitude;
        playSqrMagnitude *= playSqrMagnitude;

        BaseballSceneBattedResultInfo battedResultInfo = atbatData.BattedResultInfo;

        // Only balls hit to right, left or center field with a Hit result arm the cheer; every
        // other result leaves isOuterHit false.
        if (battedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Right ||
            battedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Left ||
            battedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Center)
        {
            isOuterHit =  battedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit;
        }
    }

    /// <summary>
    /// Intended for repeated polling; it plays the cheer at most once per setup, and only after the
    /// ball crosses the outfield distance.
    /// </summary>
    public void UpdateCheerHit()
    {
        if (isOuterHit == false)
        {
            return;
        }

        if (cheerHitPlayed)
        {
            return;
        }

		// Squared distance between the world origin and the ball, as computed by
		// FlattenSqrMagnitude, compared against the squared threshold from SetupCheerHit.
		float flatten = Vector3Utility.FlattenSqrMagnitude(Vector3.zero, transform.position);
        // Home runs never trigger this cheer, even when they cross the distance.
        if ((isHomeRun == false) &&
            (flatten >= playSqrMagnitude))
        {
            // 外野フライ着地(1013)
            BaseballSeUtility.PlayWithAisac(1013);

            // Latches so that later frames beyond the threshold don't replay the sound.
            cheerHitPlayed = true;
        }
    }

    /// <summary>
    /// Clears only the arming and played flags; isHomeRun and the threshold stay until the next
    /// SetupCheerHit.
    /// </summary>
    public void ResetCheerHit()
    {
        isOuterHit = false;
        cheerHitPlayed = false;
    }

    /// <summary>
    /// イベントメッセージを受信した時に呼ばれる
    /// </summary>
    public abstract void OnReceiveEventMessage(BaseballEventMessage message);

    /// <summary>
    /// ボールを休止状態にする
    /// </summary>
    public abstract void ToSleep();
}
}
