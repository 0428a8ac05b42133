/*
 * Renders one numbered slot of the build task panel in one of four states chosen by SetViewData.
 * The states are a running construction with its facility model, timer and cancel/instant buttons;
 * an empty slot whose caption reflects how many slots are in use; and a locked slot that offers or
 * withholds an unlock. Button clicks become HomeTownUICue messages that carry the slot's TaskInfo.
 * Each frame, Update watches the slot's countdown timer, and once it is gone or at zero it
 * disables the buttons and posts a single RequestGetTaskInfo cue so the owning panel redraws the
 * slot. Used and maximum counts arrive through SetTaskCount and only affect the empty state.
 */
using Zentenix.HomeTown;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    using System;
    using UnityEngine;
    using Zentenix.Define;
    using Zentenix.ProtocolService;
    using Zentenix.ProtocolService.Param;

    public class InstitutionTaskItem : UIElement
    {
        public UILabel ItemNo;
        public ConstructionItem Construction;
        public EmpyItem Empty;
        public LockItem Lock;
        /// <summary>
        /// Data for the slot currently shown, set by either SetViewData overload and sent as the
        /// cue parameter on every button click and on the reload request.
        /// </summary>
        public TaskInfo info;
        /// <summary>
        /// InstMaxWidth and InstMaxHeight bound the box that BuildingUtility.ReSizeObject scales
        /// the loaded facility model into.
        /// </summary>
        public float InstMaxWidth = 170f;
        public float InstMaxHeight = 150f;
        /// <summary>
        /// Keeps the reload request in Update to one post per shown task; SetViewData clears it,
        /// and the panel sets it when a build is finished immediately or cancelled, which
        /// suppresses the request for that slot.
        /// </summary>
        public bool callFinishedCue;
        private TaskItemType currentType = TaskItemType.None;
        /// <summary>
        /// These counts stay 0 until SetTaskCount runs, so an empty slot drawn before then takes
        /// the over-limit branch (0 &gt;= 0) until the real counts arrive.
        /// </summary>
        private int buildTaskUsedCount;
        private int buildTaskMax;

        private void Start()
        {
            // Cancel, Immediate and Add share one handler, which tells them apart through
            // UIButton.current.
            UIButton[] values = new UIButton[] { this.Construction.Cancel, this.Construction.Immediate, this.Lock.Add };
            UIButtonDelegater.DelegateAddAll(new EventDelegate.Callback(this.OnClick), values);
        }

        private void Update()
        {
            if (info.townItemId != 0)
            {
                CountDownTimer timer = BuildingCountDownTask.GetTimer(info.townItemId, (FacilityKind)info.facilityKind);
                // A missing timer is treated the same as one that has run out: the construction is
                // taken as finished and its buttons can no longer act.
                if ((timer == null) || (timer.span == TimeSpan.Zero))
                {
                    this.Construction.Cancel.isEnabled = false;
                    this.Construction.Immediate.isEnabled = false;
                    if (currentType == TaskItemType.Use && !callFinishedCue)
                    {
                        // 作成完了になってるのに表示されてる場合はリロード
                        PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetTaskInfo).With(info));
                        callFinishedCue = true;
                    }
                }
            }
        }



        private void OnClick()
        {
            if (UIButton.current == Construction.Cancel)
            {
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectBuildCancel).With(info));
                SeHandler.Instance.Play((int)Se.SE_COM_NEGATIVE);
            }
            else if (UIButton.current == Construction.Immediate)
            {
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectBuildImmediate).With(info));
                SeHandler.Instance.Play((int)Se.SE_COM_DECIDE);
            }
            else if (UIButton.current == Lock.Add)
            {
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectBuildFrameAdd).With(info));
                SeHandler.Instance.Play((int)Se.SE_COM_DECIDE);
            }
        }

        /// <summary>
        /// Sets the slot number label from info.frameNum and resets the one-shot reload flag, then
        /// dispatches on type; each drawing method activates exactly one of the Construction, Empty
        /// and Lock groups.
        /// </summary>
        public void SetViewData(TaskItemType type, TaskInfo info)
        {
            this.info = info;
            this.ItemNo.text = info.frameNum.ToString();
            callFinishedCue = false;
            this.currentType = type;
            if (type == TaskItemType.Use)
            {
                SetUseViewData();
            }
            else if (type == TaskItemType.None)
            {
                SetNoneViewData();
            }
            else if (type == TaskItemType.Lock)
            {
                SetLockViewData();
            }
            else if (type == TaskItemType.LockDisable)
            {
                SetLcokDisableViewData();
            }
        }

        /// <summary>
        /// For slots with no task, this wraps the frame number in a new TaskInfo and passes it
        /// through the main overload, which sets the type and flag again.
        /// </summary>
        public void SetViewData(TaskItemType type, int taskNo)
        {
            info = new TaskInfo();
            info.frameNum = taskNo;
            this.currentType = type;
            callFinishedCue = false;
            SetViewData(type, info);
        }

        private void SetUseViewData()
        {
            string Image;
            NGUITools.SetActive(Construction.Parent, true);
            NGUITools.SetActive(Empty.Parent, false);
            NGUITools.SetActive(Lock.Parent, false);
            string name;
            // Baseball facilities read their model and name from the baseball spec; every other
            // kind uses the town institution spec and shows its CompanyName.
            if (info.facilityKind == (int)FacilityKind.Baseball)
            {
                BaseballBuildingSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec(info.facilityId);

                Image = spec.Model;
                name = spec.Name;
            }
            else
            {
                TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(info.facilityId);
                Image = spec.Model;
                name = spec.CompanyName;
            }
            // Level 0 to 1 shows the new-build text, and equal levels show
            // HOMETOWN_TRANSLATE_BUILD. Otherwise both levels are spelled out: levelBefore 2 and
            // levelAfter 3 give level label + "2" + arrow + level label + "3".
            if ((info.levelBefore == 0) && (info.levelAfter == 1))
            {
                Construction.Status.text = GetText(TextId.HOMETOWN_NEW_BUILD);
            }
            else if (info.levelBefore == info.levelAfter)
            {
                Construction.Status.text = GetText(TextId.HOMETOWN_TRANSLATE_BUILD);
            }
            else
            {
                Construction.Status.text = GetText(TextId.COMM_PARAMETER_LEVEL) + info.levelBefore.ToString() + GetText(TextId.COMM_ARROW_RIGHT) + GetText(TextId.COMM_PARAMETER_LEVEL) + info.levelAfter.ToString();
            }
            CountDownTimer timer = BuildingCountDownTask.GetTimer(info.townItemId, (FacilityKind)info.facilityKind);
            if (timer != null)
            {
                // Registers the Time label with the shared timer, which then drives its text; a
                // timer already at zero gets the zero time written here.
                timer.AddLabelList(Construction.Time);
                if (timer.span == TimeSpan.Zero)
                {
                    Construction.Time.text = TimeUtility.TimeSpanToStr(TimeSpan.Zero, false, false, false);
                }
            }
            foreach (Transform child in Construction.InstObj.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
            // A progress icon fills the slot while the prefab loads, after the old model has been
            // cleared; the load callback destroys the icon once the model is placed.
            GameObject prog = AddChild(Construction.InstObj, MonoBehaviourSingleton<ProgressHelper>.Instance.ProgressMiniIcon);
            MonoBehaviourSingleton<FacilityPrefabManager>.Instance.LoadFacilityObject(info.facilityId, delegate(long f_id, GameObject go)
            {
                if (go == null)
                {
                    go = MonoBehaviourSingleton<FacilityPrefabManager>.Instance.GetPrefab("ht_01");
                }
                GameObject parent = Construction.InstObj;
                GameObject facilityObject = null;
                if (info.facilityKind == (int)FacilityKind.Baseball)
                {
                     // Baseball models go under a new "BallClub" object with InstObj's layer, unit
                     // scale and zero position, and that wrapper is what gets resized.
                     parent = new GameObject {
                        transform = {
                        parent = parent.transform
                    },
                        name = "BallClub"
                    };
                    parent.layer = Construction.InstObj.layer;
                    parent.transform.localScale = new Vector3(1f, 1f);
                    parent.transform.localPosition = Vector3.zero;
                    AddChild(parent, go);
                    facilityObject = parent;
                }
                else
                {
                    facilityObject = AddChild(Construction.InstObj, go);
                }
                if (BuildingUtility.IsEffectFacility(Image))
                {
                    FacilityPrefabManager.ChangeFacilityDirection(facilityObject, 0, true);
                    BuildingUtility.CustomEffectFacility(facilityObject, true);
                    BuildingUtility.ChangeActiveFacilityEffect(facilityObject, true);
                }
                // Fits the model into the InstMaxWidth by InstMaxHeight box, offset 64 units up.
                BuildingUtility.ReSizeObject(info.facilityId, (FacilityKind)info.facilityKind, facilityObject, new Vector3(InstMaxWidth, InstMaxHeight), new Vector3(0f, 64f), false);
                UnityEngine.Object.Destroy(prog);
            });
            // The name label is set right away, without waiting for the model load.
            this.Construction.Name.text = name;
        }

        private void SetNoneViewData()
        {
            var captionLabel = UnityExtention.FindChild<UILabel>(Empty.Parent, "Label_Caption", true);

            // With used 3 and max 3 the status text shows both numbers in OverColor; with used 2
            // and max 3 it shows the plain available text in white.
            if (buildTaskUsedCount >= buildTaskMax)
            {
                captionLabel.NoLocalize().text = GetText(TextId.HOMETOWN_BUILD_TASK_ENABLE_STATUS, new WildCardValue
                {
                    { TextWildCard.FRAME_USED, buildTaskUsedCount.ToString() },
                    { TextWildCard.FRAME_MAX, buildTaskMax.ToString() },
                });
                captionLabel.color = InstitutionTaskPanel.OverColor;
            }
            else
            {
                captionLabel.NoLocalize().text = GetText(TextId.HOMETOWN_BUILD_AVAILABLE);
                captionLabel.color = Color.white;
            }

            NGUITools.SetActive(Construction.Parent, false);
            NGUITools.SetActive(Empty.Parent, true);
            NGUITools.SetActive(Lock.Parent, false);
        }

        private void SetLockViewData()
        {
            NGUITools.SetActive(Construction.Parent, false);
            NGUITools.SetActive(Empty.Parent, false);
            NGUITools.SetActive(Lock.Parent, true);
            // The unlock cost from the first initial parameter entry is registered as the GRUMA
            // wildcard before the caption text is fetched.
            SetWildCard(TextWildCard.GRUMA, ApplicationModel.initialParamSpec[0].AddTaskFrameCost.ToString());
            Lock.Caption.text = GetText(TextId.HOMETOWN_BUILDFRAME_LOCK);
        }

        private void SetLcokDisableViewData()
        {
            NGUITools.SetActive(Construction.Parent, false);
            NGUITools.SetActive(Empty.Parent, false);
            NGUITools.SetActive(Lock.Parent, true);
            // Same as the locked state, but the Add button is disabled and the caption names the
            // previous frame: frame 4 puts "3" in TASK_FRAME_NO.
            Lock.Add.isEnabled = false;
            SetWildCard(TextWildCard.GRUMA, ApplicationModel.initialParamSpec[0].AddTaskFrameCost.ToString());
            SetWildCard(TextWildCard.TASK_FRAME_NO, (info.frameNum - 1).ToString());
            Lock.Caption.text = GetText(TextId.HOMETOWN_TASK_AVAILABLE);
        }

        /// <summary>
        /// The panel calls this after all slots are drawn; only an empty slot is redrawn, since
        /// only its caption uses these counts.
        /// </summary>
        public void SetTaskCount(int used, int max)
        {
            this.buildTaskUsedCount = used;
            this.buildTaskMax = max;

            if (currentType == TaskItemType.None)
            {
                SetNoneViewData();
            }
        }

        [Serializable]
        public class ConstructionItem
        {
            public GameObject Parent;
            public GameObject InstObj;
            public UILabel Time;
            public UILabel Name;
            public UILabel Status;
            public UIButtonCustom Cancel;
            public UIButtonCustom Immediate;
        }

        [Serializable]
        public class EmpyItem
        {
            public GameObject Parent;
        }

        [Serializable]
        public class LockItem
        {
            public GameObject Parent;
            public UILabel Caption;
            public UIButtonCustom Add;
        }

       

        public enum TaskItemType
        {
            Use,
            None,
            Lock,
            LockDisable
        }
    }
}
