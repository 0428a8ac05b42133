/*
 * Wraps one exchange with the present box endpoint, fetched a page at a time. The Request gives a
 * start position, a page size, a first-view flag and a present type. The Response returns a
 * status, total item and card counts, the page of presents, and item and card claim periods. The
 * overridden properties expose the path and request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPresentBoxInfo : ProtocolServiceBase
    {
        /// <summary>
        /// All four request ints start at 0; a caller sets startViewOrder and viewCount for each
        /// page on this same instance, which requestObject returns.
        /// </summary>
        public GetPresentBoxInfo.Request    request       = new GetPresentBoxInfo.Request();
        /// <summary>
        /// presentItemNum and presentCardNum describe the whole box, apart from the single page
        /// held in presentBox.
        /// </summary>
        public GetPresentBoxInfo.Response   response      = new GetPresentBoxInfo.Response();

        public override string            url               { get { return "api/GetPresentBoxInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPresentBoxInfo.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
		    /// ページ表示取得開始順位
		    /// </summary>
            public int    startViewOrder;
            
		    /// <summary>
		    /// 表示件数
		    /// </summary>
            public int    viewCount;

		    /// <summary>
		    /// 初回も取得するか
		    /// </summary>
            public int    firstView;
            
		    /// <summary>
		    /// 取得プレゼントの種別
		    /// </summary>
            public int    presentBoxType;
        }

        /// <summary>
        /// 応答
        /// </summary>
        [System.Serializable]
        public class Response : ProtocolResponse
        {
		    /// <summary>
		    /// ステータス
		    /// </summary>
            public int                      status;

		    /// <summary>
		    /// 全てのプレゼントボックス中のアイテム数
		    /// </summary>
            public int                      presentItemNum;

		    /// <summary>
		    /// 全てのプレゼントボックス中のカード数
		    /// </summary>
            public int                      presentCardNum;

		    /// <summary>
		    /// プレゼントボックス情報
		    /// </summary>
            public List<PresentBoxInfo>   	presentBox;

            /// <summary>
            /// アイテム受取可能期限
		    /// </summary>
            public int                      presentItemPeriod;
            
            /// <summary>
            /// カード受取可能期限
		    /// </summary>
            public int                      presentCardPeriod;
            
        }
    }
}
