/*
 * Shows the training-field detail window when a TrainingDetailOpen cue arrives with the team
 * facility response. It writes the field level, fills the batter, pitcher and indoor practice
 * counts from the spec for that level, and rebuilds the scroll list of preparation-condition
 * icons. It then replaces the centre facility image and opens the window after a short delay.
 * OnClickButton closes the window and posts a hometown cue only for the hometown button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    public class TrainingDetailPanel : UIElement, ICueReceiver<TrainingCue>
    {
        [Serializable]
        public class TrainingCollection
        {
            public UILabel Level;
            public UILabel GroundNum;
            public UILabel BullpenNum;
            public UILabel IndoorNum;
            public UISprite centerLogo;
        }
        public TrainingCollection collection;
        public UIScrollView Scroll;
        public GameObject IconPrefab;

        public FacilityPrefabManager facilityPrefabManager;

        /// <summary>
        /// Built on the first cue; only TrainingDetailOpen is handled.
        /// </summary>
        Cue.CallBackTable<TrainingCue> callBackTable;

        int level;

        /// <summary>
        /// 練習のキューを受ける
        /// </summary>
        /// <param name="cue"></param>
        public void OnReceivedCue(TrainingCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<TrainingCue>
                {
                    { TrainingCue.Id.TrainingDetailOpen, OnReceivedCue_TrainingDetailOpen },
                };
            }
            callBackTable.Execute(cue);
        }

        /// <summary>
        /// スタート
        /// </summary>
        void Start()
        {
            // The facility prefab manager is fetched before registering for cues, so it is ready
            // when PutFacilityImage runs.
            facilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;

            AddCueReceiver(Cue.Stream.Training, this);
        }

        /// <summary>
        /// オンデストロイ
        /// </summary>
        public override void OnDestroy()
        {
            RemoveCueReceiver(this);
            IconPrefab = null;

            base.OnDestroy();
        }

        /// <summary>
        /// 練習詳細画面を開く
        /// </summary>
        /// <param name="cue"></param>
        public void OnReceivedCue_TrainingDetailOpen(TrainingCue cue)
        {
            // The cue parameter must be a GetPreparationTeamfacility.Response; the cast throws
            // otherwise.
            Zentenix.ProtocolService.GetPreparationTeamfacility.Response preparationTeamfacility =
                (Zentenix.ProtocolService.GetPreparationTeamfacility.Response)cue.parameter;

            level = preparationTeamfacility.level;

            collection.Level.text = GetText(TextId.TRAINING_PRACTICE_FIELD) + GetText(TextId.COMM_COLON) +
                            GetText(TextId.COMM_PARAMETER_LEVEL) + level.ToString();

            // The spec for the response's level supplies the three counts shown below.
            TrainingFieldSpec spec =
                MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFieldSpec(level);

            // バッターパレット数
            SetWildCard(TextWildCard.LEVEL, spec.GroundAvailableNum.ToString());
            // SetWildCard must come right before each GetText, because LEVEL is reused for all
            // three counts. GroundNum is always filled, even when its count is zero.
            collection.GroundNum.text = GetText(TextId.TRAINING_BATTER_PRACTICE_NUM_WC);

            // ピッチャーパレット数
            if (spec.BullpenAvailableNum > 0)
            {
                // A bullpen or indoor count of zero or less blanks its label instead.
                SetWildCard(TextWildCard.LEVEL, spec.BullpenAvailableNum.ToString());
                collection.BullpenNum.text = GetText(TextId.TRAINING_PITCHER_PRACTICE_NUM_WC);
            }
            else
            {
                collection.BullpenNum.text = string.Empty;
            }

            // フィールド内応援(室内練習場)パレット数
            if (spec.IndoorAvailableNum > 0)
            {
                SetWildCard(TextWildCard.LEVEL, spec.IndoorAvailableNum.ToString());
                collection.IndoorNum.text = GetText(TextId.TRAINING_PLAYER_CHEER_NUM_WC);
            }
            else
            {
                collection.IndoorNum.text = string.Empty;
            }

            //子の削除
            foreach(Transform tr in Scroll.transform)
            {
                // Old icons are destroyed before new ones are added; Unity defers Destroy until
                // the end of the frame.
                GameObject.Destroy(tr.gameObject);
            }

            List<GameObject> lst = new List<GameObject>();
            //コレクション
            foreach (Zentenix.ProtocolService.Param.PreparationCondition preparationCondition in preparationTeamfacility.conditions)
            {
                //アイコンのセット
                GameObject newObj = AddChild(Scroll.gameObject, IconPrefab);
                lst.Add(newObj);
                LevelUpIconValue levelUpIconValue = newObj.GetComponent<LevelUpIconValue>();
                // An isComplete value of 1 turns the icon off. Any other value sets the icon,
                // adding a checkmark first when ItemRetrieveCheck passes.
                if (preparationCondition.isComplete == 1)
                {
                    //達成したアイコンはOFFにする
                    levelUpIconValue.IconValueOff(preparationCondition.conditionId);
                }
                else
                {
                    if (LevelUpMainPanel.ItemRetrieveCheck(preparationCondition.conditionId))
                    {
                        //道具があるかのチェックマーク
                        levelUpIconValue.CheckmarkSet();
                    }
                    //アイコンの設定
                    levelUpIconValue.IconValueSet(preparationCondition.conditionId);
                }
            }
            // The grid is enabled only after all icons exist.
            Scroll.gameObject.GetComponent<UIGrid>().enabled = true;

            //センター
            UnityExtention.DestroyChildren(collection.centerLogo.gameObject);
            // The centre image is replaced rather than added to: the old children are destroyed
            // before the prefab for facility type 5 at the response level is placed.
            PutFacilityImage(collection.centerLogo.gameObject, 5, preparationTeamfacility.level);

            StartCoroutine(WindowOpen());

        }

        private IEnumerator WindowOpen()
        {
            yield return new WaitForSeconds(0.2f);
            SeHandler.Instance.Play(SeInfo.SE_WINDOW);
            Open();
        }
        
        /// <summary>
        /// ボタンがおされた
        /// </summary>
        public void OnClickButton()
        {
            //ホームにタウン設定ボタン
            if (UIButton.current.name == "Button_Hometown")
            {
                SeHandler.Instance.Play(SeInfo.SE_SELECT);
                PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.HomeTownButton));
            }
            else
            {
                SeHandler.Instance.Play(SeInfo.SE_CANCEL1);
            }

            // Both paths close the window; only the button named Button_Hometown posts
            // HomeTownButton.
            Close();
        }

        /// <summary>
        /// 施設画像を張り付ける
        /// </summary>
        /// <param name="parent">張り付く親</param>
        /// <param name="type">施設タイプ</param>
        /// <param name="level">レベル</param>
        void PutFacilityImage(GameObject parent, int type, int level)
        {
            GameObject prefab = facilityPrefabManager.GetPrefab(type, level);
            
            //子追加
            GameObject newObj = AddChild(parent, prefab);
            //座標修正
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(newObj.transform);
            // The position is offset by the negative bounds centre, so the widget is centred on
            // the parent. For example, a bounds centre of (10, -4) gives a localPosition of (-10,
            // 4, 0).
            newObj.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0);
            //深度を手前にする
            int childCount = newObj.transform.childCount;
            if (childCount <= 0) { return; }
            for (int i = 0; i < childCount; i++)
            {
                Transform tr = newObj.transform.GetChild(i);
                // Each direct child must carry a UISprite. Only direct children get depth 3;
                // deeper descendants keep their own depth.
                tr.gameObject.GetComponent<UISprite>().depth = 3;
            }
        }
    }
}
