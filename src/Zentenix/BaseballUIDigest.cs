/*
 * Plays the digest overlay when a DigestFade message arrives. It fills the inning, score, count
 * and runner displays from the current at-bat, tweens the panel in and holds it for three seconds.
 * It then tweens the panel out and hides it one second later. While the panel is shown, a wait
 * handle from BaseballPlaybackEngine's waitManager is kept in digestHandle so that an interrupting
 * message can release it.
 */
namespace Zentenix
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 趣向ブロックのUIクラス.
	/// </summary>
	public class BaseballUIDigest : BaseballUIMonoBehavior
	{
		/// <summary>
		/// 趣向ブロック表示用データ.
		/// </summary>
		[Serializable]
		private class DigestImageData
		{
			/// <summary>
			/// Every texture here receives the team's logo material.
			/// </summary>
			public UITexture[] logoImage;			// チームのロゴ
			/// <summary>
			/// After SetDigestImage exactly one of singleObj and doubleObj is active, chosen by
			/// whether the number is below 10.
			/// </summary>
			public GameObject singleObj;	// 数値が一桁の場合のデータ
			public GameObject doubleObj;	// 数値が二桁の場合のデータ
			public UISprite singleImage;	// 数値の画像
			public UISprite doubleUpperImage;	// 数値の画像
			public UISprite doubleLowerImage;	// 数値の画像
		}

		[SerializeField] private UISprite[] overlayImage;	// チームカラーにするオーバーレイ画像
		[SerializeField] private DigestImageData offensiveImageData;	// オフェンス用データ
		[SerializeField] private DigestImageData visitorImageData;		// ビジター用データ
		[SerializeField] private DigestImageData homeImageData;			// ホーム用データ
		[SerializeField] private UISprite[] ballImage;	// ボール画像
		[SerializeField] private UISprite[] strikeImage;// ストライク画像
		[SerializeField] private UISprite[] outImage;	// アウト画像
		/// <summary>
		/// There is one sprite per base, indexed one below the PreBaseSituation element it shows.
		/// </summary>
		[SerializeField] private UISprite[] runnerImage;// ランナー画像
		[SerializeField] private UILabel inningLabel;	// イニング表示テキスト

		// 表示演出用コンポーネント
		private UIPlayTween tween;

		// 趣向ブロック表示中に保持している待機ハンドル
		private IDisposable digestHandle;

		/// <summary>
		/// オーバーライドする初期化処理.
		/// </summary>
		protected override void OnStart()
		{
			// Tweenコンポーネントを取得
			this.tween = this.GetComponent<UIPlayTween>();

			// Children start hidden, so the panel is invisible until the first DigestFade.
			this.messageResponse.Add(BaseballEventMessage.MessageType.DigestFade, this.ResponseDigestFade);

			// 子のアクティブを切る
			this.SetChildActive(this.gameObject, false);
		}
		
		/// <summary>
		/// 趣向ブロックが始まったのでUIを表示.
		/// </summary>
		private void ResponseDigestFade(BaseballEventMessage message)
		{
			// A coroutine stopped this way does not leave its using block, so the handle it held
			// would stay open; it is disposed here before the new run takes another one.
			base.StopAllCoroutines();
			if (this.digestHandle != null)
			{
				this.digestHandle.Dispose();
				this.digestHandle = null;
			}
			StartCoroutine(CoResponseDigestFade(message));
		}

		/// <summary>
		/// 趣向ブロックを実行.
		/// </summary>
		/// <returns>The response digest fade.</returns>
		private IEnumerator CoResponseDigestFade(BaseballEventMessage message)
		{
			// Assigning inside the using header keeps the handle reachable from
			// ResponseDigestFade; it is released when the block ends, before the hide tween has
			// finished.
			using (this.digestHandle = BaseballPlaybackEngine.Instance.waitManager.GetHandle("Open Digest UI")) 
			{
				this.SetupInformations();
				this.SetChildActive(this.gameObject, true);

				// Tweenを再生して表示
				this.tween.tweenGroup = 0;
				// Tween group 0 shows the panel and group 1 at the end of the block hides it.
				this.tween.Play(true);

				// 趣向ブロック中はBGMを停止する
				BGMHandler.DownloadAndPlayBgm(5);

				// ボイスの再生
				SeHandler.Instance.Play(1022);
				
				// ブロック表示中
				yield return new WaitForSeconds(3.0f);	// 表示演出秒数: 3.0f
				
				// Tweenを再生して非表示
				this.tween.tweenGroup = 1;
				this.tween.Play(true);
			}
			// Cleared so that a later ResponseDigestFade does not dispose a handle that is already
			// released.
			this.digestHandle = null;

			// Waits out the hide tween before the children are turned off.
			yield return new WaitForSeconds(1.0f);	// 表示演出秒数: 1.0f
			
			// 子のアクティブを切る
			this.SetChildActive(this.gameObject, false);
		}
		
		/// <summary>
		/// 表示情報のセットアップ.
		/// </summary>
		private void SetupInformations()
		{
			// 攻撃側と守備側を取得
			BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			BaseballTeamAppearanceData visitor = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
			BaseballTeamAppearanceData home = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
			
			// ホームはホーム守備、ビジターはホーム攻撃
			BaseballTeamAppearanceData defenceAppearance = atBatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor ? visitor : home;

			// オーバーレイ画像の色を変更
			foreach (UISprite sprite in overlayImage)
			{
				// Only RGB comes from the defending team's colour; each sprite keeps its own
				// alpha.
				Color color = defenceAppearance.UITeamColor;
				sprite.color = new Color(color.r, color.g, color.b, sprite.color.a);
			}

			// 数値がいくつになっているか
			this.SetDigestImage(this.offensiveImageData, atBatData.InningNo + 1, "UIparts_inning_number_{0}", defenceAppearance);
			string visitorFormat = "UIparts_number_left_{0}";
			// Both team scores use the same sprite name format and differ only in the logo
			// material passed in.
			this.SetDigestImage(this.visitorImageData, atBatData.GetPreScore(ConstBaseballCommon.TeamSide.Visitor), visitorFormat, visitor);
			this.SetDigestImage(this.homeImageData, atBatData.GetPreScore(ConstBaseballCommon.TeamSide.Home), visitorFormat, home);

			// ボール、ストライク、アウト、ランナー
			this.SetImageActive(this.ballImage, atBatData.BallCount);
			this.SetImageActive(this.strikeImage, atBatData.StrikeCount);
			this.SetImageActive(this.outImage, atBatData.OutCount);

			// Element 0 is skipped; element i drives runnerImage[i - 1], which is lit when the
			// value is zero or more.
			int[] base_situation_last = atBatData.PreBaseSituation;
			// 一塁目から見ていく,0は一塁以降のランナーが帰ったかどうかなので必要なし
			for (int i = 1; i < base_situation_last.Length; ++i)
			{
				// ランナーがいたら現在のベースオブジェクトをオン状態に
				if (0 <= base_situation_last [i]) 
				{
					this.runnerImage[i - 1].spriteName = "UIparts_base_on";
				}
				// ランナーが居なければ現在のベースオブジェクトをオフ状態に
				else 
				{
					this.runnerImage[i - 1].spriteName = "UIparts_base_off";
				}
			}

			// イニング表示テキストの更新
			this.inningLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetInningString(atBatData.InningNo + 1, atBatData.TeamSide);
		}
		
		/// <summary>
		/// 趣向ブロック用イニング数値画像を表示.
		/// </summary>
		private void SetDigestImage(DigestImageData data, int number, string format, BaseballTeamAppearanceData teamData)
		{
			// データ構造体からロゴと背景を切り替え
			foreach (UITexture obj in data.logoImage)
			{
				obj.material = teamData.TeamLogoMaterial;
			}

			// スコア
			// 一桁のスコア
			if (number < 10)
			{
				// イニングオブジェクトのGameObjectを切り替え
				data.singleObj.SetActive(true);
				data.doubleObj.SetActive(false);
				// Example: 7 sets the single sprite from the format with 7; 12 shows the two-digit
				// object with 1 on the upper sprite and 2 on the lower one.
				data.singleImage.spriteName = string.Format(format, number);
			}
			// 二桁のスコア
			else
			{
				// イニングオブジェクトのGameObjectを切り替え
				data.singleObj.SetActive(false);
				data.doubleObj.SetActive(true);
				data.doubleUpperImage.spriteName = string.Format(format, number / 10);
				data.doubleLowerImage.spriteName = string.Format(format, number % 10);
			}
		}
		
		/// <summary>
		/// カウント数に応じて画像をアクティブにする.
		/// </summary>
		private void SetImageActive(UISprite[] image, int count)
		{
			// Example: count 2 with three images turns images 0 and 1 on and image 2 off; count
			// must not exceed image.Length.
			int index = 0;
			// カウント数に応じたオブジェクトを表示
			for (; index < count; ++index)
			{
				// 対象のボール画像をオンに
				image[index].gameObject.SetActive(true);
			}
			// 現在のカウントとStatsのカウントが違ったら、非表示にする
			for (; index < image.Length; ++index)
			{
				// 対象のボール画像をオフに
				image[index].gameObject.SetActive(false);
			}
		}
	}
}
