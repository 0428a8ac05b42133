/*
 * Acts as the single scene-facing controller for the ball, fronting four ball objects that each
 * move it in a different way: animated, calculated flight, physics, and precomputed.
 * OnBehaviorStart registers this object under the Ball role, which is how the static Behavior and
 * Ball accessors find it later. Incoming event messages go first to this class's own handler and
 * then to every ball object. Throw, hold and physical-throw calls put the other ball objects to
 * sleep before driving one of them. Queries such as position, receiver and remaining time return
 * from whichever ball object is currently updating.
 */
using UnityEngine;
using Zentenix.Baseball;
using Zentenix.Define;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballBehaviorBall : BaseballBehavior
	{
		/// <summary>
		/// シミュレートタイプ
		/// </summary>
		public enum SimulateType
		{
			/// <summary>
			/// Each value's integer is also its index into ballObject: Animator 0, Calculated 1,
			/// Physicalbased 2, Precomputed 3.
			/// </summary>
			Animator,
			Calculated,
			Physicalbased,
			Precomputed
		};

		/// <summary>
		/// Written only by ThrowTo; ErrorTo and the physical throws leave it unchanged.
		/// </summary>
		private Vector3 throwTargetPosition = Vector3.zero;

		/// <summary>
		/// ボールオブジェクトの配列
		/// 要素数や順序の変更をする場合はEnumももちろんであるが、
		/// SimulateType毎処理でハードコーディングされている部分があるので注意。
		/// </summary>
		[SerializeField]
		private BaseballAbstractBall[] ballObject = null;

		#region Behavior
		public static BaseballBehaviorBall Behavior
		{
			get
			{
				// Returns null when there is no repository or when nothing is registered under the
				// Ball role, so callers must null-check.
				if (BaseballObjectRepository.Instance != null)
				{
					var ball = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.Ball);
					if (ball != null)
					{
						return ball.GetComponent<BaseballBehaviorBall>();
					}
				}
				return null;
			}
		}

		#endregion
		public static BaseballAbstractBall Ball
		{
			get
			{
				var ball = Behavior;
				if (ball != null) {
					// Always returns the Calculated slot, whichever ball object is actually
					// moving.
					return ball.ballObject [(int)SimulateType.Calculated];
				}
				return null;
			}
		}

		#region Properties
		/// <summary>
		/// シミュレーション中のボールの位置
		/// </summary>
		public Vector3 WorldPosition
		{
			get 
			{
				// Scans in index order and returns the first ball object that is updating or
				// force-looked, so an updating Calculated ball wins over a Precomputed one.
				// Returns Vector3.zero when none qualify.
				foreach (var ball in ballObject) {
					if (ball.isUpdating || ball.isForceLook) {
						return ball.transform.position;
					}
				}
				return Vector3.zero;
			}
		}

		public GameObject Target
		{
			get
			{
				// Unlike WorldPosition, this getter and Receiver and ShadowCast below ignore
				// isForceLook and consider only updating balls, taking the first in index order.
				foreach (var ball in ballObject)
				{
					if (ball.isUpdating)
					{
						return ball.gameObject;
					}
				}
				
				return null;
			}
		}

		public ConstBaseballScene.Role Receiver
		{
			get
			{
				foreach (var ball in ballObject) {
					if (ball.isUpdating) {
						return ball.Receiver;
					}
				}
				return ConstBaseballScene.Role.Invalid;
			}
		}

		public bool ShadowCast {
			get {
				foreach (var ball in ballObject) {
					if (ball.isUpdating) {
						return ball.shadowCast;
					}
				}
				return false;
			}
		}

		public Vector3 ThrowTargetPosition
		{
			get
			{
				return throwTargetPosition;
			}
		}
		#endregion

		protected override void OnBehaviorStart()
		{
			// StandBy and Reposition share one handler, so both reparent every ball object under
			// this transform.
			this.responseCallback.Add(BaseballEventMessage.MessageType.StandBy, ResponseReposition);
			this.responseCallback.Add(BaseballEventMessage.MessageType.Reposition, ResponseReposition);
			this.responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBall, ResponseReleaseBall);
			this.responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
			this.responseCallback.Add(BaseballEventMessage.MessageType.ImpactBall, ResponseImpactBall);
			this.responseCallback.Add(BaseballEventMessage.MessageType.FieldingBallBegin, ResponseFieldingBallBegin);
			this.responseCallback.Add(BaseballEventMessage.MessageType.ChangeInningBegin, ResponseChangeInningBegin);
			this.responseCallback.Add(BaseballEventMessage.MessageType.CutSceneBegin, ResponseCutSceneBegin);
			if (BaseballObjectRepository.Instance != null)
			{
				// This registration is what the static Behavior getter looks up.
				BaseballObjectRepository.Instance.Register(ConstBaseballScene.Role.Ball, gameObject);
			}
		}
		
		public void Update()
		{
		}

		protected override void OnReceiveEventMessage(BaseballEventMessage message)
		{
			// This class's own handler runs before the message is forwarded to each ball object.
			if (this.responseCallback.ContainsKey (message.message))
			{
					this.responseCallback[message.message](message);
			}

			foreach (var ball in ballObject) {
				ball.OnReceiveEventMessage (message);
			}
		}

		protected override void ResponseReposition(BaseballEventMessage message)
		{
			foreach (var ball in ballObject)
			{
				ball.transform.parent = transform;
			}
		}

		private void ResponseReleaseBall(BaseballEventMessage message)
		{
		}

		private void ResponseCatchBall(BaseballEventMessage message)
		{
			BaseballSceneAtBatData userData = message.GetUserData<BaseballSceneAtBatData> ();
			// A catch only advances the flow when the at-bat data carries a scene type. Fielding
			// scenes go to the Scene layer and all others to the UI layer as a batted-result
			// message.
			if (userData.SceneType != ConstBaseballScene.SceneType.None)
			{
				if( BaseballSceneQuery.IsFieldingScene(userData) ){
					ToFieldingScene (userData);
				}else{
					ToBattedDetailedResult (userData);
				}
			}
		}

		private void ResponseImpactBall(BaseballEventMessage message)
		{
			BaseballSceneAtBatData userData = message.GetUserData<BaseballSceneAtBatData> ();
			// The mirror image of ResponseCatchBall: an impact advances the flow only when the
			// scene type is None.
			if(userData.SceneType==ConstBaseballScene.SceneType.None){
				if( BaseballSceneQuery.IsFieldingScene(userData) ){
					ToFieldingScene (userData);
				}else{
					ToBattedDetailedResult (userData);
				}
			}
		}

		private void ResponseFieldingBallBegin(BaseballEventMessage message)
		{
		}

		private void ResponseChangeInningBegin(BaseballEventMessage message)
		{
			// At an inning change, and at cut-scene start below, every ball object is sent to
			// sleep.
			foreach (var ball in ballObject) {
				ball.ToSleep();
			}
		}

		private void ResponseCutSceneBegin(BaseballEventMessage message)
		{
			foreach (var ball in ballObject)
			{
				ball.ToSleep();
			}
		}

		private void ToFieldingScene(BaseballSceneAtBatData atbatData)
		{
			SendEventMessage (BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage (atbatData));
		}

		private void ToBattedDetailedResult(BaseballSceneAtBatData atbatData)
		{
			SendEventMessage (BaseballMessageManager.Layer.UI, BaseballBattedResultUIEventMessage.Create(atbatData,true));
		}
		#region Application Level Method
		protected override bool IsLookActive ()
		{
			// The Animator ball is never checked here. A Precomputed ball that is only
			// force-looked still keeps the look active.
			if (ballObject [(int)SimulateType.Calculated].isUpdating)
			{
				return true;
			}

			if (ballObject [(int)SimulateType.Physicalbased].isUpdating)
			{
				return true;
			}

			if (ballObject [(int)SimulateType.Precomputed].isUpdating ||
				ballObject [(int)SimulateType.Precomputed].isForceLook)
			{
				return true;
			}

			return false;
		}

		protected override Vector3 GetLookPosition ()
		{
			return WorldPosition;
		}

		public bool LessReachRemainingSeconds(float seconds, ConstBaseballScene.Role role = ConstBaseballScene.Role.Invalid)
		{
			// Priority here is Calculated, then Precomputed, then Physicalbased, which is not enum
			// order. Returns false when no ball object is updating.
			if (ballObject [(int)SimulateType.Calculated].isUpdating)
			{
				return ballObject [(int)SimulateType.Calculated].LessReachRemainingSeconds (seconds, role);
			}

			if (ballObject [(int)SimulateType.Precomputed].isUpdating)
			{
				return ballObject [(int)SimulateType.Precomputed].LessReachRemainingSeconds (seconds, role);
			}

			if (ballObject [(int)SimulateType.Physicalbased].isUpdating)
			{
				return ballObject [(int)SimulateType.Physicalbased].LessReachRemainingSeconds (seconds, role);
			}

			return false;
		}
		public float getRemainingSeconds(){
			// Only the Calculated ball reports remaining time; in every other case the result is
			// 0.
			if (ballObject [(int)SimulateType.Calculated].isUpdating)
			{
				return ballObject [(int)SimulateType.Calculated].getRemainingSeconds ();
			}

			return 0f;
		}

		// パスボール
        public void Passed(Vector3 f, ConstBaseballScene.Role receiver)
        {
			// Pushes the Physicalbased ball without sleeping the others and without giving a start
			// position.
			ballObject[(int)SimulateType.Physicalbased].AddForce(f, receiver);
		}

		// ピッチング
		public void ThrowTo(Vector3 target, BaseballAbstractBall.MovementParameter param, ConstBaseballScene.Role receiver)
		{
			// ピッチングを開始したのでスリープ状態のピッチャーアニメーションボールの非表示を維持するための措置
			ballObject [(int)SimulateType.Precomputed].ToSleep ();
			// The Calculated ball carries the pitch, and the target is remembered for
			// ThrowTargetPosition.
			ballObject [(int)SimulateType.Calculated].ThrowTo (target, param, receiver);
			throwTargetPosition = target;
		}

		//エラーボール
		public void ErrorTo(Vector3 target, BaseballAbstractBall.MovementParameter param, ConstBaseballScene.Role receiver)
		{
			// ピッチングを開始したのでスリープ状態のピッチャーアニメーションボールの非表示を維持するための措置
			ballObject [(int)SimulateType.Precomputed].ToSleep ();
			// Same flight setup as ThrowTo, but ThrowTargetPosition keeps its previous value.
			ballObject [(int)SimulateType.Calculated].ThrowTo (target, param, receiver);
		}

		// 暴投
		public void PhysicalThrowTo(Vector3 force, ConstBaseballScene.Role receiver)
		{
			ballObject [(int)SimulateType.Animator].ToSleep ();
			ballObject [(int)SimulateType.Calculated].ToSleep ();
			ballObject [(int)SimulateType.Precomputed].ToSleep ();
			// The physics ball is launched from wherever the Calculated ball was left.
			Vector3 position = ballObject [(int)SimulateType.Calculated].transform.position;

			ballObject [(int)SimulateType.Physicalbased].AddForce (position, force, receiver);
		}

		public void PhysicalThrowTo(Vector3 target, Vector3 force, ConstBaseballScene.Role receiver)
		{
			ballObject [(int)SimulateType.Animator].ToSleep ();
			ballObject [(int)SimulateType.Calculated].ToSleep ();
			ballObject [(int)SimulateType.Precomputed].ToSleep ();
			Vector3 position = ballObject [(int)SimulateType.Calculated].transform.position;
			// force.x is the horizontal magnitude applied along the flattened direction, force.y
			// is the vertical component, and force.z is unused. For example, direction (0.6,0,0.8)
			// with force (10,5,0) gives f = (6,5,8).
			Vector3 direction = Vector3Utility.FlattenDirection (position, target);
			Vector3 f = Vector3.zero;
			f.x = direction.x * force.x;
			f.y = force.y;
			f.z = direction.z * force.x;
			ballObject [(int)SimulateType.Physicalbased].AddForce (position, f, receiver);
		}

		// 予測点を入手
		public bool TryGetPredictivePoint(out Vector3 point, out float seconds)
		{
			// Only the Calculated and Precomputed balls can predict a point, tried in that order.
			// Otherwise the method outputs zeros and returns false.
			if (ballObject [(int)SimulateType.Calculated].isUpdating)
			{
				return ballObject [(int)SimulateType.Calculated].TryGetPredictivePoint (out point, out seconds);
			}

			if (ballObject [(int)SimulateType.Precomputed].isUpdating)
			{
				return ballObject [(int)SimulateType.Precomputed].TryGetPredictivePoint (out point, out seconds);
			}

			point = Vector3.zero;
			seconds = 0.0f;

			return false;
		}

		// シミュレートタイプで取得
		public BaseballAbstractBall GetBallObject(SimulateType simulateType)
		{
			// Indexes directly by the enum value, so the serialized array must follow the enum
			// order.
			return ballObject [(int)simulateType];
		}

		// 投げられる前なので、アニメーションボールからオブジェクトへ持ち替える
		public void HoldInGroveHand(BaseballPlayerEquipment equipment, RightAndLeft throwsType)
		{
			ballObject [(int)SimulateType.Animator].ToSleep ();
			ballObject [(int)SimulateType.Physicalbased].ToSleep ();
			// The Calculated ball becomes the held ball while the three other ball objects sleep;
			// HoldInBareHand below does the same with the bare hand.
			ballObject [(int)SimulateType.Calculated].HoldInGloveHand (equipment, throwsType);
			ballObject [(int)SimulateType.Precomputed].ToSleep ();
		}

		public void HoldInBareHand(BaseballPlayerEquipment equipment, RightAndLeft throwsType)
		{
			ballObject [(int)SimulateType.Animator].ToSleep ();
			ballObject [(int)SimulateType.Physicalbased].ToSleep ();
			ballObject [(int)SimulateType.Calculated].HoldInBareHand (equipment, throwsType);
			ballObject [(int)SimulateType.Precomputed].ToSleep ();
		}
		#endregion
	}
}
