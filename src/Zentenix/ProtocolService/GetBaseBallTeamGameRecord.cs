using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix.ProtocolService{public class GetBaseBallTeamGameRecord : ProtocolServiceBase{[Serializable]public class Request : ProtocolRequest{}[Serializable]public class Response : ProtocolResponse{public int status;public List<BaseBallTeamGameRecord> gameRecordList;}public Request request = new Request();public Response response = new Response();public GetBaseBallTeamGameRecord(){}public override string url{get{return "api/GetBaseBallTeamGameRecord/";}}public override ProtocolRequest requestObject{get{return request;}}public override ProtocolResponse responseObject{get{return response;}set{response = (value as Response);}}}}
