/*
 * Shows a two-variant confirmation panel for adding a build task frame: one variant for when an
 * item is short and one for when it isn't. Setting Type swaps the visible variant through
 * ChangeView, which fills the caption, the held-item count and a cost wildcard, then plays a
 * decide sound and opens the panel. Four buttons share one OnClick handler that branches on
 * UIButton.current. The short variant's decide button opens a shop and keeps the panel open, while
 * the other decide button posts DecideFrameAdd with the task frame number and closes. The panel
 * receives cues on the HomeTownUI stream from Start until OnDestroy.
 */
using UnityEngine;

namespace Zentenix
{
	public class BuildTaskAddPanel : UIElement, ICueReceiver<HomeTownUICue>
	{
		public enum WindowType
		{
			ShortageItem,
			NotShortageItem,
		}
		[System.Serializable]
		public class BaseItem
		{
			public GameObject Parent;
			public UIButtonCustom Decide;
			public UIButtonCustom Cancel;
			public UILabel Caption;
			public UILabel HaveItemCount;
		}
		public BaseItem ShortageItem;
		public BaseItem NotShortageItem;

		Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;

		WindowType _Type;
		/// <summary>
		/// The setter runs ChangeView on every assignment, even when the value is unchanged, so
		/// each set replays the decide sound and reopens the panel.
		/// </summary>
		WindowType Type { get { return _Type; } set { _Type = value; ChangeView( () => { SeHandler.Instance.Play( ( int ) SystemSeID.Decide ); Open(null); } ); } }

		Zentenix.ProtocolService.Param.TaskInfo taskInfo;

		void Start()
		{
			UIButton[] BtnAry = new UIButton[]
			{
				ShortageItem.Decide,
				NotShortageItem.Decide,
				ShortageItem.Cancel,
				NotShortageItem.Cancel
			};
			UIButtonDelegater.DelegateAddAll( OnClick , BtnAry );
			AddCueReceiver( Cue.Stream.HomeTownUI, this );
		}

		// Update is called once per frame
		void Update()
		{

		}
		public override void OnDestroy()
		{
			base.OnDestroy();
			// Unregistering here stops HomeTownUI cues from reaching a destroyed panel.
			RemoveCueReceiver( this );
		}

		public void OnReceivedCue( HomeTownUICue cue )
		{
			if( callBackTableHTUI == null )
			{
				// Built lazily on the first cue and then reused; Execute dispatches the cue by its
				// id.
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>
				{
					{ HomeTownUICue.Id.SelectBuildFrameAdd, OnReceivedCue_SelectBuildFrameAdd },
				};
			}
			callBackTableHTUI.Execute( cue );
		}
		void OnClick()
		{
			Debug.Log( "|||| BuildTaskAddPanel OnClick :" + UIButton.current.name );
			if( UIButton.current == ShortageItem.Decide )
			{
				SeHandler.Instance.Play( ( int )SystemSeID.Click );
				// On a successful purchase only the count label is refreshed, and the panel stays
				// on the short-item variant.
				MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open( resultOk =>
				{
					if( resultOk )
					{
						ShortageItem.HaveItemCount.text = HomeTownUIUtility.GetHaveTukutamaCount();
					}
				} );
			}
			else if( UIButton.current == ShortageItem.Cancel )
			{
				SeHandler.Instance.Play( ( int )SystemSeID.Cancel );
				Close(null);
			}
			else if( UIButton.current == NotShortageItem.Decide )
			{
				PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.DecideFrameAdd ).With( taskInfo.frameNum ) );
				SeHandler.Instance.Play( ( int )SystemSeID.Click );
				Close(null);
			}
			else if( UIButton.current == NotShortageItem.Cancel )
			{
				SeHandler.Instance.Play( ( int )SystemSeID.Cancel );
				Close(null);
			}
		}
		void OnReceivedCue_SelectBuildFrameAdd( HomeTownUICue cue )
		{
		}
		void ChangeView( System.Action action )
		{
			NGUITools.SetActive( NotShortageItem.Parent , Type == WindowType.NotShortageItem );
			NGUITools.SetActive( ShortageItem.Parent , Type == WindowType.ShortageItem );
			// The cost wildcard is set before the captions below are fetched with GetText.
			SetWildCard( TextWildCard.APPCONST_BuildAddFrameCost , ApplicationModel.initialParamSpec[0].AddTaskFrameCost.ToString() );
			if( Type == WindowType.ShortageItem )
			{
				ShortageItem.Caption.text = GetText( TextId.TICKET_HOMETOWN_CONSTRUCTION );
				ShortageItem.HaveItemCount.text = HomeTownUIUtility.GetHaveTukutamaCount();
			}
			else if( Type == WindowType.NotShortageItem )
			{
				NotShortageItem.Caption.text = GetText( TextId.TICKET_HOMETOWN_CONSTRUCTION );
				NotShortageItem.HaveItemCount.text = HomeTownUIUtility.GetHaveTukutamaCount();
			}
			action?.Call();
		}
	}
}
