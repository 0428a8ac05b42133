/*
 * List entry for choosing a player to send on study. It marks players who cannot be chosen, sets a
 * status flag on the mini card, and shows a plane icon with the player's study count.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix {
    public class StudyPlayerListItem : SelectPlayerListItem {
        const int ContractDay = 3;
        public UnityEngine.GameObject PlaneIcon;
        public UILabel StudyCount;
        public bool ItemSelectFlg;

        /// <summary>
        /// SetItemPropertyInner must run first, because SetUpChangeStatus reads Property.Info,
        /// which that call fills in.
        /// </summary>
        public void SetItemProperty(PlayerListItemProperty prop) {
            SetItemPropertyInner(prop);
            SetUpChangeStatus(Property.Info);
        }

        private void SetUpChangeStatus(PlayerInfo playerInfo) {
            // A player is blocked with two study records, with three or fewer days left, or with a
            // study still at status 0. A null list counts as no study records.
            var canDoChange =
                (playerInfo.studyInfoList != null && playerInfo.studyInfoList.Count == 2) ||
                playerInfo.remaining <= ContractDay ||
                (playerInfo.studyInfoList != null ? playerInfo.studyInfoList.Exists(a => a.status == 0) : false);
            // ItemSelectFlg is true only when none of the blocking conditions above holds.
            ItemSelectFlg = !canDoChange;
            canDoChange = true;
            EnableDragScroll(!canDoChange);
            // Only one status flag is set, checked in priority order: a study at status 0, then
            // two records, then a short contract, then a starting member. No flag is set when the
            // list is null.
            if(null != playerInfo.studyInfoList) {
                if(playerInfo.studyInfoList.Exists(a => a.status == 0)) {
                    this.Widgets.MiniCard.Param.Status.Overseas = true;
                } else if(playerInfo.studyInfoList.Count == 2) {
                    this.Widgets.MiniCard.Param.Status.StudyAbroad3times = true;
                } else if(playerInfo.remaining <= ContractDay) {
                    this.Widgets.MiniCard.Param.Status.StudyAbroadConstractShortage = true;
                } else if(playerInfo.IsStartingMember()) {
                    this.Widgets.MiniCard.Param.Status.FirstTeam = true;
                    this.Widgets.MiniCard.Param.Status.OverseasEventOnly = playerInfo.IsStartingMemberOnlyGvg();
                }
            }

            // The count label is the COMM_MULTIPLICATION text followed by the number of study
            // records. It is cleared and the plane icon hidden when there are none.
            if(playerInfo.studyInfoList != null && playerInfo.studyInfoList.Count > 0) {
                NGUITools.SetActive(PlaneIcon, true);
                StudyCount.text = GetText(TextId.COMM_MULTIPLICATION) + playerInfo.studyInfoList.Count;
            } else {
                NGUITools.SetActive(PlaneIcon, false);
                StudyCount.text = string.Empty;
            }
        }
    }
}
