/*
 * Wraps the api/LoginService/ call. The Request sends a type, key, create integer, id and pw
 * strings, device details, a line integer and a list of Param.HttpError entries. The Response
 * returns user, team and point data, six lists of map, road, facility, task, effect and
 * event-group records, and many single values. LoginType supplies named values for Request.type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class LoginService : ProtocolServiceBase
    {
        /// <summary>
        /// Login kinds sent in Request.type; the values are the account types (AccountTypes). UI is the
        /// id and password login of the login scene, a debug account.
        /// </summary>
        public enum LoginType
        {
            /// <summary>
            /// The cast is required because an enum member's initializer must be a constant
            /// convertible to int, and another enum's value is not. It keeps UI numerically equal
            /// to the Debug account type, so (int)LoginType.UI can go straight into Request.type.
            /// </summary>
            UI = (int)com.dorbetor.Service.AccountTypes.Debug,
        }

        public LoginService.Request request = new LoginService.Request();
        public LoginService.Response response = new LoginService.Response();

        public override string url { get { return "api/LoginService/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as LoginService.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int32 type;
            public String key;
            public Int32 create;
            public String id;
            public String pw;
            public String deviceToken;
            public String os;
            public String device;
            public String macAddress;
            public Int32 line;
            /// <summary>
            /// A list of Param.HttpError records sent with the login, which stays null on a fresh
            /// Request unless the caller assigns one.
            /// </summary>
            public List<param.HttpError> httpError;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public param.UserInfo userInfo;
            public param.TeamInfo teamInfo;
            public param.PointInfo pointInfo;
            public List<param.MapInfo> mapInfo;
            public List<param.RoadInfo> roadInfo;
            public List<param.FacilityInfo> facilityInfo;
            public List<param.TaskInfo> taskInfo;
            public List<param.EffectInfo> effectInfo;
            public List<param.EventGroup> eventGroupInfo;
            public param.ScoutBonusInfo scoutBonusInfo;
            public param.NextGameInfo nextGameInfo;
            public Int32 preownerlevel;
            public param.MainIconInfo mainIconInfo;
            public param.TutorialInfo tutorialInfo;
            public param.ShopInfo shopInfo;
            public Int32 monument;
            /// <summary>
            /// This is Int64, unlike the other numeric fields here, so it must not be narrowed to
            /// int.
            /// </summary>
            public Int64 customerCode;
            public String itemCode;
            public Int32 hideSecretary;
            public Int32 exciteMatchEventRemaingSec;
            public List<param.OwnerLevelUpInfo> ownerLevelUpInfoList;
            public Int32 beginnersLeagueState;
            public Int32 output_log;
        }
    }
}
