/*
 * Plays a three-stage gacha reveal animation whose look depends on the best rarity in a result
 * list, then hands off to the result screen. Open finds the highest rarity and makes a weighted
 * random pick from disEffectInfo, which gives a start and an end effect type. Stage 1 shows the
 * start effect and waits for a tap. The tap runs stage 2, which shows the start-to-end transition.
 * Two timed coroutines then run stage 3 with the end effect and post the result-screen cue.
 * resultList, rarity and currentEffectInfo are set by Open and read by every later stage, so Open
 * must run before the touch button is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// ガチャソート画面.
	/// </summary>
	public class ShopGachaEventPanel : UIElement
	{
		/// <summary>
		/// 表示開始のアニメーショングループ番号.
		/// </summary>
		private const int PlayTweenGroupIn = 10;

		/// <summary>
		/// 表示終了のアニメーショングループ番号.
		/// </summary>
		private const int PlayTweenGroupOut = 20;

		/// <summary>
		/// エフェクト2の表示時間(sec)
		/// </summary>
		private const float Effect2Time = 2.7f;

		/// <summary>
		/// エフェクト3の表示時間(sec)
		/// </summary>
		private const float Effect3Time = 1.5f;

		/// <summary>
		/// エフェクトタイプ.
		/// </summary>
		private enum EffectType
		{
			/// <summary>
			/// Effect variants, ordered from lowest to highest; the misspelled Nomal is the name
			/// used throughout.
			/// </summary>
			Nomal,
			Rare,
			SRare,
		}

		/// <summary>
		/// 演出情報.
		/// </summary>
		private class EffectInfo
		{
			/// <summary>
			/// Percentage weight of this entry within its rarity's list; the weights in each list
			/// add up to 100.
			/// </summary>
			public int probability;
			public EffectType startEffect;
			public EffectType endEffect;

			public EffectInfo (int _probability, EffectType start, EffectType end)
			{
				probability = _probability;
				startEffect = start;
				endEffect = end;
			}
		}

		/// <summary>
		/// エフェクト１.
		/// </summary>
		[System.Serializable]
		public class Effect1
		{
			/// <summary>
			/// Inspector-assigned objects for stage 1; buttonTouch is the tap target that advances
			/// to stage 2.
			/// </summary>
			public GameObject goRoot;
			public GameObject goNormal;
			public GameObject goRare;
			public GameObject goSRare;
			public UIButton buttonTouch;
		}

		/// <summary>
		/// エフェクト２.
		/// </summary>
		[System.Serializable]
		public class Effect2
		{
			public GameObject goRoot;
			/// <summary>
			/// One object per start-to-end pair in which the end is not below the start, which
			/// matches the pairs disEffectInfo can produce.
			/// </summary>
			public GameObject goNormal2Normal;
			public GameObject goNormal2Rare;
			public GameObject goNormal2SRare;
			public GameObject goRare2Rare;
			public GameObject goRare2SRare;
			public GameObject goSRare2SRare;
		}

		/// <summary>
		/// エフェクト３.
		/// </summary>
		[System.Serializable]
		public class Effect3
		{
			public GameObject goRoot;
			/// <summary>
			/// Inspector-assigned objects for stage 3, one per end effect type.
			/// </summary>
			public GameObject goNormal;
			public GameObject goRare;
			public GameObject goSRare;
		}

		public Effect1 effect1;
		public Effect2 effect2;
		public Effect3 effect3;

		/// <summary>
		/// Run state filled by Open and read by the touch handler and coroutines.
		/// </summary>
		List<GachaResult> resultList;
		GachaProbability.RareType rarity;
		EffectInfo currentEffectInfo;

		/// <summary>
		/// Keyed by the highest rarity found in the results, and weighted by probability. An S_RARE
		/// pull starts on a normal-looking effect 15% of the time, which hides the outcome until
		/// stage 2.
		/// </summary>
		Dictionary<GachaProbability.RareType, List<EffectInfo>> disEffectInfo = new Dictionary<GachaProbability.RareType, List<EffectInfo>> {
			// レアリティ判定1.
			{ GachaProbability.RareType.NORMAL, new List<EffectInfo>
				{
					new EffectInfo (100, EffectType.Nomal, EffectType.Nomal),
				}
			},
			// レアリティ判定2.
			{ GachaProbability.RareType.RARE, new List<EffectInfo>
				{
					new EffectInfo (20, EffectType.Nomal, EffectType.Rare),
					new EffectInfo (80, EffectType.Rare, EffectType.Rare),
				}
			},
			// レアリティ判定3.
			{ GachaProbability.RareType.S_RARE, new List<EffectInfo>
				{
					new EffectInfo (15, EffectType.Nomal, EffectType.SRare),
					new EffectInfo (25, EffectType.Rare, EffectType.SRare),
					new EffectInfo (60, EffectType.SRare, EffectType.SRare),
				}
			},
		};

		private void Start ()
		{
			// Hands the touch button to the tutorial guide and binds it to OnClickTouch, so the
			// panel is ready before Open first runs.
			TutorialUtility.NotifyGuideReady (TutorialScenario.GuideSequence.SHOP_GACHA_EVENT_1, effect1.buttonTouch.gameObject);
			// タッチ待ちに登録.
			EventDelegate.Add (effect1.buttonTouch.onClick, OnClickTouch);
			// 表示開始.
			gameObject.SetActive (true);
		}

		public override void OnDestroy ()
		{
			// Drops the inspector references before the base cleanup runs.
			effect1 = null;
			effect2 = null;
			effect3 = null;
			base.OnDestroy ();
		}

		/// <summary>
		/// 演出開始.
		/// </summary>
		/// <param name="list">ガチャ取得済みイベント参加アイテムリスト.</param>
		public void Open (List<GachaResult> list)
		{
			resultList = new List<GachaResult> ();
			// The list is kept by reference, not copied. An empty list leaves rarity at NORMAL.
			resultList = list;
			rarity = GachaProbability.RareType.NORMAL;
			foreach (var getData in resultList) {
				// Compares the enum values numerically, so the enum's order must follow rarity
				// rank.
				if (rarity < (GachaProbability.RareType)getData.rareType) {
					// 最高レアリティに更新.
					rarity = (GachaProbability.RareType)getData.rareType;	
				}
			}
			// エフェクトの組み合わせを選択する.
			currentEffectInfo = null;
			// rarity must be one of the three dictionary keys, otherwise the indexer throws
			// KeyNotFoundException.
			var listEffect = disEffectInfo [rarity];
            // The integer overload of Random.Range returns 0 to 99. Example for S_RARE with a roll
            // of 30: the running sum is 15, which fails 30 < 15, then 40, which passes, so
            // Rare→SRare is chosen.
            var probability = UnityEngine.Random.Range (0, 100);
			var index = 0;
			foreach (var effect in listEffect) {
				index += effect.probability;
				if (probability < index) {
					// Copies the chosen entry, so the shared table entries are never changed.
					currentEffectInfo = new EffectInfo (effect.probability, effect.startEffect, effect.endEffect);
					break;
				}
			}
			// Each list's weights add up to 100, so any roll from 0 to 99 matches an entry; this
			// fallback only covers a table whose weights add up to less.
			if (currentEffectInfo == null) {
				// エラー？通常になる.
				currentEffectInfo = new EffectInfo (100, EffectType.Nomal, EffectType.Nomal);
			}
			// 初チュートリアルは演出変更.
			if (ApplicationModel.Instance.IsTutorial) {
				// During the tutorial this fixed Nomal→SRare sequence replaces the random pick.
				currentEffectInfo = new EffectInfo (100, EffectType.Nomal, EffectType.SRare);
			}
			// 表示.
			UIPlayTween uiPlayTween = GetComponent<UIPlayTween> ();
			if (uiPlayTween != null) {
				// Rewinds the panel's own tweens, in every group, so a repeated Open starts them
				// from the first frame.
				uiPlayTween.ResetToBeginning ();
				uiPlayTween.Play (true);
			}
			// 表示開始.
			gameObject.SetActive (false);
			// Turning the object off and on again makes Unity rerun OnDisable/OnEnable on the
			// panel and its active children, which restarts their effects.
			gameObject.SetActive (true);
			// 第１演出開始.
			PlayEffect1st (currentEffectInfo.startEffect);
		}

		/// <summary>
		/// 第１演出を開始する.
		/// </summary>
		private void PlayEffect1st(EffectType type)
		{
			// 演出表示単体.
			switch (type) {
			// Exactly one of the three stage-1 objects is left active, and its looping sound is
			// the one that PlayEffect2nd and PlayEffect3rd later stop.
			case EffectType.Rare:
				SeHandler.Play (SoundDefine.SE_GACHA_SORT_INMAIN_RARE);
				effect1.goNormal.SetActive (false);
				effect1.goRare.SetActive (true);
				effect1.goSRare.SetActive (false);
				break;

			case EffectType.SRare:
				SeHandler.Play (SoundDefine.SE_GACHA_SORT_INMAIN_SRARE);
				effect1.goNormal.SetActive (false);
				effect1.goRare.SetActive (false);
				effect1.goSRare.SetActive (true);
				break;

			default:
				SeHandler.Play (SoundDefine.SE_GACHA_SORT_INMAIN_NORMAL);
				effect1.goNormal.SetActive (true);
				effect1.goRare.SetActive (false);
				effect1.goSRare.SetActive (false);
				break;
			}
			BoxCollider boxCollider = effect1.buttonTouch.gameObject.GetComponent<BoxCollider> ();
			// Enabling the collider lets the touch button receive the tap that moves the sequence
			// to stage 2.
			boxCollider.enabled = true;
			PlayTween (effect1.goRoot, PlayTweenGroupIn);
		}

		/// <summary>
		/// 第2演出を開始する.
		/// </summary>
		/// <param name="type_start">開始時演出タイプ.</param>
		/// <param name="type_end">最終演出タイプ.</param>
		private void PlayEffect2nd(EffectType type_start, EffectType type_end)
		{
			// 演出表示単体.
			switch (type_end) {
			// A normal end keeps the stage-1 sound running and starts no transition sound here.
			case EffectType.Nomal:
				effect2.goNormal2Normal.SetActive (true);
				effect2.goNormal2Rare.SetActive (false);
				effect2.goNormal2SRare.SetActive (false);
				effect2.goRare2Rare.SetActive (false);
				effect2.goRare2SRare.SetActive (false);
				effect2.goSRare2SRare.SetActive (false);
				break;

			case EffectType.Rare:
				switch (type_start) {
				case EffectType.Nomal:
					// Stops the stage-1 sound matching the start type before the transition sound
					// plays.
					SeHandler.Instance.Stop (SoundDefine.SE_GACHA_SORT_INMAIN_NORMAL);
					SeHandler.Play (SoundDefine.SE_GACHA_SORT_INEFFECT_NORMAL2RARE);
					effect2.goNormal2Normal.SetActive (false);
					effect2.goNormal2Rare.SetActive (true);
					effect2.goNormal2SRare.SetActive (false);
					effect2.goRare2Rare.SetActive (false);
					effect2.goRare2SRare.SetActive (false);
					effect2.goSRare2SRare.SetActive (false);
					break;
				// A start equal to the end swaps the visuals only and keeps the stage-1 sound.
				case EffectType.Rare:
					effect2.goNormal2Normal.SetActive (false);
					effect2.goNormal2Rare.SetActive (false);
					effect2.goNormal2SRare.SetActive (false);
					effect2.goRare2Rare.SetActive (true);
					effect2.goRare2SRare.SetActive (false);
					effect2.goSRare2SRare.SetActive (false);
					break;
				}
				break;

			case EffectType.SRare:
				switch (type_start) {
				case EffectType.Nomal:
					SeHandler.Instance.Stop (SoundDefine.SE_GACHA_SORT_INMAIN_NORMAL);
					SeHandler.Play (SoundDefine.SE_GACHA_SORT_INEFFECT_NORMAL2RARE);
					effect2.goNormal2Normal.SetActive (false);
					effect2.goNormal2Rare.SetActive (false);
					effect2.goNormal2SRare.SetActive (true);
					effect2.goRare2Rare.SetActive (false);
					effect2.goRare2SRare.SetActive (false);
					effect2.goSRare2SRare.SetActive (false);
					break;
				case EffectType.Rare:
					SeHandler.Instance.Stop (SoundDefine.SE_GACHA_SORT_INMAIN_RARE);
					SeHandler.Play (SoundDefine.SE_GACHA_SORT_INEFFECT_NORMAL2RARE);
					effect2.goNormal2Normal.SetActive (false);
					effect2.goNormal2Rare.SetActive (false);
					effect2.goNormal2SRare.SetActive (false);
					effect2.goRare2Rare.SetActive (false);
					effect2.goRare2SRare.SetActive (true);
					effect2.goSRare2SRare.SetActive (false);
					break;
				case EffectType.SRare:
					effect2.goNormal2Normal.SetActive (false);
					effect2.goNormal2Rare.SetActive (false);
					effect2.goNormal2SRare.SetActive (false);
					effect2.goRare2Rare.SetActive (false);
					effect2.goRare2SRare.SetActive (false);
					effect2.goSRare2SRare.SetActive (true);
					break;
				}
				break;
			}
			// Fades stage 1 out and stage 2 in, then starts the Effect2Time countdown that leads
			// to stage 3.
			PlayTween (effect1.goRoot, PlayTweenGroupOut);
			PlayTween (effect2.goRoot, PlayTweenGroupIn);
			StartCoroutine (UpdateEffect2nd (Effect2Time));
		}

		/// <summary>
		/// 第３演出を開始する.
		/// </summary>
		/// <param name="type">開始時演出タイプ.</param>
		private void PlayEffect3rd(EffectType type)
		{
			// ３演出は３段階で表示.
			SeHandler.Instance.Stop (SoundDefine.SE_GACHA_SORT_INMAIN_NORMAL);
			// All three stage-1 sounds are stopped, whichever one is playing, so none carries over
			// into stage 3.
			SeHandler.Instance.Stop (SoundDefine.SE_GACHA_SORT_INMAIN_RARE);
			SeHandler.Instance.Stop (SoundDefine.SE_GACHA_SORT_INMAIN_SRARE);
			// 演出表示単体. 
			switch (type) {
			case EffectType.Rare:
				SeHandler.Play (SoundDefine.SE_GACHA_SORT_INEFFECT_RARE);
				effect3.goNormal.SetActive (false);
				effect3.goRare.SetActive (true);
				effect3.goSRare.SetActive (false);
				break;

			case EffectType.SRare:
				SeHandler.Play (SoundDefine.SE_GACHA_SORT_INEFFECT_SRARE);
				effect3.goNormal.SetActive (false);
				effect3.goRare.SetActive (false);
				effect3.goSRare.SetActive (true);
				break;

			default:
				SeHandler.Play (SoundDefine.SE_GACHA_SORT_INEFFECT_NORMAL);
				effect3.goNormal.SetActive (true);
				effect3.goRare.SetActive (false);
				effect3.goSRare.SetActive (false);
				break;
			}
			// Fades stage 2 out and stage 3 in, then starts the Effect3Time countdown that ends
			// the sequence.
			PlayTween (effect2.goRoot, PlayTweenGroupOut);
			PlayTween (effect3.goRoot, PlayTweenGroupIn);
			StartCoroutine (UpdateEffect3rd (Effect3Time));
		}

		/// <summary>
		/// タッチ時の処理.
		/// </summary>
		void OnClickTouch ()
		{
			// Each tap starts stage 2 again, along with another countdown coroutine.
			SeHandler.Play (SoundDefine.SE_SELECT);
			// 第２演出に遷移する.
			PlayEffect2nd (currentEffectInfo.startEffect, currentEffectInfo.endEffect);
		}

		/// <summary>
		///	第２演出試更新.
		/// </summary>
		/// <param name="time">時間</param>
		IEnumerator UpdateEffect2nd (float time)
		{
			// Counts down one frame per loop, so stage 3 begins on the first frame after the total
			// elapsed time reaches 2.7 s.
			SeHandler.Play (SoundDefine.SE_GACHA_SORT_INEFFECT_NORMAL2RARE);
			while (time > 0f) {
				time -= Yto3Time.deltaTime;
				yield return null;
			}
			// 第３演出に遷移する.
			PlayEffect3rd (currentEffectInfo.endEffect);
		}

		/// <summary>
		///	第３演出試更新.
		/// </summary>
		/// <param name="time">時間</param>
		IEnumerator UpdateEffect3rd (float time)
		{
			// After about 1.5 s, fades stage 3 out and posts the cue that opens the gacha result
			// screen.
			while (time > 0f) {
				time -= Yto3Time.deltaTime;
				yield return null;
			}
			// ３演出終了.
			PlayTween (effect3.goRoot, PlayTweenGroupOut);

			// ガチャリザルト画面に移動.
			PostCue (new ShopCue (Cue.Category.UI, ShopCue.Id.GachaResultOpen).With(0));
		}

		/// <summary>
		/// UIのTweenを再生する.
		/// </summary>
		/// <param name="go">再生機能を持っているGameObject</param>
		/// <param name="tweenGroup">再生するTweenグループ番号</param>
		void PlayTween (GameObject go, int tweenGroup)
		{
			// Only UIPlayTween components on go itself are checked, not those on its children;
			// only those whose group matches are rewound and played.
			UIPlayTween[] uiPlayTween = go.GetComponents<UIPlayTween>();
			foreach (var playTween in uiPlayTween) {
                if (playTween.tweenGroup == tweenGroup) {
                    playTween.ResetToBeginning();
                    playTween.Play (true);
				}
			}			
		}

	}
}
