/*
 * Fades a sprite on the same object in or out by stepping its alpha each frame. BlockInput is set
 * when a fade-out begins and cleared only when a fade-in completes. FadeIn and FadeOut first stop
 * every coroutine running on this component, so a new fade cancels one in progress and continues
 * from the current alpha.
 */
namespace Zentenix
{
	using System.Collections;
	using UnityEngine;

	public class FadeManager : MonoBehaviourSingleton<FadeManager>
	{
		/// <summary>
		/// フェードにかかる秒数.
		/// </summary>
		private const float DEFAULT_FADE_SECONDS = 0.4f;

		/// <summary>
		/// 黒い画像のスプライト.
		/// </summary>
		private UISprite blackSprite;

		/// <summary>
		/// フェード終了後に呼び出すコールバック.
		/// </summary>
		private System.Action callback;

		/// <summary>
		/// フェード色のプロパティ.
		/// </summary>
		private Color fadeColor = Color.black;

		/// <summary>
		/// フェードに要する秒数.
		/// </summary>
		private float fadeAlphaSpeed = 2.5f;

		public bool BlockInput { get; private set; }

		void Start()
		{
			this.BlockInput = false;
		}

		void Update()
		{
		}

		public IEnumerator FadeIn(float seconds = DEFAULT_FADE_SECONDS)
		{
			this.StopAllCoroutines();

			// The speed is alpha change per second: 0.4 seconds gives 2.5, so going from alpha 0
			// to 1 takes about 0.4 seconds of Yto3Time.
			this.fadeAlphaSpeed = 1f / seconds;
			yield return this.StartCoroutine("CoFadeIn");
		}

		public IEnumerator FadeOut(float seconds = DEFAULT_FADE_SECONDS)
		{
			this.BlockInput = true;

			this.StopAllCoroutines();

			this.fadeAlphaSpeed = 1f / seconds;
			yield return this.StartCoroutine("CoFadeOut");
		}

		private IEnumerator CoFadeIn()
		{
			// Without a UISprite the fade ends at once, and BlockInput and any callback are left
			// as they were.
			this.blackSprite = this.GetComponent<UISprite>();
			if (this.blackSprite == null)
			{
				yield break;
			}

			while (true)
			{
				this.fadeColor.a -= this.fadeAlphaSpeed * Yto3Time.deltaTime;
				this.fadeColor.a = Mathf.Max(this.fadeColor.a, 0.0f);

				this.blackSprite.color = this.fadeColor;

				if (this.fadeColor.a <= 0.0f)
				{
					break;
				}
				yield return null;
			}

			if (this.callback != null)
			{
				this.callback();
				this.callback = null;
			}

			this.BlockInput = false;
		}

		private IEnumerator CoFadeOut()
		{
			this.blackSprite = this.GetComponent<UISprite>();
			if (this.blackSprite == null)
			{
				yield break;
			}

			while (true)
			{
				this.fadeColor.a += this.fadeAlphaSpeed * Yto3Time.deltaTime;
				this.fadeColor.a = Mathf.Min(this.fadeColor.a, 1.0f);

				this.blackSprite.color = this.fadeColor;

				if (this.fadeColor.a >= 1.0f)
				{
					break;
				}

				yield return null;
			}

			if (this.callback != null)
			{
				this.callback();
				this.callback = null;
			}
		}
	}

}
