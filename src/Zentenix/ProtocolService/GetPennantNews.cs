/*
 * Wraps one exchange with the pennant news endpoint: the Request picks a news type as an int, and
 * the Response returns a status and a list of news entries. The path, the request and the reply
 * are exposed through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPennantNews : ProtocolServiceBase
    {
        /// <summary>
        /// Created with the object, so newsType is 0 unless a caller sets it before the request is
        /// read through requestObject.
        /// </summary>
        public GetPennantNews.Request    request       = new GetPennantNews.Request();
        public GetPennantNews.Response   response      = new GetPennantNews.Response();

        public override string            url               { get { return "api/GetPennantNews/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPennantNews.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// ニュース種別
            /// 0:ニュース(最新10件)
            /// 1:詳細ニュース(最新100件)
            /// </summary>
            public int newsType;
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
            public int status;
            
            /// <summary>
            /// ニュース情報
            /// </summary>
            public List<NewsInfo>   newsInfos;
        }
    }
}
