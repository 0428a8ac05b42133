/*
 * Finds the "Caption" child and its "Label_Caption" UILabel at Start and hides the caption. Other
 * panels then show, hide or retext it through EnableCaption and SetCaptionLabelText; if a lookup
 * fails, that part stays null and the matching call does nothing.
 */
namespace Zentenix
{
	using UnityEngine;

	// 複数のパネルで共通して使うキャプション部品
	public class TournamentResultCommonParts : MonoBehaviour
	{
		public class Caption
		{
			public GameObject root;
			public UILabel label;
		}
		Caption caption;
		/// <summary>
		/// 開始処理
		/// </summary>
		private void Start()
		{
			caption = new Caption();
			caption.root = UnityExtention.FindChild(gameObject, "Caption",true);
			if (caption.root != null)
			{
				GameObject go = UnityExtention.FindChild(caption.root, "Label_Caption",true);
				if(go != null)
				{
					UILabel label = go.GetComponent<UILabel>();
					if(label != null)
					{
						caption.label = label;
					}
				}
			}
			// The caption starts hidden until a panel enables it.
			EnableCaption(false);
		}


		private void Update()
		{
		}

		public void EnableCaption( bool enable )
		{
			if( caption.root != null)
			{
				caption.root.SetActive(enable);
			}
		}
		public void SetCaptionLabelText(string text)
		{
			if(caption.label != null)
			{
				caption.label.text = text;
			}
		}
	}
}
