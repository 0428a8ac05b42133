/*
 * Builds one row in the followed-users list, which either offers a trip to that user's town or,
 * when the user holds invitation cards, a button to collect them. ValueSet binds a FollowInfo and
 * picks which of the two buttons is shown. The collect button disables itself and posts a cue
 * requesting that town's event info. SuccessGetInvitationTicket then plays the pickup effect,
 * zeroes the card count and calls ValueSet again when the effect ends, so the row falls back to
 * the town button.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
    public class HomeTownFriendFollowListValue : FriendFollowListValue {
		public GameObject EventIcon;
    	public UIButtonCustom GoToHomeTown;

		public GameObject TrainingTicket;
        UIButtonCustom GetTicketButton;
        GameObject GetInvitationTicketEffect;
        UILabel GetTicketLabel;
        UILabel GetTicketEffectLabel;

        FollowInfo info;

        public System.Action<FollowInfo> ClickAction;

        public long TeamId;

        private int currentEventTicket;

		public override void OnDestroy(){
			base.OnDestroy();
			EventIcon = null;
			TrainingTicket = null;
		}

        void Start() {
            // GoToHomeTownButtonが押された時の処理
            EventDelegate.Add(GoToHomeTown.onClick, OnClick);
        }

        void OnClick() {
            if (UIButton.current == GoToHomeTown)
            {
                SeHandler.Instance.Play(0);
                // With no ClickAction assigned, the click only plays the sound.
                if (ClickAction != null)
                    ClickAction(info);
            }
            else if (UIButton.current == GetTicketButton)
            {
                // Disabled at once so repeated taps do not post the request again; it stays
                // disabled until ValueSet runs again.
                GetTicketButton.isEnabled = false;
                SeHandler.Instance.Play(183);

                var post = new TownInformationIcon.PostData(-1, TownInformationIcon.IconType.CampInvitation, info.team_id);
                PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.RequestFollowTownEventInfo).With(post));
            }
        }

        /// <summary>
        /// チーム、キャラクタ情報のセットアップ
        /// </summary>
        public new void ValueSet ( FollowInfo info, bool occurrenceEvent, int follow_flag = 0 ) {
            // Child lookups run only on the first call and are cached. The ticket button's click
            // is wired here rather than in Start.
            if (GetTicketButton == null)
            {
                var button = this.gameObject.transform.FindChild("Button_Ticket_Get").gameObject;
                GetTicketButton = button.GetComponent<UIButtonCustom>();
                EventDelegate.Add(GetTicketButton.onClick, OnClick);

                button = this.gameObject.transform.Find("Invitation_Get").gameObject;
                GetInvitationTicketEffect = button;
                GetTicketEffectLabel = button.transform.Find("Label").GetComponent<UILabel>();

                GetTicketLabel = TrainingTicket.transform.Find("Label_Count").GetComponent<UILabel>();
            }

            if (EventIcon != null)
                NGUITools.SetActive(EventIcon, occurrenceEvent);

            if (TrainingTicket != null)
                NGUITools.SetActive(TrainingTicket, info.invitationCard > 0);

            // For example, with invitationCard 3 the ticket count and the enabled get button show,
            // the town button hides, and "3" fills the NUM slot. With 0, only the town button
            // shows.
            NGUITools.SetActive(GoToHomeTown.gameObject, info.invitationCard <= 0);
            NGUITools.SetActive(GetTicketButton.gameObject, info.invitationCard > 0);

            GetTicketButton.isEnabled = info.invitationCard > 0;

            GetTicketLabel.text = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string> {
                { TextWildCard.NUM, info.invitationCard.ToString() }
            });

            Setup(info, follow_flag, false);
            this.info = info;
            TeamId = info.team_id;
            // Kept so the effect-finished callback can rebuild the row with the same event flag.
            this.m_occurrenceEvent = occurrenceEvent;
        }

        public void SuccessGetInvitationTicket()
        {
            UITweener WaitTweener = null;
            // Relies on ValueSet having run first, since that call finds the effect object and its
            // label and binds info.
            var tweeners = GetInvitationTicketEffect.GetComponents<UITweener>();
            GetTicketEffectLabel.text = GetText(TextId.EVENT_TRAINING_TOP_TICKECT) +
                GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string> {
                    { TextWildCard.NUM, info.invitationCard.ToString() }
                });

            // Cleared only after the label text is built, so the effect still shows the collected
            // count.
            info.invitationCard = 0;

            foreach (var tweener in tweeners)
            {
                // Only tweeners in group 10 play; the last one found is the one whose finish
                // triggers the refresh.
                if (tweener.tweenGroup == 10)
                {
                    WaitTweener = tweener;
                    tweener.ResetToBeginning();
                    tweener.PlayForward();
                }
            }
            if (WaitTweener != null)
            {
                // The callback re-runs ValueSet with the zeroed count, which swaps the get button
                // back for the town button. With no group-10 tweener, the row is not refreshed.
                EventDelegate.Add(WaitTweener.onFinished, () => { ValueSet(info, m_occurrenceEvent); });
            }
        }

        private bool m_occurrenceEvent;

    }
}
