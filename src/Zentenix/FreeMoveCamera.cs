/*
 * Moves a camera from touch input: a one-finger drag orbits its orientation, and a two-finger
 * pinch pushes it forward or back along its view direction. Update turns the touches into a target
 * rotation and a forward step. FixedUpdate applies that step and eases the rotation toward the
 * target, with pitch held within phiBoundMin to phiBoundMax.
 */
namespace Zentenix
{
	using UnityEngine;

	public class FreeMoveCamera : MonoBehaviour
	{
		#region field

		/// <summary>
		/// 回転速度カメラX用.
		/// </summary>
		[SerializeField] private float thetaSpeed = 250f;

		/// <summary>
		/// 回転速度カメラY用.
		/// </summary>
		[SerializeField] private float phiSpeed = 120f;

		/// <summary>
		/// ズームスピード.
		/// </summary>
		[SerializeField] private float zoomSpeed = 30f;

		/// <summary>
		/// 回転制限最小値.
		/// </summary>
		[SerializeField] private float phiBoundMin = -89;

		/// <summary>
		/// 回転制限最大値.
		/// </summary>
		[SerializeField] private float phiBoundMax = 89;

		/// <summary>
		/// 減速ペース.
		/// </summary>
		[SerializeField] private float rotateSmoothing = 0.5f;

		/// <summary>
		/// 上下スピード.
		/// </summary>
		[SerializeField] private float upMoveSpeed = 30f;

		/// <summary>
		/// 左右スピード.
		/// </summary>
		[SerializeField] private float rightMoveSpeed = 30f;

		/// <summary>
		/// オイラー情報.
		/// </summary>
		private Vector2 euler;

		/// <summary>
		/// 回転情報.
		/// </summary>
		private Quaternion targetRot;

		/// <summary>
		/// 正規化された値の範囲([0f, 0f] ~ [1f, 1f]).
		/// </summary>
		private Rect paramInputBounds = new Rect(0f, 0f, 1f, 1f);

		/// <summary>
		/// ピクセル単位の入力範囲. 
		/// </summary>
		private Rect inputBounds;

		/// <summary>
		/// 前移動距離.
		/// </summary>
		private float forwardMovement = 0;

		/// <summary>
		/// 上移動距離.
		/// </summary>
		private float upMovement = 0;

		/// <summary>
		/// 右移動距離.
		/// </summary>
		private float rightMovement = 0;

		/// <summary>
		/// 入力軸データ主.
		/// </summary>
		private Vector2 inputAxis;

		/// <summary>
		/// 入力軸データのサブ.
		/// </summary>
		private Vector2 inputAxisSub;

		/// <summary>
		/// ズーム値.
		/// </summary>
		private float inputZoom;

		#endregion

		#region Event Methods
		
		/// <summary>
		/// 初期化.
		/// </summary>
		private void Start()
		{
			Vector3 angle = this.transform.eulerAngles;
			this.euler.x = angle.y;
			this.euler.y = angle.x;
			// Maps the pitch from 0..360 into -180..180, so a camera tilted to 350 degrees starts
			// at -10 and the -89..89 clamp works as intended.
			this.euler.y = Mathf.Repeat(this.euler.y + 180f, 360f) - 180f;
			this.targetRot = this.transform.rotation;
		}

		/// <summary>
		/// 更新主.
		/// </summary>
		private void Update()
		{
			this.PollingMobile();
			this.UpdateMovement();
		}

		/// <summary>
		/// 入力情報の更新.
		/// </summary>
		private void Polling()
		{
			this.inputAxis.x = 0;
			this.inputAxis.y = 0;
			this.inputAxisSub.x = 0;
			this.inputAxisSub.y = 0;
			this.inputZoom = 0;
			this.inputBounds.x = this.GetComponent<Camera>().pixelWidth * this.paramInputBounds.x;
			this.inputBounds.y = this.GetComponent<Camera>().pixelHeight * this.paramInputBounds.y;
			this.inputBounds.width = this.GetComponent<Camera>().pixelWidth * this.paramInputBounds.width;
			this.inputBounds.height = this.GetComponent<Camera>().pixelHeight * this.paramInputBounds.height;

			if (this.inputBounds.Contains(Input.mousePosition))
			{
				bool mouseLeft = Input.GetMouseButton(0) || Input.touchCount == 1;
				if (mouseLeft)
				{
					this.inputAxis.x = Input.GetAxis("Mouse X");
					this.inputAxis.y = Input.GetAxis("Mouse Y");
				}

				bool mouseWheel = Input.GetMouseButton(2);
				if (mouseWheel)
				{
					this.inputAxisSub.x = Input.GetAxis("Mouse X") * -1;
					this.inputAxisSub.y = Input.GetAxis("Mouse Y") * -1;
				}

				this.inputZoom = Input.GetAxis("Mouse ScrollWheel");
			}
		}

