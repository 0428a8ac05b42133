using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix.ProtocolService{public class GetAchievementsQuest : ProtocolServiceBase{[Serializable]public class Request : ProtocolRequest{public int type;}[Serializable]public class Response : ProtocolResponse{public int status;public List<QuestInfo> achievementsQuestInfo;}public Request request = new Request();public Response response = new Response();public GetAchievementsQuest(){}public override string url{get{return "api/GetAchievementsQuest/";}}public override ProtocolRequest requestObject{get{return request;}}public override ProtocolResponse responseObject{get{return response;}set{response = (value as Response);}}}}
