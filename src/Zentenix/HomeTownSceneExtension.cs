/*
 * Converts follow-user facility data into the facility and facility-detail types used elsewhere,
 * and adds small query helpers over task lists and hometown info. ToFacilityInfo and
 * ToGetFacilityDetail copy the fields both types share. They fill every other field with a fresh
 * empty object, an empty string or zero. RemoveFinishedTask returns a filtered copy of a task
 * list, and IsNewFacilityFromCategory reads the new flag of one build category.
 */
using System;
using System.Collections.Generic;

using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public static class HomeTownSceneExtension
    {
        /// <summary> 
        /// FollowFacilityInfoの型を Zentenix.ProtocolService.Param.FacilityInfoに変更化
        /// </summary>
        public static FacilityInfo ToFacilityInfo(this FollowUserFacilityInfo followFacility)
        {
            // Fields that the follow data lacks are not copied, and earnMiniEvent gets a new empty
            // EarnMiniEvent rather than keeping its default.
            return new FacilityInfo()
            {
                townItemId = followFacility.townItemId,
                facilityId = followFacility.facilityId,
                facilityKind = followFacility.facilityKind,
                facilityType = followFacility.facilityType,
                level = followFacility.level,
                startX = followFacility.startX,
                startY = followFacility.startY,
                direction = followFacility.direction,
                status = followFacility.status,
                levelUpStatus = followFacility.levelUpStatus,
                eventStatus = followFacility.eventStatus,
                earnMiniEvent = new EarnMiniEvent()
            };
        }

        /// <summary>
        /// フォローユーザーのFollowUserFacilityInfoからGetFacilityInfoのデータ型に変換
        /// うまく型変換できなかったので要求のRequestに対して空白データが飛び込んでしまったが
        /// 必要なのはResponseのデータだけなので注意
        /// </summary>
        public static GetFacilityDetail ToGetFacilityDetail(this FollowUserFacilityInfo info)
        {
            // Only townItemId is written to the request. Each response field that the follow data
            // lacks is set to zero, an empty string or a new empty cost object.
            GetFacilityDetail detail = new GetFacilityDetail();

            detail.request.townItemId = info.townItemId; // ここだけ注意

            detail.response.status = 0;
            detail.response.facilityId = info.facilityId;
            detail.response.facilityKind = info.facilityKind;
            detail.response.facilityType = info.facilityType;
            detail.response.explanation = string.Empty; // 情報が無いため空白
            detail.response.level = info.level;
            detail.response.buildCost = new BuildCost();
            detail.response.moveCost = new MoveCost();
            detail.response.levelCost = new LevelupCost();
            detail.response.effects = info.effects;
            detail.response.buildStatus = 0;
            detail.response.facilityCompatibility = info.facilityCompatibility;
            detail.response.homeTownCompatibilityEffect = info.homeTownCompatibilityEffect;
            detail.response.compatibilityEffect = info.compatibilityEffect;
            detail.response.specialOffer = 0;
            detail.response.offerYp = 0;
            detail.response.effectId = info.effectId;

            return detail;
        }

        /// <summary>
        /// tasksに終了しているタスクが含まれていた際に取り除く
        /// </summary>
        public static List<TaskInfo> RemoveFinishedTask(this List<TaskInfo> tasks)
        {
            // The method works on a copy, so the caller's list is not changed. The loop reads the
            // original list while removals happen on the copy.
            var assignedTasks = new List<TaskInfo>(tasks);
            foreach (var task in tasks)
            {
                // A task whose parsed compTime is zero or negative counts as finished.
                var compTime = TimeUtility.StrToTimeSpan(task.compTime);
                if (compTime > TimeSpan.Zero)
                {
                    continue;
                }
                // This removes every entry that matches both taskId and townItemId, so duplicates
                // of a finished task are removed too.
                assignedTasks.RemoveAll(x => x.taskId == task.taskId && x.townItemId == task.townItemId);
            }
            return assignedTasks;
        }

        /// <summary>
        /// 指定したカテゴリIDの新商品が入っているかどうか
        /// </summary>
        public static bool IsNewFacilityFromCategory(this GetHomeTownInfo.Response info, InstitutionListPanel.ListType type)
        {
            if (info.buildCategoryInfos == null)
            {
                return false;
            }

            // Category ids are compared with the integer value of the ListType. With several
            // matches only the first one's newFlag is read, and only a value of 1 counts as new.
            List<BuildCategoryInfo> list = info.buildCategoryInfos.FindAll(x => x.categoryId == (int)type);
            if (list.Count <= 0)
            {
                return false;
            }

            return list[0].newFlag == 1;
        }
    }
}
