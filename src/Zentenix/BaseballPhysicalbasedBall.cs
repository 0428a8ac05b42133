/*
 * Drives a ball with Unity physics for batted-ball playback, reacting to baseball event messages.
 * Start registers a handler per message type and puts the ball to sleep: hidden and kinematic. An
 * ImpactBall message in a Batted scene builds a launch vector from the stored batted-ball data,
 * but only when a first fielding action exists and IsPhysicalbased allows it. The ball is then
 * detached, shown and pushed from the reference object's pose. Reposition, stand-by, release and
 * catch messages return it to sleep, and flight time accumulates each frame in between.
 */
using System.Collections.Generic;

using UnityEngine;

using Zentenix.Baseball;


namespace Zentenix
{

	/// <summary>
	/// 物理演算ベースの打球
	/// </summary>
	public class BaseballPhysicalbasedBall : BaseballAbstractBall
	{
		/// <summary>
		/// ボールの3Dモデル
		/// 
		/// オブジェクトの姿勢は参照オブジェクトを使用するためボールは回転しない
		/// </summary>
		private MeshRenderer meshRenderer;

		/// <summary>
		/// ボールの参照オブジェクト
		/// 
		/// ボールの姿勢を参照できるパーティクルを描画するためだけに使用
		/// </summary>
		private GameObject referenceObject;

		/// <summary>
		/// ボールの剛体
		/// </summary>
		private Rigidbody myRigidbody;

		/// <summary>
		/// HRを打球しているかどうか
		/// </summary>
		private bool isHR;

		/// <summary>
		/// 打球したかどうか
		/// </summary>
		private bool isBatted;

		/// <summary>
		/// 打球動作の経過時間
		/// </summary>
		private float battedMoveSeconds;

		/// <summary>
		/// メッセージ対応のコールバック
		/// </summary>
		protected Dictionary<BaseballEventMessage.MessageType, System.Action<BaseballEventMessage>> responseCallback { get; private set; }


		void Awake()
		{

		}


		void Start()
		{
			responseCallback = new Dictionary<BaseballEventMessage.MessageType, System.Action<BaseballEventMessage>>();
			// StandBy and Reposition share the reset-and-sleep handler, and ReleaseBall and
			// ReleaseWarmupBall share the sleep-only handler; any type not added here is ignored
			// by OnReceiveEventMessage.
			responseCallback.Add(BaseballEventMessage.MessageType.StandBy, ResponseReposition);
			responseCallback.Add(BaseballEventMessage.MessageType.Reposition, ResponseReposition);
			responseCallback.Add(BaseballEventMessage.MessageType.ReleaseBall, ResponseReleaseBall);
			responseCallback.Add(BaseballEventMessage.MessageType.ReleaseWarmupBall, ResponseReleaseBall);
			responseCallback.Add(BaseballEventMessage.MessageType.CatchBall, ResponseCatchBall);
			responseCallback.Add(BaseballEventMessage.MessageType.ImpactBall, ResponseImpactBall);
			responseCallback.Add(BaseballEventMessage.MessageType.FieldingBallBegin, ResponseFieldingBallBegin);

			//コンポーネントを取得する
			meshRenderer = this.GetComponent<MeshRenderer>();
			myRigidbody = this.GetComponent<Rigidbody>();
			// The launch pose and the aiming origin both come from this scene object, found by
			// name once here; AddForce and CalcBattedVelocity depend on it.
			referenceObject = UnityEngine.GameObject.Find("BaseballAnimatedBall");

			// Components are fetched before this call because ToSleep writes to the renderer and
			// the rigidbody.
			ToSleep();
		}


		void Update()
		{
			if (isBatted)
			{
				// Accumulated with Yto3Time.deltaTime and reset only when Batted runs, so while
				// asleep GetDebugString still shows the last flight's time.
				battedMoveSeconds += Yto3Time.deltaTime;
			}
		}



		public override void ToSleep()
		{
			isUpdating = false;
			shadowCast = false;

			meshRenderer.enabled = false;

			// Kinematic keeps gravity and collisions from moving the hidden ball.
			myRigidbody.isKinematic = true;

			isHR = false;
			isBatted = false;
		}


		public override void OnReceiveEventMessage(BaseballEventMessage message)
		{
			if (responseCallback.ContainsKey(message.message))
			{
				responseCallback[message.message](message);
			}
		}


