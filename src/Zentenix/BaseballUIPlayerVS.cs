/*
 * Shows the pitcher-versus-batter panel for the current at-bat on each UpdateStats message, with
 * names, card images and a support flag for each side. The handler restarts a coroutine that fills
 * in the pitcher first and the batter second, loading each image before revealing it. It then
 * decides which team's support count goes with the pitcher and which with the batter. Support
 * counts are kept in fields, so a message without colour lists reuses the last known counts.
 */
using UnityEngine;
using System.Collections;

namespace Zentenix
{
    public class BaseballUIPlayerVS : BaseballUIMonoBehavior
    {
        [SerializeField] private UILabel pitcherName = null;
        [SerializeField] private UILabel batterName = null;
        [SerializeField] private GameObject pitcherSideObj = null;
        [SerializeField] private GameObject batterSideObj = null;
        [SerializeField] private UISprite pitcherSideCount = null;
        [SerializeField] private UISprite batterSideCount = null;
        [SerializeField] private UITexture batterImage = null;
        [SerializeField] private UITexture pitcherImage = null;

        /// <summary>
        /// Entry counts of each team's support colour list from the latest message that carried
        /// one; 0 hides that side's flag.
        /// </summary>
        private int teamColorCountVisitor = 0;
        private int teamColorCountHome = 0;

        protected override void OnStart()
        {
            messageResponse.Add(BaseballEventMessage.MessageType.UpdateStats,
                                ResponseUpdateStats);
        }

        void Update()
        {

        }

        void ResponseUpdateStats(BaseballEventMessage message)
        {
			// Stopping every coroutine first lets a newer message cancel an unfinished load,
			// including nested image loads started by this component, so an older at-bat cannot
			// overwrite the panel.
			StopAllCoroutines();
			StartCoroutine( CoResponseUpdateStats( message ) );
        }

        private IEnumerator CoResponseUpdateStats(BaseballEventMessage message)
        {
            BaseballSceneData sceneData = message.data as BaseballSceneData;

            BaseballSceneAtBatData atbatData = sceneData.CurrentAtBatData;

            if(sceneData.visitorTeamColor != null)
            {
                this.teamColorCountVisitor = sceneData.visitorTeamColor.Count;
            }
            if(sceneData.homeTeamColor != null)
            {
                this.teamColorCountHome = sceneData.homeTeamColor.Count;
            }

            //選手画像の初期化
            pitcherImage.enabled = false;
            batterImage.enabled = false;

            //投手データのセット
            PlayerSpec pitcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Pitcher.PersonalInfo);
            // A player without a spec keeps the previous name text and a hidden image.
            if (pitcherSpec != null)
            {
                bool myself = atbatData.Pitcher.PersonalInfo.IsMyself;
                pitcherName.text = BaseballSceneQuery.SetLabelParameter(pitcherSpec.GetLastName(myself));
                // Waiting here means the batter is filled in only after the pitcher's image is in
                // place.
                yield return this.StartCoroutine( this.CoLoadPlayerMiddleImage(pitcherSpec, myself, pitcherImage) );
                pitcherImage.enabled = true;
            }

            //打者データのセット
            PlayerSpec batterSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
            if (batterSpec != null)
            {
                bool myself = atbatData.Batter.PersonalInfo.IsMyself;
                batterName.text = BaseballSceneQuery.SetLabelParameter(batterSpec.GetLastName(myself));
                yield return this.StartCoroutine( this.CoLoadPlayerMiddleImage(batterSpec, myself, batterImage) );
                batterImage.enabled = true;
            }

            //応援色の旗の表示
            if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor)
            {
                //投手・投手応援
                if (this.teamColorCountHome != 0)
                {
                    pitcherSideObj.SetActive(true);
                    this.SetTeamColorInfo(pitcherSideCount, this.teamColorCountHome);
                }
                else
                {
                    pitcherSideObj.SetActive(false);
                }

                //打者・攻撃応援
                if (this.teamColorCountVisitor != 0)
                {
                    batterSideObj.SetActive(true);
                    this.SetTeamColorInfo(batterSideCount, this.teamColorCountVisitor);
                }
                else
                {
                    batterSideObj.SetActive(false);
                }
            }
            else
            {
                //打者・攻撃応援
                if (this.teamColorCountHome != 0)
                {
                    batterSideObj.SetActive(true);
                    this.SetTeamColorInfo(batterSideCount, this.teamColorCountHome);
                }
                else
                {
                    batterSideObj.SetActive(false);
                }

                //投手・投手応援
                if (this.teamColorCountVisitor != 0)
                {
                    pitcherSideObj.SetActive(true);
                    this.SetTeamColorInfo(pitcherSideCount, this.teamColorCountVisitor);
                }
                else
                {
                    pitcherSideObj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Picks the count sprite with the count clamped to 1..6. Example: a count of 9 gives
        /// "UIparts_support_count_6", and 3 gives "UIparts_support_count_3".
        /// </summary>
        private void SetTeamColorInfo(UISprite sp, int count)
        {
            int countNumber = Mathf.Clamp(count, 1, 6);
            sp.spriteName = string.Format("UIparts_support_count_{0}", countNumber);
        }
    }
}
