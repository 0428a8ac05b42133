/*
 * Drives the training top panel. It shows the level, the facility image and the free slots of the
 * ground, bullpen and indoor facilities, plus the special fielder, pitcher and encouragement
 * entries, and turns button presses into training cues. Start completes the serialized Buttons and
 * Widgets by searching the hierarchy, registers for Training-stream cues and routes every button
 * to OnClickButton. An OpenTrainingSetting cue supplies the TrainingInfo, fills the panel through
 * SetMainPanel and opens it; a MainPanelUpdate cue only refreshes it. SetMainPanel builds most
 * texts by setting shared wildcards and then fetching a text id, so each SetWildCard must come
 * before the GetText that reads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Training;


namespace Zentenix
{
    /// <summary>
    /// 練習画面
    /// </summary>
    public class TrainingTopPanel : UIElement, ICueReceiver<TrainingCue>
    {
        #region 各種パーツとか
        /// <summary>
        /// Serialized holder for the panel's labels, level caps and facility objects; Start can
        /// also fill the special secretary fields by path.
        /// </summary>
        [Serializable]
        public class TopWidgets
        {
            // ラベルたち
            public List<UILabel> TrainingLabel;
            /// <summary>
            /// SetMainPanel indexes both TrainingLabel and ButtonLabel as 0 ground, 1 bullpen and 2
            /// indoor, so each list needs at least three entries.
            /// </summary>
            public List<UILabel> ButtonLabel;

            public UILabel PitcherTrainingName;
            public UILabel EncourageTrainingName;
            public UILabel FielderTrainingName;

            /// <summary>
            /// SetMainPanel toggles the Lv caps and these objects only when a facility is still
            /// locked at the current level: the cap is shown and the object hidden.
            /// </summary>
            public GameObject PitcherLvCap;
            public GameObject EncourageLvCap;
            public GameObject PitcherObj;
            public GameObject EncourageObj;

            public UILabel PitcherLv;
            public UILabel EncourageLv;

            public UILabel TrainingLv;
            public UILabel TrainingNameLv;
            // 真ん中の設備の画像
            public UISprite CenterLogo;

            public UISprite SpecialSecretaryFielderTrainingImg;
            public UILabel SpecialSecretaryFielderTrainingMess;

            public UISprite SpecialSecretaryPitcherTrainingImg;
            public UILabel SpecialSecretaryPitcherTrainingMess;

            public UISprite SpecialSecretaryImg;
            public UILabel SpecialSecretaryMess;
        }

        /// <summary>
        /// Every button here goes to OnClickButton, which tells them apart by comparing
        /// UIButton.current against these references.
        /// </summary>
        [Serializable]
        public class ButtonGroup
        {
            // ボタンたち
            public UIButton Fielder;
            public UIButton Pitcher;
            public UIButton Encourage;
            public UIButton Main;
            public UIButton Detail;

            /// <summary>
            /// Start replaces the three special buttons with the UIButtonCustom found at fixed
            /// paths, whenever those paths exist.
            /// </summary>
            public UIButton SpecialFielderTraining;
            public UIButton SpecialPitcherTraining;
            public UIButton SpecialEncourage;

            /// <summary>
            /// Start looks this up only if it is left unassigned in the inspector.
            /// </summary>
            public UIButton Order;          // 短縮メニュー
        }

        #endregion

        #region 型定義

        private enum TrainingType
        {
            Fielder,
            Pitcher,
            Encourage,
        }

        // この数字は順番に意味を持っているので失くさない様に注意すること
        public enum SPECIAL_ENCOURAGEMENT
        {
            /// <summary>
            /// Each value's integer is the index into the path table in
            /// SpecialEncouragementExt.GetPath, so reordering or inserting values changes which
            /// object is found.
            /// </summary>
            ROOT,	                // special_encouragement.png
            SECRETARY_IMG,		    // 秘書のイメージ
            TO_ENCOURAGEMENT_BTN,	// 応援練習に飛ぶ為のボタン
            TO_ENCOURAGEMENT_LABEL	// 応援練習に飛ぶ為のボタンに付いているラベル
        }
        #endregion

        #region 定数

        /// <summary>ブルペンの開放となるレベル</summary>
        private const int BullpenAvailableLv = 2;

        /// <summary>室内練習場の開放となるレベル</summary>
        private const int IndoorAvailableLv = 5;

        #endregion

        //----------------
        public TopWidgets Widgets;
        public ButtonGroup Buttons;

        // 施設の画像を出す用
        public FacilityPrefabManager facilityPrefabManager;

        //
        // 現在の状態を正しくつかむためのデータ
        //
        public TrainingInfo Training;


        // トップバーのボタン用
        public TopBarSceneWorker topBarWorker;

        /// <summary>
        /// Built when the first cue arrives and reused afterwards.
        /// </summary>
        private Cue.CallBackTable<TrainingCue> callBackTable;

        //----------------
        void Start()
        {
            // Replaces any serialized value with the singleton instance that PutFacilityImage
            // uses.
            facilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;
            // コールバックイベントの関連付け
            this.AddCueReceiver(Cue.Stream.Training, this);

            // 特別野手練習
            {
                // Assigned only when found; otherwise the serialized value stays.
                GameObject btnObj = UnityExtention.FindChildPath(this.gameObject, "Panel_Training_Top/Special_Training_Fielder/Button_Training_Fielder");
                if (btnObj != null)
                {
                    Buttons.SpecialFielderTraining = btnObj.GetComponent<UIButtonCustom>();
                }

                // Searches under the special fielder button itself, so that button must be set by
                // now, either from the lookup above or from the inspector; otherwise this line
                // throws.
                GameObject labelObj = UnityExtention.FindChildPath(Buttons.SpecialFielderTraining.gameObject, "Label");
                if (labelObj != null)
                {
                    Widgets.SpecialSecretaryFielderTrainingMess = labelObj.GetComponent<UILabel>();
                }

                GameObject imgObj = UnityExtention.FindChildPath(this.gameObject, "Panel_Training_Top/Special_Training_Fielder/Secretary");
                // Unity's implicit bool test is false for a missing or destroyed object, matching
                // the null checks used elsewhere.
                if (imgObj)
                {
                    Widgets.SpecialSecretaryFielderTrainingImg = imgObj.GetComponent<UISprite>();
                }
            }

            // 特別投手練習
            {
                GameObject btnObj = UnityExtention.FindChildPath(this.gameObject, "Panel_Training_Top/Special_Training_Pitcher/Button_Training_Pitcher");
                if (btnObj != null)
                {
                    Buttons.SpecialPitcherTraining = btnObj.GetComponent<UIButtonCustom>();
                }

                // Same rule as for the fielder: the special pitcher button must be set before its
                // Label child is searched.
                GameObject labelObj = UnityExtention.FindChildPath(Buttons.SpecialPitcherTraining.gameObject, "Label");
                if (labelObj != null)
                {
                    Widgets.SpecialSecretaryPitcherTrainingMess = labelObj.GetComponent<UILabel>();
                }

                GameObject imgObj = UnityExtention.FindChildPath(this.gameObject, "Panel_Training_Top/Special_Training_Pitcher/Secretary");
                if (imgObj)
                {
                    Widgets.SpecialSecretaryPitcherTrainingImg = imgObj.GetComponent<UISprite>();
                }
            }

            // 応援スキル
            {
                // The paths come from GetPath and are resolved relative to this transform. Only
                // the button, the secretary image and the label are looked up, not ROOT.
                Transform btnObj = gameObject.transform.FindChild(SpecialEncouragementExt.GetPath(SPECIAL_ENCOURAGEMENT.TO_ENCOURAGEMENT_BTN));
                if (btnObj != null)
                {
                    Buttons.SpecialEncourage = btnObj.GetComponent<UIButtonCustom>();
                }

                Transform imgObj = gameObject.transform.FindChild(SpecialEncouragementExt.GetPath(SPECIAL_ENCOURAGEMENT.SECRETARY_IMG));
                if (imgObj)
                {
                    Widgets.SpecialSecretaryImg = imgObj.GetComponent<UISprite>();
                }

                Transform labelObj = gameObject.transform.FindChild(SpecialEncouragementExt.GetPath(SPECIAL_ENCOURAGEMENT.TO_ENCOURAGEMENT_LABEL));
                if (labelObj != null)
                {
                    Widgets.SpecialSecretaryMess = labelObj.GetComponent<UILabel>();
                }
            }

            // 短縮メニュー
            if (Buttons.Order == null)
            {
                GameObject btnObj = UnityExtention.FindChild(this.gameObject, "Button_Team_Organization", true);
                if (btnObj != null)
                {
                    Buttons.Order = btnObj.GetComponent<UIButtonCustom>();
                    // The shortcut menu scene is added only when the organization button is found
                    // here, not when Order was already assigned.
                    SceneManager.AddScene(ScenePattern.ShortCutMenu);
                }
            }


            // Every button, whatever its role, shares the single handler OnClickButton.
            UIButton[] buttons = { Buttons.Fielder, Buttons.Pitcher, Buttons.Encourage, Buttons.Main, Buttons.Detail,
                                   Buttons.SpecialFielderTraining,Buttons.SpecialPitcherTraining,Buttons.SpecialEncourage,
                                   Buttons.Order
            };
            UIButtonDelegater.DelegateAddAll(OnClickButton, buttons);

            topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();

            if (topBarWorker != null)
            {
                // The help button is pointed at the training page id only when a top bar worker
                // exists.
                topBarWorker.HelpButton.SetSceneId(UnifiedUrl.Id.UrlIdTraining);
            }
        }

        //------------------
        //
        // 破棄
        //
        public override void OnDestroy()
        {
            // Undoes the AddCueReceiver registration made in Start.
            this.RemoveCueReceiver(this);
            base.OnDestroy();
        }


        //-----------------------
        // 返事
        //-----------------------
        void OnReceivedCue_MainPanelUpdate(TrainingCue cue)
        {
            // Redraws from the TrainingInfo already held, so OpenTrainingSetting must have set
            // Training first.
            SetMainPanel();
        }

        public void OnReceivedCue(TrainingCue cue)
        {
            if (this.callBackTable == null)
            {
                // Only OpenTrainingSetting and MainPanelUpdate have handlers; Execute dispatches
                // each cue by its id.
                this.callBackTable = new Cue.CallBackTable<TrainingCue>
                {
                    {
                        TrainingCue.Id.OpenTrainingSetting,
                        OnReceivedCue_OpenTrainingSetting
                    },
                    {
                        TrainingCue.Id.MainPanelUpdate,
                        OnReceivedCue_MainPanelUpdate
                    }
                };
            }

            // コールバックの実行
            this.callBackTable.Execute(cue);
        }

        //
        // 練習画面を開く
        //
        private void OnReceivedCue_OpenTrainingSetting(TrainingCue cue)
        {
            if (this.Training == null)
            {
                // Only the first cue's parameter is kept, and later OpenTrainingSetting cues just
                // refresh and reopen the panel. A parameter that is not a TrainingInfo makes this
                // cast throw.
                Training = (TrainingInfo)cue.parameter;
            }

            SetMainPanel();

            SeHandler.Instance.Play(3);

            // パネルが開かれたという情報
            Open();
        }

        //
        // 施設の画像の差し替え
        //
        private void PutFacilityImage(GameObject parent,int type, int level)
        {
            // The prefab for the given type and level is attached under parent through AddChild.
            GameObject imgObj = facilityPrefabManager.GetPrefab(type, level);
            GameObject obj = this.AddChild(parent, imgObj);

            // 座標の調整       
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(obj.transform);
            // Offsets the object by the negated centre of its widget bounds so the image is
            // centred on parent. For example, a bounds centre of (10, -4) gives localPosition
            // (-10, 4, 0).
            obj.transform.localPosition = new Vector3(-b.center.x, -b.center.y, 0.0f);
        }


        //
        // メインパネルの表示のセット
        //
        private void SetMainPanel()
        {
            // 現在のレベルの表示
            Widgets.TrainingLv.text = GetText(TextId.COMM_PARAMETER_LEVEL) + this.Training.roomInfo.level;
            // The level wildcard is set before the next GetText call, following the set-then-fetch
            // order used throughout this method.
            SetWildCard(TextWildCard.SYSTEM_COMM_PARAMETER_LEVEL, this.Training.roomInfo.level.ToString());

            Widgets.TrainingNameLv.text = GetText(TextId.TRAINING_PRACTICE_FIELD_LV_WC);

            // 設備画像の表示
            UnityExtention.DestroyChildren(Widgets.CenterLogo.gameObject);
            // Old facility images are destroyed before the new one is added, so repeated refreshes
            // do not stack images.
            PutFacilityImage(Widgets.CenterLogo.gameObject, 5, this.Training.roomInfo.level);

            //-------------------------------
            // 使用できる練習施設の数を取得する
            TrainingFieldSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFieldSpec(this.Training.roomInfo.level);

            // グラウンドで練習できる人数を表示する
            {
                // Free ground slots are the spec total minus the used slots; for example, 3 minus
                // 1 gives 2. Any special fielder run forces the count to 0.
                int availableGroundNum = spec.GroundAvailableNum - this.Training.roomInfo.ground.useNum;
                if (this.Training.roomInfo.specialTrainingFielder.execNum > 0)
                {
                    availableGroundNum = 0;
                }

                // LV and LV2 feed the button text fetched just below, and LV3 feeds the effect
                // label after it.
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV, availableGroundNum.ToString());                 // 	現在練習可能数だす
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV2, spec.GroundAvailableNum.ToString());            // 	現在練習可能（以下改行）数だす
                Widgets.ButtonLabel[0].text = GetText(TextId.TRAINING_FIELDER_START_WC);
                Widgets.FielderTrainingName.text = spec.GroundName;
                // TRAINING_TRAINING_LV3 is shared by all three facilities, so each facility's
                // effect label must be fetched right after its own value is set.
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV3, this.Training.roomInfo.ground.affectedPlayerNum.ToString()); //練習中の人数確定
                Widgets.TrainingLabel[0].text = GetText(TextId.TRAINING_EFFECT_INFO_WC);
            }


            // ブルペン
            if (spec.BullpenAvailableNum > 0)
            {
                // Same slot rule for the bullpen, zeroed by any special pitcher run. This branch
                // runs only when the level's spec offers bullpen slots.
                int availableGroundNum = spec.BullpenAvailableNum - this.Training.roomInfo.bullpen.useNum;
                if (this.Training.roomInfo.specialTrainingPitcher.execNum > 0)
                {
                    availableGroundNum = 0;
                }

                SetWildCard(TextWildCard.TRAINING_PITCHER_TRAINING_LV, availableGroundNum.ToString());          // 	現在練習可能数だす
                SetWildCard(TextWildCard.TRAINING_PITCHER_TRAINING_LV2, spec.BullpenAvailableNum.ToString());               // 	現在練習可能（以下改行）数だす
                Widgets.ButtonLabel[1].text = GetText(TextId.TRAINING_PITCHER_START_WC);
                Widgets.PitcherTrainingName.text = spec.BullpenName;
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV3, this.Training.roomInfo.bullpen.affectedPlayerNum.ToString()); //練習中の人数確定
                Widgets.TrainingLabel[1].text = GetText(TextId.TRAINING_EFFECT_INFO_WC);
            }
            else
            {
                // With no bullpen slots, the panel shows the lock cap with opening level
                // BullpenAvailableLv (2) and hides the pitcher button, effect label and facility
                // object.
                SetWildCard(TextWildCard.TRAINING_FACILITY_OPEN_LV, BullpenAvailableLv.ToString());                  // 	開放レベル
                Widgets.PitcherLv.text = GetText(TextId.TRAINING_FACILITY_OPEN_WC);
                Widgets.TrainingLabel[1].gameObject.SetActive(false);

                Widgets.PitcherLvCap.SetActive(true);
                Buttons.Pitcher.gameObject.SetActive(false);
                Widgets.PitcherObj.SetActive(false);
            }

            // 室内練習場
            if (spec.IndoorAvailableNum > 0)
            {
                // Unlike the ground and bullpen counts, indoor slots are never zeroed by a special
                // run.
                int avatilableIndoorNum = spec.IndoorAvailableNum - this.Training.roomInfo.indoor.useNum;
                SetWildCard(TextWildCard.TRAINING_ENCOURAGE_TRAINING_LV, avatilableIndoorNum.ToString());      // 	現在練習可能数だす
                SetWildCard(TextWildCard.TRAINING_ENCOURAGE_TRAINING_LV2, spec.IndoorAvailableNum.ToString());           // 	現在練習可能（以下改行）数だす
                Widgets.ButtonLabel[2].text = GetText(TextId.TRAINING_CHEER_WC);
                Widgets.EncourageTrainingName.text = spec.IndoorName;
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV3, this.Training.roomInfo.indoor.affectedPlayerNum.ToString()); //練習中の人数確定
                Widgets.TrainingLabel[2].text = GetText(TextId.TRAINING_EFFECT_INFO_WC);
            }
            else
            {
                // Locked indoor practice shows opening level IndoorAvailableLv (5) and hides its
                // button, effect label and object.
                SetWildCard(TextWildCard.TRAINING_FACILITY_OPEN_LV, IndoorAvailableLv.ToString());                  // 	開放レベル
                Widgets.EncourageLv.text = GetText(TextId.TRAINING_FACILITY_OPEN_WC);
                Widgets.TrainingLabel[2].gameObject.SetActive(false);

                Widgets.EncourageLvCap.SetActive(true);
                Buttons.Encourage.gameObject.SetActive(false);
                Widgets.EncourageObj.SetActive(false);
            }

            //
            // 笑顔ビーム
            //

            // 秘書時の枠画像

            // 引数が反転しているように感じるが
            //  秘書を隠す = 秘書が笑顔ビームを使わない
            // って事なので、そのまま適用する形にした
            //
            if (Widgets.SpecialSecretaryFielderTrainingImg != null)
            {
                // Each secretary image is shown exactly when hideSecretary is false.
                NGUITools.SetActive(Widgets.SpecialSecretaryFielderTrainingImg.gameObject, !MonoBehaviourSingleton<ApplicationModel>.Instance.hideSecretary);
            }

            // 実行可能文言
            if (Widgets.SpecialSecretaryFielderTrainingMess != null)
            {
                // Remaining special fielder runs are the maximum minus those done; for example, 3
                // minus 1 gives 2. This reuses the ground wildcards after the ground label has
                // already been built.
                int availableSpecialFielderNum = this.Training.roomInfo.specialTrainingFielder.execMaxNum - this.Training.roomInfo.specialTrainingFielder.execNum;
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV, availableSpecialFielderNum.ToString());
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV2, this.Training.roomInfo.specialTrainingFielder.execMaxNum.ToString());

                Widgets.SpecialSecretaryFielderTrainingMess.text = GetText(TextId.TRAINING_SPECIAL_TRAINING);
            }

            //
            // 特訓が行われているか
            //
            if (this.Training.roomInfo.specialTrainingFielder.execNum > 0)
            {
                // ノックアップ確定！！
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV3, "9");
                // While a special fielder run is active, the ground effect label is rebuilt with
                // the literal 9 in place of the affected-player count.
                Widgets.TrainingLabel[0].text = GetText(TextId.TRAINING_EFFECT_INFO_WC);
            }


            //
            // 笑顔ビーム
            //

            //
            // 秘書時の枠画像
            //
            if (Widgets.SpecialSecretaryPitcherTrainingImg != null)
            {
                NGUITools.SetActive(Widgets.SpecialSecretaryPitcherTrainingImg.gameObject, !MonoBehaviourSingleton<ApplicationModel>.Instance.hideSecretary);
            }
            //
            // 実行可能文言
            //
            if (Widgets.SpecialSecretaryPitcherTrainingMess != null)
            {
                // Same remaining-count rule for the special pitcher, reusing the bullpen wildcards
                // after the bullpen texts were built.
                int availableSpecialPitcherNum = this.Training.roomInfo.specialTrainingPitcher.execMaxNum - this.Training.roomInfo.specialTrainingPitcher.execNum;
                SetWildCard(TextWildCard.TRAINING_PITCHER_TRAINING_LV, availableSpecialPitcherNum.ToString());
                SetWildCard(TextWildCard.TRAINING_PITCHER_TRAINING_LV2, this.Training.roomInfo.specialTrainingPitcher.execMaxNum.ToString());

                Widgets.SpecialSecretaryPitcherTrainingMess.text = GetText(TextId.TRAINING_SPECIAL_TRAINING_PITCH);
            }

            //
            // 特訓が行われているか
            //
            if (spec.BullpenAvailableNum > 0 && this.Training.roomInfo.specialTrainingPitcher.execNum > 0)
            {
                // 剛速球確定！！
                SetWildCard(TextWildCard.TRAINING_TRAINING_LV3, "11");
                // This also requires bullpen slots in the spec, the same case in which
                // TrainingLabel[1] was filled above; the literal 11 replaces the affected count.
                Widgets.TrainingLabel[1].text = GetText(TextId.TRAINING_EFFECT_INFO_WC);
            }

            // 秘書時の枠画像
            if (Widgets.SpecialSecretaryImg != null)
            {
                NGUITools.SetActive(Widgets.SpecialSecretaryImg.gameObject, !MonoBehaviourSingleton<ApplicationModel>.Instance.hideSecretary);
            }

            // 文言
            int execNum = this.Training.roomInfo.specialEncourageExecNum;
            // The encouragement text passes the remaining and maximum counts in its own dictionary
            // rather than through the shared wildcards. For example, max 3 and execNum 1 give 2
            // and 3.
            int max = this.Training.roomInfo.specialEncourageMax;
            if (Widgets.SpecialSecretaryMess != null)
            {
                Widgets.SpecialSecretaryMess.text = GetText(TextId.TRAINING_SPECIAL_CHEER_PRACTICE, new Dictionary<TextWildCard, string>()
                {
                    { TextWildCard.TRAINING_ENCOURAGE_TRAINING_LV, (max - execNum).ToString() },
                    { TextWildCard.TRAINING_ENCOURAGE_TRAINING_LV2, max.ToString() },
                });
            }
        }


        //---------------
        // ボタン
        //
        void OnClickButton()
        {
            // SE制御
            if (UIButton.current == Buttons.Main)
            {
                // Main plays a different sound from every other button.
                SeHandler.Instance.Play(1);
            }
            else
            {
                SeHandler.Instance.Play(0);
            }

            // Main posts TrainingPanelEnd and then closes this panel; every other button leaves
            // the panel open and posts a cue or opens the shortcut menu.
            if (UIButton.current == Buttons.Main)
            {
                // パネルを閉じる
                PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingPanelEnd));
                Close();
            }
            else if (UIButton.current == Buttons.Fielder)
            {
                // 野手練習に行く
                PostCue(new TrainingCue(
                    Cue.Category.UI,
                    TrainingCue.Id.FielderTrainingPanelOpen)
                .With(new object[]
                {
                    GameType.Pennant,  // ペナントレースのフラグ投げる
                    Zentenix.Training.TrainingType.FIELDER
                }));
            }
            else if (UIButton.current == Buttons.SpecialFielderTraining)
            {
                // 特別野手練習に行く
                PostCue(new TrainingCue(
                    Cue.Category.UI,
                    TrainingCue.Id.FielderTrainingPanelOpen)
                .With(new object[]
                {
                    GameType.Pennant,  // ペナントレースのフラグ投げる
                    Zentenix.Training.TrainingType.SPECIAL_FIELDER
                }));
            }
            else if (UIButton.current == Buttons.Pitcher)
            {
                // ブルペンに行く
                PostCue(new TrainingCue(
                    Cue.Category.UI,
                    TrainingCue.Id.PitcherTrainingPanelOpen)
                .With(new object[]
                {
                    GameType.Pennant,  // ペナントレースのフラグ投げる
                    Zentenix.Training.TrainingType.PITCHER
                }));
            }
            else if (UIButton.current == Buttons.SpecialPitcherTraining)
            {
                // スペシャルブルペンに行く
                PostCue(new TrainingCue(
                    Cue.Category.UI,
                    TrainingCue.Id.PitcherTrainingPanelOpen)
                .With(new object[]
                {
                    GameType.Pennant,  // ペナントレースのフラグ投げる
                    Zentenix.Training.TrainingType.SPECIAL_PITCHER
                }));
            }
            else if (UIButton.current == Buttons.Encourage || UIButton.current == Buttons.SpecialEncourage)
            {
                // 室内練習場に行く
                var type = UIButton.current == Buttons.SpecialEncourage
                    ? Zentenix.Training.TrainingType.SPECIAL_ENCOURAGE
                    : Zentenix.Training.TrainingType.ENCOURAGE;

                // Encourage and SpecialEncourage share one cue and differ only in the type inside
                // SendParam, whereas the fielder and pitcher cues carry an object array of game
                // type and training type.
                var sendParam = new TrainingEncouragementPanel.SendParam(
                    GameType.Pennant,   // ペナントレースのフラグ
                    type
                );

                PostCue(new TrainingCue(
                    Cue.Category.UI,
                    TrainingCue.Id.EncourageTrainingPanelOpen)
                .With(sendParam));
            }
            else if (UIButton.current == Buttons.Detail)
            {
                // 詳細ページに飛ぶ
                PostCue(new TrainingCue(
                    Cue.Category.UI,
                    TrainingCue.Id.TrainingDetail));
            }
            else if (UIButton.current == Buttons.Order)
            {
                // 短縮メニューを開く
                ShortcutMenuSceneWorker.OpenShortCutMenu();
            }
        }
    }
}
