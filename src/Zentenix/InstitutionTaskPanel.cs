/*
 * Hosts the build task panel, which builds one InstitutionTaskItem per task frame from a
 * GetTaskInfo response and keeps those slots current in response to cues. An OpenTaskPanel cue
 * clears the list, builds every slot, then opens the window. A FixTaskPanel cue redraws only the
 * slot named by the last RequestGetTaskInfo cue, or rebuilds all slots when no such request is
 * pending. A slot posts that request when its timer runs out, and CompleteBuildImmediate or
 * CompleteBuildCancel cues mark the matching slot so it does not. After each build, the header
 * caption and every slot receive the count of running tasks and the maximum frame count.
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

    public class InstitutionTaskPanel : UIElement, ICueReceiverBase, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>
    {
        /// <summary>
        /// Local positions keyed by frame number, 216 units apart; only frames 1 to 5 have an
        /// entry, so SetViewData needs MaxTask to be at most 5.
        /// </summary>
        public Dictionary<int, Vector3> TaskItemPosDic = new Dictionary<int, Vector3>
        {
            {1,new Vector3(-432,-16)},
            {2,new Vector3(-216,-16)},
            {3,new Vector3(0,-16)},
            {4,new Vector3(216,-16)},
            {5,new Vector3(432,-16)}
        };

        public ButtonGroup Buttons;
        public GameObject TaskDetailList;
        public GameObject TaskPrefab;
        Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
        Cue.CallBackTable<HomeTownCue> callBackTableHT;
        UILabel captionLabel;
        /// <summary>
        /// Slot waiting for a partial redraw, set by a RequestGetTaskInfo cue and cleared by
        /// SetViewItem when the next FixTaskPanel cue is handled.
        /// </summary>
        TaskInfo NextUpdateTask;

        /// <summary>
        /// Set true in the open callback and false by the close button.
        /// </summary>
        public static bool IsOpen = false;
        public static readonly Color OverColor = new Color(255, 0, 0);


        private void Start()
        {
            AddCueReceiver(Cue.Stream.HomeTownUI, this);
            AddCueReceiver(Cue.Stream.HomeTown, this);
            UIButton[] values = new UIButton[] { this.Buttons.Close };
            UIButtonDelegater.DelegateAddAll(new EventDelegate.Callback(this.OnClick), values);
            captionLabel = UnityExtention.Find<UILabel>(this.gameObject, "Window/Header/Label_Caption");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
            TaskPrefab = null;
        }

        private void OnClick()
        {
            if (UIButton.current == Buttons.Close)
            {
                // Closing sets the menu panel's open flag, turns off facility effects in the slot
                // list and pops the help entry pushed on open.
                InstitutionTaskPanel.IsOpen = false;
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectCloseTaskPanel));
                HomeTownUIMenuPanel.IsOpen = true;
                SeHandler.Instance.Play((int)Se.SE_COM_NEGATIVE);

                BuildingUtility.ChangeActiveFacilityEffect(TaskDetailList, false);

                TopBarSceneWorker topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topBarSceneWorker != null)
                {
                    topBarSceneWorker.HelpButton.Pop();
                }

                Close(null);
            }
        }

        void UIEOpenFinished()
        {
            Basic.AllowInput = true;

            BuildingUtility.ChangeActiveFacilityEffect(TaskDetailList, true);
        }

        void UIECloseFinished()
        {
            UnityExtention.DestroyChildren(TaskDetailList);
        }

        public void OnReceivedCue(HomeTownUICue cue)
        {
            // The table is built on the first cue and reused; Execute dispatches by cue id.
            if (callBackTableHTUI == null)
            {
                callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>
        {
          {
            HomeTownUICue.Id.OpenTaskPanel,
            new Action<HomeTownUICue>(this.OnReceivedCue_OpenTaskPanel)
          },
          {
            HomeTownUICue.Id.FixTaskPanel,
            new Action<HomeTownUICue>(this.OnReceivedCue_FixTaskPanel)
          },
          {
            HomeTownUICue.Id.CompleteBuildImmediate,
            x => OnReceivedCue_CompleteBuildAct((long)x.parameter)
          },
          {
            HomeTownUICue.Id.CompleteBuildCancel,
            x => { 
                  TaskInfo ti = (TaskInfo)x.parameter; 
                    OnReceivedCue_CompleteBuildAct(ti.taskId); 
            }            
          }
        };
            }
            callBackTableHTUI.Execute(cue);
        }

        public void OnReceivedCue(HomeTownCue cue)
        {
            if (callBackTableHT == null)
            {
                callBackTableHT = new Cue.CallBackTable<HomeTownCue>
        {
          {
            HomeTownCue.Id.RequestGetTaskInfo,
            new Action<HomeTownCue>(this.OnReceivedCue_RequestGetTaskInfo)
          }
        };
            }
            callBackTableHT.Execute(cue);        }

        private void OnReceivedCue_RequestGetTaskInfo(HomeTownCue cue)
        {
            // A request without a parameter leaves any pending slot unchanged.
            if (cue.parameter == null)
            {
                return;
            }
            NextUpdateTask = (TaskInfo)cue.parameter;
        }

        private void OnReceivedCue_OpenTaskPanel(HomeTownUICue cue)
        {
            // The delegate runs at the end of SetViewData, so all slots exist before the sound
            // plays and the window opens.
            GetTaskInfo.Response getTaskInfo = (GetTaskInfo.Response)cue.parameter;
            UnityExtention.DestroyChildren(TaskDetailList);
            SetViewData(getTaskInfo, delegate
            {
                SeHandler.Instance.Play((int)Se.SE_COM_OTHERBOX);
                InstitutionTaskPanel.IsOpen = true;
                Open(null);
            });

            var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topBarSceneWorker != null)
            {
                topBarSceneWorker.HelpButton.Push(UnifiedUrl.Id.HOMETOWN_OPTION);
            }
        }

        private void OnReceivedCue_FixTaskPanel(HomeTownUICue cue)
        {
            GetTaskInfo.Response getTaskInfo = (GetTaskInfo.Response)cue.parameter;
            // With a pending request only that slot is redrawn; otherwise every slot is destroyed
            // and built again, without reopening the panel.
            if (NextUpdateTask != null)
            {
                SetViewItem(getTaskInfo);

            }
            else
            {
                UnityExtention.DestroyChildren(TaskDetailList);
                SetViewData(getTaskInfo, delegate
                {
                    return;
                });

            }
        }

        /// <summary>
        /// Marks each slot whose task id matches so its Update does not post a reload request for a
        /// build already finished or cancelled here.
        /// </summary>
        private void OnReceivedCue_CompleteBuildAct(long taskId)
        {
            foreach (Transform transform in TaskDetailList.transform)
            {
                InstitutionTaskItem instData = transform.GetComponent<InstitutionTaskItem>();
                if (instData == null)
                {
                    continue;
                }
                if (instData.info.taskId != taskId)
                {
                    continue;
                }
                instData.callFinishedCue = true;
            }
        }

        private void SetViewItem(GetTaskInfo.Response getTaskInfo)
        {
            if (NextUpdateTask == null)
            {
                return;
            }

            // Counts only tasks whose timer still runs, the same rule SetViewData uses for the Use
            // state, so finished tasks free their frame in the caption.
            int TaskCount = 0;

            for (int j = 0; j < ApplicationModel.initialParamSpec[0].MaxTask; j++)
            {
                TaskInfo task = getTaskInfo.taskInfo.Find(x => x.frameNum == j + 1);

                if (task != null)
                {
                    CountDownTimer timer = BuildingCountDownTask.GetTimer(task.townItemId, (FacilityKind)task.facilityKind);
                    if (timer != null && timer.span != TimeSpan.Zero)
                    {
                        TaskCount++;
                    }
                }
            }

            UpdateCaption(TaskCount, getTaskInfo.maxFrameNum);

            // Counts are pushed before the slot is redrawn, so a slot that turns empty below draws
            // its caption with the new numbers.
            foreach (Transform child in TaskDetailList.transform)
            {
                var taskItem = child.GetComponent<InstitutionTaskItem>();
                if(taskItem!=null)
                {
                    taskItem.SetTaskCount(TaskCount, getTaskInfo.maxFrameNum);
                }
            }

            foreach (Transform transform in TaskDetailList.transform)
            {
                InstitutionTaskItem instData = transform.GetComponent<InstitutionTaskItem>();
                if (instData == null)
                    continue;
                if (instData.info.frameNum != NextUpdateTask.frameNum)
                    continue;

                // When the response no longer holds a task for this frame, the slot becomes empty
                // if the frame is within maxFrameNum and locked otherwise; frame 4 with
                // maxFrameNum 3 becomes Lock.
                TaskInfo updataTaskinfo = getTaskInfo.taskInfo.Find(x => x.frameNum == NextUpdateTask.frameNum);
                if (updataTaskinfo == null)
                {
                    if (NextUpdateTask.frameNum <= getTaskInfo.maxFrameNum)
                    {
                        instData.SetViewData(InstitutionTaskItem.TaskItemType.None, NextUpdateTask.frameNum);
                        NextUpdateTask = null;
                        return;
                    }
                    else
                    {
                        instData.SetViewData(InstitutionTaskItem.TaskItemType.Lock, NextUpdateTask.frameNum);
                        NextUpdateTask = null;
                        return;
                    }
                }
                else
                {
                    // A task still listed for the frame is redrawn as a construction with the new
                    // data; its timer is not checked here.
                    instData.SetViewData(InstitutionTaskItem.TaskItemType.Use, updataTaskinfo);
                }
            }

            // Cleared on every path, so a later FixTaskPanel cue rebuilds the whole list unless a
            // new request arrives first.
            NextUpdateTask = null;
        }


        private void SetViewData(GetTaskInfo.Response getTaskInfo, Action action = null)
        {
            int TaskCount = 0;
      

            for (int i = 0; i < ApplicationModel.initialParamSpec[0].MaxTask; i++)
            {
                GameObject obj = AddChild(TaskDetailList, TaskPrefab);
                obj.transform.localPosition = TaskItemPosDic[i+1];
                InstitutionTaskItem instData = obj.GetComponent<InstitutionTaskItem>();
                // A prefab without the item component gets one added and is left as an uncounted
                // empty slot.
                if (instData == null)
                {
                    instData = obj.AddComponent<InstitutionTaskItem>();
                    instData.SetViewData(InstitutionTaskItem.TaskItemType.None, i+1);
                    continue;
                }
                TaskInfo task = getTaskInfo.taskInfo.Find(x => x.frameNum == i+1);

                // A slot shows a construction only when its frame has a task whose timer exists
                // and is not at zero; otherwise the index against maxFrameNum picks empty or
                // locked. With maxFrameNum 3 and MaxTask 5, frames 1 to 3 are Use or None and
                // frames 4 and 5 are Lock.
                if (task != null)
                {
                    CountDownTimer timer = BuildingCountDownTask.GetTimer(task.townItemId, (FacilityKind)task.facilityKind);
                    if (timer != null && timer.span != TimeSpan.Zero)
                    {
                        // use
                        instData.SetViewData(InstitutionTaskItem.TaskItemType.Use, task);
                        TaskCount++;
                        continue;
                    }
                }

                if (i < getTaskInfo.maxFrameNum)
                {
                    instData.SetViewData(InstitutionTaskItem.TaskItemType.None, i+1);
                }
                else 
                {
                    instData.SetViewData(InstitutionTaskItem.TaskItemType.Lock, i+1);
                }
            }

            // The running count is only final after the loop, so slots drawn as empty above are
            // redrawn by SetTaskCount with the real numbers.
            UpdateCaption(TaskCount, getTaskInfo.maxFrameNum);

            foreach (Transform child in TaskDetailList.transform)
            {
                var taskItem = child.GetComponent<InstitutionTaskItem>();
                if (taskItem != null)
                {
                    taskItem.SetTaskCount(TaskCount, getTaskInfo.maxFrameNum);
                }
            }

            UpdateDisableCollider();
            Basic.AllowInput = true;
            PrimitiveExtension.Call(action);
        }

        private void UpdateCaption(int used, int max)
        {
            var title = GetText(TextId.HOMETOWN_BUILD_TASK_TITLE_STATUS, new WildCardValue
            {
                { TextWildCard.FRAME_USED, used.ToString() },
                { TextWildCard.FRAME_MAX, max.ToString() },
            });

            // Used 5 of max 5 wraps the status in OverColor, while used 4 of 5 leaves it
            // uncoloured; the plain title text is prefixed in both cases.
            if (used >= max)
            {
                title = MonoBehaviourSingleton<TextManager>.Instance.WrapColorTag(title, OverColor);
            }

            captionLabel.NoLocalize().text = GetText(TextId.HOMETOWN_BUILD_TASK_TITLE) + title;
        }


        [Serializable]
        public class ButtonGroup
        {
            public UIButtonCustom Close;
        }
    }
}
