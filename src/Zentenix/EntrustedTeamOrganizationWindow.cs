/*
 * Shows the settings window for entrusted (automatic) team organization and runs the organization
 * when OK is pressed. Open takes an EntrustedTarget, keeps its setting in entrustedSetting and
 * switches on the toggles that match it. The toggle handlers then write each choice back through
 * the wrapper properties. OK sets the fan team id, blocks input, shows loading and runs an
 * EntrustedTeamOrganizationExecutor. A non-null result closes the window with an EntrustedResult
 * holding before and after strengths; a null result shows a one-button failure dialog.
 */
using System;
using UnityEngine;

namespace Zentenix
{
    // =========================================================================
	// クラス(状態)定義 - 画面
	// =========================================================================
    public class EntrustedTeamOrganizationWindow : AppUIWindow
    {
        // ===================================================================== 
        // <ApplicationModelから参照されるプロパティ>
        // - 必要なもののみを参照する。
        // ===================================================================== 
        #region ApplicationModel Prop
        private EntrustedTeamOrganizationDefines.EntrustedTarget entrustedTarget;
        /// <summary>
        /// Set in Open from the target's setting; the toggle handlers change it through the
        /// properties below.
        /// </summary>
        private EntrustedTeamOrganizationDefines.EntrustedSetting entrustedSetting;

        /// <summary>
        /// These four properties only forward to fields of entrustedSetting, so each toggle handler
        /// can set its field by name.
        /// </summary>
        private EntrustedTeamOrganizationDefines.EntrustedType EntrustedType
        {
            get { return entrustedSetting.entrustedType; }
            set { entrustedSetting.entrustedType = value; }
        }
        private bool PitcherLocked
        {
            get { return entrustedSetting.pitcherLocked; }
            set { entrustedSetting.pitcherLocked = value; }
        }
        private bool ConditionChecked
        {
            get { return entrustedSetting.conditionChecked; }
            set { entrustedSetting.conditionChecked = value; }
        }
        private bool ConstraintChecked
        {
            get { return entrustedSetting.constraintChecked; }
            set { entrustedSetting.constraintChecked = value; }
        }
        #endregion	// ApplicationModel Prop

    	// =====================================================================
		// 定数
		// =====================================================================
        #region Consts
        #endregion  // Consts


        // =====================================================================
        // コンストラクタ / デストラクタ
        // =====================================================================
        #region Constructer / Destructer
	    public EntrustedTeamOrganizationWindow(AppUIControl parent, GameObject rootObject) : base(parent, rootObject, Type.None, true, true)
        {
            // Handlers are bound once here, before any Open call, so SetupWidgets only has to
            // change toggle states.
            InitializeUI();
        }

	    public override void Dispose()
	    {
	        FinalizeUI();

	        base.Dispose ();
	    }
        #endregion // Constructer / Destructer


        // =====================================================================
        // AppViewEx
        // =====================================================================
        #region AppViewEx
	    public override void Open(object args)
	    {
	        // as gives null for any other argument type; then no setting is taken and no toggle is
	        // set, but base.Open below still opens the window.
	        entrustedTarget = args as EntrustedTeamOrganizationDefines.EntrustedTarget;
	        if (entrustedTarget != null)
	        {
	            entrustedSetting = entrustedTarget.entrustedSetting;
	            // UIへの反映
	            SetupWidgets(entrustedTarget);
	        }
            // Runs after SetupWidgets, so the toggles already match the setting when the base
            // window opens.
            base.Open(args);
	    }
        #endregion  // AppViewEx

