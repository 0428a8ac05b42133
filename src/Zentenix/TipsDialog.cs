/*
 * Paged tips dialog: once Start has found its child widgets, opening requests tip info for the
 * configured event and tips group, clones the template texture for each returned image URL and
 * hands each clone to the banner manager to load. Paging shows one page by alpha and hides the
 * arrow buttons at either end. On close, a checked toggle sends a request to stop showing these
 * tips, then the dialog object is destroyed. SetTipsProperty must be called before opening, or the
 * open process ends early.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class TipsDialog : UIElement
	{
		public enum GroupTipsId
		{
			AllStarsPlayOrder = 101,
		}

		public class TipsProperty
		{
			public CommonDefine.GameEventType EventType;
			public int                        EventId;
			public GroupTipsId                TipsGroupId;

			public string Title = string.Empty;
		}

		class TipsContents
		{
			public string Title;
			public List<string> UrlList = new List<string>();
		}

		UIButton  prevPageButton;
		UIButton  nextPageButton;

		UIButton  closeButton;

		UIButton  dontDisplayCheck;

		UILabel   titleLabel;
		UILabel   currentPageLabel;

		UITexture originalTexture;

		List<UITexture> pageTextureList;

		int currentPage = 1;

		TipsContents Contents = new TipsContents();

		TipsProperty property;

		public void Start()
		{
			nextPageButton  = gameObject.Find<UIButton>("Button_Page_Next");
			prevPageButton  = gameObject.Find<UIButton>("Button_Page_Pre");

			closeButton     = gameObject.Find<UIButton>("Button_Close");

			dontDisplayCheck = gameObject.Find<UIButton>("Toggle");

			titleLabel = gameObject.Find<UILabel>("Header/Label_Caption");
			titleLabel.NoLocalize().text = "Test";

			currentPageLabel = gameObject.Find<UILabel>("Label_Count");
			currentPageLabel.NoLocalize();
			originalTexture = gameObject.Find<UITexture>("Texture_Tips");

			Basic.OpenTweens.Add(new Tween() { Group = 3 });
			Basic.CloseTweens.Add(new Tween() { Group = 4 });

			UIButtonDelegater.DelegateAddAll(OnClick, new UIButton[] { nextPageButton, prevPageButton, closeButton, dontDisplayCheck });

			AddBaseCollider();

			// CoOpenProcess waits on this flag, because opening can begin before Start has found
			// the widgets.
			isStarted = true;
		}
		bool isStarted = false;

		protected override IEnumerator CoOpenProcess(object o)
		{
			while( !isStarted )
			{
				yield return null;
			}

			// Without a property, or below on a failed request, the coroutine ends and the base
			// open process is never run.
			if( property == null )
			{
				yield break;
			}

			var service = RequestGetTipInfo(property);

			yield return WaitTask( service );

			if( service.isSuccess == false )
			{
				yield break;
			}

			Contents.Title = property.Title;

			var builder = new System.Text.StringBuilder( "[TipDialog] 表示内容" + "\n" + "Title : " + Contents.Title + "\n" );

			foreach(var s in service.response.imageUrl )
			{
				Contents.UrlList.Add( s );
				builder.AppendLine( Contents.UrlList.Count + " : " + s );

			}

			// Sized to the URL count with null slots, so DrawPage can create any page that is
			// still missing.
			pageTextureList = new List<UITexture>(new UITexture[Contents.UrlList.Count]);

			titleLabel.text = Contents.Title;

			// Pages are numbered from 1 and page n uses URL index n-1; every page starts at alpha
			// 0 until DrawPage shows the current one.
			for( int page = 1; page <= Contents.UrlList.Count; page++ )
			{
				var pageIndex = page - 1;

				var pageTexture = CreatePageTexture( page );
				pageTexture.alpha = 0.0f;

				pageTextureList[ pageIndex ] = pageTexture;

				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner( pageTexture, BannerManager.Scene.TipsDialog, Contents.UrlList[pageIndex] );
			}

			DrawPage( currentPage );

			yield return StartCoroutine(base.CoOpenProcess(o));
		}

		protected override IEnumerator CoCloseProcess(object o)
		{
			yield return StartCoroutine(base.CoCloseProcess(o));

			// The opt-out request is sent after the close animation and waited for before Destroy,
			// since destroying the object ends this coroutine.
			if( IsntDisplay() == true )
			{
				var service = RequestDisableTipDisplay(property);

				yield return WaitTask( service );
			}

			Destroy(this.gameObject);
		}

		public void SetTipsProperty( TipsProperty property )
		{
			this.property = property;
		}

		public void OnClick()
		{
			// currentPage is not clamped here; DrawPage hides the previous button on page 1 and
			// the next button on the last page, which keeps clicks in range. The toggle is wired
			// too but matches no branch, and its state is read only at close.
			if (UIButton.current == nextPageButton)
			{
				currentPage++;

				DrawPage( currentPage );
			}
			else if( UIButton.current == prevPageButton )
			{
				currentPage--;

				DrawPage( currentPage );
			}
			else if( UIButton.current == closeButton )
			{
				Close();
			}
		}

		// 表示ページの書きかえ
		void DrawPage( int page )
		{
			var pageIndex = page - 1;

			// Example: page 2 of 5 shows "2/5", both arrows active, and only texture index 1 at
			// alpha 1.
			currentPageLabel.text = page + "/" + Contents.UrlList.Count;

			if( pageTextureList[pageIndex] == null )
			{
				var pageTexture = CreatePageTexture( page );

				pageTextureList[ pageIndex ] = pageTexture;

				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner( pageTexture, BannerManager.Scene.TipsDialog, Contents.UrlList[pageIndex] );
			}


			NGUITools.SetActive( prevPageButton.gameObject, page>1 );
			NGUITools.SetActive( nextPageButton.gameObject, page < Contents.UrlList.Count );

			for( var i = 0; i < Contents.UrlList.Count; i++ )
			{
				if( pageTextureList[i] != null )
				{
					pageTextureList[i].alpha = ( ( i == pageIndex ) ? 1.0f : 0.0f );
				}
			}
		}

		UITexture CreatePageTexture( int page )
		{
			// Clones the template under the dialog and copies its local position, so every page
			// sits where the template does.
			var pageObj = NGUITools.AddChild( gameObject, originalTexture.gameObject );
			pageObj.name = "Texture_Page_" + page;

			pageObj.transform.localPosition = originalTexture.transform.localPosition;

			var pageTexture = pageObj.GetComponent<UITexture>();

			return pageTexture;
		}

		bool IsntDisplay()
		{
			var check = dontDisplayCheck.GetComponent<UIToggle>();

			if( check != null &&
				check.value == true )
			{
				return true;
			}

			return false;
		}

		public static GetTipDisplaySetting CreateServiceGetTipDisplaySetting( TipsProperty property )
		{
			// Builds the request from the same three property fields as the other requests, but
			// does not send it.
			var service = new GetTipDisplaySetting();
			service.request.eventType           = (int)(property.EventType);
			service.request.eventId             = property.EventId;
			service.request.tipsGroupId         = (int)(property.TipsGroupId);

			return service;
		}

		GetTipInfo RequestGetTipInfo( TipsProperty property, System.Action<GetTipInfo.Response> onAction = null )
		{
			var service = new GetTipInfo();
			service.request.eventType           = (int)(property.EventType);
			service.request.eventId             = property.EventId;
			service.request.tipsGroupId         = (int)(property.TipsGroupId);

			// The request is started and the service returned at once; the caller waits on it with
			// WaitTask, then reads isSuccess and response.
			ProtocolManager.RequestUsual<GetTipInfo>( service, ( GetTipInfo s ) => { onAction.Call(service.response); } );

			return service;
		}

		DisableTipDisplay RequestDisableTipDisplay( TipsProperty property, System.Action<DisableTipDisplay.Response> onAction = null )
		{
			var service = new DisableTipDisplay();
			service.request.eventType           = (int)(property.EventType);
			service.request.eventId             = property.EventId;
			service.request.tipsGroupId         = (int)(property.TipsGroupId);

			ProtocolManager.RequestUsual<DisableTipDisplay>( service, ( DisableTipDisplay s ) => { onAction.Call(service.response); } );

			return service;
		}
	}
}
