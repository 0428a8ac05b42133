/*
 * A simple dialog whose label text is exposed as Text; it is registered with WindowManager from
 * Start until it is destroyed.
 */
using UnityEngine;

namespace Zentenix
{
		public class SystemDialog : MonoBehaviourExtends
		{
				public enum DialogType
				{
						Normal = 0,
						CriticalError,                      // 重大なエラー。[Normal]とは違い、[OK]ボタンでリセットがかかる。
						CommunicationProgress,
				}

				public DialogType Type = DialogType.Normal;
				public UILabel Label;
				public BoxCollider Collider;
				public string Text
				{
						get { return this.Label.text; }
						set { this.Label.text = value; }
				}

				/// <summary>
				/// Start関数
				/// </summary>
				void Start()
				{
						WindowManager.ManageGameObject(this.gameObject);
				}
				/// <summary>
				/// Update関数
				/// </summary>
				void Update()
				{
				}

				void OnDestroy()
				{
						WindowManager.UnmanageGameObject(this.gameObject);
				}

				/// <summary>
				/// 押したイベント取得
				/// </summary>
				public void OnClick()
				{
						// A critical error resets to the login scene instead of closing; every
						// other type just destroys the dialog, which unregisters it through
						// OnDestroy.
						if (this.Type == DialogType.CriticalError)
								SceneManager.ResetScene(ScenePattern.Login);
						else
								Destroy(this.gameObject);
				}
		}
}
