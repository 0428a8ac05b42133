/*
 * Confirms a facility level-up: it shows the level-up cost and each stat's before and after
 * values, then sends the level-up request. An OpenLevelUpInfo cue stores the GetFacilityDetail,
 * fills the view and opens the panel. An MPRecoverToLevelUp cue stores a detail and runs the
 * level-up directly. ExecuteLevelUp closes the panel, restores the menu, then either reports a
 * blocking condition, asks for MP recovery, or posts the level-up data cue.
 */
namespace Zentenix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Zentenix.Define;
    using Zentenix.HomeTown;
    using Zentenix.ProtocolService;

    public class InstitutionLevelUpPanel : UIElement, ICueReceiver<HomeTownUICue>
    {
        /// <summary>
        /// Pair of labels holding a stat's current value and its value after the level-up.
        /// </summary>
        [Serializable]
        public class Parameter
        {
            public UILabel Before;
            public UILabel After;
        }

        public UIButtonCustom Decide;
        public UIButtonCustom Cancel;
        public UILabel Name;
        public UILabel Expense;
        public Parameter Life;
        public Parameter Traffic;
        public Parameter Economy;
        public Parameter Amusement;
        /// <summary>
        /// Tweens played when the panel closes after Decide.
        /// </summary>
        public List<Tween> OpenUISetMenuTweens;
        private ApplicationModel model;
        private Cue.CallBackTable<HomeTownUICue> callBackTableUI;
        private GetFacilityDetail detail;
        /// <summary>
        /// Found by child name in Start, so SetViewData depends on Start having run first.
        /// </summary>
        private UILabel kyoutouStar;
        private UILabel haveKyoutouStar;
        private UILabel buildTime;
        private GameObject kyoutouStarIcon;
        void Start()
        {
            model = MonoBehaviourSingleton<ApplicationModel>.Instance;
            AddCueReceiver(Zentenix.Cue.Stream.HomeTownUI, this);

            UIButton[] buttons = { Decide, Cancel };
            UIButtonDelegater.DelegateAddAll(OnClick, buttons);

            // The final true asks FindChild to search recursively, as in each of these four
            // lookups.
            kyoutouStar = UnityExtention.FindChild<UILabel>(gameObject, "Label_Allstar_Count", true).NoLocalize();
            haveKyoutouStar = UnityExtention.FindChild<UILabel>(gameObject, "Label_Allstar_Possessions", true).NoLocalize();
            buildTime = UnityExtention.FindChild<UILabel>(gameObject, "Label_Time", true).NoLocalize();
            kyoutouStarIcon = UnityExtention.FindChild(gameObject, "Icon_Allstar", true);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
        }

        private void OnClick()
        {
            if (UIButton.current == Decide)
            {
                ExecuteLevelUp();
            }
            else if (UIButton.current == Cancel)
            {
                // Cancel posts CloseLevelUpInfo, plays both the cancel and popup sounds, then
                // closes.
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.CloseLevelUpInfo));
                SeHandler.Instance.Play((int)SeDefine.Se.BaseWindowCancell);
                SeHandler.Instance.Play((int)SeDefine.Se.OpenPopup);
                Close();
            }
        }

        // 建物レベルアップを実行
        private void ExecuteLevelUp()
        {
            PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
            PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));
            Close();
            StartCoroutine(CoActionTween(OpenUISetMenuTweens));
            HomeTownUICautionPanel.SendMess sendMess = new HomeTownUICautionPanel.SendMess();
            // Same checking helper as the purchase path, this time given the full detail.
            var con = BuildingUtility.ShowBuildErrorWindow(detail, ref sendMess);
            // Other failures cancel the building selection and show the caution panel.
            if (con != FacilityConditionCode.None && con != FacilityConditionCode.InadequateMp)
            {
                PostCue(new TownDrawCue(Zentenix.Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
                PostCue(new HomeTownUICue(Zentenix.Cue.Category.UI, HomeTownUICue.Id.OpenCoutionPanel).With(sendMess));
                return;
            }
            else if (con != FacilityConditionCode.None && con == FacilityConditionCode.InadequateMp)
            {
                var target = new HomeTownSceneWorker.MpRecoverTarget(detail.response.levelCost.mp, () =>
                    {
                        PostCue(new TownDrawCue(Zentenix.Cue.Category.UI, TownDrawCue.Id.ChangeType).With(TownDrawModeType.Normal));
                    });
                object[] send = { target, detail };
                PostCue(new HomeTownCue(Zentenix.Cue.Category.UI, HomeTownCue.Id.RequestGetMpRecoverTicketInfo).With(send));
                PostCue(new TownDrawCue(Zentenix.Cue.Category.UI, TownDrawCue.Id.CancelSelectBuilding));
                return;
            }

            SeHandler.Instance.Play((int)SeDefine.Se.DecideButton);
            // Only a fully passing check reaches the data-category request that performs the
            // level-up.
            PostCue(new HomeTownCue(Zentenix.Cue.Category.Data, HomeTownCue.Id.RequestLevelupFacility).With(detail));
        }

        #region ICueReceiver メンバ
        /// <summary>
        /// Lazily builds a table mapping the two handled cue ids to their handlers.
        /// </summary>
        public void OnReceivedCue(HomeTownUICue cue)
        {
            if (callBackTableUI == null)
            {
                callBackTableUI = new Cue.CallBackTable<HomeTownUICue>()
                    {
                        {HomeTownUICue.Id.OpenLevelUpInfo, OnReceivedCue_OpenLevelUpInfo},
                        {HomeTownUICue.Id.MPRecoverToLevelUp, OnReceivedCue_MPRecoverToLevelUp},
                    };
            }

            // Logs a warning with the id of every received cue before dispatching it.
            Debug.LogWarning("LevelUpPanel.OnReceivedCue() : " + (HomeTownUICue.Id)cue.id);
            callBackTableUI.Execute(cue);
        }

        private void OnReceivedCue_OpenLevelUpInfo(HomeTownUICue cue)
        {
            detail = (GetFacilityDetail)cue.parameter;
            SetViewData(detail.response, () =>
            {
                SeHandler.Instance.Play((int)SeDefine.Se.OpenPopup);
                Open();
            });
        }

        /// <summary>
        /// Reuses the same check-and-request path as the Decide button, using the detail carried by
        /// the cue.
        /// </summary>
        private void OnReceivedCue_MPRecoverToLevelUp(HomeTownUICue cue)
        {
            detail = (GetFacilityDetail)cue.parameter;
            ExecuteLevelUp();
        }

        #endregion

        /// <summary>
        /// Releases the window input guard once the open animation finishes.
        /// </summary>
        void UIEOpenFinished()
        {
            WindowManager.InputGuard(false);
        }
        /// <summary>
        /// The optional action runs only after every label is filled; a missing spec returns early,
        /// so the action never runs and the panel does not open.
        /// </summary>
        void SetViewData(GetFacilityDetail.Response detail, Action action = null)
        {
            var spec = model.GetCapitalizedBuildingSpec(detail.facilityId);

            if (spec == null)
                return;

            Name.text = spec.CompanyName + " " + GetText(TextId.COMM_PARAMETER_LEVEL) + spec.Level;
            // Cleared first because the YP branch builds the text by appending.
            Expense.text = string.Empty;
            // A star cost replaces the YP/MP breakdown with the star count, the player's current
            // stars and the build time.
            if (detail.levelCost.kyoutouStar > 0)
            {
                NGUITools.SetActive(Expense.gameObject, false);

                NGUITools.SetActive(kyoutouStar.gameObject, true);
                NGUITools.SetActive(haveKyoutouStar.gameObject, true);
                NGUITools.SetActive(kyoutouStarIcon.gameObject, true);
                kyoutouStar.text = detail.levelCost.kyoutouStar.ToString();
                haveKyoutouStar.text = GetText(TextId.HOMETOWN_NOW_STAR_COUNT,
                    new WildCardValue
                        {
                            { TextWildCard.Parameter, MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.kyoutouStar.ToString() }
                        });
                buildTime.text = GetText(TextId.COMM_PARAMETER_TIME) + GetText(TextId.COMM_COLON) + detail.levelCost.compTime;
            }
            else
            {
                NGUITools.SetActive(Expense.gameObject, true);

                NGUITools.SetActive(kyoutouStar.gameObject, false);
                NGUITools.SetActive(haveKyoutouStar.gameObject, false);
                NGUITools.SetActive(kyoutouStarIcon.gameObject, false);
                // Builds a YP and MP line, then a time line, then the conditions text.
                Expense.text += GetText(TextId.COMM_PARAMETER_YP) + GetText(TextId.COMM_COLON) +
                detail.levelCost.ap.ToString() + " " + GetText(TextId.COMM_SLASH) + " " + GetText(TextId.COMM_PARAMETER_MP) + GetText(TextId.COMM_COLON) + detail.levelCost.mp.ToString() + "\n";
                Expense.text += GetText(TextId.COMM_PARAMETER_TIME) + GetText(TextId.COMM_COLON) + detail.levelCost.compTime + "\n";
                string mess = GetText(TextId.COMM_CONDITION) + GetText(TextId.COMM_COLON);
                // mess starts with the conditions heading and is passed by ref so the helper can
                // extend it.
                BuildingUtility.IsBuildableParameterCondition(detail.levelCost.conditions, ref mess);
                Expense.text += mess;
            }

            // Compares current effects with those after the level-up for each of the four stats.
            SetEffects(Zentenix.HomeTown.FacilityEffectCode.Life, Life, detail.effects, detail.levelCost.effects);
            SetEffects(Zentenix.HomeTown.FacilityEffectCode.Economy, Economy, detail.effects, detail.levelCost.effects);
            SetEffects(Zentenix.HomeTown.FacilityEffectCode.Traffic, Traffic, detail.effects, detail.levelCost.effects);
            SetEffects(Zentenix.HomeTown.FacilityEffectCode.Amusement, Amusement, detail.effects, detail.levelCost.effects);

            action.Call();
        }

        /// <summary>
        /// Each side shows a hyphen when no effect of that type exists; otherwise AddPlusMark
        /// formats the value.
        /// </summary>
        void SetEffects(Zentenix.HomeTown.FacilityEffectCode code, Parameter param, List<ProtocolService.Param.Effects> effects, List<ProtocolService.Param.Effects> effectsUp)
        {
            var currentEffect = effects.Find(x => x.type == (int)code);
            if (currentEffect == null)
            {
                param.Before.text = GetText(TextId.COMM_HYPHEN);
            }
            else
            {
                param.Before.text = BuildingUtility.AddPlusMark(currentEffect.value);
            }
            var nextEffect = effectsUp.Find(x => x.type == (int)code);
            if (nextEffect == null)
            {
                param.After.text = GetText(TextId.COMM_HYPHEN);
            }
            else
            {
                param.After.text = BuildingUtility.AddPlusMark(nextEffect.value);
            }
            // A missing effect counts as 0 for the colour, e.g. no current effect and next 5
            // compares 5 with 0.
            var currentBenifit = currentEffect == null ? 0 : currentEffect.value;
            var nextBenifit = nextEffect == null ? 0 : nextEffect.value;
            Color color = BuildingUtility.ChangeTextColor(nextBenifit, currentBenifit);
            param.After.color = color;


        }

        /// <summary>
        /// Checks run in a fixed order and the first failure picks the caution type, so short MP is
        /// reported even when YP is short too.
        /// </summary>
        private bool CheckLevelUpCondition(out HomeTownUICautionPanel.WindowType type)
        {
            type = HomeTownUICautionPanel.WindowType.BuildConditionExpense;
            if (model.pointInfo.mp < detail.response.levelCost.mp)
            {
                type = HomeTownUICautionPanel.WindowType.BuildConditionMP;
                return false;
            }
            if (model.pointInfo.ap < detail.response.levelCost.ap)
            {
                type = HomeTownUICautionPanel.WindowType.BuildConditionYP;
                return false;
            }
            // Fails when tasks already fill every slot, e.g. maxTaskCount 3 with 3 tasks.
            if (model.hometownInfo.maxTaskCount <= model.taskInfo.Count)
            {
                type = HomeTownUICautionPanel.WindowType.VacancyTask;
                return false;
            }
            string mess = string.Empty;
            var list = BuildingUtility.IsBuildableParameterCondition(
                detail.response.levelCost.conditions, ref mess);
            // Any unmet parameter condition reports the generic expense caution.
            if (list.Count != 0)
            {
                type = HomeTownUICautionPanel.WindowType.BuildConditionExpense;
                return false;
            }
            return true;
        }
    }
}
