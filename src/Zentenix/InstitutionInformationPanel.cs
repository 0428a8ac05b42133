/*
 * Shows a details popup for one facility, either as a purchase candidate (ToBuild) or as an
 * already placed facility (ToDepot, Follow), and routes each button press to other home-town
 * panels by posting cues. An OpenInstitutionInfo cue carries a SendData, which is stored and then
 * drives one of two SetViewData overloads. Both overloads share SetViewDataCommon for name, size,
 * sponsor, compatibility, event effects and the 3D preview, then call WindowOpen to show the
 * matching button group. Button handling in OnClick reads the stored SendData and detail, so it
 * assumes a cue has already filled them.
 */
namespace Zentenix
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Zentenix.ProtocolService;
    using Zentenix.HomeTown;
    using Zentenix.Define;

    /// <summary>
    /// Listens on the HomeTownUI cue stream and keeps a loaded preview model as children of
    /// BuildingStore, which most exits clear.
    /// </summary>
    public class InstitutionInformationPanel : UIElement, ICueReceiver<HomeTownUICue>
    {
        /// <summary>
        /// Buttons shown only in ToBuild mode; WindowOpen toggles Parent as a whole.
        /// </summary>
        [Serializable]
        public class ToBuildItem
        {
            public GameObject Parent;
            public UIButtonCustom Build;
            public UIButtonCustom Close;
        }
        /// <summary>
        /// Buttons shown in ToDepot mode; LevelUpMax replaces LevelUp when the facility can no
        /// longer be levelled.
        /// </summary>
        [Serializable]
        public class ToDepotItem
        {
            public GameObject Parent;
            public UIButtonCustom Depot;
            public UIButtonCustom LevelUp;
            public UIButtonCustom Close;
            public GameObject LevelUpMax;
        }
        /// <summary>
        /// Follow mode only offers a close button.
        /// </summary>
        [Serializable]
        public class FollowItems
        {
            public GameObject Parent;
            public UIButtonCustom Close;
        }
        public enum WindowType
        {
            ToBuild,
            ToDepot,
            Follow
        }
        /// <summary>
        /// Payload of the OpenInstitutionInfo cue; each constructor fills only one of detail and
        /// fList, leaving the other null.
        /// </summary>
        public class SendData
        {
            public WindowType type;
            public GetFacilityDetail detail;
            public ProtocolService.Param.FacilityList fList;

            /// <summary>
            /// Used for ToDepot and Follow, which read detail.response.
            /// </summary>
            public SendData(WindowType type, GetFacilityDetail res)
            {
                this.type = type;
                detail = res;
            }
            /// <summary>
            /// Used for ToBuild, which reads fList.
            /// </summary>
            public SendData(WindowType type, ProtocolService.Param.FacilityList fList)
            {
                this.fList = fList;
                this.type = type;
            }
        }

        /// <summary>
        /// Bounds handed to ReSizeObject when fitting the preview model, together with a (0, 10)
        /// offset.
        /// </summary>
        public float InstMaxWidth = 250f;
        public float InstMaxHeight = 200f;
        public GameObject BuildingStore;
        public UILabel Name;
        public UILabel Size;
        public HomeTownUIUtility.Parameter Life;
        public HomeTownUIUtility.Parameter Traffic;
        public HomeTownUIUtility.Parameter Economy;
        public HomeTownUIUtility.Parameter Amusement;
        public UILabel SponsorReward;
        public UILabel SponsorRewardName;
        public UISprite SponsorIcon;
        public UILabel BuildErrorMess;
        public HomeTownUIUtility.FacilityCompatibilityItem GoodCompatibility;
        public HomeTownUIUtility.FacilityCompatibilityItem BadCompatibility;
        public HomeTownUIUtility.FacilityCompatibilityItem NoneCompatibility;
        public List<UILabel> EffectEventLables;
        public ToBuildItem BuildItem;
        public ToDepotItem DepotItem;
        public FollowItems FollowItem;
        /// <summary>
        /// Built on the first received cue, then reused.
        /// </summary>
        private Cue.CallBackTable<HomeTownUICue> callBackTableUI;
        private ApplicationModel model;
        /// <summary>
        /// Forwarded unchanged to the depot and level-up panels; stays null when the window was
        /// opened with a FacilityList.
        /// </summary>
        private GetFacilityDetail facilityDetail;
        /// <summary>
        /// Last SendData received; the Build button reads its fList.
        /// </summary>
        private SendData widnowData;

        /// <summary>
        /// Binds all six buttons to the single OnClick dispatcher, which tells them apart through
        /// UIButton.current.
        /// </summary>
        private void Start()
        {
            model = MonoBehaviourSingleton<ApplicationModel>.Instance;
            AddCueReceiver(Zentenix.Cue.Stream.HomeTownUI, this);
            UIButton[] buttons = { BuildItem.Build, BuildItem.Close, DepotItem.Depot, DepotItem.Close, DepotItem.LevelUp, FollowItem.Close };
            UIButtonDelegater.DelegateAddAll(OnClick, buttons);
        }

        /// <summary>
        /// Unregisters from the cue stream so a destroyed panel stops receiving cues.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
        }

        /// <summary>
        /// Switches the preview model's facility effect off when the close animation ends and on
        /// when the open animation ends.
        /// </summary>
        public void UIECloseFinished()
        {
            BuildingUtility.ChangeActiveFacilityEffect(BuildingStore, false);
        }

        public void UIEOpenFinished()
        {
            BuildingUtility.ChangeActiveFacilityEffect(BuildingStore, true);
        }

        /// <summary>
        /// Each branch compares UIButton.current with one button; only one branch runs per click.
        /// </summary>
        private void OnClick()
        {
            if (UIButton.current == BuildItem.Build)
            {
                // Clears the preview before any outcome, since every Build path leaves this
                // window.
                BuildingStore.DestroyChildren();
                PostCue(new HomeTownCue(Zentenix.Cue.Category.UI, HomeTownCue.Id.RequestGetHomeTownInfo).With(true));
                string mess = string.Empty;
                var list = BuildingUtility.IsBuildableParameterCondition(widnowData.fList.levelupCost.conditions, ref mess);
                BuildingUtility.IsBuildableParameterCondition(widnowData.fList, ref list);
                HomeTownUICautionPanel.SendMess sendMess = new HomeTownUICautionPanel.SendMess();
                // Returns the first blocking condition and fills sendMess for the caution panel;
                // None lets the purchase proceed.
                var res = BuildingUtility.ShowBuildErrorWindow(widnowData.fList, ref sendMess);
                // Any failure other than missing MP opens the caution panel and restores the menu,
                // task icon and normal draw mode.
                if (res != FacilityConditionCode.None && res != FacilityConditionCode.InadequateMp)
                {
                    PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenCoutionPanel).With(sendMess));
                    PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));
                    PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
                    PostCue(new TownDrawCue(Zentenix.Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
                    return;
                }
                else if(res != FacilityConditionCode.None && res == FacilityConditionCode.InadequateMp)
                {
                    var target = new HomeTownSceneWorker.MpRecoverTarget(widnowData.fList.mp, () =>
                        {
                            PostCue(new TownDrawCue(Zentenix.Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
                        });
                    object[] send = { target, widnowData.fList };
                    PostCue(new HomeTownCue(Zentenix.Cue.Category.UI, HomeTownCue.Id.RequestGetMpRecoverTicketInfo).With(send));
                    PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));
                    PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
                    PostCue(new TownDrawCue(Zentenix.Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
                   
                    return;
                }
                // Success: selects the facility and opens building placement, both with the same
                // FacilityList.
                SeHandler.Instance.Play((int)SeDefine.Se.DecideButton);
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.SelectBuildFacility).With(widnowData.fList));
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenCreateBuilding).With(widnowData.fList));
            }
            else if (UIButton.current == BuildItem.Close)
            {
                SeHandler.Instance.Play((int)SeDefine.Se.BaseWindowCancell);
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.CloseInstitutionInfo));
                BuildingStore.DestroyChildren();
            }
            else if (UIButton.current == DepotItem.Depot)
            {
                SeHandler.Instance.Play((int)SeDefine.Se.DecideButton);
                BuildingStore.DestroyChildren();
                // Closes this window before asking the depot panel to open with the stored detail.
                Close(null);
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenToDepotPanel).With(facilityDetail));
            }
            else if (UIButton.current == DepotItem.Close)
            {
                SeHandler.Instance.Play((int)SeDefine.Se.BaseWindowCancell);
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.CloseInstitutionInfo));
                BuildingStore.DestroyChildren();
            }
            else if (UIButton.current == DepotItem.LevelUp)
            {
                // Like the Depot branch, but targets the level-up panel.
                SeHandler.Instance.Play((int)SeDefine.Se.DecideButton);
                BuildingStore.DestroyChildren();
                Close(null);
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenLevelUpInfo).With(facilityDetail));
            }
            else if (UIButton.current == FollowItem.Close)
            {
                // Follow uses its own close cue, separate from CloseInstitutionInfo.
                SeHandler.Instance.Play((int)SeDefine.Se.BaseWindowCancell);
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.CloseFollowInstitutionInfo));
                BuildingStore.DestroyChildren();
            }
        }

        #region ICueReceiver<HomeTownUICue> メンバ
        /// <summary>
        /// Only OpenInstitutionInfo is registered, so it is the only cue id that has a handler
        /// here.
        /// </summary>
        public void OnReceivedCue(HomeTownUICue cue)
        {
            if (callBackTableUI == null)
            {
                callBackTableUI = new Cue.CallBackTable<HomeTownUICue>()
                    {
                        {HomeTownUICue.Id.OpenInstitutionInfo, OnReceivedCue_OpenInstitutionInfo},
                    };
            }
            callBackTableUI.Execute(cue);
        }

        private void OnReceivedCue_OpenInstitutionInfo(HomeTownUICue cue)
        {
            // Casts straight to SendData; a parameter of another type throws InvalidCastException.
            var param = widnowData = (SendData)cue.parameter;
            facilityDetail = param.detail;

            // ToDepot and Follow share the detail overload and differ only in which button group
            // WindowOpen shows.
            if (param.type == WindowType.ToDepot)
            {
                SetViewData(param.detail.response, WindowType.ToDepot);
            }
            else if (param.type == WindowType.ToBuild)
            {
                SetViewData(param.fList);
            }
            else if (param.type == WindowType.Follow)
            {
                SetViewData(param.detail.response, WindowType.Follow);
            }
        }

        #endregion

        /// <summary>
        /// Hides all three groups before showing one, so a previous mode's buttons never stay
        /// visible.
        /// </summary>
        private void WindowOpen(WindowType type)
        {
            NGUITools.SetActive(DepotItem.Parent, false);
            NGUITools.SetActive(BuildItem.Parent, false);
            NGUITools.SetActive(FollowItem.Parent, false);
            if (type == WindowType.ToDepot)
            {
                NGUITools.SetActive(DepotItem.Parent, true);
            }
            else if (type == WindowType.ToBuild)
            {
                NGUITools.SetActive(BuildItem.Parent, true);
            }
            else if (type == WindowType.Follow)
            {
                NGUITools.SetActive(FollowItem.Parent, true);
            }

            SeHandler.Instance.Play((int)SeDefine.Se.OpenPopup);
            Open();
        }
        /// <summary>
        /// 購入
        /// </summary>
        /// <param name="fList"></param>
        void SetViewData(ProtocolService.Param.FacilityList fList)
        {
            // Purchase candidates have no placement yet, so no compatibility effect is passed.
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Life, Life, fList.effects, null);
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Economy, Economy, fList.effects, null);
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Traffic, Traffic, fList.effects, null);
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Amusement, Amusement, fList.effects, null);

            // A nonzero specialOffer becomes isOffer = true.
            SetViewDataCommon(fList.facilityId, fList.offerYp, fList.specialOffer != 0, fList.facilityCompatibilities, fList.effectId);
            string mess = string.Empty;
            // Reads widnowData.fList, which is the same object as fList when called from the cue
            // handler.
            var list = BuildingUtility.IsBuildableParameterCondition(widnowData.fList.levelupCost.conditions, ref mess);
            BuildingUtility.IsBuildableParameterCondition(widnowData.fList, ref list);
            string errorMess = string.Empty;
            // The third argument flags a reached count limit, e.g. count 3 with countMax 3 gives
            // true; the label is shown only when the helper returns true.
            bool active = BuildingUtility.SetBuildConditionErrorMess(fList.facilityId, list, fList.count >= fList.countMax, ref errorMess);
            NGUITools.SetActive(BuildErrorMess.gameObject, active);
            if (active)
            {
                BuildErrorMess.text = errorMess;
            }
            WindowOpen(WindowType.ToBuild);
        }

        /// <summary>
        /// Fills the view for a placed facility, adding the compatibility effect to each stat.
        /// </summary>
        void SetViewData(GetFacilityDetail.Response detail, WindowType windowType)
        {
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Life, Life, detail.effects, detail.compatibilityEffect);
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Economy, Economy, detail.effects, detail.compatibilityEffect);
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Traffic, Traffic, detail.effects, detail.compatibilityEffect);
            HomeTownUIUtility.SetEffects(Zentenix.HomeTown.FacilityEffectCode.Amusement, Amusement, detail.effects, detail.compatibilityEffect);

            SetViewDataCommon(detail.facilityId, detail.offerYp, detail.specialOffer != 0, detail.facilityCompatibility, detail.effectId);

            // Level-up checks and the error line only apply to the player's own town; otherwise
            // the error label is hidden.
            if (HomeTownSceneWorker.IsHomeTownViewTypeOwn())
            {
                string mess = string.Empty;
                var list = BuildingUtility.IsLevelUpParameterCondition(detail.levelCost, ref mess);
                // Treated as maxed when InstitutionLevelMax appears, or InadequateGrade appears
                // without AdequateGrade; e.g. {InadequateGrade} gives true, {InadequateGrade,
                // AdequateGrade} gives false.
                bool maxActive = (list.FindAll(x => x == FacilityConditionCode.InstitutionLevelMax).Count != 0) ||
                    (list.FindAll(x => x == FacilityConditionCode.InadequateGrade).Count > 0 && list.FindAll(x => x == FacilityConditionCode.AdequateGrade).Count == 0);
                // A maxed facility gets its LevelUp button disabled and hidden, with LevelUpMax
                // shown in its place.
                DepotItem.LevelUp.isEnabled = !maxActive;
                NGUITools.SetActive(DepotItem.LevelUp.gameObject, !maxActive);
                NGUITools.SetActive(DepotItem.LevelUpMax, maxActive);
                if (maxActive)
                {
                    NGUITools.SetActive(BuildErrorMess.gameObject, false);
                }
                else
                {
                    string errorMess = string.Empty;
                    // The count limit never applies to levelling up, so false is passed.
                    var active = BuildingUtility.SetBuildConditionErrorMess(detail.facilityId, list, false, ref errorMess);
                    NGUITools.SetActive(BuildErrorMess.gameObject, active);
                    if (active)
                    {
                        BuildErrorMess.text = errorMess;
                    }
                }                
            }
            else
            {
                NGUITools.SetActive(BuildErrorMess.gameObject, false);
            }
            WindowOpen(windowType);
        }

        /// <summary>
        /// 建造物の施設の説明部分はここ
        /// </summary>
        /// <param name="facilityId"></param>
        /// <param name="isOffer"></param>
        /// <param name="fComp"></param>
        void SetViewDataCommon(int facilityId, int offerYp, bool isOffer, List<ProtocolService.Param.FacilityCompatibility> fComp, List<int> eventEffectIds)
        {
            // With no spec, every label and the preview keep their previous contents, yet callers
            // still open the window.
            var spec = model.GetCapitalizedBuildingSpec(facilityId);

            if (spec == null)
                return;

            // Name is company name, level text and level, prefixed with the category in
            // Gothic-style parentheses when a category name exists.
            string name = spec.CompanyName + " " + GetText(TextId.COMM_PARAMETER_LEVEL) + spec.Level;
            string categoryName = BuildingUtility.GetCotegoryName((CommonDefine.TownType)spec.Category);
            if (categoryName != string.Empty)
            {
                name = HomeTownUIUtility.GothicParenthesesStyle(categoryName) + name;
            }
            Name.text = name;
            // Footprint shown as length, the multiplication text, then width.
            Size.text = spec.Length.ToString() + GetText(TextId.COMM_MULTIPLICATION) + spec.Width.ToString();

            BuildingUtility.SetSponsorIconSpriteName(facilityId, SponsorIcon);

            /* 企業との相性はここ */
            HomeTownUIUtility.SetFacilityCompatibility(fComp, GoodCompatibility, BadCompatibility, NoneCompatibility);

            /* イベントの効果はここ */
            HomeTownUIUtility.SetEventEffectMess(EffectEventLables, eventEffectIds);

            #region Object生成
            // Shows a progress icon until the asynchronous model load finishes.
            BuildingStore.DestroyChildren();
            GameObject prog = AddChild(BuildingStore, MonoBehaviourSingleton<ProgressHelper>.Instance.ProgressMiniIcon);
            MonoBehaviourSingleton<FacilityPrefabManager>.Instance.LoadFacilityObject(facilityId, (long f_id ,GameObject go) =>
                {
                    // Ignores a load result whose id differs from the one this call requested.
                    if(facilityId != f_id)
                        return;

                    if (go == null)
                    {
                        // Falls back to a fixed prefab when the requested model is not available.
                        go = MonoBehaviourSingleton<FacilityPrefabManager>.Instance.GetPrefab("ht_01");
                    }
                    GameObject created = AddChild(BuildingStore, go);
                    // Effect-type models get their custom effect enabled and their direction set
                    // before being resized.
                    if (BuildingUtility.IsEffectFacility(spec.Model))
                    {
                        BuildingUtility.CustomEffectFacility(created, true);
                        FacilityPrefabManager.ChangeFacilityDirection(created, 0, true);
                    }
                    BuildingUtility.ReSizeObject(facilityId, Zentenix.HomeTown.FacilityKind.Capitalized, created, new Vector3(InstMaxWidth, InstMaxHeight), new Vector3(0, 10), false);
                    // The progress icon is removed only once a model has been added.
                    Destroy(prog);

                });
                #endregion

        }

        /// <summary>
        /// Splits compatibilities into the good (type 0) and bad (type 1) lists and sets each
        /// label's text from company specs.
        /// </summary>
        private void SetFacilityCompatibility(List<ProtocolService.Param.FacilityCompatibility> compatibilities)
        {
            // An empty list clears both labels and skips the repositioning below.
            if (compatibilities.Count == 0)
            {
                GoodCompatibility.Companies.text = string.Empty;
                BadCompatibility.Companies.text = string.Empty;
                return;
            }

            // Sorting by the difference of types orders entries by ascending type.
            compatibilities.Sort((x, y) => x.type - y.type);
            foreach (var compatibility in compatibilities.FindAll(x => x.type == 0))
            {
                var spec = model.GetCapitalizedCompanySpec(compatibility.companyId);
                // Companies without a spec are skipped.
                if (spec == null)
                {
                    continue;
                }
                GoodCompatibility.Companies.text = spec.Name + "\n";
            }
            foreach (var compatibility in compatibilities.FindAll(x => x.type == 1))
            {
                var spec = model.GetCapitalizedCompanySpec(compatibility.companyId);
                if (spec == null)
                {
                    continue;
                }
                BadCompatibility.Companies.text = spec.Name + "\n";
            }


            // Places the bad group below the good one by the good label's height plus 2; e.g. good
            // at y 0 with height 40 puts bad at y -42 and z 0.
            float compatibilitySizeY = GoodCompatibility.Companies.localSize.y;
            Vector3 baseGoodCampaniesPos = GoodCompatibility.Parent.transform.localPosition;
            Vector3 baseBadCampaniesPos = new Vector3(baseGoodCampaniesPos.x, baseGoodCampaniesPos.y - compatibilitySizeY - 2f);
            BadCompatibility.Parent.transform.localPosition = baseBadCampaniesPos;
        }
    }
}