		private void ResponseReposition(BaseballEventMessage message)
		{
			// The pose is zeroed relative to the current parent, or to the world once Batted has
			// detached the ball.
			this.transform.localPosition = Vector3.zero;
			this.transform.localRotation = Quaternion.identity;
			ToSleep();
		}


		private void ResponseReleaseBall(BaseballEventMessage message)
		{
			ToSleep();
		}


		private void ResponseCatchBall(BaseballEventMessage message)
		{
			ToSleep();
		}


		/// <summary>
		/// 打球
		/// </summary>
		/// <param name="message"></param>
		private void ResponseImpactBall(BaseballEventMessage message)
		{
			var data = message.GetUserData<BaseballSceneAtBatData>();
			//通常シーンの場合
			if (data.SceneType == Baseball.ConstBaseballScene.SceneType.Batted)
			{
				//最初の守備側アクションを取得する
				var fielderInfo = BaseballSceneQuery.GetFirstAction(data);

				// With no first fielding action, or when the at-bat is not meant for physics
				// playback, no launch happens and the ball is left as it is.
				if (fielderInfo != null && IsPhysicalbased(data))
				{
					// The receiving role comes from the throw player position of the first
					// fielding action.
					AddForce(CalcBattedVelocity(data), fielderInfo.m_throwPlayerPosId.ToRole());
					// Called after AddForce because Batted has just moved the ball to the
					// reference pose, so the position passed here is the launch point.
					NotifyPlayingSeconds(this.transform.position, BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition);
				}
			}
		}


		/// <summary>
		/// 処理割当スプレッドシートに位置情報列が追加されるために処理を削除
		/// </summary>
		/// <param name="message"></param>
		private void ResponseFieldingBallBegin(BaseballEventMessage message)
		{
			
		}


		/// <summary>
		/// 打球速度を計算する
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private Vector3 CalcBattedVelocity(BaseballSceneAtBatData data)
		{
			// The force data for the current batted ball comes from the playback engine's
			// persistent data.
			var detail = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall;
			if (detail != null)
			{
				var endpoint = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
				// Normalizing includes the height difference, so a target above or below the
				// launch point shrinks the horizontal parts before scaling.
				var direction = (endpoint - referenceObject.transform.position).normalized;

				// The horizontal parts are scaled by fxz and the vertical part is replaced by fy;
				// a level unit direction (0.6, 0, 0.8) with fxz 10 and fy 5 gives (6, 5, 8).
				direction.x *= detail.fxz;
				direction.y = detail.fy;
				direction.z *= detail.fxz;

				return direction;
			}
			// Without batted-ball detail the ball is still launched, with zero force.
			return Vector3.zero;
		}


		/// <summary>
		/// 打球
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="rot"></param>
		/// <param name="force"></param>
		private void Batted(Vector3 pos, Quaternion rot, Vector3 force, ConstBaseballScene.Role receiver)
		{
			//親を外す
			this.transform.parent = null;

			//座標、姿勢を決める
			this.transform.position = pos;
			this.transform.rotation = rot;
			Receiver = receiver;

			//ボールを画面に描画する
			meshRenderer.enabled = true;

			//剛体を有効にして打球の力を加える
			myRigidbody.isKinematic = false;
			// The body is made non-kinematic first because forces added to a kinematic rigidbody
			// have no effect.
			myRigidbody.AddForce(force);

			isUpdating = true;
			shadowCast = true;
			isBatted = true;
			// Restarting the timer here makes Update count from this launch.
			battedMoveSeconds = 0f;
		}


		public override Vector3 GetVelocity()
		{
			return myRigidbody.velocity;
		}


		public override void AddForce(Vector3 force, ConstBaseballScene.Role receiver)
		{
			// Launches from the reference object's position and rotation.
			Batted(referenceObject.transform.position, referenceObject.transform.rotation, force, receiver);
		}


		public override void AddForce(Vector3 pos, Vector3 force, ConstBaseballScene.Role receiver)
		{
			// Launches from the given position while keeping the ball's current rotation.
			Batted(pos, transform.rotation, force, receiver);
		}


		public override string GetDebugString()
		{
			if (isUpdating)
			{
				// ON or OFF follows isUpdating, which Batted sets and ToSleep clears.
				return "ON  : Phb Seconds[ " + battedMoveSeconds + " ]";
			}
			else
			{
				return "OFF : Phb Seconds[ " + battedMoveSeconds + " ]";
			}
		}
	}
}
