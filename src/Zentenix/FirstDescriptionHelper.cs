/*
 * Static helpers decide whether a secretary first-time guide should run and queue the
 * FirstSecretaryGuide scene with a DescriptionParam. StartIfNeeded combines the two steps: it
 * refuses during the tutorial, otherwise starts the guide only when FirstDescriptionCheck returns
 * true, and reports whether it did.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix{
	public class FirstDescriptionHelper : MonoBehaviourExtends {
		/// <summary>初回説明かどうかを調べる（既にやったかどうかを調べる)。やっていなければtrue、やっていたらfalseを返す</summary>
		public static bool FirstDescriptionCheck(CommonDefine.SecretaryDescription dId) {
			var discSpec = ApplicationModel.Instance.GetFirstSecretaryDescriptionSpec((int)dId);
			if (discSpec == null) {
				return false;
			}

			//やっていなければtrue、やっていたらfalse
			if (ApplicationModel.Instance.tutorialInfo.firstManuals.Contains(discSpec.SceneNo)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>初回説明開始(強制)</summary>
		public static void FirstDescriptionStart(CommonDefine.SecretaryDescription dId, System.Action onAction = null) {
			// The scene worker reads this single-element array back and runs returnAction when the
			// guide ends.
			SceneManager.AddScene(ScenePattern.FirstSecretaryGuide, new object[] { new DescriptionParam() { descriptionId = dId, returnAction = onAction } });
		}

		/// <summary>初回説明開始(終了していればfalseを返す)</summary>
		public static bool StartIfNeeded(CommonDefine.SecretaryDescription dId, System.Action onAction = null) {
			// チュートリアル中はチュートリアル以外の受付しない
			if (ApplicationModel.Instance.IsTutorial) {
				return false;
			}

			//初回説明会のチュートリアルを開始する必要があるかのチェック
			bool needTutorialFirstSecretaryGuide = FirstDescriptionCheck(dId);
			if (needTutorialFirstSecretaryGuide) {
				FirstDescriptionStart(dId, () => {
					onAction.Call();
				});
			}
			return needTutorialFirstSecretaryGuide;
		}

		public class DescriptionParam {
			public CommonDefine.SecretaryDescription descriptionId;
			public System.Action returnAction;
		}
	}
}
