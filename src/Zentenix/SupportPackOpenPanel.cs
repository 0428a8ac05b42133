/*
 * Plays a one-pack opening animation that reveals a player card, then waits for the decide button.
 * SetParameter is a coroutine. It loads the pack prefab and builds a big card from the player with
 * fatigue and the first condition set. It starts the panel tween and one UIPlayAnimation per
 * animator, counting their finishes through OnAnimeFinish. Once everything finishes or the skip
 * time passes, it refreshes the scene worker's list, enables the button and waits until OnDecide
 * sets bExit. OnDecide also starts PanelClose, which hides the panel and destroys the pack
 * instance.
 */
namespace Zentenix
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.ProtocolService.Param;

	public class SupportPackOpenPanel : UIElement
	{
		// 1パックカード表示 演出アニメーション時間
		public float OnePackCardOpenTime = 3.5f;

		// カメラ
		public Camera CardCamera;

		// ボタン
		public UIButtonCustom DecideButton;

		// パック内のアニメーションカウント
		private int packAnimeCount = 0;

		// 脱出フラグ
		private bool bExit = false;

		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{
			EventDelegate.Add(DecideButton.onClick, OnDecide);
			Basic.AllowInput = true;
		}

		// パネルクローズ
		private IEnumerator PanelClose(GameObject obj)
		{
			// The tween on the button object runs to completion before the panel is hidden.
			yield return StartCoroutine(CoActionTween(obj));
			NGUITools.SetActive(gameObject, false);
			// Passing true also finds the pack while inactive, which it now is. Destroying it
			// means the next SetParameter adds a fresh pack.
			var pack = gameObject.GetComponentInChildren<OnePackOpenValues>(true);

			if (pack != null) {
				Destroy(pack.gameObject);
			}

			yield return new WaitForEndOfFrame();
		}

		// パック演出を表示
		public IEnumerator SetParameter(PlayerInfo revivalPlayer)
		{
			// WindowManagerのトップバー位置を調整
			WindowManager.ChangeTopBarPosition(new Vector3(5000.0f, 0.0f));

			var packLoader = AssetLoader.Create();
			yield return packLoader.LoadAsync<GameObject>(AssetLoader.Type.Scout, "1Pack_Open");
			var packPrefab = packLoader.GetAsset<GameObject>();

			// The top bar was moved 5000 units aside above and is restored only after the
			// animations end.
			var cardParent = NGUITools.AddChild(gameObject, packPrefab);

			var onePackValues = cardParent.GetComponent<OnePackOpenValues>();
			var scoutPackImageSpec = ApplicationModel.Instance.GetScoutPackImageSpec(5, 0);

			yield return StartCoroutine(onePackValues.CoLoadPackAsset(scoutPackImageSpec));
			onePackValues.SetResultMassage(0); // 除隊なので「条件1」
			packLoader.UnLoadAll();

			// 集中力、疲労度を元に戻す
			var player = new PlayerInfoExtends(revivalPlayer);
			player.playerInfo.fatigue = 0;
			// These values are set before BigCardLoader is created, so the displayed card uses
			// them.
			player.playerInfo.currentConditions[0] = 4;

			var loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, player);
			yield return loader.LoadAsset();

			var bigCard = loader.CreateBigCard(onePackValues.cardParent, CardCamera);
			NGUITools.SetLayer(bigCard, onePackValues.cardParent.layer);
			var bigCardValues = bigCard.GetComponent<BigCardValues>();
			bigCardValues.SetAssets(loader);
			bigCardValues.SetViewData(player, null, Define.BigCard.BigCardDispType.Full, false);

			// ボタン無効化
			DecideButton.isEnabled = false;

			// アニメーションの有効化
			var playAnimation = new List<UIPlayAnimation>();
			foreach (var animator in onePackValues.animatorTargets) {
				var target = cardParent.AddComponent<UIPlayAnimation>();
				target.animator = animator;
				playAnimation.Add(target);
			}

			// 再生音(パック解放)
			SeHandler.Instance.Play(103);

			// 終了カウントを足し合わせる
			packAnimeCount = playAnimation.Count + 1;

			// TWEEN演出の有効化
			var tween = gameObject.GetComponent<UIPlayTween>();
			// Each tween and animation gets its own list from SetEventDelegeteList.
			tween.onFinished = SetEventDelegeteList();
			tween.Play(true);

			// 演出開始
			foreach (var anim in playAnimation) {
				anim.onFinished = SetEventDelegeteList();
				anim.Play(true);
			}

			// 演出終了かスキップ時間経過まで待機
			float time = 0;
			bool bSound = false;
			float skipTime = 6.6f;
			// The loop ends when every finish has been counted or 6.6 seconds pass, whichever is
			// first. Sound 105 plays once, and only if 3.5 seconds (OnePackCardOpenTime) are
			// reached before the loop exits.
			while (packAnimeCount != 0 && time < skipTime) {
				time += Time.deltaTime;

				if (!bSound && time >= OnePackCardOpenTime) {
					// カード出現音
					SeHandler.Instance.Play(105);
					bSound = true;
				}

				yield return null;
			}

			// 更新
			var sceneWorker = SceneManager.FindWorker<SupportSceneWorker>();
			if (sceneWorker != null) {
				StartCoroutine(sceneWorker.RefleshRevivalPlayerList());
			}

			// WindowManagerのトップバー位置を調整
			WindowManager.ChangeTopBarPosition(new Vector3(0.0f, 0.0f));

			// 決定ボタン有効化
			DecideButton.isEnabled = true;

			// 操作待ち
			bExit = false;
			while (!bExit) {
				yield return null;
			}
		}

		/// <summary>
		/// セット イベントデリゲート リスト
		/// </summary>
		/// <returns>The event delegete list.</returns>
		public List<EventDelegate> SetEventDelegeteList()
		{
			// The delegate binds by method name, so renaming OnAnimeFinish breaks the finish
			// counting.
			var eventCounter = new EventDelegate(this, "OnAnimeFinish");
			return new List<EventDelegate>() { eventCounter };
		}

		// 決定
		void OnDecide()
		{
			bExit = true;
			// PanelClose runs as its own coroutine, and SetParameter sees bExit on its next frame
			// and returns.
			StartCoroutine(PanelClose(DecideButton.gameObject));

			// SE再生
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		// パック内のアニメーションが終了したら呼ばれる
		public void OnAnimeFinish()
		{
			--packAnimeCount;
		}
	}
}
