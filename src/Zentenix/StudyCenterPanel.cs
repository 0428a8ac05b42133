/*
 * Shows the detail screen for the study-abroad facility. A single cue, InstitutionPanelOpen,
 * carries the facility response; from it the handler fills the level, the player capacity, the
 * count of reachable destinations, the growth rate, the facility image and the level-up condition
 * icons, then opens the panel after a short delay. Platinum membership, or the CBT build, which is
 * treated as platinum, raises the capacity and widens the destination count. Every button press
 * handled by OnClickButton closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    // =============================================
    // お試しチーム詳細画面
    // =============================================
    public class StudyCenterPanel : UIElement, ICueReceiver<StudyAbroadCue>
    {
        /// <summary>
        /// Added to MaxPlayers in platinum mode; for example, MaxPlayers 5 shows as 7.
        /// </summary>
        private const int PlatinumStudyAddNum = 2; // 白ダイヤ会員のときに受け入れ可能人数が増えるぶん

        [Serializable]
        public class CenterCollection
        {
            public UISprite centerLogo;
            public PropertyReference level;
            public PropertyReference number;
            public UILabel destinationLabel;
            public UILabel expLavel;
        }

        public CenterCollection centerCollection;
        public UIScrollView Scroll;
        public GameObject IconPrefab;

        public FacilityPrefabManager facilityPrefabManager;

        /// <summary>
        /// Spec for the response's level, replaced each time the panel opens.
        /// </summary>
        AbroadCenterSpec centerSpec;

        Cue.CallBackTable<StudyAbroadCue> callBackTable;

        public void OnReceivedCue(StudyAbroadCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>
                {
                    { StudyAbroadCue.Id.InstitutionPanelOpen, OnReceivedCue_DetailPanelOpen },
                };
            }
            callBackTable.Execute(cue);
        }

        void Start()
        {
            // Cached from the singleton so PutFacilityImage can look up prefabs.
            facilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;
            AddCueReceiver(Cue.Stream.StudyAbroad, this);
        }

        public override void OnDestroy()
        {
            RemoveCueReceiver(this);

            IconPrefab = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Adds the facility prefab for the given type and level under parent, then centers it by
        /// moving it against its widget bounds center: a bounds center of (10, -4) gives a local
        /// position of (-10, 4).
        /// </summary>
        void PutFacilityImage(GameObject parent, int type, int level)
        {
            // FacilityPrefabManagerでランダムで出てくるやつを出す
            var originalPrefab = facilityPrefabManager.GetPrefab(type, level);

            var facility = AddChild(parent, originalPrefab);

            // ボトムセンターでくるシーンが他にないので一旦普通に中央寄せさせる
            var bounds = NGUIMath.CalculateRelativeWidgetBounds(facility.transform);
            facility.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0);
        }

        public void OnReceivedCue_DetailPanelOpen(StudyAbroadCue cue)
        {
            SeHandler.Instance.Play(SystemSE.SmallButton);

            var responseData = (GetPreparationTeamfacility.Response)cue.parameter;

            // The CBT build always counts as 1; otherwise the user's isPlatinum value is used, and
            // only a value of 1 earns the bonus and the extra destinations.
            var platinumMemberMode = SystemSetting.IsCBTVersion ? 1 : MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum;

            centerCollection.destinationLabel.text = string.Empty;

            centerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStudyCenterLevelSpec(responseData.level);
            centerCollection.level.Set(GetText(TextId.COMM_PARAMETER_LEVEL) + responseData.level);

            var maxPlayers = centerSpec.MaxPlayers;
            if (platinumMemberMode == 1)
            {
                // 白ダイヤ会員
                maxPlayers += PlatinumStudyAddNum;
            }

            SetWildCard(TextWildCard.Money, maxPlayers.ToString());
            centerCollection.number.Set(GetText(TextId.ABROAD_LA_FACILITY_INFO_MEMBER));

            // Only the number of names is shown, through the Point wildcard.
            var list = GetDestinationNameList(centerSpec, platinumMemberMode);
            SetWildCard(TextWildCard.Point, list.Count.ToString());

            centerCollection.destinationLabel.text = GetText(TextId.ABROAD_LA_FACILITY_INFO_DESTINATION);

            // 能力伸長率表示
            if (centerSpec.Rate > 0)
            {
                // Formatted with one decimal, so a rate of 2 shows as 2.0; a rate of 0 or below
                // blanks the label instead.
                SetWildCard(TextWildCard.Rate, centerSpec.Rate.ToString("0.0").ToString());
                centerCollection.expLavel.text = GetText(TextId.HOMETOWN_STUDYABROAD_EXP);
            }
            else
            {
                centerCollection.expLavel.text = string.Empty;
            }

            // Old images are removed first so reopening the panel does not stack them.
            centerCollection.centerLogo.gameObject.DestroyChildren();
            PutFacilityImage(centerCollection.centerLogo.gameObject, (int)Zentenix.HomeTown.BallClubFacilityType.StudyAbroad, responseData.level);
            CondetionIconsSet(responseData.conditions);

            StartCoroutine(CoOpen());
        }

        /// <summary>
        /// Waits 0.3 seconds before the sound and the open.
        /// </summary>
        IEnumerator CoOpen()
        {
            yield return new WaitForSeconds(0.3f);

            SeHandler.Instance.Play(SystemSE.WindowOpen2);

            Open();
        }

        /// <summary>
        /// Rebuilds the condition icons under Scroll: completed conditions use IconValueOff; the
        /// others get IconValueSet, with a checkmark first when LevelUpMainPanel.ItemRetrieveCheck
        /// passes for that id. The UIGrid is enabled after all icons exist so it lays them out.
        /// </summary>
        public void CondetionIconsSet(List<PreparationCondition> conditions)
        {
            foreach (Transform child in Scroll.transform)
            {
                Destroy(child.gameObject);
            }

            var levelUpIconValues = new List<GameObject>();

            foreach (var condition in conditions)
            {
                var icon = AddChild(Scroll.gameObject, IconPrefab);
                levelUpIconValues.Add(icon);

                var levelUpIconValue = icon.GetComponent<LevelUpIconValue>();

                // 全部達成していればここに入る
                if (condition.isComplete == 1)
                {
                    levelUpIconValue.IconValueOff(condition.conditionId);
                }
                else
                {
                    if (LevelUpMainPanel.ItemRetrieveCheck(condition.conditionId))
                    {
                        levelUpIconValue.CheckmarkSet();
                    }

                    levelUpIconValue.IconValueSet(condition.conditionId);
                }
            }

            Scroll.gameObject.GetComponent<UIGrid>().enabled = true;
        }

        /// <summary>
        /// お試し施設のspeclistから選んだらいけない先の名前リストを取ってくる。白ダイヤだけ
        /// </summary>
        /// <param name="centerSpec"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        List<string> GetDestinationNameList(AbroadCenterSpec centerSpec, int type)
        {
            var nameList = new List<string>();

            var placeList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadPlaceSpecAll();

            // Each place group is represented by its first spec. Kind 2 places count only in
            // platinum mode (type 1), and any place counts only when its Level is at most the
            // center's Level. Example: with center Level 3 and no platinum, a Kind 1 place of
            // Level 2 counts but a Kind 2 place of Level 2 is skipped.
            foreach (var specList in placeList.Values)
            {
                var portion = specList[0];

                if (portion.Kind == 2)
                {
                    if (type == 1 && portion.Level <= centerSpec.Level)
                    {
                        nameList.Add(portion.LeagueName);
                    }

                    continue;
                }

                if (portion.Level <= centerSpec.Level)
                {
                    nameList.Add(portion.LeagueName);
                }
            }

            return nameList;
        }

        /// <summary>
        /// Plays the sound for the named button and posts HomeTownButton for Button_HomeTown; the
        /// panel then closes whichever button was pressed.
        /// </summary>
        public void OnClickButton()
        {
            switch (UIButton.current.name)
            {
                case "Button_HomeTown":
                    SeHandler.Instance.Play(SystemSE.SmallButton);
                    PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.HomeTownButton));
                    break;
                case "Button_Close":
                    SeHandler.Instance.Play(SystemSE.WindowClose);
                    break;
                default:
                    break;
            }

            Close();
        }
    }
}
