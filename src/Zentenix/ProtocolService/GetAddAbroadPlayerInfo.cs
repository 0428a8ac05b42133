using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix.ProtocolService{public class GetAddAbroadPlayerInfo : ProtocolServiceBase{[Serializable]public class Request : ProtocolRequest{}[Serializable]public class Response : ProtocolResponse{public int status;public List<PlayerInfo> players;}public Request request = new Request();public Response response = new Response();public GetAddAbroadPlayerInfo(){}public override string url{get{return "api/GetAddAbroadPlayerInfo/";}}public override ProtocolRequest requestObject{get{return request;}}public override ProtocolResponse responseObject{get{return response;}set{response = (value as Response);}}}}
