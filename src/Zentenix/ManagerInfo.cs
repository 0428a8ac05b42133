/*
 * Holds the current manager and coach setup and the list of owned manager cards.
 * SetManagerData(response) turns a GetManagerInfo response into a FirstManagerDetail (manager id
 * and the five policy settings) and fills the three card slots, looking up each spec by id. The
 * other SetManagerData overload replaces a single slot from the roster screen.
 * IsChangedFirstManager and IsChangedPolicies compare this snapshot with another ManagerInfo to
 * detect edits. FirstManagerDetail can be built from either of two response types through implicit
 * conversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    [Serializable]
    public class ManagerInfo
    {
        /// <summary>
        /// Null after ResetManagerListData; otherwise it is the list passed to
        /// UpdateManagerListData.
        /// </summary>
        public List<ManagerCard> managerMemberInfo;
        public FirstManagerDetail firstManagerDefaultData;
        public bool IsChangedManager;
        public bool IsChangedPolicy;

        /// <summary>
        /// The three slots are created up front, so the setters below only assign spec and info and
        /// never allocate.
        /// </summary>
        public ManagerCard firstManagerData = new ManagerCard();
        public ManagerCard firstCoach1Data = new ManagerCard();
        public ManagerCard firstCoach2Data = new ManagerCard();


        /// <summary>
        /// マネージャー、コーチカードのリストを初期化
        /// </summary>
        public void ResetManagerListData()
        {
            managerMemberInfo = null;
        }

        /// <summary>
        /// マネージャー、コーチ、方針の起用設定情報をセット
        /// </summary>
        /// <param name="response"></param>
        public void SetManagerData(ProtocolService.GetManagerInfo.Response response)
        {
            // Uses the implicit conversion, which copies the id, rarity, counts and policy fields
            // into a new FirstManagerDetail.
            firstManagerDefaultData = (FirstManagerDetail)response;
            ManagerSpec manager = ApplicationModel.Instance.GetManagerSpec(response.managerId);

            // Like the coaches, the manager gets its overlap count from this response.
            ManagerCardInfo managerdata = new ManagerCardInfo();
            // planLineId is the manager id, and it is the same id used to look up the spec above.
            managerdata.planLineId = response.managerId;
            managerdata.rarity = response.rarity;
            managerdata.remaining = response.remaining;
            managerdata.contractFlag = response.contractFlag;
            // The manager's event power comes from managerEventPower; the coach blocks read their
            // own prefixed fields.
            managerdata.eventPower = response.managerEventPower;
            managerdata.powerupCount = response.powerupCount;
            managerdata.orverlapCount = response.orverlapCount;


            firstManagerData.spec = manager;
            firstManagerData.info = managerdata;


            // Coach 1 is filled exactly like the manager, from the coach1-prefixed response
            // fields.
            ManagerSpec coach1 = ApplicationModel.Instance.GetManagerSpec(response.coach1Id);
            ManagerCardInfo coach1data = new ManagerCardInfo();
            coach1data.planLineId = response.coach1Id;
            coach1data.rarity = response.coach1Rarity;
            coach1data.remaining = response.coach1Remaining;
            coach1data.contractFlag = response.coach1contractFlag;
            coach1data.powerupCount = response.coach1PowerupCount;
            coach1data.orverlapCount = response.coach1OverlapCount;
            coach1data.eventPower = response.coach1EventPower;

            firstCoach1Data.spec = coach1;
            firstCoach1Data.info = coach1data;

            // Coach 2 mirrors coach 1 with the coach2-prefixed fields.
            ManagerSpec coach2 = ApplicationModel.Instance.GetManagerSpec(response.coach2Id);
            ManagerCardInfo coach2data = new ManagerCardInfo();
            coach2data.planLineId = response.coach2Id;
            coach2data.rarity = response.coach2Rarity;
            coach2data.remaining = response.coach2Remaining;
            coach2data.contractFlag = response.coach2contractFlag;
            coach2data.powerupCount = response.coach2PowerupCount;
            coach2data.orverlapCount = response.coach2OverlapCount;
            coach2data.eventPower = response.coach2EventPower;

            firstCoach2Data.spec = coach2;
            firstCoach2Data.info = coach2data;

        }

        /// <summary>
        /// マネージャー、コーチカードのリストを更新
        /// </summary>
        /// <param name="respons"></param>
        public void UpdateManagerListData(List<ManagerCard> respons)
        {
            // Stores the caller's list reference, so later changes made through it are visible
            // here.
            managerMemberInfo = respons;
        }

        /// <summary>
        /// メインセットにあるマネージャーが変更されているか
        /// </summary>
        /// <param name="mInfo"></param>
        /// <returns></returns>
        public bool IsChangedFirstManager(ManagerInfo mInfo)
        {
            // True as soon as either the slot's planLineId or the detail's managerId differs. For
            // example, ids 10 and 10 in the slots but 10 and 12 in the details still returns true.
            if (firstManagerData.info.planLineId != mInfo.firstManagerData.info.planLineId)
            {
                return true;
            }
            if (firstManagerDefaultData.managerId != mInfo.firstManagerDefaultData.managerId)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// 方針が変更されているか
        /// </summary>
        /// <param name="mInfo"></param>
        /// <returns></returns>
        public bool IsChangedPolicies(ManagerInfo mInfo)
        {
            // Compares only the five policy fields; ids, rarity and counts are ignored.
            return FirstManagerDetail.IsChangePolicies(this.firstManagerDefaultData, mInfo.firstManagerDefaultData);
        }

        /// <summary>
        /// ロスターマネージャー画面にて、装備中のマネージャーとコーチを設定する
        /// </summary>
        /// <param name="managerType"></param>
        /// <param name="managerCardInfo"></param>
        public void SetManagerData(Zentenix.ManagerWorker.ManagerType managerType, ManagerCardInfo managerCardInfo)
        {
            // The spec is looked up before the switch; a managerType other than the three cases
            // leaves every slot unchanged.
            ManagerSpec spec = Zentenix.ApplicationModel.Instance.GetManagerSpec(managerCardInfo.planLineId);

            switch (managerType)
            {
                case Zentenix.ManagerWorker.ManagerType.MANAGER:
                    // Each slot keeps the passed ManagerCardInfo by reference rather than a copy.
                    firstManagerData.info = managerCardInfo;
                    firstManagerData.spec = spec;
                    break;
                case Zentenix.ManagerWorker.ManagerType.COACH1:
                    firstCoach1Data.info = managerCardInfo;
                    firstCoach1Data.spec = spec;
                    break;
                case Zentenix.ManagerWorker.ManagerType.COACH2:
                    firstCoach2Data.info = managerCardInfo;
                    firstCoach2Data.spec = spec;
                    break;
            }
        }
    }


    /// <summary>
    /// Snapshot of the equipped manager's id, rarity and counts, plus the five policy settings
    /// compared by IsChangePolicies.
    /// </summary>
    [Serializable]
    public class FirstManagerDetail
    {
        /// <summary>
        /// Starts at -1 when built with the parameterless constructor; the response constructors
        /// overwrite it.
        /// </summary>
        public int managerId = -1;
        public int rarity;
        public int orverlapCount;
        public int remaining;

        public int batting;
        public int stolenBase;
        public int bunt;
        public int pinchHitter;
        public int startingPitcher;

        /// <summary>
        /// 契約金
        /// </summary>
        public int contractFlag;


        /// <summary>
        /// Leaves managerId at -1 and every other field at 0.
        /// </summary>
        public FirstManagerDetail()
        {

        }

        public FirstManagerDetail(ProtocolService.GetManagerInfo.Response res)
        {
            this.managerId = res.managerId;
            this.rarity = res.rarity;
            this.orverlapCount = res.orverlapCount;
            this.remaining = res.remaining;

            this.batting = res.batting;
            this.stolenBase = res.stolenBase;
            this.bunt = res.bunt;
            this.pinchHitter = res.pinchHitter;
            this.startingPitcher = res.startingPitcher;
            this.contractFlag = res.contractFlag;
        }
        /// <summary>
        /// Copies the same ten fields as the GetManagerInfo constructor, from the other response
        /// type.
        /// </summary>
        public FirstManagerDetail(ProtocolService.GetMySetManagerInfo.Response res)
        {
            this.managerId = res.managerId;
            this.rarity = res.rarity;
            this.orverlapCount = res.orverlapCount;
            this.remaining = res.remaining;

            this.batting = res.batting;
            this.stolenBase = res.stolenBase;
            this.bunt = res.bunt;
            this.pinchHitter = res.pinchHitter;
            this.startingPitcher = res.startingPitcher;
            this.contractFlag = res.contractFlag;
        }

        /// <summary>
        /// Checks batting, stolenBase, bunt, pinchHitter and startingPitcher in that order and
        /// returns at the first difference.
        /// </summary>
        public static bool IsChangePolicies(FirstManagerDetail md1, FirstManagerDetail md2)
        {
            if(md1.batting != md2.batting)
            {
                return true;
            }
            if(md1.stolenBase != md2.stolenBase)
            {
                return true;
            }
            if(md1.bunt != md2.bunt)
            {
                return true;
            }
            if(md1.pinchHitter != md2.pinchHitter)
            {
                return true;
            }
            if(md1.startingPitcher != md2.startingPitcher)
            {
                return true;
            }

            return false;
        }

        public static bool IsChangePolicies(Dictionary<string, int> dic1, Dictionary<string, int> dic2)
        {
            // Except compares whole key-value pairs and keeps those of dic1 not present in dic2.
            // So {a:1} against {a:2} is true, but {a:1} against {a:1, b:2} is false, because
            // entries found only in dic2 are not counted.
            var result = dic1.Except(dic2);
            return ( result.Count() > 0 ? true : false );
        }
        /// <summary>
        /// Lets a response be assigned directly to a FirstManagerDetail, as SetManagerData does.
        /// </summary>
        public static implicit operator FirstManagerDetail(ProtocolService.GetManagerInfo.Response res)
        {
            return new FirstManagerDetail(res);
        }
        public static implicit operator FirstManagerDetail(ProtocolService.GetMySetManagerInfo.Response res)
        {
            return new FirstManagerDetail(res);
        }
    }
}
