/*
 * Tracks whether the team-colour screen is active and plays the tweens around it. OpenTeamColor
 * sets isWork and plays the tweens on the team-colour button; CloseTeamColor, or OK on the
 * TeamColorLost caution dialog, clears isWork, disables the decide button and plays the back
 * button's tweens. Only the plain close also posts a side-bar cue for the player-order menu.
 * Tweens start one frame late through CoPlayTemporaryAll.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Zentenix
{
    public class TeamColorPanel : MonoBehaviourExtends, ICueReceiver<TeamColorCue>, ICueReceiver<TeamOrganizationCue>
    {
        // Widgets
        public WidgetGroup widgets;

        /// <summary>
        /// True from an open cue until a close or a confirmed loss.
        /// </summary>
        public bool isWork;

        #region CueCallBackTables
        private Cue.CallBackTable<TeamColorCue> callBackTeamColorTable;
        private Cue.CallBackTable<TeamOrganizationCue> callBackTeamOrganizationCue;
        #endregion


        // Attach Scripts.
        private UIPlayTween playTween;

        [Serializable]
        public class WidgetGroup
        {
            public GameObject backButton;
            public GameObject teamColorButton;
            public UIButton decideButton;
        }

        void Start()
        {
            playTween = gameObject.AddComponent<UIPlayTween>();
            playTween.includeChildren = true;

            // One instance receives both streams, and each OnReceivedCue overload builds its own
            // table.
            this.AddCueReceiver(Cue.Stream.TeamColor, this);
            this.AddCueReceiver(Cue.Stream.TeamOrganization, this);
        }
        void Update()
        {
        }

        void OnDestroy()
        {
            this.RemoveCueReceiver(this);
        }

        #region CueInterface

        public void OnReceivedCue(TeamColorCue cue)
        {
            //  テーブルが無ければ作る.
            if (this.callBackTeamColorTable == null)
            {
                //  自分が受け取りたいキューの`Id`を登録しておく.
                this.callBackTeamColorTable = new Cue.CallBackTable<TeamColorCue>
                {
                    {TeamColorCue.Id.OpenTeamColor,OnReceivedCue_OpenTeamColor },
                    {TeamColorCue.Id.CloseTeamColor,OnReceivedCue_CloseTeamColor },
                };
            }
            //  登録されたメソッドを実行する.
            this.callBackTeamColorTable.Execute(cue);
        }

        public void OnReceivedCue(TeamOrganizationCue cue)
        {
            if (this.callBackTeamOrganizationCue == null)
            {
                //　自分が受け取りたいキューの型`Id`を登録しておく.
                this.callBackTeamOrganizationCue = new Cue.CallBackTable<TeamOrganizationCue>
                {
                    {TeamOrganizationCue.Id.CautionDialogButton, c => OnReceivedCue_CautionDialogButton(c,c.parameter as TeamOrganizationCue.CautionDialogButtonParam) },
                };
            }

            //　登録されたメソッドを実行する.
            this.callBackTeamOrganizationCue.Execute(cue);
        }

        #endregion

        #region CueControl
        private void OnReceivedCue_OpenTeamColor(TeamColorCue cue)
        {
            isWork = true;

            UIPlayTween[] tweens = widgets.teamColorButton.GetComponents<UIPlayTween>();
            StartCoroutine(CoPlayTemporaryAll(tweens));
        }

        private void OnReceivedCue_CloseTeamColor(TeamColorCue cue)
        {
            isWork = false;
            // Disables again the decide button that a colour selection in the main panel enabled.
            widgets.decideButton.isEnabled = false;

            UIPlayTween[] tweens = widgets.backButton.GetComponents<UIPlayTween>();
            StartCoroutine(CoPlayTemporaryAll(tweens));

            // Returns the side bar to the player-order menu once the colour screen closes.
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.PlayerOrder));
        }

        private void OnReceivedCue_CautionDialogButton(TeamOrganizationCue cue, TeamOrganizationCue.CautionDialogButtonParam param)
        {
            // Only OK on the TeamColorLost dialog closes the screen; a cancel leaves it open with
            // its unsaved changes, and no side-bar cue is posted either way.
            if (param.type == TeamOrganizationCue.CautionDialogType.TeamColorLost)
            {
                if (param.isOK == true)
                {
                    isWork = false;
                    widgets.decideButton.isEnabled = false;

                    UIPlayTween[] tweens = widgets.backButton.GetComponents<UIPlayTween>();
                    StartCoroutine(CoPlayTemporaryAll(tweens));
                }
            }
        }
        #endregion
        // ---------------------------------------------
        private IEnumerator CoPlayTemporaryAll(UIPlayTween[] playTweens)
        {
            // playTweenが全く動かないフレームがあったので、そのためのcoroutine
            yield return null;
            foreach (UIPlayTween tween in playTweens)
            {
                // Every UIPlayTween on the widget is played, since one widget may carry several.
                tween.PlayTemporary(null);
            }
        }
    }
}
