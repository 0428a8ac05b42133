/*
 * Wraps one exchange with the player album endpoint. The empty Request sends no parameters, and
 * the Response returns a status and a list of album players. The overridden properties expose the
 * path and request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPlayerAlbum : ProtocolServiceBase
    {
        public GetPlayerAlbum.Request    request       = new GetPlayerAlbum.Request();
        /// <summary>
        /// Starts as a fresh Response whose status is 0 and whose albumPlayers is null until a
        /// reply is assigned through responseObject.
        /// </summary>
        public GetPlayerAlbum.Response   response      = new GetPlayerAlbum.Response();

        public override string            url               { get { return "api/GetPlayerAlbum/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPlayerAlbum.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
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
            public int                 status;
		    /// <summary>
		    /// 選手一覧
		    /// </summary>
			public List<AlbumPlayer>   albumPlayers;
        }
    }
}
