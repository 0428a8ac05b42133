namespace Zentenix
{
	using UnityEngine;
	
	/// <summary>
	/// デフォルトの解像度に対して固定でアスペクト比を保つコライダーをつくる.
	/// </summary>
	public class FixedAspectCollider : MonoBehaviourExtends
	{
		/// <summary>
		/// 基準のアスペクト比.
		/// </summary>
		private float baseAspect;

		/// <summary>
		/// このインスタンスに貼り付けられているコライダー.
		/// </summary>
		private BoxCollider collider;

		/// <summary>
		/// ゲーム開始時のコライダーのサイズ.
		/// </summary>
		private Vector2 baseColliderSize;

		/// <summary>
		/// 基準のスクリーンサイズ.
		/// </summary>
		private Vector2 baseScreenSize = new Vector2(1136, 640);

		/// <summary>
		/// 現在のスクリーンサイズ.
		/// </summary>
		private Vector2 currentScreenSize = Vector2.zero;

		/// <summary>
		/// Start runs before the first Update, so baseColliderSize is read from the unscaled
		/// collider. Because currentScreenSize starts at zero, the first Update always rescales.
		/// </summary>
		private void Start()
		{
			// 基準のアスペクト比を算出.
			this.baseAspect = this.baseScreenSize.y / this.baseScreenSize.x;

			// このインスタンスに貼り付けられているコライダーを取得.
			this.collider = GetComponent<BoxCollider>();

			// ゲーム開始時のコライダーのサイズを取得.
			this.baseColliderSize = new Vector2(this.collider.size.x, this.collider.size.y);
		}

		/// <summary>
		/// スクリーンサイズの変更を監視.
		/// </summary>
		private void Update()
		{
			if (this.IsChangeScreenSize())
			{
				// サイズを変更.
				UpdateColliderSize();
			}
		}

		/// <summary>
		/// コライダーサイズの更新.
		/// </summary>
		private void UpdateColliderSize()
		{
			if (this.collider != null)
			{
				// サイズ更新.
				this.currentScreenSize.x = Screen.width;
				// The size is stored before scaling, so IsChangeScreenSize reports false until the
				// screen changes again.
				this.currentScreenSize.y = Screen.height;

				// 修正用比の算出.
				float screenAspect = this.currentScreenSize.y / this.currentScreenSize.x;
				float scale = 0f;
				// The scale is at most 1, whichever aspect is wider. The base aspect is 640/1136 ≈
				// 0.563. At 1024x768 (0.75) the scale is 0.563/0.75 ≈ 0.75.
				if (this.baseAspect > screenAspect)
				{
					scale = screenAspect / this.baseAspect;
				}
				else
				{
					scale = this.baseAspect / screenAspect;
				}

				// コライダーサイズ変更.
				this.collider.size = new Vector3(this.baseColliderSize.x * scale, this.baseColliderSize.y * scale, 1f);
			}
		}

		/// <summary>
		/// スクリーンサイズがサイズが変更されていないかを判断.
		/// </summary>
		/// <returns>
		///		<c>false</c> スクリーンサイズが変更されていない<br />
		///     <c>true</c> スクリーンサイズが変更されている
		/// </returns>
		private bool IsChangeScreenSize()
		{
			if ((Screen.width != this.currentScreenSize.x) || (Screen.height != this.currentScreenSize.y))
			{
				return true;
			}

			return false;
		}
	}
}
