/*
 * Shows a dialog that asks whether to move a capitalized facility into storage. An
 * OpenToDepotPanel cue carries a facility detail, which is saved in a field and used to fill the
 * name, the four effect rows and a resized preview model before the dialog opens. Decide reopens
 * the bottom menu bar and the task icon, closes the dialog and posts a data cue asking to move
 * that same saved detail to the warehouse. Cancel posts a close cue and closes. The cue receiver
 * is registered in Start and removed in OnDestroy.
 */
using Zentenix.HomeTown;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Zentenix.Define;
    using Zentenix.ProtocolService;
    using Zentenix.ProtocolService.Param;

    public class InstitutionToDepotPanel : UIElement, ICueReceiverBase, ICueReceiver<HomeTownUICue>
    {
        /// <summary>
        /// These bounds are passed to ReSizeObject for the preview, which is fitted into 250 by 150
        /// and offset 10 units upward.
        /// </summary>
        private const float INSTITUTION_IMAGE_MAX_WIDTH = 250f;
        private const float INSTITUTION_IMAGE_MAX_HEIGHT = 150f;
        public UIButtonCustom Decide;
        public UIButtonCustom Cancel;
        public UILabel Name;
        public Parameter Life;
        public Parameter Traffic;
        public Parameter Economy;
        public Parameter Amusement;
        /// <summary>
        /// Decide runs these tweens after it closes the dialog.
        /// </summary>
        public List<UIElement.Tween> OpenUISetMenuTweens;
        public GameObject BuildingStore;
        /// <summary>
        /// This is assigned in Start, and SetViewData reads it to look up the building spec.
        /// </summary>
        private ApplicationModel model;
        private Cue.CallBackTable<HomeTownUICue> callBackTableUI;
        /// <summary>
        /// This holds the detail from the most recent open cue. Decide posts it, so the storage
        /// request always refers to the facility shown last.
        /// </summary>
        private GetFacilityDetail detail;

        private void Start()
        {
            model = MonoBehaviourSingleton<ApplicationModel>.Instance;
            AddCueReceiver(Cue.Stream.HomeTownUI, this);
            UIButton[] values = new UIButton[] { this.Decide, this.Cancel };
            UIButtonDelegater.DelegateAddAll(new EventDelegate.Callback(this.OnClick), values);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
        }

        private void Update()
        {
        }

        private void OnClick()
        {
            if (UIButton.current == Decide)
            {
                SeHandler.Instance.Play((int)Se.SE_COM_DECIDE);
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenBottomMenuBar));
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenTaskIcon));
                Close(null);
                // The panel is closed first, then the menu tween runs, and the storage request is
                // posted last using the saved detail.
                this.StartCoroutine(base.CoActionTween(OpenUISetMenuTweens));
                PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.RequestMoveFacilityToWarehouse).With(detail));
            }
            else if (UIButton.current == Cancel)
            {
                // Cancel posts no data cue, so the saved detail stays unused until the next open
                // replaces it.
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.CloseToDepotPanel));
                SeHandler.Instance.Play((int)Se.SE_COM_NEGATIVE);
                // Cancel plays both the negative sound and the box sound, one after the other.
                SeHandler.Instance.Play((int)Se.SE_COM_OTHERBOX);
                Close(null);
            }
        }

        void UIEOpenFinished()
        {
            // Input blocked by the window manager during the open tween is released here.
            WindowManager.InputGuard(false);
        }

        /// <summary>
        /// The callback table is built on the first cue and then reused. Only OpenToDepotPanel is
        /// mapped in it.
        /// </summary>
        public void OnReceivedCue(HomeTownUICue cue)
        {
            if (callBackTableUI == null)
            {
                callBackTableUI = new Cue.CallBackTable<HomeTownUICue>
        {
          {
            HomeTownUICue.Id.OpenToDepotPanel,
            new Action<HomeTownUICue>(this.OnReceivedCue_OpenToDepotPanel)
          }
        };
            }
            callBackTableUI.Execute(cue);
        }

        private void OnReceivedCue_OpenToDepotPanel(HomeTownUICue cue)
        {
            // The whole detail is saved for Decide, but only its response is used to fill the
            // view.
            detail = (GetFacilityDetail)cue.parameter;
            SetViewData(detail.response, delegate
            {
                SeHandler.Instance.Play((int)Se.SE_COM_OTHERBOX);
                Open(null);
            });
        }

        private void SetViewData(GetFacilityDetail.Response detail, Action action = null)
        {
            var spec = model.GetCapitalizedBuildingSpec(detail.facilityId);
            // If there is no spec, nothing is populated and the open action is never called, so
            // the panel stays closed.
            if (spec == null)
            {
                return;
            }
            // The level label and the spec's level follow the company name after a space, e.g.
            // level 3 ends the name with the level label and then 3.
            Name.text = spec.CompanyName + " " + GetText(TextId.COMM_PARAMETER_LEVEL) + spec.Level;
            SetEffects(FacilityEffectCode.Life, Life, detail.effects);
            SetEffects(FacilityEffectCode.Economy, Economy, detail.effects);
            SetEffects(FacilityEffectCode.Traffic, Traffic, detail.effects);
            SetEffects(FacilityEffectCode.Amusement, Amusement, detail.effects);
            // The previous preview is cleared before the progress icon is added, so reopening the
            // dialog does not stack models.
            UnityExtention.DestroyChildren(BuildingStore);
            GameObject prog = AddChild(BuildingStore, MonoBehaviourSingleton<ProgressHelper>.Instance.ProgressMiniIcon);
            // The open action at the end is called right after this load is requested and does not
            // wait for this callback.
            MonoBehaviourSingleton<FacilityPrefabManager>.Instance.LoadFacilityObject(detail.facilityId, delegate (long f_id, GameObject go)
            {
                if (go == null)
                {
                    // A facility with no model falls back to the generic "ht_01" prefab.
                    go = MonoBehaviourSingleton<FacilityPrefabManager>.Instance.GetPrefab("ht_01");
                }
                GameObject obj = AddChild(BuildingStore, go);
                if (BuildingUtility.IsEffectFacility(spec.Model))
                {
                    BuildingUtility.CustomEffectFacility(obj, true);
                    FacilityPrefabManager.ChangeFacilityDirection(obj, 0, true);
                }
                BuildingUtility.ReSizeObject(detail.facilityId, FacilityKind.Capitalized, obj, new Vector3(INSTITUTION_IMAGE_MAX_WIDTH, INSTITUTION_IMAGE_MAX_HEIGHT), new Vector3(0f, 10f), false);
                UnityEngine.Object.Destroy(prog);
                UISprite[] componentsInChildren = obj.GetComponentsInChildren<UISprite>();
                foreach (UISprite sprite in componentsInChildren)
                {
                    // Sprites are set to a fixed depth so the model draws consistently inside this
                    // dialog.
                    sprite.depth = 5;
                }
            });
            PrimitiveExtension.Call(action);
        }

        private void SetEffects(FacilityEffectCode code, Parameter param, List<Effects> effects)
        {
            // Only the first entry whose type equals the code's integer value is used, and later
            // duplicates are ignored.
            Effects effectsParam = effects.Find(x => x.type == (int)code);
            // A missing effect and an effect of 0 both show a hyphen. Only the Before label is
            // written; After is left as it is.
            if ((effectsParam == null) || (effectsParam.value == 0))
            {
                param.Before.text = GetText(TextId.COMM_HYPHEN);
            }
            else
            {
                param.Before.text = BuildingUtility.AddPlusMark(effectsParam.value);
            }
        }

        /// <summary>
        /// Each of the four effect rows uses this pair of labels.
        /// </summary>
        [Serializable]
        public class Parameter
        {
            public UILabel Before;
            public UILabel After;
        }
    }
}
