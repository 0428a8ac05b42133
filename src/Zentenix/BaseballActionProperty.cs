using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 俳優行動が保持するプロパティ.
	/// </summary>
	public class BaseballActionProperty
	{
		/// <summary>
		/// 待機モーションの性質.
		/// </summary>
		public struct FieldingSetting
		{
			/// <summary>
			/// 有効化するステートのハッシュ.
			/// </summary>
			public int stateNameHash;

			/// <summary>
			/// 静止で終了する待機モーションの終端のステート名を指定する,
			/// </summary>
			public int moveStopAnimationNameHash;

			/// <summary>
			/// 開始時のフレーム.
			/// </summary>
			public float normalizedTime;

			/// <summary>
			/// 終了時のフレーム.
			/// </summary>
			public float targetNormalizedTime;

			/// <summary>
			/// 待機動作モーションの終了時間.
			/// </summary>
			public float duration;

			/// <summary>
			/// Base targettouch animation time.
			/// </summary>
			public float basetouchNormalizedTime;
			
			/// <summary>
			/// 待機動作の終了待ちの最大秒数を設定できる.
			/// </summary>
			public float waitSeconds;

			/// <summary>
			/// アウト確率を考慮した中継待たずに送球する強制ボールを受け取る処理にするかどうか.
			/// </summary>
			public bool banRelay;
			
			/// <summary>
			/// 即座に捕球モーションに入るかどうか.
			/// </summary>
			public bool directGrab;
			
			/// <summary>
			/// キャッチ開始位置.
			/// </summary>
			public Vector3 startPosition;
			
			/// <summary>
			/// キャッチ開始角度.
			/// </summary>
			public Quaternion startRotation;
		}

		/// <summary>
		/// 前の俳優行動系クラス.
		/// </summary>
		private BaseballActionMonoBehavior context;

		/// <summary>
		/// 移動先座標.
		/// </summary>
		private Vector3 moveDestination;

		/// <summary>
		/// 移動先の座標を取得する.
		/// </summary>
		/// <value>移動先座標.</value>
		public Vector3 MoveDestination {
			// A transform destination follows that object's live position. Otherwise the stored
			// vector is used.
			get { return this.moveDestinationTransform != null ? this.moveDestinationTransform.position : moveDestination; }
		}

		/// <summary>
		/// 指定先座標をYを無視した２次元平面上で取得する.
		/// </summary>
		/// <value>The move destination2 d.</value>
		public Vector3 MoveDestination2D {
			// Y is replaced with the actor's own height, so distances and directions built from
			// this stay on the horizontal plane.
			get { Vector3 pos = this.MoveDestination; pos.y = this.context.transform.position.y; return pos; }
		}

		/// <summary>
		/// 移動先座標.
		/// </summary>
		private Transform moveDestinationTransform;

		/// <summary>
		/// 俳優行動が保持する固有設定.
		/// </summary>
		public FieldingSetting fieldingSetting;

		/// コンストラクタ
		public BaseballActionProperty(BaseballActionMonoBehavior context)
		{
			this.context = context;
		}


		/// <summary>
		/// 指定した対象への移動を行う場合はTR指定する.
		/// </summary>
		/// <param name="transform">対象のトランスフォーム.</param>
		public void SetMoveDestination(Transform transform)
		{
			// The two setters are mutually exclusive: each one clears the other kind of
			// destination.
			this.moveDestination = Vector3.zero;
			this.moveDestinationTransform = transform;
		}

		/// <summary>
		/// 指定した位置への移動を行う場合はV3指定する.
		/// </summary>
		/// <param name="pos">移動先座標.</param>
		public void SetMoveDestination(Vector3 pos)
		{
			this.moveDestination = pos;
			this.moveDestinationTransform = null;
		}

		// プロパティ情報をリセットする
		public void Reset()
		{
			// Reset leaves fieldingSetting, GrabBallEvent, runningCondition and
			// ThrowingTargetPositionPassball untouched, so those keep their previous values.
			this.moveDestination = Vector3.zero;
			this.moveDestinationTransform = null;

			this.ActionList = null;
			this.StealCoverAction = null;
			this.IsRelayPlayer = false;
			// Running speed returns to a multiplier of 1.
			this.runningSpeed = 1f;
			this.runnerActionInfo = null;
			this.currentBaseId = ConstBaseballCommon.BaseId.Invalid;
			this.runnerResultType = ConstBaseballCommon.RunnerResultType.None;
		}
		
		/// <summary>
		/// 現在いる指定ベース情報を一つ進める.
		/// </summary>
		public void StepCurrentBase()
		{
			// Advances Invalid → First → Second → Third → Num, and stays at Num. Home is never
			// produced here.
			if(this.currentBaseId == ConstBaseballCommon.BaseId.Invalid) {
				this.currentBaseId = ConstBaseballCommon.BaseId.First;
			}
			else if(this.currentBaseId == ConstBaseballCommon.BaseId.First) {
				this.currentBaseId = ConstBaseballCommon.BaseId.Second;
			}
			else if(this.currentBaseId == ConstBaseballCommon.BaseId.Second) {
				this.currentBaseId = ConstBaseballCommon.BaseId.Third;
			}
			else if(this.currentBaseId == ConstBaseballCommon.BaseId.Third) {
				this.currentBaseId = ConstBaseballCommon.BaseId.Num;
			}
		}

		/// <summary>
		/// ランナーが次のベースに到達したかどうか.
		/// </summary>
		public bool IsBaseArrived {
			get
			{
				// Arrival means the current base is the one just before the target; a target of
				// First expects Home. runnerActionInfo must be set, otherwise this throws.
				if(this.runnerActionInfo.TargetBaseId == ConstBaseballCommon.BaseId.First)
				{
					return this.currentBaseId == ConstBaseballCommon.BaseId.Home;
				}
				else if(this.runnerActionInfo.TargetBaseId == ConstBaseballCommon.BaseId.Second)
				{
					return this.currentBaseId == ConstBaseballCommon.BaseId.First;
				}
				else if(this.runnerActionInfo.TargetBaseId == ConstBaseballCommon.BaseId.Third)
				{
					return this.currentBaseId == ConstBaseballCommon.BaseId.Second;
				}
				else if(this.runnerActionInfo.TargetBaseId == ConstBaseballCommon.BaseId.Num)
				{
					return this.currentBaseId == ConstBaseballCommon.BaseId.Third;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// 送球系の動作を行うための情報.
		/// </summary>
		/// <value>送球系の動作を行う予定のプレイヤーのデータ.</value>
		public BaseballActionList ActionList { get; set; }

		/// <summary>
		/// カバーに入る情報.
		/// </summary>
		/// <value>カバーに入る情報.</value>
		public BaseballSceneRunnerActionInfoRawData StealCoverAction { get; set; }

		/// <summary>
		/// パスボールの送球先.
		/// </summary>
		/// <value>パスボールの送球先.</value>
		public Vector3 ThrowingTargetPositionPassball { get; set; }
		
		// 中継のプレイヤーかどうか.
		public bool IsRelayPlayer { get; set; }

		/// <summary>
		/// 指定した捕球イベントを発生させるまでの動作.
		/// </summary>
		public BaseballEventMessage.MessageType GrabBallEvent { get; set; }

		/// <summary>
		/// 走力.
		/// </summary>
		public float runningSpeed { get; set; }

		/// <summary>
		/// ランナーの進塁判断情報.
		/// </summary>
		public FildingActionCondition runningCondition { get; set; }

		/// <summary>
		/// 守備判断情報.
		/// </summary>
		public enum FildingActionCondition
		{
			None,
			/// <summary>
			/// 見た目上ボールを持たないでタッチする守備体勢.
			/// </summary>
			Safe,
			/// <summary>
			/// 見た目上ボールをグローブから取り出してタッチする守備体勢.
			/// </summary>
			JastSafe,
			/// <summary>
			/// 見た目上グローブにボールを持ってタッチする守備体勢.
			/// </summary>
			Out,
			/// <summary>
			/// 見た目上ボールをグローブから取り出してグローブをぶつける守備体勢.
			/// </summary>
			JastOut
		}

		/// <summary>
		/// 指定しているランナー情報.
		/// </summary>
		public BaseballSceneRunnerActionInfoRawData runnerActionInfo { get; set; }

		/// <summary>
		/// 現在ランナーがいる指定ベース情報.
		/// </summary>
		public ConstBaseballCommon.BaseId currentBaseId { get; set; }

		/// <summary>
		/// ランナーの現在動作の結果種類.
		/// </summary>
		public ConstBaseballCommon.RunnerResultType runnerResultType { get; set; }
	}
}
