/*
 * Scrolls a label leftward inside a panel as a looping marquee. SetText pads the text with
 * SpaceCharacters spaces and repeats it until the label is wide enough to wrap without a gap. The
 * shorty flag records whether one padded copy fits inside the view. While MoveStart is set, Update
 * moves the label left by Speed per second. Once the label passes a threshold, it jumps right by
 * one copy width, textLength, so the loop looks seamless. Initialize must run, from Start or a
 * caller, before SetText, because it fills scrollSize with the panel's view size.
 */
using UnityEngine;

namespace Zentenix
{
	public class UIMarquee : MonoBehaviourExtends 
	{
		[System.Serializable]
		public class WidgetsGroup
		{
			public	UIPanel		Panel;
			public	UILabel		Label;
		}

		public	WidgetsGroup	Widgets;
		public	float 			Speed	= 0.5f;

		//>　取得したメッセージがラベルの大きさに収まりきるかどうかでスクロールの処理を変える
		private bool 			shorty	= true;
		
		public	bool	MoveStart 	= false;

		//>　スペースになる文字数
		public	int		SpaceCharacters;

		//>　メッセージが都合の悪い位置で次のスクロールに移らないように空白で調節する
		private string	explanationText;
		private Vector2 scrollSize;
		private int 	textLength;
		private bool	isInitialized	= false;

		// Use this for initialization
		void Start () 
		{
			Initialize ( Widgets.Panel, Widgets.Label);
		}

		public void Initialize( UIPanel panel, UILabel label )
		{
			if( panel == null || label == null )
			{
				return;
			}
			
			if( isInitialized == false)
			{
				// The arguments are copied in only when Widgets is null. Otherwise the serialized
				// Widgets is kept, and the arguments serve only for the null check above.
				if( Widgets == null )
				{
					Widgets = new WidgetsGroup();
					Widgets.Panel 	= panel;
					Widgets.Label	= label;
				}

				scrollSize  = Widgets.Panel.GetViewSize();
				
				// Called with an empty string, SetText appends the padding to whatever text the
				// label already holds.
				SetText(string.Empty);
				
				isInitialized		= true;
			}
		}
		
		// Update is called once per frame
		void Update () 
		{
			if (MoveStart == true)
			{
				Transform marqueeLabel = Widgets.Label.transform;
				
				marqueeLabel.Translate(- Speed * Time.deltaTime, 0, 0);
				
				if (shorty)
				{
					// ここでXの値が小さすぎるときに位置を合わせる、
					if (marqueeLabel.localPosition.x < -textLength - scrollSize.x / 2)
					{
						// Example: for a copy width of 300 and a view 400 wide, the label wraps
						// when x drops below -500 and moves to -200.
						marqueeLabel.localPosition = new Vector3(marqueeLabel.localPosition.x + textLength , marqueeLabel.localPosition.y, marqueeLabel.localPosition.z);
					}
				}
				else
				{
					// Integer division applies here: for textLength 900 the threshold is -1350,
					// and the label then moves to -450.
					if (marqueeLabel.localPosition.x < -textLength - textLength / 2)
					{
						marqueeLabel.localPosition = new Vector3(marqueeLabel.localPosition.x + textLength, marqueeLabel.localPosition.y, marqueeLabel.localPosition.z);
					}
				}
			}
		}

		public void SetText ( string strText = "", bool left = false, bool isResetPos = true )
		{
			string space = new string (' ', SpaceCharacters);

			if (string.IsNullOrEmpty(strText))
			{
				if (strText == explanationText)
				{
					return;
				}

				Widgets.Label.text += space;

				explanationText	= Widgets.Label.text;
			}
			else
			{
				// The same padded text as before returns early, so neither the label nor its
				// position is reset.
				if (strText + space == explanationText)
				{
					return;
				}

				explanationText			= strText + space;
				Widgets.Label.text = strText + space;
			}

			// Measured before any repeats, so textLength is the width of one padded copy.
			textLength = Widgets.Label.width;
			
			// Copies are appended only when one copy fits in the view, and only until the label is
			// wider than twice the view. Example: a view of 400 and a copy width of 150 go to 6
			// copies, which is 900 wide.
			while(Widgets.Label.width <= scrollSize.x * 2 && textLength <= scrollSize.x && !string.IsNullOrEmpty(explanationText))
			{
				Widgets.Label.text += explanationText;
			}
			
			if (textLength > scrollSize.x)
			{
				// For text wider than the view, one extra copy is appended so a second copy
				// follows the first.
				Widgets.Label.text += explanationText;
				shorty = false;
			}
			else
			{
				shorty = true;
			}

			if ( isResetPos )
			{
				if ( left )
				{
					ResetPositionLeft();
				}
				else
				{
					ResetPosition();
				}
			}
		}

		public void SetTextAdjustSpace ( string strText, bool left = false, bool isResetPos = true )
		{
			// Sets the raw text only so its width can be measured for the spacing calculation
			// below.
			Widgets.Label.text	= strText;
			scrollSize			= Widgets.Panel.GetViewSize();
			
			// Spreads the leftover view width as spaces across the copies that fit, using fontSize
			// as the character width. For example, with a view of 400, a width of 110 and fontSize
			// 20: 70 left over gives rm 3, 3 copies fit, SpaceCharacters is 1, and scrollSize.x
			// becomes 510. A label of zero width, or one wider than the view, keeps the current
			// spacing and view width.
			if ( Widgets.Label.width > 0 && (int)scrollSize.x >= Widgets.Label.width )
			{
				int	remainEndSize	= ((int)scrollSize.x % Widgets.Label.width);
			
				int	rm				= remainEndSize / Widgets.Label.fontSize;
				int measureValue	= ((int)scrollSize.x / Widgets.Label.width);
				SpaceCharacters		= rm / measureValue;
			
				scrollSize.x = Widgets.Label.width * measureValue + rm * Widgets.Label.fontSize * measureValue;
			}

			// Clearing both the label and explanationText stops SetText from returning early, so
			// it rebuilds the label from scratch.
			Widgets.Label.text = string.Empty;
			
			explanationText	= string.Empty;
			
			SetText ( strText, left, isResetPos );
		}

		public void ResetPosition()
		{
			// Places the label's origin half a view width to the right, which is the right-hand
			// start point.
			Widgets.Label.transform.localPosition = new Vector3(scrollSize.x / 2, Widgets.Label.transform.localPosition.y, Widgets.Label.transform.localPosition.z);
		}
		public void ResetPositionLeft()
		{
			Widgets.Label.transform.localPosition = new Vector3(scrollSize.x / 2 * -1, Widgets.Label.transform.localPosition.y, Widgets.Label.transform.localPosition.z);
		}

		public void StartMarquee()
		{
			MoveStart = true;
		}

		public void StopMarquee()
		{
			// Stopping also returns the label to the right-hand start point.
			MoveStart = false;

			ResetPosition();
		}
	}
}