		/// <summary>
		/// モバイルの場合の入力情報の更新.
		/// </summary>
		private void PollingMobile()
		{
			this.inputAxis.x = 0;
			this.inputAxis.y = 0;
			this.inputZoom = 0;

			// The input fields are reset every frame, so with no touches, or with three or more,
			// the camera stays still.
			if(Input.touchCount == 1)
			{
				Touch touch1 = Input.GetTouch(0);
				// Only the drag direction is kept; normalizing to unit length means drag speed
				// does not change the rotation rate.
				this.inputAxis = touch1.deltaPosition.normalized;
			}
			else if(Input.touchCount == 2)
			{
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);

				Vector2 t1prev = touch1.position - touch1.deltaPosition;
				Vector2 t2prev = touch2.position - touch2.deltaPosition;

				float prevDistance = (t1prev - t2prev).magnitude;
				float distance = (touch1.position - touch2.position).magnitude;
				
				// Spreading the fingers from 100 to 104 pixels apart gives -4, which the clamp
				// below turns into zoom +1 and a forward move; pinching in moves the camera back.
				float deltaDistance = prevDistance - distance;
				
				this.inputZoom = Mathf.Clamp(-deltaDistance, -1f, 1f);
			}
		}

		/// <summary>
		/// 更新情報の変換.
		/// </summary>
		private void UpdateMovement()
		{
			// A unit drag of (1,0) adds 250 × 0.02 × 0.25 = 1.25 degrees of yaw per frame; a unit
			// vertical drag changes pitch by 120 × 0.005 = 0.6 degrees.
			float x = this.inputAxis.x * this.thetaSpeed * 0.02f * 0.25f;
			float y = this.inputAxis.y * this.phiSpeed * 0.02f * 0.25f;
			this.euler.x += x;
			this.euler.y -= y;
			this.euler.y = ClampAngle(this.euler.y, this.phiBoundMin, this.phiBoundMax);
			this.targetRot = Quaternion.Euler(this.euler.y, this.euler.x, 0f);

			// A full zoom input of 1 gives 30 × 0.075 = 2.25 units along the camera's forward axis
			// per physics step; up and right movement stay zero.
			this.forwardMovement = this.inputZoom * this.zoomSpeed * 0.075f;
			this.upMovement = 0;
			this.rightMovement = 0;
		}

		/// <summary>
		/// 更新情報の変換および適用.
		/// </summary>
		public void FixedUpdate()
		{
			// The forward step stays set until the next Update, so each fixed step in a frame
			// moves the camera again; the rotation then slerps half of the remaining angle toward
			// the target on each step.
			this.transform.position += this.transform.forward * this.forwardMovement + this.transform.up * this.upMovement + this.transform.right * this.rightMovement;
			
			// 回転量↑をSlerpで減速させる
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, this.targetRot, this.rotateSmoothing);
		}

		/// <summary>
		/// 角度を最小値と最大値の範囲に制限する関数.
		/// </summary>
		/// <param name="angle">角度.</param>
		/// <param name="min">最小値.</param>
		/// <param name="max">最大値.</param>
		/// <returns>制限された角度.</returns>
		private static float ClampAngle(float angle, float min, float max)
		{
			// Wraps by a single 360 only; the result is then clamped, so with -89..89 any value
			// outside that range ends at a bound.
			if (angle < -360f)
			{
				angle += 360f;
			}
			if (angle > 360f)
			{
				angle -= 360f;
			}

			return Mathf.Clamp(angle, min, max);
		}

		#endregion

	}

}
