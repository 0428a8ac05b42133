/*
 * Plays the home-run banner. On ShowHomerunUI it shows the banner and information panel, fills in
 * the batter's name, home-run number and sayonara mark, waits three seconds and then sends the
 * next-scene message. HideHomerunUI plays the exit tweens, and TerminateUI snaps both panels
 * hidden. One UIPlayTween is shared by both panels, so PlayTween and FinishTween retarget it on
 * each call; group 0 is the entrance and group 1 the exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// ホームラン表示UIクラス.
	/// </summary>
	public class BaseballUIHomerun : BaseballUIMonoBehavior
	{
		[SerializeField] private GameObject homerunText;		// ホームラン表示テキスト
		[SerializeField] private GameObject information;
		/// <summary>
		/// Element 0 holds a "Number" sprite for one digit, and element 1 holds "Number_1" and
		/// "Number_2" for two digits.
		/// </summary>
		[SerializeField] private GameObject[] numberHR;	// ホームラン数
		[SerializeField] private UILabel playerName;	// 打者名
        /// <summary>
        /// Found under this object in OnStart; a missing object leaves it null, which InitSayonara
        /// tolerates.
        /// </summary>
        private GameObject sayonara;
		private UIPlayTween playTween;
		private GameObject tripleHR;
		private UISprite tripleNum1;
		private UISprite tripleNum2;
		private UISprite tripleNum3;

		private void Awake()
		{
			// The triple-digit parts are looked up by path and each may stay null, in which case a
			// three-digit count shows no digits.
			tripleHR = UnityExtention.FindChildPath(gameObject, "Information/Number_Triple");
			var num1 = UnityExtention.FindChildPath(gameObject, "Information/Number_Triple/Number_1");
			tripleNum1 = (num1 != null) ? num1.GetComponent<UISprite>() : null;
			var num2 = UnityExtention.FindChildPath(gameObject, "Information/Number_Triple/Number_2");
			tripleNum2 = (num2 != null) ? num2.GetComponent<UISprite>() : null;
			var num3 = UnityExtention.FindChildPath(gameObject, "Information/Number_Triple/Number_3");
			tripleNum3 = (num3 != null) ? num3.GetComponent<UISprite>() : null;
		}
		
		/// <summary>
		/// オーバーライドする初期化処理.
		/// </summary>
		protected override void OnStart()
		{
			// Both panels start hidden until the first ShowHomerunUI.
			this.homerunText.SetActive(false);	// ホームラン表記を非表示にする
			this.information.SetActive(false);	// ビジターやホームのスコアなどを非表示にする
			
			// 野球UIのメール通知用デリゲートを登録
			this.messageResponse.Add (BaseballEventMessage.MessageType.ShowHomerunUI, ResponseShowHomerunUI);
			this.messageResponse.Add (BaseballEventMessage.MessageType.HideHomerunUI, ResonseHideHomerunUI);
			this.messageResponse.Add (BaseballEventMessage.MessageType.TerminateUI, ResponseTerminateUI);

            sayonara = UnityExtention.FindChild(gameObject, "Sayonara", true);
			playTween = GetComponent<UIPlayTween>();
		}
		
		/// <summary>
		/// ホームラン表示.
		/// </summary>
		private void ResponseShowHomerunUI(BaseballEventMessage message)
		{
			// Stopping first cancels the pending next-scene send of an earlier show.
			base.StopAllCoroutines();
			StartCoroutine(CoResponseShowHomerunUI(message));
		}
		
		/// <summary>
		/// ホームラン非表示.
		/// </summary>
		private void ResonseHideHomerunUI(BaseballEventMessage message)
		{
			// This cancels the show coroutine, so hiding before its three seconds pass means that
			// run sends no next-scene message.
			base.StopAllCoroutines();
			
			// The entrance tweens are snapped to their end first, so the exit tweens start from
			// the fully shown pose.
			FinishTween(playTween, homerunText, 0);
			FinishTween(playTween, information, 0);
			
			PlayTween(playTween, homerunText, 1);
			PlayTween(playTween, information, 1);
		}
		
		/// <summary>
		/// エラー時に呼ばれるる処理
		/// UIを非表示位置に戻す
		/// </summary>
		private void ResponseTerminateUI(BaseballEventMessage message)
		{
			base.StopAllCoroutines();
			
			FinishTween(playTween, homerunText, 0);
			FinishTween(playTween, information, 0);
			
			// Both groups are forced to their end state, leaving the panels at the exit pose
			// before they are deactivated.
			FinishTween(playTween, homerunText, 1);
			FinishTween(playTween, information, 1);
			
			homerunText.SetActive(false);
			information.SetActive(false);
		}
		
		/// <summary>
		/// Tweenを再生.
		/// </summary>
		private void PlayTween(UIPlayTween playTween, GameObject targetObject, int targetGroup)
		{
			// Target and group are changed on the shared component at every call, so each call
			// fully replaces the previous target.
			playTween.tweenTarget = targetObject;
			playTween.tweenGroup = targetGroup;
			playTween.Play(true);
		}
		
		/// <summary>
		/// Tweenを終了状態へ.
		/// </summary>
		private void FinishTween(UIPlayTween playTween, GameObject targetObject, int targetGroup)
		{
			playTween.tweenTarget = targetObject;
			playTween.tweenGroup = targetGroup;

			NGUIExtensions.ResetToEnding(playTween, targetObject, targetGroup, true);
		}
		
		/// <summary>
		/// ホームラン表示.
		/// </summary>
		private IEnumerator CoResponseShowHomerunUI(BaseballEventMessage message)
		{
			BaseballSceneAtBatData data = message.GetUserData<BaseballSceneAtBatData>();
			
			this.homerunText.SetActive(true);
			this.information.SetActive(true);

            InitSayonara(data);

			// Tweenを取得
			UIPlayTween playTween = this.GetComponent<UIPlayTween>();

			// The exit tweens are reset to their end first, then the entrance tweens are played.
			FinishTween(playTween, homerunText, 1);
			FinishTween(playTween, information, 1);
			
			// Tweenを再生
			PlayTween(playTween, homerunText, 0);
			PlayTween(playTween, information, 0);
			
			// ホームラン数 & グラフィックの初期化
			var HR = data.batterTotalStatsData.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR) + 1;
			playerName.text = data.Batter.PersonalInfo.getFullName();
			
			// Clamping to 0–999 keeps the text at one to three digits. Example: 27 shows
			// numberHR[1] with "2" on Number_1 and "7" on Number_2.
			HR = Mathf.Clamp(HR, 0, 999);
			string chars = HR.ToString();
			
			numberHR[0].SetActive(chars.Length == 1);
			numberHR[1].SetActive(chars.Length == 2);
			if (tripleHR != null) tripleHR.SetActive(chars.Length == 3);
			
			if (chars.Length == 1)
			{
				UnityExtention.FindChild(numberHR[0], "Number", true).GetComponent<UISprite>().spriteName = string.Format("UIparts_homerun_number_{0}", chars[0]);
			}
			else if (chars.Length == 2)
			{
				UnityExtention.FindChild(numberHR[1], "Number_1", true).GetComponent<UISprite>().spriteName = string.Format("UIparts_homerun_number_{0}", chars[0]);
				UnityExtention.FindChild(numberHR[1], "Number_2", true).GetComponent<UISprite>().spriteName = string.Format("UIparts_homerun_number_{0}", chars[1]);
			}
			else if (chars.Length == 3)
			{
				if (tripleNum1 != null) tripleNum1.spriteName = string.Format("UIparts_homerun_number_{0}", chars[0]);
				if (tripleNum2 != null) tripleNum2.spriteName = string.Format("UIparts_homerun_number_{0}", chars[1]);
				if (tripleNum3 != null) tripleNum3.spriteName = string.Format("UIparts_homerun_number_{0}", chars[2]);
			}
			
			// SE
			BaseballSeUtility.PlayWithAisac(1017);
			
			// After three seconds the next-scene message is sent with the at-bat from the message.
			yield return new WaitForSeconds(3.0f);	// 表示演出秒数: 3.0f
			
			// SceneDataを各打席のものに更新して、最新の状態にさせる
			BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage(data));
		}

        void InitSayonara(BaseballSceneAtBatData atBatData)
        {
            // The sayonara object is active only when isSayonara is set and is switched off
            // otherwise.
            if (atBatData.isSayonara && sayonara != null)
            {
                sayonara.SetActive(true);
            } else if (sayonara != null) {
                sayonara.SetActive(false);
            }
        }
	}
}
