using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix.ProtocolService{public class FollowerGetList : ProtocolServiceBase{[Serializable]public class Request : ProtocolRequest{public int sort_satus;public int order;public int offset;public int limit;}[Serializable]public class Response : ProtocolResponse{public int status;public List<FollowInfo> follow_list;}public Request request = new Request();public Response response = new Response();public FollowerGetList(){}public override string url{get{return "api/FollowerGetList/";}}public override ProtocolRequest requestObject{get{return request;}}public override ProtocolResponse responseObject{get{return response;}set{response = (value as Response);}}}}
