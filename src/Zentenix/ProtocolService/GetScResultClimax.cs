/*
 * Wraps one exchange with the climax results endpoint: the Request names a pennant number and a
 * long league ID, and the Response returns a status, the climax teams and the tournament games as
 * two separate lists. The overridden properties expose the fixed path and request and accept the
 * reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetScResultClimax : ProtocolServiceBase
    {
        public GetScResultClimax.Request    request       = new GetScResultClimax.Request();
        /// <summary>
        /// Both lists are null in this starting Response and are only filled once a reply replaces
        /// it through responseObject.
        /// </summary>
        public GetScResultClimax.Response   response      = new GetScResultClimax.Response();

        public override string            url               { get { return "api/GetScResultClimax/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetScResultClimax.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
		    /// ペナントNO
		    /// </summary>
            public int    pennant;
            
		    /// <summary>
		    /// リーグID
		    /// </summary>
            public long   leagueId;
		    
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
            public int                     status;
            
		    /// <summary>
		    /// クライマックスチーム
		    /// </summary>
		    public List<TournamentTeam>	   tournamentTeams;
            
		    /// <summary>
		    /// クライマックストーナメントゲーム
		    /// </summary>
		    public List<TournamentGame>	   tournamentGames;
        }
    }
}
