/*
 * Shows a caution window saying the training building cannot be used yet, together with the level
 * at which it becomes usable. It listens on the training cue stream from Start until it is
 * destroyed. On the open cue it builds a two-line caption, then a coroutine waits briefly, plays a
 * sound and opens the window. The return button plays a sound and posts the cue that ends the
 * training panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class TrainingLevelShortageErrorPanel : UIElement, ICueReceiverBase, ICueReceiver<TrainingCue>
    {

        public UILabel lvLabel;
        public UIButton ReturnButton;
        Cue.CallBackTable<TrainingCue> callBackTable;

        void Start()
        {
            AddCueReceiver(Cue.Stream.Training, this);
            EventDelegate.Add(ReturnButton.onClick, OnClickReturnButton);
        }

        public override void OnDestroy()
        {
            RemoveCueReceiver(this);
            base.OnDestroy();
        }

        public void OnReceivedCue(TrainingCue cue)
        {
           // The table is built on the first cue received; cue ids that are not in it are handed
           // to Execute without a matching entry.
           if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<TrainingCue>()
                {
                    { TrainingCue.Id.TrainingLvCautionPanelOpen, OnReceivedCue_TrainingLvCautionPanelOpen },
                };
            }

            callBackTable.Execute(cue);
        }

        void OnReceivedCue_TrainingLvCautionPanelOpen(TrainingCue cue)
        {
            int lv = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBallClubBuildingUsableLevel(5);
            // The wildcard is set before both GetText calls so that the level is put into the
            // fetched text.
            SetWildCard(TextWildCard.Num31, lv.ToString());
            string caption = GetText(TextId.COMM_TRAINING_BUILDING_YET)
                + "\n" + GetText(TextId.HOMETOWN_FACILITY_USABLE_LEVEL);
            lvLabel.text = caption;
            StartCoroutine(WindowOpen());
        }


        private IEnumerator WindowOpen()
        {
            // The window opens only after a 0.2-second delay, with the sound played first.
            yield return new WaitForSeconds(0.2f);
            SeHandler.Instance.Play(2);
            this.Open(null);
        }

        public void OnClickReturnButton()
        {
            SeHandler.Instance.Play(0);
            PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingPanelEnd));
        }

    }
}
