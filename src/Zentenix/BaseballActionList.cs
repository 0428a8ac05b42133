/*
 * Holds one role's ordered throwing entries and a cursor into them. It answers per-entry questions
 * such as whether this role catches, backs up, relays or throws, and turns the current entry into
 * a world-space glove target. The Role setter also caches the role's position id, which the catch,
 * backup and throw checks compare against. The cursor starts at 0 and only StepNext moves it
 * forward. Most properties index List directly and throw on an empty list, while
 * CurrentThrowingData, NeedsThrow and GetThrowingOffset return null, false or zero instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// ロール毎のアクションリストクラス.
	/// </summary>
	public class BaseballActionList
	{
		/// <summary>
		/// リスト.
		/// </summary>
		public List<BaseballSceneFielderThrowingInfoRawData> List = new List<BaseballSceneFielderThrowingInfoRawData>();

		/// <summary>
		/// リストのインデックス.
		/// </summary>
		private int index;

		/// <summary>
		/// 対応するロール.
		/// </summary>
		private ConstBaseballScene.Role role;

		/// <summary>
		/// 対応するロールのポジションID.
		/// </summary>
		private ConstBaseballCommon.PosId posId;

		/// <summary>
		/// 対応するロール.
		/// </summary>
		public ConstBaseballScene.Role Role
		{
			get { return this.role; }
			set
			{
				this.role = value;
				// posId is only updated here, so it keeps its default value until Role is first
				// assigned and the catch, backup and throw checks are only meaningful after that.
				this.posId = RoleExtension.ToPosId(this.role);
			}
		}

		/// <summary>
		/// 守備打球情報.
		/// </summary>
		public BaseballSceneBattedResultInfo BattedResultInfo { get; set; }

		/// <summary>
		/// カットに入る動作かどうか.
		/// </summary>
		public bool IsCover {
			get
			{
				BaseballSceneFielderThrowingInfoRawData data = this.List[this.index];

				// ベースタッチ時はカットに入る必要がない
				if(data.m_throwingResult == ConstBaseballCommon.ThrowingResult.BaseTouch) {
					// A base-touch entry never counts as a cover, even when this role is listed as
					// the catcher of that throw.
					return false;
				}

				// Otherwise this role covers exactly when it is the catcher of the current entry.
				return data.m_catchPlayerPosId == this.posId;
			}
		}

		/// <summary>
		/// バックアップをする必要があるかどうか.
		/// </summary>
		public bool IsBackup {
			get
			{
				BaseballSceneFielderThrowingInfoRawData data = this.List[this.index];

				// Only the current entry is consulted; being a backup on a later entry does not
				// count until StepNext reaches it.
				return data.m_backupPlayerPosId == this.posId;
			}
		}

		/// <summary>
		/// ゲッツーの受け手かどうか.
		/// </summary>
		public bool IsDoublePlay {
			get
			{
				// Unlike the other checks, this ignores List and the cursor and reads the engine's
				// current at-bat data, so it also works on an empty list.
				BaseballSceneAtBatData baseballSceneAtBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
				return BaseballSceneQuery.IsDoublePlayReceiver(baseballSceneAtBatData, this.role);
			}
		}

		/// <summary>
		/// 中継かどうか.
		/// </summary>
		public bool IsRelay {
			get
			{
				BaseballSceneFielderThrowingInfoRawData data = this.List[this.index];
				return data.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay;
			}
		}

		/// <summary>
		/// サイドへのエラーかどうか.
		/// </summary>
		public bool IsSideError {
			get
			{
				BaseballSceneFielderThrowingInfoRawData data = this.List[this.index];
				return data.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorSide;
			}
		}

		/// <summary>
		/// 受け手.
		/// </summary>
		public ConstBaseballScene.Role Receiver
		{
			get
			{
				BaseballSceneFielderThrowingInfoRawData data = this.List[this.index];
				// Derived from the current entry's catcher, independent of the role this list
				// belongs to.
				return RoleExtension.ToRole(data.m_catchPlayerPosId);
			}
		}

		/// <summary>
		/// 現在の送球情報を取得する.
		/// </summary>
		public BaseballSceneFielderThrowingInfoRawData CurrentThrowingData {
			get
			{
				// Returns null when the cursor is at or past the end, which includes an empty list
				// (index 0, Count 0).
				if (this.index < this.List.Count) {
					return this.List [this.index];
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// 次のデータ参照可能.
		/// </summary>
		public bool HasNext {
			get
			{
				// With 3 entries this is true at index 0 and 1 and false at 2; an empty list gives
				// 0 < -1, so false.
				return this.index < this.List.Count - 1;
			}
		}

		/// <summary>
		/// カットのカバー位置を取得する.
		/// </summary>
		public Vector3 CoverPosition {
			get
			{
				BaseballSceneFielderThrowingInfoRawData data = this.List[this.index];
				// The cover point is the world position of the current entry's target base, so it
				// throws when there is no entry at the cursor.
				return BaseballSceneQuery.ToWorldPosition(data.m_targetBaseId);
			}
		}

		/// <summary>
		/// 送球を行うかどうか.
		/// </summary>
		public bool NeedsThrow {
			get
			{
				BaseballSceneFielderThrowingInfoRawData data = this.CurrentThrowingData;
				// A throw is needed only when this role is the thrower of the current entry and
				// that entry names a real target base.
				if(data != null && data.m_throwPlayerPosId == this.posId) {
					return data.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid;
				}
				else {
					return false;
				}
			}
		}

		/// <summary>
		/// 次の送球にステップする.
		/// </summary>
		/// <returns>次の送球が存在すればTrue.</returns>
		public bool StepNext()
		{
			// Same test as HasNext; on the last entry the cursor stays where it is, a warning is
			// logged and false is returned.
			if(this.index < this.List.Count - 1) {
				++this.index;
				return true;
			} else {
				Debug.LogWarning(string.Format("Invalid Action Index. role[ {0} ] currentIndex[ {1} ].", this.role, this.index));
				return false;
			}
		}

		/// <summary>
		/// 送球時の送球モーションの到達位置を射手の位置を基に決定する.
		/// </summary>
		/// <returns>送球モーションの到達位置（ワールド座標）.</returns>
		/// <param name="throwingPlayerPos">送球射手位置（ワールド座標）.</param>
		public Vector3 GetThrowingTargetPosition(Vector3 throwingPlayerPos)
		{
			// 捕球位置のオフセットを取得する
			Vector3 grabOffset = this.GetThrowingOffset();

			// 送球位置を取得する（キャッチ前提）
			Vector3 throwedPos = this.CoverPosition;

			// 送球位置から射手へのベクトルを求める
			Vector3 direction = throwedPos.FlattenDirection(throwingPlayerPos);

			//送球位置から射手へのベクトルを方向として行列作成
			Quaternion quaternion = Quaternion.LookRotation(direction);
			// Zero translation and unit scale leave a pure rotation, and MultiplyVector applies
			// only that rotation, so the result equals quaternion * grabOffset. LookRotation maps
			// local +Z onto direction, so an offset of (0, 1, 0.5) lands 1 unit up and 0.5 units
			// along direction from the cover point. A zero direction gives Unity's identity
			// rotation, and the offset is then applied in world axes.
			Matrix4x4 trs = Matrix4x4.TRS(Vector3.zero, quaternion, Vector3.one);

			// 行列の演算を適用させた捕球位置から送球位置に加算する
			return throwedPos + trs.MultiplyVector(grabOffset);
		}

		/// <summary>
		/// グラブ位置とターゲット位置を指定した送球目標位置を取得する.
		/// </summary>
		/// <returns>送球モーションの到達位置（ワールド座標）.</returns>
		/// <param name="throwingPlayerPos">送球射手位置（ワールド座標）.</param>
		/// <param name="throwTargetPos">送球着地目標位置.</param>
		public Vector3 GetThrowingTargetPosition(Vector3 throwingPlayerPos, Vector3 throwTargetPos)
		{
			// Uses one fixed grab offset from persistent data rather than the result-dependent
			// offset of GetThrowingOffset, and reads no list entry, so it also works with an empty
			// list.
			Vector3 grabOffset = BaseballPlaybackEngine.Instance.persistentData.throwCatchGrabOffset;
			Vector3 direction = throwTargetPos.FlattenDirection(throwingPlayerPos);

			Quaternion quaternion = Quaternion.LookRotation(direction);
			Matrix4x4 trs = Matrix4x4.TRS(Vector3.zero, quaternion, Vector3.one);

			return throwTargetPos + trs.MultiplyVector(grabOffset);
		}
		
		/// <summary>
		/// 対象プレイヤーが送球で捕球する捕球位置を取得する.
		/// </summary>
		/// <returns>捕球位置.</returns>
		public Vector3 GetThrowingOffset()
		{
			// Branch order sets precedence: ErrorSide, then ErrorOver, then a relay target, then a
			// normal catch. A throw to a relay that ends in an error therefore gets the error
			// offset, not catchRelayOffset.
			if(this.CurrentThrowingData != null) {
				if(this.CurrentThrowingData.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorSide) {
					// サイドエラー系のオフセット補正を返す
					Define.Player.RightAndLeft throws = GetThrowsType(this.CurrentThrowingData.m_catchPlayerPosId);
					// Side errors pick the offset by the catcher's throwing hand, with right used
					// when the hand cannot be resolved.
					if(throws == Define.Player.RightAndLeft.RIGHT) {
						return BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.catchErrorSideROffset;
					} else {
						return BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.catchErrorSideLOffset;
					}
				} else if(this.CurrentThrowingData.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorOver) {
					// オーバーエラー系のオフセット補正を返す
					if(BaseballSceneQuery.IsRunnerStopped(this.CurrentThrowingData.m_targetBaseId)) {
						// Over errors use a hand-specific offset only when the runner is stopped
						// at the target base; otherwise they use the single errorOverOffset.
						Define.Player.RightAndLeft throws = GetThrowsType(this.CurrentThrowingData.m_catchPlayerPosId);
						if(throws == Define.Player.RightAndLeft.RIGHT) {
							return BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.errorOverROffset;
						} else {
							return BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.errorOverLOffset;
						}
					}
					else {
						return BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.errorOverOffset;
					}
				} else if(this.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay) {
					// 中継の引き継ぎ捕球位置のオフセットを返す
					return BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.catchRelayOffset;
				} else {
					// 通常の捕球のオフセット設定
					return BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.catchOkOffset;
				}
			} else {
				// With no current entry the offset is zero.
				return Vector3.zero;
			}
		}

		/// <summary>
		/// 指定したプレイヤーが左右どちらで投げるかを返します.
		/// </summary>
		/// <returns>左右どちらのキーフレームを参照すべきなのかをRIGHT/LEFTの形で返します.</returns>
		/// <param name="playerPosId">Player position identifier.</param>
		private Define.Player.RightAndLeft GetThrowsType(ConstBaseballCommon.PosId playerPosId)
		{
			ConstBaseballScene.Role role = RoleExtension.ToRole(playerPosId);
			// Falls back to RIGHT both when the position id maps to Role.Invalid and when no
			// behavior is found for the role.
			if(role != ConstBaseballScene.Role.Invalid) {
				BaseballBehavior data = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(role);
				if(data != null) {
					return data.appearanceData.ThrowsType;
				}
			}
			return Define.Player.RightAndLeft.RIGHT;
		}
	}
}
