using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix.ProtocolService{public class FollowGetList : ProtocolServiceBase{[Serializable]public class Request : ProtocolRequest{}[Serializable]public class Response : ProtocolResponse{public int status;public List<FollowInfo> follow_list;}public Request request = new Request();public Response response = new Response();public FollowGetList(){}public override string url{get{return "api/FollowGetList/";}}public override ProtocolRequest requestObject{get{return request;}}public override ProtocolResponse responseObject{get{return response;}set{response = (value as Response);}}}}
