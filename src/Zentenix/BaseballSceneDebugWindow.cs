/*
 * Drives the baseball scene debug window. The constructor finds the optional BaseballPlaybackDebug
 * component, builds the header, the panel dictionary and the child parameter windows for batting
 * and throwing, wires the buttons and then hides everything. A two-shift-key shortcut in Update
 * alternates between opening, which copies the current at-bat data into the debug popups, and
 * closing. The apply button either pushes the popup values into BaseballPlaybackDebug and the
 * at-bat's fielder shift after taking a one-time snapshot of the original at-bat data, or restores
 * that snapshot when scene override is off; either way it then sends a SceneReplay event. Choosing
 * an entry in the override-scene popup loads stored setup values into the popups without applying
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// Owns the debug panels and the snapshot state; isSaveAtbatData and tempAtbatData together
    /// decide whether Apply saves or restores the at-bat data.
    /// </summary>
    public class BaseballSceneDebugWindow : AppUIWindow
    {
        /**
         * パネル種別
         */
        public enum PanelType
        {
            /// <summary>
            /// Noem is the first member, so it is the enum's default value of 0, and no panel is
            /// ever registered under it.
            /// </summary>
            Noem,           // なし
            Common,         // 共通パラメータ
            BattingParam,   // 打球パラメータ
            ThrowingParam,  // 送球パラメータ
            RunnerParam     // ランナー設定パラメータ
        }

        // 一時データ
        private class TempAtbatData
        {
            /// <summary>
            /// The snapshot of the at-bat values that Apply overwrites, filled by SaveAtBatData and
            /// written back by UnDoAtBatData; these two hold the x and y of
            /// BattedResultInfo.m_battedBallCatchPosition.
            /// </summary>
            public float battedPositionX;
            public float battedPositionY;
            public ConstBaseballCommon.BattedBallType battedBallType;      // 打球種別
            public ConstBaseballCommon.PosId battedPositionId;             // 打球ポジション
            /// <summary>
            /// Speed in km/h, captured only when battedDetail exists; otherwise it keeps its
            /// previous value, which is 0 on the first snapshot.
            /// </summary>
            public float battedSpeed;
            public string catchAnimationName;
            /// <summary>
            /// Holds copied entries rather than references into the live list, so later edits to
            /// the at-bat's list leave the snapshot unchanged.
            /// </summary>
            public List<BaseballSceneFielderThrowingInfoRawData> throwInfoList;
            public ConstBaseballCommon.FielderShift fieldingShiftInSide;
            public ConstBaseballCommon.FielderShift fieldingShiftOutSide;
        }

        // デバッグパネルリスト
        private Dictionary<PanelType, GameObject> panelList;
        /// <summary>
        /// The one panel from panelList that is currently active; OpenPanel deactivates it before
        /// activating the next one.
        /// </summary>
        private GameObject currentOpenPanel;

        private AppUIButton buttonApply;
        private AppUIButton buttonClose;

        /// <summary>
        /// Scene override toggle; its value decides in OnClickButtonApply between applying the
        /// popups and restoring the snapshot.
        /// </summary>
        public BaseballSceneDebugManager.DebugToggle checkBoxSceneOverride;
        /// <summary>
        /// Animation override toggle; when it is off, Apply sends an empty catch animation name and
        /// leaves each throw animation name at its default.
        /// </summary>
        public BaseballSceneDebugManager.DebugToggle checkBoxAnimationOverride;

        private GameObject rootPanelObject;
        private GameObject pageRootObject;
        /// <summary>
        /// The Parts child of the common-parameter panel; ShowAll and HideAll toggle it and need it
        /// to be non-null.
        /// </summary>
        private GameObject parts;

        /// <summary>
        /// Tracks the shortcut's open/close state and is changed only in Update, so after closing
        /// with the close button it stays true and the next shortcut press runs the close path
        /// again.
        /// </summary>
        private bool showFlag = false;
        /// <summary>
        /// True while tempAtbatData holds a snapshot that has not been restored; Apply sets it
        /// after SaveAtBatData and UnDoAtBatData clears it.
        /// </summary>
        private bool isSaveAtbatData = false;

        // 再生デバッグ
        private BaseballPlaybackDebug playBackDebug;

        // シーンヘッダーデバッグ
        private BaseballSceneDebugHeader header;

        // 打球パラメータデバッグ
        private BaseballSceneDebugBattedParameter battedParameter;

        // 投球パラメータデバッグ
        private BaseballSceneDebugThrowParameter throwParameter;

        /// <summary>
        /// Created once and reused for every snapshot.
        /// </summary>
        private TempAtbatData tempAtbatData = new TempAtbatData();

        // 上書きシーンのポップアップ
        private BaseballSceneDebugManager.DebugPopup overrideScene;

        /**
		 * コンストラクタ
		 * @param root 親
		 * @param gameObject ゲームオブジェクト
		 * @param type 種類
		 */
        public BaseballSceneDebugWindow(AppUIControl parent, GameObject go, Type type = 0)
            : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            // GameObject.Find returns only active objects with this name; without the component,
            // opening skips SetAllParameter and closing skips its notify call.
            GameObject playbackDebugObject = GameObject.Find("BaseballPlaybackDebug");
            if (playbackDebugObject != null)
            {
                playBackDebug = playbackDebugObject.GetComponent<BaseballPlaybackDebug>();
                if (playBackDebug != null)
                {
                    // Clears the static scene-override flag when the window is created; Apply
                    // later sets it from the toggle.
                    BaseballPlaybackDebug.isOverrideSceneData = false;
                }
            }

            // Looked up under this window's own gameObject; if it is missing, only the log below
            // runs and the panels, buttons and parts stay null.
            rootPanelObject = UnityExtention.FindChild(gameObject, "Panel_Set_BaseballSceneDebug");

            if (rootPanelObject != null)
            {
                GameObject headerObject = UnityExtention.FindChild(rootPanelObject, "Header");
                if (headerObject != null)
                {
                    header = new BaseballSceneDebugHeader(this, headerObject, AppUIWindow.Type.None);
                    header.Enabled = true;
                }

                // Order matters: InitPanelList sets parts and creates battedParameter and
                // throwParameter, which HideAll and the button handlers use.
                InitPanelList();
                InitButton();

                // The window starts hidden, which matches the initial showFlag of false.
                HideAll();
            }
            else
            {
                Debug.Log("Not Found Panel_Set_BaseballSceneDebug");
            }
        }

        /// <summary>
        /// Public per-frame hook that reads Unity's Input key state and does nothing unless the
        /// shift chord is detected.
        /// </summary>
        public void Update()
        {
            // The shortcut fires when one shift key goes down while the other is held.
            if ((Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.RightShift))
                || (Input.GetKeyDown(KeyCode.LeftShift) && Input.GetKey(KeyCode.RightShift)))
            {
                if (showFlag)
                {
                    OnClickButtonClose(null, null);
                }
                else
                {
                    OnClickButtonOpen();
                }

                // Flipped after the call so that the branch above acts on the state from before
                // the key press.
                showFlag = !showFlag;
            }
        }

        /**
         * パネルリストの初期化
         */
        private void InitPanelList()
        {
            // The page root is activated, but the panels themselves are looked up under
            // rootPanelObject rather than under it.
            pageRootObject = UnityExtention.FindChild(rootPanelObject, "Panel_PageRoot");
            if (pageRootObject != null)
            {
                pageRootObject.SetActive(true);
                // パネルリスト作成
                panelList = new Dictionary<PanelType, GameObject>();

                // 共通パラメータ
                GameObject panelParam = UnityExtention.FindChild(rootPanelObject, "Panel_CommonParameter");
                if (panelParam != null)
                {
                    // Each panel is registered only when it is found, and OpenPanel throws
                    // KeyNotFoundException for a type that was never added.
                    panelList.Add(PanelType.Common, panelParam);
                    parts = UnityExtention.FindChild(panelParam, "Parts");
                    if (parts != null)
                    {
                        parts.SetActive(true);
                    }
                }

                // 打球パラメータ
                panelParam = UnityExtention.FindChild(rootPanelObject, "Panel_BattingParameter");
                if (panelParam != null)
                {
                    panelList.Add(PanelType.BattingParam, panelParam);
                    battedParameter = new BaseballSceneDebugBattedParameter(this, panelParam, AppUIWindow.Type.None);
                    battedParameter.Enabled = true;
                }

                // 送球パラメータ
                panelParam = UnityExtention.FindChild(rootPanelObject, "Panel_ThrowingParameter");
                if (panelParam != null)
                {
                    panelList.Add(PanelType.ThrowingParam, panelParam);
                    // throwParameter receives this window as its parent, which its constructor
                    // casts back to BaseballSceneDebugWindow.
                    throwParameter = new BaseballSceneDebugThrowParameter(this, panelParam, AppUIWindow.Type.None);
                    throwParameter.Enabled = true;
                }

                // ランナー設定パラメータ
                panelParam = UnityExtention.FindChild(rootPanelObject, "Panel_RunnerParameter");
                if (panelParam != null)
                {
                    // The runner panel is registered only for showing and hiding; no parameter
                    // window is built for it.
                    panelList.Add(PanelType.RunnerParam, panelParam);
                }

                // All panels are deactivated first and the common panel is then opened, so it is
                // the only active panel after setup.
                HidePanel();
                OpenPanel(PanelType.Common);
            }

        }

        /**
         * ボタンの初期化
         */
        private void InitButton()
        {
            GameObject button = UnityExtention.FindChild(rootPanelObject, "CheckBox_DebugPlay");
            if (button != null)
            {
                checkBoxSceneOverride = new BaseballSceneDebugManager.DebugToggle(button);
                // The toggle values themselves are read when Apply is pressed; these handlers only
                // run on each change.
                checkBoxSceneOverride.toggle.onChange.Add(new global::EventDelegate(OnClickOverrideCheckBox));
            }

            button = UnityExtention.FindChild(rootPanelObject, "CheckBox_OverrideAnimation");
            if (button != null)
            {
                checkBoxAnimationOverride = new BaseballSceneDebugManager.DebugToggle(button);
                checkBoxAnimationOverride.toggle.onChange.Add(new global::EventDelegate(OnClickOverrideAnimation));
            }

            // GetButton takes a path; a missing button leaves the field null and no handler is
            // attached.
            buttonApply = GetButton("Panel_PageRoot/Button_Apply");

            if (buttonApply != null)
            {
                buttonApply.onClick += OnClickButtonApply;
            }

            buttonClose = GetButton("Panel_PageRoot/Button_Close");

            if (buttonClose != null)
            {
                buttonClose.onClick += OnClickButtonClose;
            }

            //オーバーライドシーン
            GameObject overrideSceneObject = UnityExtention.FindChild(rootPanelObject, "OverrideScene");
            if(overrideSceneObject)
            {
                List<string> sceneList = new List<string>();
                // Names are added in dataList order, so an item's index in the popup equals its
                // index in sceneDebugSetup.dataList, which LoadSetupData relies on.
                foreach(BaseballSceneDebugSetup.Data data in BaseballPlaybackEngine.Instance.persistentData.sceneDebugSetup.dataList) {
                    sceneList.Add (data.sceneName);
                }

                overrideScene = new BaseballSceneDebugManager.DebugPopup(overrideSceneObject, sceneList.ToArray());
                // The initial text is a prompt and not one of the scene names.
                overrideScene.popupList.value = "上書きするシーンを選択";
                // Every selection change runs LoadSetupData immediately.
                overrideScene.popupList.onChange.Add (new global::EventDelegate (LoadSetupData));
            }
        }

        /**
		 * パネル表示
		 * @param panelType パネルタイプ
		 */
        public void OpenPanel(PanelType panelType)
        {
            // The Dictionary indexer throws KeyNotFoundException for an unregistered type such as
            // Noem.
            GameObject openPanel = panelList[panelType];
            if (openPanel != null)
            {
                if (currentOpenPanel != null)
                {
                    // Only one panel is kept active at a time.
                    currentOpenPanel.SetActive(false);
                }
                currentOpenPanel = openPanel;
                currentOpenPanel.SetActive(true);
            }
        }

        /**
		 * パネルを閉じる
		 */
        private void HidePanel()
        {
            if (panelList != null)
            {
                foreach (KeyValuePair<PanelType, GameObject> pair in panelList)
                {
                    pair.Value.SetActive(false);
                    // currentOpenPanel is cleared as well, so the next OpenPanel does not
                    // deactivate a panel that is already hidden.
                    currentOpenPanel = null;
                }
            }
        }

        /**
         * 開くボタン押下
         */
        public void OnClickButtonOpen()
        {
            // Copies the live at-bat data into the popups before showing, so each opening starts
            // from the current values; this is skipped when no playback debug component was found.
            if (playBackDebug != null)
            {
                playBackDebug.OnButtonOpen();
                SetAllParameter();
            }
            ShowAll();
        }

        /**
         * スキップボタン押下
         */
        public void OnClickSkipButton()
        {
            // Sends a SceneSkip event with no payload to the scene layer through the message
            // manager.
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.SceneSkip, null));
        }

        /**
         * 上書きチェックボックス押下
         */
        public void OnClickOverrideCheckBox()
        {

        }

        /**
         * アニメーション上書き押下
         */
        public void OnClickOverrideAnimation()
        {

        }

        /// <summary>
        /// Runs when the override-scene selection changes and fills the popups from the matching
        /// stored setup entry.
        /// </summary>
        public void LoadSetupData()
        {
            BaseballSceneAtBatData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;

            // Position of the selected name among the items, which matches its dataList index as
            // set up in InitButton.
            int index = overrideScene.popupList.items.IndexOf (overrideScene.popupList.value);

            // Only the batted values and the first throw row are copied into the popups; nothing
            // reaches playback until Apply is pressed.
            if (persistentData.sceneDebugSetup.dataList.Count > index) {
                battedParameter.SetBattedPositionX (persistentData.sceneDebugSetup.dataList [index].battedPositionX);
                battedParameter.SetBattedPositionY (persistentData.sceneDebugSetup.dataList [index].battedPositionY);
                battedParameter.SetBattedBallType (persistentData.sceneDebugSetup.dataList [index].battedType);
                battedParameter.SetBattedPositionType (persistentData.sceneDebugSetup.dataList [index].battedPositionType);
                battedParameter.SetBattedSpeed (persistentData.sceneDebugSetup.dataList [index].battedSpeed);
                // Uses the string overloads, so the stored text goes in unchanged and must parse
                // as the matching enum when Apply later reads it back.
                throwParameter.SetThrowTargetBaseId (0, persistentData.sceneDebugSetup.dataList [index].throwParamList[0].throwTarget);
                throwParameter.SetThrowResult (0, persistentData.sceneDebugSetup.dataList [index].throwParamList[0].throwResult);
                throwParameter.SetCatchPlaeyrPosId (0, persistentData.sceneDebugSetup.dataList [index].throwParamList[0].catchFielder);
                throwParameter.SetCatchResult (0, persistentData.sceneDebugSetup.dataList [index].throwParamList[0].catchResult);
            }
        }

        /**
         * 再生データをデバッグ用パラメータに設定
         */
        public void SetAllParameter()
        {
            // Fills every popup from the live at-bat data and the persistent data; it runs when
            // the window is opened.
            BaseballSceneAtBatData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;

            // 打球パラメータ
            battedParameter.SetBattedPositionX (baseballSceneData.BattedResultInfo.m_battedBallCatchPosition.x);
            battedParameter.SetBattedPositionY (baseballSceneData.BattedResultInfo.m_battedBallCatchPosition.y);
            battedParameter.SetBattedBallType(baseballSceneData.BattedResultInfo.BattedBallType);
            battedParameter.SetBattedPositionType(baseballSceneData.BattedResultInfo.BattedBallPosId);
            // Speed is set only when battedDetail exists; otherwise the popup keeps its previous
            // value.
            if (persistentData.currentPrecompiledData.battedDetail != null) {
                battedParameter.SetBattedSpeed (persistentData.currentPrecompiledData.battedDetail.kmPerHour);
            }
            if (persistentData.fieldingInformation != null)
            {
                throwParameter.SetCatchAnimationName(persistentData.fieldingInformation.catchAnimationName);
            }


            // 送球パラメータ
            if (baseballSceneData.fielderThrowingInfoList != null)
            {
                // One throw-info entry per popup row; entries beyond the number of rows are
                // ignored by the setters.
                for (int i = 0; i < baseballSceneData.fielderThrowingInfoList.Count; i++)
                {
                    throwParameter.SetThrowTargetBaseId(i, baseballSceneData.fielderThrowingInfoList[i].m_targetBaseId);
                    throwParameter.SetThrowResult(i, baseballSceneData.fielderThrowingInfoList[i].m_throwingResult);
                    throwParameter.SetCatchPlaeyrPosId(i, baseballSceneData.fielderThrowingInfoList[i].m_catchPlayerPosId);
                    throwParameter.SetCatchResult(i, baseballSceneData.fielderThrowingInfoList[i].m_catchingResult);
                    // The throw animation name comes from the persistent throwInformationList at
                    // the same index and is set only when that entry exists.
                    if (persistentData.throwInformationList != null && persistentData.throwInformationList.Count > i)
                    {
                        throwParameter.SetThrowAnimationName(i, persistentData.throwInformationList[i].animationClip.name);
                    }
                }
            }

            // シフト
            throwParameter.SetFieldingShiftInSide(baseballSceneData.FielderShift.InFielderShift);
            // Shift values are read from the at-bat's FielderShift, the same place where Apply
            // writes them back.
            throwParameter.SetFieldingShiftOutSide(baseballSceneData.FielderShift.OutFielderShift);
        }

        /**
        * アニメーション関係だけ反映する
        */
        public void SetAnimationParameter()
        {
            // Refreshes only the catch and throw animation popups and leaves the batted, target,
            // result and shift popups untouched.
            BaseballSceneAtBatData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;

            if (persistentData.fieldingInformation != null)
            {
                throwParameter.SetCatchAnimationName(persistentData.fieldingInformation.catchAnimationName);
            }

            if (baseballSceneData.fielderThrowingInfoList != null)
            {
                for (int i = 0; i < baseballSceneData.fielderThrowingInfoList.Count; i++)
                {
                    if (persistentData.throwInformationList != null && persistentData.throwInformationList.Count > i)
                    {
                        throwParameter.SetThrowAnimationName(i, persistentData.throwInformationList[i].animationClip.name);
                    }
                }
            }
        }

        /**
         * 適応ボタン押下
         */
        public void OnClickButtonApply(object sendr, object args)
        {
            // The static override flags are set from the toggles before either branch, so turning
            // scene override off also clears BaseballPlaybackDebug.isOverrideSceneData.
            BaseballSceneAtBatData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            BaseballPlaybackDebug.isOverrideSceneData = checkBoxSceneOverride.toggle.value;
            BaseballPlaybackDebug.isOverrideAnimation = checkBoxAnimationOverride.toggle.value;
            if (checkBoxSceneOverride.toggle.value)
            {
                // The snapshot is taken only on the first override apply after startup or after a
                // restore, so repeated applies keep the original values rather than earlier
                // overrides.
                if (!isSaveAtbatData)
                {
                    SaveAtBatData();
                    isSaveAtbatData = true;
                }

                // チェック上書き
                string animationName = string.Empty;
                // The catch animation override is sent only when the animation toggle is on;
                // otherwise an empty name is passed.
                if (checkBoxAnimationOverride.toggle.value)
                {
                    animationName = throwParameter.GetCatchAnimationName();
                }

                // 打球パラメータ適応
                ConstBaseballCommon.BattedBallType battedBallType = battedParameter.GetBattedBallType();
                float positionX = battedParameter.GetBattedPositionX();
                float positionY = battedParameter.GetBattedPositionY();
                ConstBaseballCommon.PosId positionType = battedParameter.GetBattedPositionType();
                float speed = battedParameter.GetBattedSpeed();
                string catchFunctionName = battedParameter.GetCatchFunction();

                // Batted values go to BaseballPlaybackDebug rather than straight into the at-bat
                // data.
                BaseballPlaybackDebug.SetBattingParameter(battedBallType, positionType, positionX, positionY, speed);

                // 送球パラメータ適応
                List<BaseballPlaybackDebug.DebugOverrideParam.throwParam> throwParamList = new List<BaseballPlaybackDebug.DebugOverrideParam.throwParam>();
                // Only rows 0 and 1 are read, even when a third ThrowParam row exists; for
                // example, with row 0 targeting a base and row 1 left at Invalid, the list sent
                // holds one entry.
                for (int i = 0; i < 2; i++)
                {
                    BaseballPlaybackDebug.DebugOverrideParam.throwParam throwParam = new BaseballPlaybackDebug.DebugOverrideParam.throwParam();

                    throwParam.throwTarget = throwParameter.GetThrowTargetBaseId(i);
                    // A row whose target is Invalid is skipped entirely, so an Invalid row 0
                    // followed by a valid row 1 still yields a list with no gap.
                    if (throwParam.throwTarget != ConstBaseballCommon.TargetBaseId.Invalid)
                    {
                        throwParam.throwResult = throwParameter.GetThrowResult(i);
                        throwParam.catchPlayer = throwParameter.GetCatchPlayerPosId(i);
                        throwParam.catchResult = throwParameter.GetCatchResult(i);
                        if (checkBoxAnimationOverride.toggle.value)
                        {
                            // Without the animation toggle, throwAnimationName keeps the default
                            // value of the new throwParam object.
                            throwParam.throwAnimationName = throwParameter.GetThrowAnimationName(i);
                        }
                        throwParamList.Add(throwParam);
                    }
                }
                BaseballPlaybackDebug.SetThrowingParameter(animationName, throwParamList);

                // Unlike the other values, the shifts are written straight into the live at-bat
                // data, which the snapshot later restores.
                baseballSceneData.FielderShift.InFielderShift = throwParameter.GetFieldingShiftInSide();
                baseballSceneData.FielderShift.OutFielderShift = throwParameter.GetFieldingShiftOutSide();
            }
            else
            {
                // This restores the snapshot only when one was taken.
                if (isSaveAtbatData)
                {
                    // The restore clears isSaveAtbatData, so the next override apply takes a new
                    // snapshot.
                    UnDoAtBatData();
                }

            }
            // A replay is requested in both branches, so the scene reruns with the applied or
            // restored values.
            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.SceneReplay, null));
        }

        /// <summary>
        /// Copies the live at-bat values into tempAtbatData, copying each throw entry field by
        /// field into a new object so the snapshot shares no entries with the live list.
        /// </summary>
        public void SaveAtBatData()
        {
            BaseballSceneAtBatData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;

            tempAtbatData.battedPositionX = baseballSceneData.BattedResultInfo.m_battedBallCatchPosition.x;
            tempAtbatData.battedPositionY = baseballSceneData.BattedResultInfo.m_battedBallCatchPosition.y;
            tempAtbatData.battedBallType = baseballSceneData.BattedResultInfo.BattedBallType;
            tempAtbatData.battedPositionId = baseballSceneData.BattedResultInfo.BattedBallPosId;
            // Speed is captured only when battedDetail exists, the same condition under which
            // UnDoAtBatData writes it back.
            if (persistentData.currentPrecompiledData.battedDetail != null) {
                tempAtbatData.battedSpeed = persistentData.currentPrecompiledData.battedDetail.kmPerHour;
            }
            if (persistentData.fieldingInformation != null)
            {
                tempAtbatData.catchAnimationName = persistentData.fieldingInformation.catchAnimationName;
            }
            // When the live list is null, throwInfoList keeps whatever the previous snapshot left,
            // which is null on the first one.
            if (baseballSceneData.fielderThrowingInfoList != null)
            {

                tempAtbatData.throwInfoList = new List<BaseballSceneFielderThrowingInfoRawData>();

                for (int i = 0; i < baseballSceneData.fielderThrowingInfoList.Count; i++)
                {
                    BaseballSceneFielderThrowingInfoRawData info = new BaseballSceneFielderThrowingInfoRawData();
                    info.m_backupPlayerPosId = baseballSceneData.fielderThrowingInfoList[i].m_backupPlayerPosId;
                    info.m_catchingResult = baseballSceneData.fielderThrowingInfoList[i].m_catchingResult;
                    info.m_catchPlayerPosId = baseballSceneData.fielderThrowingInfoList[i].m_catchPlayerPosId;
                    info.m_targetBaseId = baseballSceneData.fielderThrowingInfoList[i].m_targetBaseId;
                    info.m_throwingResult = baseballSceneData.fielderThrowingInfoList[i].m_throwingResult;
                    info.m_throwPlayerPosId = baseballSceneData.fielderThrowingInfoList[i].m_throwPlayerPosId;

                    tempAtbatData.throwInfoList.Add(info);
                }
            }
            tempAtbatData.fieldingShiftInSide = baseballSceneData.FielderShift.InFielderShift;
            tempAtbatData.fieldingShiftOutSide = baseballSceneData.FielderShift.OutFielderShift;
        }

        /// <summary>
        /// Writes the snapshot back into the live at-bat data, then clears isSaveAtbatData.
        /// </summary>
        public void UnDoAtBatData()
        {
            BaseballSceneAtBatData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
            BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;

            // Writes the fields m_battedBallType and m_battedBallPosId directly, whereas
            // SaveAtBatData read the same values through properties.
            baseballSceneData.BattedResultInfo.m_battedBallCatchPosition.x = tempAtbatData.battedPositionX;
            baseballSceneData.BattedResultInfo.m_battedBallCatchPosition.y = tempAtbatData.battedPositionY;
            baseballSceneData.BattedResultInfo.m_battedBallType = tempAtbatData.battedBallType;
            baseballSceneData.BattedResultInfo.m_battedBallPosId = tempAtbatData.battedPositionId;
            if (persistentData.currentPrecompiledData.battedDetail != null) {
                persistentData.currentPrecompiledData.battedDetail.kmPerHour = tempAtbatData.battedSpeed;
            }
            // Clear requires the live list to be non-null; its entries are then rebuilt from the
            // snapshot.
            baseballSceneData.fielderThrowingInfoList.Clear();
            if (tempAtbatData.throwInfoList != null)
            {
                for (int i = 0; i < tempAtbatData.throwInfoList.Count; i++)
                {
                    // New objects again, so the restored list shares no entries with
                    // tempAtbatData; only the six copied fields take values from the snapshot.
                    BaseballSceneFielderThrowingInfoRawData info = new BaseballSceneFielderThrowingInfoRawData();
                    info.m_backupPlayerPosId = tempAtbatData.throwInfoList[i].m_backupPlayerPosId;
                    info.m_catchingResult = tempAtbatData.throwInfoList[i].m_catchingResult;
                    info.m_catchPlayerPosId = tempAtbatData.throwInfoList[i].m_catchPlayerPosId;
                    info.m_targetBaseId = tempAtbatData.throwInfoList[i].m_targetBaseId;
                    info.m_throwingResult = tempAtbatData.throwInfoList[i].m_throwingResult;
                    info.m_throwPlayerPosId = tempAtbatData.throwInfoList[i].m_throwPlayerPosId;

                    baseballSceneData.fielderThrowingInfoList.Add(info);
                }
            }
            baseballSceneData.FielderShift.InFielderShift = tempAtbatData.fieldingShiftInSide;
            baseballSceneData.FielderShift.OutFielderShift = tempAtbatData.fieldingShiftOutSide;
            isSaveAtbatData = false;
        }

        /**
         * 閉じるボタン押下
         */
        public void OnClickButtonClose(object sendr, object args)
        {
            // Called both by the close button and by the shortcut, which passes null arguments; it
            // notifies the playback debug component when one is present, then hides the window.
            if (playBackDebug != null)
            {
                playBackDebug.OnButtonClose();
            }
            HideAll();
        }

        /// <summary>
        /// Shows all.
        /// </summary>
        public void ShowAll()
        {
            // Needs rootPanelObject and parts to be non-null, that is, both the root panel and the
            // common panel's Parts child must have been found.
            rootPanelObject.SetActive(true);
            parts.SetActive(true);
        }

        /// <summary>
        /// Hides all.
        /// </summary>
        public void HideAll()
        {
            // Has the same precondition as ShowAll and is called from the constructor right after
            // the panels and buttons are set up.
            rootPanelObject.SetActive(false);
            parts.SetActive(false);
        }
    }
}
