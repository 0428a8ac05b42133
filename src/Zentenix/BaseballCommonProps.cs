/*
 * Shows a label with the build revision, read from a text resource, and the name of the current
 * quality level. Keyboard shortcuts step the quality level down or up and refresh the label after
 * each change. The revision is read once at start, while the quality index is read again from
 * QualitySettings after every change.
 */
namespace Zentenix
{
	using UnityEngine;
	
	public class BaseballCommonProps : MonoBehaviour
	{
		/// <summary>
		/// リビジョンのラベル.
		/// </summary>
		[SerializeField] private UILabel revision;

		/// <summary>
		/// 画質レベルの現在値
		/// </summary>
		private int qualityLevel;

		/// <summary>
		/// リビジョンのデータ.
		/// </summary>
		private string revisionText = "n/a";

		void Start()
		{
			this.CheckRevision();

			this.qualityLevel = QualitySettings.GetQualityLevel();

			this.DrawStats();
		}

		// Update is called once per frame
		void Update()
		{
			if (KeyboardShortcut.Invoke(KeyboardShortcut.Key.QualitySettingDown))
			{
				QualitySettings.DecreaseLevel(true);

				this.qualityLevel = QualitySettings.GetQualityLevel();
				
				this.DrawStats();
			}
			
			if (KeyboardShortcut.Invoke(KeyboardShortcut.Key.QualitySettingUp))
			{
				QualitySettings.IncreaseLevel(true);

				this.qualityLevel = QualitySettings.GetQualityLevel();

				this.DrawStats();
			}
		}

		private void CheckRevision()
		{
			// リビジョンファイルチェック
			var revision = Resources.Load("rev") as TextAsset;
			if (revision != null)
			{
				string[] revList = revision.text.Split('\n');

				foreach (string rev in revList)
				{
					if (rev.StartsWith("Revision:"))
					{
						// For a line such as "Revision: 1234", removing the prefix and trimming
						// leaves "1234"; only the first matching line is used.
						revisionText = rev.Replace("Revision:", string.Empty).Trim();
						break;
					}
				}
			}
		}

		void DrawStats()
		{
			if (!string.IsNullOrEmpty(this.revisionText))
			{
				this.revision.text = string.Format("rev [ {0} ] quality[ {1} ]", this.revisionText, QualitySettings.names[qualityLevel]);
			}
		}
	}
}
