/*
 * Runs a marquee with two labels that leapfrog each other. MarqueeStart repeats the text in the
 * first label until it is wider than the view, places the second label one text width to the right
 * of the first label's original x, and starts movement. Update copies the first label's text into
 * the second and moves both left by speed per second. When either label passes -(textLength + view
 * width) / 2, it is placed textLength to the right of the other. With MarqueeType.Variable, the
 * width is re-read every frame.
 */
using UnityEngine;

namespace Zentenix
{
	public class UIMarqueeController : MonoBehaviourExtends 
	{
		public enum MarqueeType
		{
			Invariable = 0,
			Variable = 1,
		}
		
		[System.Serializable]
		public class MarqueeCollection
		{
			public GameObject		scrollView;
			public UILabel		explanation;
			public UILabel		explanation2;
			public MarqueeType	type;
		}

		public MarqueeCollection collection;
		public float speed = 0.5f;
		public bool moveStart;

		string explanationText;
		Vector3 labelStartPosition;
		Vector2 scrollSize;
		int savePosition;
		int textLength;

		// Use this for initialization
		
		void Start () 
		{

		}
		
		void Update () 
		{

			if (collection.type == MarqueeType.Variable)
			{
				textLength = collection.explanation.GetComponent<UIWidget>().width;
			}
			
			if (moveStart == true)
			{
				// 値を同期させる
				collection.explanation2.text = collection.explanation.text;

				// 両方移動させる
				collection.explanation.transform.Translate(- speed * Time.deltaTime, 0, 0);
				collection.explanation2.transform.Translate(- speed * Time.deltaTime, 0, 0);
				
				// 位置を調節していく。
				if (collection.explanation.transform.localPosition.x < - (textLength + scrollSize.x) / 2)
				{
					// Example: for textLength 600 and a view 400 wide, a label is moved once x
					// drops below -500. Its y and z are set to 0.
					collection.explanation.transform.localPosition = new Vector3(collection.explanation2.transform.localPosition.x + textLength, 0, 0);
				}

				if (collection.explanation2.transform.localPosition.x < - (textLength + scrollSize.x) / 2)
				{
					collection.explanation2.transform.localPosition = new Vector3(collection.explanation.transform.localPosition.x + textLength, 0, 0);
				}

			}
		}

		public void MarqueeStart(string strText)
		{
			collection.explanation.text		= string.Empty;
			collection.explanation2.text	= string.Empty;

			explanationText					= strText;

			textLength = collection.explanation.GetComponent<UIWidget>().width;
	
			scrollSize = collection.scrollView.GetComponent<UIPanel>().GetViewSize( );

			labelStartPosition				= collection.explanation.transform.localPosition;
			savePosition					= (int)labelStartPosition.x;
			labelStartPosition.x			= scrollSize.x;
			
			collection.explanation.text		= explanationText;

			while(true)
			{
				textLength = collection.explanation.GetComponent<UIWidget>().width;

				// The loop also stops on empty text. Otherwise each append widens the label until
				// it is wider than the view.
				if (textLength > scrollSize.x || string.IsNullOrEmpty(explanationText))
				{
					break;
				}
				else
				{
					collection.explanation.text += explanationText;
				}
			}
			textLength = collection.explanation.GetComponent<UIWidget>().width;

			
            var pos = new Vector3(savePosition + textLength, 0f, 0f);

			collection.explanation2.transform.localPosition = pos;

			moveStart = true;
		}
	}
}
