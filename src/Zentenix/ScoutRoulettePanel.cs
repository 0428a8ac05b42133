/*
 * Runs the bonus roulette, which lands on one of three bonuses: discount, rarity-up or high-cost.
 * OpenWindow maps the bonus id to a wheel slot and plays the opening tween, whose end starts the
 * spin. The spin stops by itself 0.3 seconds later. The stop step computes how many slots to
 * advance, and CoUpdateScoutDetail steps the wheel more slowly each time. When the end alpha tween
 * finishes, the countdown starts on the server, scout info is refreshed and the bonus window
 * opens. OpenWindowAbend reopens the panel after a countdown, skips the spin and goes straight to
 * the bonus window. The close button posts the chosen cue and destroys the panel.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
	public class ScoutRoulettePanel : MonoBehaviourExtends
	{
		/// <summary>
		/// Six slot angles indexed 0 to 5. Index i and index i + 3 are 180 degrees apart, for
		/// example -60 and 120, and both land on the same bonus.
		/// </summary>
		int[] RightPositions = new int[] { -60, -120, -180, 120, 60, 0 };
		/// <summary>
		/// Each entry maps an angle to that angle's own index in RightPositions.
		/// </summary>
		readonly RankSelector<int, int> RightPositionSelector = new RankSelector<int, int>
		{
			{ -180, 2 },
			{ -120, 1 },
			{ -60, 0 },
			{ 0, 5 },
			{ 60, 4 },
			{ 120, 3 },
		};

		const int openTweenGroup = 1;
		const int closeTweenGroup = 4;
		const int rouletteStart = 5;
		/// <summary>
		/// Minimum ap needed for "Button_Scout" in OnClickButtonClose.
		/// </summary>
		const int BonusChallenge = 10000;

		const int DiscountTweenGroup = 10;
		const int RarityUpTweenGroup = 20;
		const int HighCostTweenGroup = 30;

		/// <summary>
		/// Bonus ids compared in OpenBonusTypeWindow.
		/// </summary>
		const int ScoutDiscount = 0;
		const int RarityUp = 1;
		const int HighCost = 2;

		public GameObject RouletteStart;
		public GameObject RouletteEnd;
		public UIButton StopButton;
		public GameObject[] hideObject;
		public GameObject hideOffObject;
		public GameObject hideRarityObject;
		public GameObject hideHighObject;

		public GameObject bonusCountGo;
		ScoutSceneWorker worker;

		UIPlayTween playTween;
		UIPlayTween playTween2;
		UIPlayTween StopTween;
		TweenRotation RouletteStartRotation;
		TweenRotation RouletteStopRotation;
		TweenAlpha RouletteStartAlpha;
		TweenAlpha RouletteEndAlpha;
		int bonusId;
		int stopBonusId;
		int startNum;
		int saveId;

		bool EndFlg = false;
		// このパネルが作られたときはstartFlg == true
		bool StartFlg = true;
		/// <summary>
		/// StartFlg turns false when the spin begins and back to true at the stop. EndFlg turns
		/// true only after the stepping finishes, which ends the sound loop.
		/// </summary>
		public float timeOut = 0.02f;

        ScoutModel Scout;

		System.Action backAction;

		float timeElapsed = 0;
		float oldRotation = 0;

		void Update()
		{
			// While spinning, the start tween is rebased every frame to run from the current angle
			// to one full turn below it.
			if (!StartFlg)
			{
				float rot = RouletteStart.transform.eulerAngles.z;
				RouletteStartRotation.from = new Vector3(0, 0, rot);
				RouletteStartRotation.to = new Vector3(0, 0, -360 + rot);
			}
		}

		void PanelSetup()
		{
			oldRotation = RouletteStart.transform.eulerAngles.z;
			StopButton.gameObject.SetActive(false);
			worker = SceneManager.FindWorker<ScoutSceneWorker>();
			// New UIPlayTween components are added on every call. The Linq First calls below throw
			// if the needed tween groups are missing on RouletteStart or RouletteEnd.
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.tweenGroup = openTweenGroup;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
			playTween.tweenTarget = gameObject;
			playTween2 = gameObject.AddComponent<UIPlayTween>();
			playTween2.includeChildren = true;
			playTween2.resetOnPlay = true;
			playTween2.tweenTarget = gameObject;
			StopTween = StopButton.gameObject.GetComponent<UIPlayTween>();
			StopTween.enabled = false;
			TweenRotation[] rotations = RouletteStart.GetComponents<TweenRotation>();
			RouletteStartRotation = rotations.First(r => r.tweenGroup == 6);
			RouletteStopRotation = rotations.First(r => r.tweenGroup == 5);
			TweenAlpha[] alphas = RouletteStart.GetComponents<TweenAlpha>();
			RouletteStartAlpha = alphas.First(a => a.tweenGroup == 6);
			alphas = RouletteEnd.GetComponents<TweenAlpha>();
			RouletteEndAlpha = alphas.First(a => a.tweenGroup == 6);
			// When the end alpha tween finishes, the countdown and bonus window follow through
			// OpenBonusWindowSet.
			EventDelegate.Add(RouletteEndAlpha.onFinished, OpenBonusWindowSet);
		}
		public void OpenBonusWindowSet()
		{
			OpenBonusWindow(false);
		}
		/// <summary>
		/// ボーナス(割引・ランクUP・高確率)が発生したときに始まるパネル
		/// </summary>
		public void OpenWindow(int id, ScoutModel Scout, System.Action backAct)
		{
            this.Scout = Scout;
            PanelSetup();
			backAction = backAct;
			foreach (GameObject go in hideObject)
			{
				go.SetActive(true);
			}
			int rouletteId = id;
			// Ids 2 and 3 swap on the wheel, so id 1 gives bonusId 0 (discount), id 2 gives 2
			// (high cost) and id 3 gives 1 (rarity up). saveId keeps id - 1 without the swap and
			// is used for the timer effect.
			saveId = rouletteId - 1;
			if( id == 2)
			{
				rouletteId = 3;
			}
			if( id == 3)
			{
				rouletteId = 2;
			}
			hideOffObject.SetActive(true);
			hideRarityObject.SetActive(true);
			hideHighObject.SetActive(true);

			// ボーナスの中身
			bonusId = rouletteId - 1;
			// For an id of 0 or less, the hidden objects are shown but no tween plays.
			if (bonusId < 0)
			{
				return;
			}
			// Random.Range with int arguments excludes the upper bound, so this picks 0 or 1 and
			// selects one of the bonus's two slots.
			if (Random.Range(0, 2) > 0)
			{
				//左右どちらから再生するかのランダム
				stopBonusId = bonusId + 3;
			}
			else
			{
				stopBonusId = bonusId;
			}
			playTween.tweenGroup = openTweenGroup;
			// Set replaces any earlier listeners, so only the spin start runs when the opening
			// tween ends.
			EventDelegate.Set(playTween.onFinished, () =>
			{
				OnClickButtonBounusStart();
			});
			playTween.Play(true);
			SeHandler.Instance.Play(3);
		}

		/// <summary>
		/// カウントダウン終了後、再度ルーレットパネルを表示するときに使用
		/// </summary>
		public void OpenWindowAbend(int id, ScoutModel Scout, System.Action backAct)
		{
            this.Scout = Scout;
			backAction = backAct;
			int rouletteId = id;
			// Here ids 3 and 4 swap and both values are offset by 2. For example id 4 gives
			// bonusId 1 (rarity up) and id 2 gives 0 (discount).
			saveId = rouletteId - 2;
			if (id == 3)
			{
				rouletteId = 4;
			}
			if (id == 4)
			{
				rouletteId = 3;
			}
			// PanelSetup assigns worker, which is read at the end of this method, so it must run
			// first.
			PanelSetup();
			// The end-tween listener is removed so this path does not open the bonus window a
			// second time. OpenBonusWindow(true) skips the countdown start request.
			EventDelegate.Remove(RouletteEndAlpha.onFinished, OpenBonusWindowSet);
			foreach (GameObject go in hideObject)
			{
				go.SetActive(false);
			}
			hideOffObject.SetActive(false);
			hideRarityObject.SetActive(false);
			hideHighObject.SetActive(false);

			OpenBonusWindow(true);

			bonusId = rouletteId - 2;
			playTween.tweenGroup = openTweenGroup;
			playTween.Play(true);
			bonusCountGo.SetActive(true);
			BonusCountValues values = bonusCountGo.GetComponent<BonusCountValues>();
			values.BonusEffectSet(saveId, worker.timer.GetTimeString());
		}

		/// <summary>
		/// ルーレット開始
		/// </summary>
		public void OnClickButtonBounusStart()
		{
			StartFlg = false;
			playTween.onFinished.Clear();
			playTween.tweenGroup = rouletteStart;
			playTween.Play(true);
			StartCoroutine(CoCountDownStopTime());
			StartCoroutine(CoPlayRouletteSingleSE());
		}

		public void OnClickButtonClose()
		{
			switch (UIButton.current.name)
			{
				case "Button_Select": //ランクUP
					PostCue(
					new ScoutCue(Cue.Category.UI, ScoutCue.Id.RarityUpBonusStart));
					break;
				case "Button_Scout":
                    // With too few points the caution panel opens and the method returns, so the
                    // roulette panel stays open.
                    if (BonusChallenge > Scout.scoutInfo.pointInfo.ap)
                    {
                        PostCue(
                            new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutCautionPanelOpen)
                        );
                        return;
                    }

					PostCue(
						new ScoutCue(Cue.Category.UI, ScoutCue.Id.HighCostScoutStart).With(false)
					);
					break;
			}

			StartCoroutine(CoReturnMainPanel());
		}

		/// <summary>
		/// CloseButton押下時に通常スカウトのボタンを再度有効にする。
		/// </summary>
		private IEnumerator CoReturnMainPanel()
		{
			PostCue(
				 new ScoutCue(Cue.Category.UI, ScoutCue.Id.MainPanelUpdate)
			);
            playTween.tweenGroup = closeTweenGroup;
			playTween.Play(true);
			// The panel is destroyed one second later, which leaves time for the close tween.
			backAction();

			yield return new WaitForSeconds(1.0f);
			Destroy(gameObject);
		}

		private IEnumerator CoCountDownStopTime()
		{
			yield return new WaitForSeconds(0.3f);
			if (!StartFlg)
			{
				OnClickButtonBounusStop();
			}
		}
		private IEnumerator CoPlayRouletteSingleSE()
		{
			while (!StartFlg && !EndFlg)
			{
				oldRotation = RouletteStart.transform.eulerAngles.z;
				yield return null;
				if (RouletteStart.transform.eulerAngles.z != oldRotation)
				{
					yield return new WaitForSeconds(0.02f);
					SeHandler.Instance.Play((int)SE.RateUpRow);
				}
			}
		}
		/// <summary>
		/// ルーレット停止
		/// </summary>
		public void OnClickButtonBounusStop()
		{
			StopButton.isEnabled = false;
			StartFlg = true;
			StopCoroutine(CoCountDownStopTime());
			StopCoroutine(CoPlayRouletteSingleSE());
			StopTween.enabled = true;

			int stepNum = 0;
			RouletteStopRotation.enabled = false;
			float nowRotation = RouletteStartRotation.transform.rotation.eulerAngles.z;
			// Maps the angle into the table's range; for example 300 becomes -60.
			if (nowRotation > 180)
			{
				nowRotation -= 360;
			}
			// An index past the end of RightPositions falls back to slot 0.
			startNum = RightPositionSelector.Rank((int)(nowRotation));
			startNum = startNum >= RightPositions.Count() ? 0 : startNum;
			RouletteStartRotation.from = new Vector3(0, 0, RightPositions[startNum]);
			RouletteStartRotation.to = new Vector3(0, 0, -360 + RightPositions[startNum]);
			int targetSlot = RightPositionSelector.Rank(RightPositions[stopBonusId]);
			// Every stop makes at least one extra lap of 6 slots. For example, start 4 and target
			// 1 gives -4 + 1 + 12 = 9 steps, and start 1 and target 4 gives 4 - 1 + 6 = 9.
			if (targetSlot >= startNum)
			{
				stepNum = targetSlot - startNum + 6;
			}
			else
			{
				stepNum = -startNum + targetSlot + 12;
			}
			// For 9 steps the time is 2.9 seconds, so both alpha fades begin after a 1.9 second
			// delay.
			double time = 2.0f + (stepNum * 0.1);
			RouletteStartAlpha.delay = ((float)time) - 1.0f;
			RouletteEndAlpha.delay = ((float)time) - 1.0f;
			// The end image is turned to the target slot's angle.
			RouletteEnd.transform.eulerAngles = new Vector3(0, 0, RightPositions[targetSlot]);
			StartCoroutine(CoUpdateScoutDetail(stepNum));
		}

		private IEnumerator CoUpdateScoutDetail(int stepNum)
		{
			float delayTime = 0.025f;
			float delayTimeCount = 0;
			int nextStep = startNum;

			StopTween.Play(true);
			for (int i = 0; i < stepNum; i++)
			{
				// The waits grow by 0.025 seconds at each step, so n steps take 0.025 * n(n + 1) /
				// 2 seconds in total; 9 steps take 1.125 seconds.
				delayTimeCount += delayTime;
				yield return new WaitForSeconds(delayTimeCount);
				nextStep++;
				// Wraps from slot 5 back to slot 0, matching the six entries in RightPositions.
				if (nextStep >= RightPositions.Count())
				{
					nextStep = 0;
				}
				RouletteStartRotation.from = new Vector3(0, 0, RightPositions[nextStep]);
				RouletteStartRotation.to = new Vector3(0, 0, -360 + RightPositions[nextStep]);
				StopTween.Play(true);
				SeHandler.Instance.Play((int)SE.RateUpRow); //ここにSE
			}
			EndFlg = true;
			yield return new WaitForSeconds(0.1f);
            yield break;
		}

        public void OpenBonusWindow(bool down = false)
        {
            StartCoroutine(CoStartCountDownScout(down));
		}

		//割引・高確率・ランクアップごとにメッセージを変えるよ！
		//bonusIdで判別するよ！
		public void OpenBonusTypeWindow(int bonusId)
		{
			SeHandler.Instance.Play((int)SE.RateUpBonus);
			// Any other bonusId shows no bonus object and replays whatever group playTween2
			// already had.
			switch (bonusId)
			{
				//割引
				case ScoutDiscount:
					hideOffObject.SetActive(true);
					playTween2.tweenGroup = DiscountTweenGroup;
					break;
				//高確率
				case HighCost:
					hideHighObject.SetActive(true);
					playTween2.tweenGroup = HighCostTweenGroup;
					break;
				//ランクＵＰ
				case RarityUp:
					hideRarityObject.SetActive(true);
					playTween2.tweenGroup = RarityUpTweenGroup;
					break;
			}
			StartCoroutine(PlayWindowSE());
			playTween2.Play(true);
		}

		private IEnumerator PlayWindowSE()
		{
			yield return new WaitForSeconds(1.7f);
			SeHandler.Instance.Play((int)SE.PanelExpansion);
		}

		// スカウトを始めてカウントダウンを始める
		public IEnumerator CoStartCountDownScout( bool down = false)
		{
			// down is true only on the OpenWindowAbend path, which skips the countdown start
			// request. Scout info is refreshed in both cases before the timer is shown.
			if ( !down )
            {
                yield return StartCoroutine(worker.CoRequestStartCountDownScout());
            }

		    yield return StartCoroutine(worker.CoRequestGetScoutInfo());
			bonusCountGo.SetActive(true);
			BonusCountValues values = bonusCountGo.GetComponent<BonusCountValues>();
			values.BonusEffectSet(saveId, worker.timer.GetTimeString());
			OpenBonusTypeWindow(bonusId);
		}
	}
}
