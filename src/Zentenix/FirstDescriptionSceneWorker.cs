/*
 * Runs a first-time secretary guide as a sequence of up to eight lines, each with its own image.
 * Start reads the DescriptionParam queued for the scene, looks up the event spec and calls
 * FirstDescriptionEventCheck, which maps counter to a line id and image. Each line's finish
 * callback calls it again, so the sequence advances one step per finished line. Two textures
 * alternate between steps and are cross-faded by the group 3 tweens on Targets. When the next id
 * is 0, CoPanelEnd reports completion to the server, runs returnAction, closes and ends the scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix {
	public class FirstDescriptionSceneWorker : SceneWorker {
		const int MainPanelDepth = 1000;
		/// <summary>
		/// Loaded in place of any image that fails to load.
		/// </summary>
		const string notFoundAssetName = "Secretary5021";
		const int OpenTween = 1;

		public System.Action returnAction;

		public UIPanel MainPanel;
		public UIPanel ChangePanel;
        public UITexture DescriptImage;
		public UITexture DescriptImage2;
		public GameObject InputGuard;
		public GameObject[] Targets;

		FirstDescriptionEventSpec discSpec;
		CommonDefine.SecretaryDescription descriptionId;
		UIPlayTween playTween;
		UIPlayTween changeTween;
		/// <summary>
		/// A 1-based step index. After FirstDescriptionEventCheck increments it, its parity chooses
		/// which texture and which fade direction the step uses.
		/// </summary>
		int counter = 1;
		List<TweenAlpha> Alphas = new List<TweenAlpha>();
		List<TweenPosition> Positions = new List<TweenPosition>();
		SecretaryPanel secretaryPanel;
		/// <summary>
		/// Set from the second step on. TweenSet skips the first step, when the panel opens with
		/// its own tween.
		/// </summary>
		bool second = false;

		IEnumerator Start() {
			yield return WaitForLoadAsset ();

			playTween = MainPanel.gameObject.AddComponent<UIPlayTween> ();
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
			playTween.tweenTarget = MainPanel.gameObject;

			//changeパネル内のパーツ一覧を取得
			foreach(var target in Targets){
				var alpha = target.GetComponents<TweenAlpha> ();
				// First throws if a target has no tween in group 3, so every entry of Targets
				// needs one TweenAlpha and one TweenPosition in that group. Both lists keep the
				// order of Targets.
				Alphas.Add (alpha.First (a => a.tweenGroup == 3));
				var position = target.GetComponents<TweenPosition> ();
				Positions.Add (position.First (p => p.tweenGroup == 3));
			}

			counter = 1;
			MainPanel.depth = MainPanelDepth;

			object[] parameter;
			parameter = SceneManager.GetParameter(ScenePattern.FirstSecretaryGuide);
			// Without a parameter the scene ends at once.
			if (parameter != null && parameter.Length > 0) {
				if (parameter[0] is FirstDescriptionHelper.DescriptionParam) {
					var param = parameter[0] as FirstDescriptionHelper.DescriptionParam;
					descriptionId = param.descriptionId;
					//首脳プロフから飛んできた初回説明(descriptionId)からデータを検索
					discSpec = ApplicationModel.Instance.GetFirstDescriptionEventSpec((int)descriptionId);
					returnAction = param.returnAction;

					//このタイミングでセリフなどをチェック
					FirstDescriptionEventCheck();
				}

				// 入力を受け付けるためのBOX(再生途中の送りに使用)
				var trigger = InputGuard.gameObject.AddComponent<UIEventTrigger>();
				// Clicks on the guard are forwarded only while the secretary panel exists and its
				// Catcher is active.
				EventDelegate.Add(trigger.onClick, delegate {
					if(secretaryPanel != null && secretaryPanel.Catcher.gameObject.activeInHierarchy){
						secretaryPanel.OnClick ();
					}
				});

			} else {
				TerminateScene();
				yield break;
			}

		}

		public override void OnDestroy() {
			if (assetLoader != null) {
				assetLoader.UnLoadAll();
			}

			base.OnDestroy ();
		}

		private IEnumerator CoEventPanel(int serifId, string image){
			// The image loads first; the line text is set only after it finishes.
			yield return StartCoroutine(CoLoadImageAsync(image));
			//初めて開かれる時にSecretaryPanelを生成して表示
			if (secretaryPanel == null) {
				yield return StartCoroutine(SecretaryPanel.CoCreate(MainPanel.gameObject, (SecretaryPanel createdSecretaryPanel) => {
					secretaryPanel = createdSecretaryPanel;
				}));
				// Set one above MainPanelDepth so the secretary panel draws over the MainPanel
				// contents.
				secretaryPanel.Panel.depth = MainPanelDepth + 1;
				playTween.tweenGroup = OpenTween;
				playTween.Play (true);
				yield return new WaitForSeconds(0.3f);
				secretaryPanel.Open();
			} else {
				second = true;
			}
			secretaryPanel.SetEventSerif(TextSecretaryTable.GetSerifSet(serifId));
			// This callback re-enters FirstDescriptionEventCheck, which is what advances the
			// sequence.
			secretaryPanel.SetSerifFinishCallBack(()=> {
				FirstDescriptionEventCheck();
			});

			TweenSet();
			yield return null;
		}

		void TweenSet(){
			if (!second) {return;}
			// The second step runs with counter 3, which is odd, so group 0 fades out at once and
			// group 1 fades in after 0.4 s, each sliding 40 units left. The third step runs with
			// counter 4 and swaps the roles.
			if (counter % 2 == 0) {
                Alphas[0].from = 0f;
                Alphas[0].to = 1f;
                Alphas[0].delay = 0.4f;
				Alphas[1].from = 1f;
				Alphas[1].to = 0f;
				Alphas[1].delay = 0.05f;
				Positions[0].from = new Vector3(70f, 74f, 0f);
				Positions[0].to = new Vector3(30f, 74f, 0f);
				Positions[0].delay = 0.4f;
				Positions[1].from = new Vector3(30f, 74f, 0f);
				Positions[1].to = new Vector3(-10f, 74f, 0f);
				Positions[1].delay = 0.05f;
			} else {
                Alphas[0].from = 1f;
                Alphas[0].to = 0f;
                Alphas[0].delay = 0.05f;
                Alphas[1].from = 0f;
                Alphas[1].to = 1f;
				Alphas[1].delay = 0.4f;
				Positions[0].from = new Vector3(30f, 74f, 0f);
				Positions[0].to = new Vector3(-10f, 74f, 0f);
				Positions[0].delay = 0.05f;
				Positions[1].from = new Vector3(70f, 74f, 0f);
				Positions[1].to = new Vector3(30f, 74f, 0f);
				Positions[1].delay = 0.4f;
			}
			Play (null);
		}

		AssetLoader assetLoader;
		private IEnumerator CoLoadImageAsync(string assetName){
			assetLoader = AssetLoader.Create ();

			// アセットの読み込み.

			yield return assetLoader.LoadAsync<Texture2D>(AssetLoader.Type.SecretaryImage, assetName);

			var image = assetLoader.GetAsset<Texture2D>();
			if(image == null){
				yield return assetLoader.LoadAsync<Texture2D>(AssetLoader.Type.SecretaryImage, notFoundAssetName);
		 		image = assetLoader.GetAsset<Texture2D>();
			}
			// Counter has already been incremented here: step 1 runs with counter 2 and fills
			// DescriptImage, step 2 fills DescriptImage2, and so on.
			if (counter % 2 == 0) {
				DescriptImage.mainTexture = image;
			} else {
				DescriptImage2.mainTexture = image;
			}
		}

		private IEnumerator CoPanelEnd(){
			//初回説明が終わったかどうかの情報を追加(サーバに送信)
			var request = ProtocolCommon.RequestPassedFirstManual(
				(int)descriptionId,
				(Zentenix.ProtocolService.PassedFirstManual.Response res) => {
					// Replaces the local firstManuals list only when the reply carries
					// tutorialInfo, so that FirstDescriptionCheck sees the new state.
					if (res.tutorialInfo != null) {
						ApplicationModel.Instance.tutorialInfo.firstManuals = res.tutorialInfo.firstManuals;
					}
				}
			);
			yield return WaitTask(request);

			//初回説明会のチュートリアル終了したら呼び出し元から指定されたコールバックを実行する
			if (returnAction != null) {
				returnAction();
			}
			// Hides the texture that does not hold the last line's image. With three lines counter
			// ends at 4 and the last image went to DescriptImage, so DescriptImage2 is hidden.
			if (counter % 2 == 0) {
				DescriptImage2.gameObject.SetActive(false);
			} else {
				DescriptImage.gameObject.SetActive(false);
			}

			Close();
			// Waits 0.2 s after Close before unloading textures and ending the scene.
			yield return new WaitForSeconds(0.2f);
			assetLoader.UnLoadAll();
			TerminateScene();
		}

		private void FirstDescriptionEventCheck(){
			string image;
			var serifId = SecretarySerifIDCheck(counter, out image);
			// An id of zero or less, a missing spec, or a counter past 8 all end the guide.
			if (serifId <= 0) {
				StartCoroutine(CoPanelEnd());
				return;
			}
			counter++;
			StartCoroutine(CoEventPanel(serifId, image));
		}

		private int SecretarySerifIDCheck(int count, out string image){
			var res = 0;
			image = string.Empty;
			if (discSpec == null) {
				return res;
			}
			// Counts outside 1 to 8 match no case and return 0 with an empty image.
			switch(count){
				case 1:
					res = discSpec.SerifId1;
					image = discSpec.SceneImage1;
					break;
				case 2:
					res = discSpec.SerifId2;
					image = discSpec.SceneImage2;
					break;
				case 3:
					res = discSpec.SerifId3;
					image = discSpec.SceneImage3;
					break;
				case 4:
					res = discSpec.SerifId4;
					image = discSpec.SceneImage4;
					break;
				case 5:
					res = discSpec.SerifId5;
					image = discSpec.SceneImage5;
					break;
				case 6:
					res = discSpec.SerifId6;
					image = discSpec.SceneImage6;
					break;
				case 7:
					res = discSpec.SerifId7;
					image = discSpec.SceneImage7;
					break;
				case 8:
					res = discSpec.SerifId8;
					image = discSpec.SceneImage8;
					break;
			}
			return res;
		}

	}
}
