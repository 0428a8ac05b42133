using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix.ProtocolService{public class GetActiveOriginalPlayers : ProtocolServiceBase{[Serializable]public class Request : ProtocolRequest{}[Serializable]public class Response : ProtocolResponse{public int status;public List<DebutedOriginalPlayerInfo> players;}public Request request = new Request();public Response response = new Response();public GetActiveOriginalPlayers(){}public override string url{get{return "api/GetActiveOriginalPlayers/";}}public override ProtocolRequest requestObject{get{return request;}}public override ProtocolResponse responseObject{get{return response;}set{response = (value as Response);}}}}