        // =====================================================================
		// 各種メソッドなど
        // =====================================================================
		#region UI
        private void InitializeUI()
        {
            // ボタン
            GetButton("Panel_AutomaticOrder/Button_OK").onClick += OnClickOK;
            // Close leaves without a result, while OK closes only after a successful organization.
            GetButton("Panel_AutomaticOrder/Button_Close").onClick += OnClickClose;

            // Toggles 1 to 5 are the recommendation group. Each handler acts only when its toggle
            // turns on (args true), so turning a toggle off changes nothing and the last toggle
            // switched on decides the type. args is cast to bool, so an event with a non-bool
            // argument throws InvalidCastException.
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Recommend/Toggle_1").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    EntrustedType = EntrustedTeamOrganizationDefines.EntrustedType.Balance;
                }
            };
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Recommend/Toggle_2").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    EntrustedType = EntrustedTeamOrganizationDefines.EntrustedType.Strength;
                }
            };
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Recommend/Toggle_3").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    EntrustedType = EntrustedTeamOrganizationDefines.EntrustedType.Batting;
                }
            };
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Recommend/Toggle_4").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    EntrustedType = EntrustedTeamOrganizationDefines.EntrustedType.Pitching;
                }
            };
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Recommend/Toggle_5").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    EntrustedType = EntrustedTeamOrganizationDefines.EntrustedType.Fan;
                }
            };
            // Toggle 6 stores pitcherLocked false and toggle 7 stores true.
            CreateAppUIToggle("Panel_AutomaticOrder/Set_StartingPitcher/Toggle_6").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    PitcherLocked = false;
                }
            };
            CreateAppUIToggle("Panel_AutomaticOrder/Set_StartingPitcher/Toggle_7").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    PitcherLocked = true;
                }
            };
            // The order is reversed from the pitcher pair: toggle 8 stores conditionChecked true
            // and toggle 9 stores false.
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Condition/Toggle_8").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    ConditionChecked = true;
                }
            };
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Condition/Toggle_9").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    ConditionChecked = false;
                }
            };
            // Toggle 10 stores constraintChecked true and toggle 11 stores false.
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Theme/Toggle_10").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    ConstraintChecked = true;
                }
            };
            CreateAppUIToggle("Panel_AutomaticOrder/Set_Theme/Toggle_11").onChange += (sender, args) =>
            {
                if ((bool)args)
                {
                    ConstraintChecked = false;
                }
            };
        }
        private void FinalizeUI()
        {

        }
        private void SetupWidgets(EntrustedTeamOrganizationDefines.EntrustedTarget param)
        {
            // Reads the target's setting directly; an EntrustedType value not listed here leaves
            // every recommendation toggle as it is.
            switch (param.entrustedSetting.entrustedType)
            {
                case EntrustedTeamOrganizationDefines.EntrustedType.Balance:
                    GetButton("Panel_AutomaticOrder/Set_Recommend/Toggle_1").SetToggleState(true);
                    break;
                case EntrustedTeamOrganizationDefines.EntrustedType.Strength:
                    GetButton("Panel_AutomaticOrder/Set_Recommend/Toggle_2").SetToggleState(true);
                    break;
                case EntrustedTeamOrganizationDefines.EntrustedType.Batting:
                    GetButton("Panel_AutomaticOrder/Set_Recommend/Toggle_3").SetToggleState(true);
                    break;
                case EntrustedTeamOrganizationDefines.EntrustedType.Pitching:
                    GetButton("Panel_AutomaticOrder/Set_Recommend/Toggle_4").SetToggleState(true);
                    break;
                case EntrustedTeamOrganizationDefines.EntrustedType.Fan:
                    GetButton("Panel_AutomaticOrder/Set_Recommend/Toggle_5").SetToggleState(true);
                    break;
            }

            // Each pair gets exactly one toggle switched on, by the same mapping the handlers in
            // InitializeUI use; for example pitcherLocked true selects Toggle_7 and false selects
            // Toggle_6.
            if (param.entrustedSetting.pitcherLocked)
            {
                GetButton("Panel_AutomaticOrder/Set_StartingPitcher/Toggle_7").SetToggleState(true);
            }
            else
            {
                GetButton("Panel_AutomaticOrder/Set_StartingPitcher/Toggle_6").SetToggleState(true);
            }
            // conditionChecked true selects Toggle_8, false selects Toggle_9.
            if (param.entrustedSetting.conditionChecked)
            {
                GetButton("Panel_AutomaticOrder/Set_Condition/Toggle_8").SetToggleState(true);
            }
            else
            {
                GetButton("Panel_AutomaticOrder/Set_Condition/Toggle_9").SetToggleState(true);
            }
            // constraintChecked true selects Toggle_10, false selects Toggle_11.
            if (param.entrustedSetting.constraintChecked)
            {
                GetButton("Panel_AutomaticOrder/Set_Theme/Toggle_10").SetToggleState(true);
            }
            else
            {
                GetButton("Panel_AutomaticOrder/Set_Theme/Toggle_11").SetToggleState(true);
            }
        }
        #endregion	// UI

        // =====================================================================
        // 各種メソッドなど
		// - ★編集するべきポイント★
        // =====================================================================
		#region Method
        /// <summary>
        /// 決定ボタンイベント
        /// おまかせ編成の成功時は結果を渡してウィンドウを閉じる。
        /// 失敗時はダイアログを開く。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnClickOK(object sender, object args)
        {
            // ファンチーム設定を更新
            if (entrustedTarget.entrustedSetting.entrustedType == EntrustedTeamOrganizationDefines.EntrustedType.Fan)
            {
                // Only the Fan type takes the fan team id from the app-wide team info; every other
                // type stores -1.
                entrustedTarget.entrustedSetting.fanTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.fanTeamId;
            }
            else
            {
                entrustedTarget.entrustedSetting.fanTeamId = -1;
            }

            // Input stays blocked and loading stays shown until onFinished runs; the callback
            // undoes both first, whatever the result.
            WindowManager.InputGuard(true);
            ProgressHelper.BeginLoading(false);
            // A new executor is made on each click, and its handler is attached before Execute so
            // the result is seen even if Execute reports it at once.
            EntrustedTeamOrganizationExecutor entrustedTeamOrganization = new EntrustedTeamOrganizationExecutor();
            entrustedTeamOrganization.onFinished += (TeamOrganizationInfo organizedTeamInfo) =>
            {
                WindowManager.InputGuard(false);
                ProgressHelper.EndLoading();
                // A null organizedTeamInfo means the organization failed.
                if (organizedTeamInfo != null)
                {
                    // 成功した場合、結果を渡して閉じる
                    EntrustedTeamOrganizationDefines.EntrustedResult result = new EntrustedTeamOrganizationDefines.EntrustedResult();
                    result.entrustedType = entrustedSetting.entrustedType;
                    // Index 0 of TotalPower is read as fielder strength and index 7 as pitcher
                    // strength, for both the current and the organized team, so both must have an
                    // entry at index 7.
                    result.fielderPrevStrength = entrustedTarget.currentTeamInfo.TotalPower[0];
                    result.pitcherPrevStrength = entrustedTarget.currentTeamInfo.TotalPower[7];
                    result.fielderPostStrength = organizedTeamInfo.TotalPower[0];
                    result.pitcherPostStrength = organizedTeamInfo.TotalPower[7];

                    result.organizedTeamInfo = organizedTeamInfo;

                    // Close is given the result so the caller receives the type, the before and
                    // after strengths and the organized team.
                    Close(result);
                }
                else
                {
                    // 失敗ダイアログを出す
                    string title = GetText(TextId.COMM_CONFIRM);
                    string message = GetText(TextId.ORGANIZATION_CANNOT_ORGANIZE);
                    string okText = GetText(TextId.COMM_OK);
                    // On failure the window stays open with the chosen settings, so the user can
                    // change them and press OK again.
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, okText, null, false, false);
                }
            };
            // The whole target is passed, including the fanTeamId set above.
            entrustedTeamOrganization.Execute(entrustedTarget);
        }
        private void OnClickClose(object sender, object args)
        {
            Close();
        }
        #endregion	// Method
    }   // class EntrustedTeamOrganizationWindow
}   // namespace Zentenix
