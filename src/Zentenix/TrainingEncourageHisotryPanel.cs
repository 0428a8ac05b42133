using System.Collections.Generic;
using UnityEngine;
using static Zentenix.Cue;

namespace Zentenix {
/// <summary>
/// 特訓：鼓舞リザルト
/// </summary>
public class TrainingEncourageHisotryPanel : UIElement, ICueReceiver<TrainingCue> {

    public GameObject[] HistoryAreas;

    public GameObject HistoryPrefab;

    public UIButton CloseButton;

    private CallBackTable<TrainingCue> callBackTable;

    private TrainingInfo Training;

    public List<SpecialEncouragementHistoryValue> specialArias;

    private readonly List<string> HISTORY_SPECIAL_AREAS_NAMES = new List<string>{
        "History_1",
        "History_2",
        "History_3",
        "History_4",
    };
    private readonly string HISTORY_SPECIAL_OBJ_NAMES = "TrainingHistorySpecial";
    private readonly string HISTORY_SPECIAL_ROOT = "History_Special";

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start() {
        this.AddCueReceiver(Cue.Stream.Training, this);
        EventDelegate.Add(this.CloseButton.onClick, () => {
            SeHandler.Instance.Play(SeHandler.SeType.SeMenu);
        });

        var specialHistoryParentObj = transform.FindChild(HISTORY_SPECIAL_ROOT);
        if (specialHistoryParentObj == null)
        {
            return;
        }
        foreach(string s in HISTORY_SPECIAL_AREAS_NAMES)
        {
            string objName = s + "/" + HISTORY_SPECIAL_OBJ_NAMES;
            GameObject specialHistoryObj = specialHistoryParentObj.gameObject.FindChildPath(objName);
            if(specialHistoryObj == null)
            {
                continue;
            }
            //挂载特殊鼓舞履歴脚本
            SpecialEncouragementHistoryValue specialHistoryValue = specialHistoryObj.gameObject.AddComponent<SpecialEncouragementHistoryValue>();
            if(specialHistoryValue != null)
            {
                specialArias.Add(specialHistoryValue);
            }
        }

        //group特訓アイマリ、ポイント獎不显示（現状ない），隐藏掉
        GameObject expLabel = gameObject.FindChildPath("History_Special/Label_Caption");
        if(expLabel!=null)
        {
            expLabel.SetActive(false);
        }

    }

    public override void OnDestroy() {
        this.RemoveCueReceiver(this);
        this.HistoryPrefab = null;
        base.OnDestroy();
    }

    public void OnReceivedCue(TrainingCue cue) {
        if (callBackTable == null) {
            callBackTable = new CallBackTable<TrainingCue> {
				{ TrainingCue.Id.HistoryPanelOpen, this.OnReceivedCue_HistoryPanelOpen },
				{ TrainingCue.Id.HistoryPanelSet, this.OnReceivedCue_HistoryPanelSet },
            };
        }
        callBackTable.Execute(cue);
    }

    private void OnReceivedCue_HistoryPanelSet(TrainingCue cue) {
        if (this.Training == null) {
            this.Training = (TrainingInfo)cue.parameter;
        }
        int index = 1;
        foreach (GameObject area in HistoryAreas) {
            //destroy the original object in the gap element
            foreach (Transform child in area.transform) {
                Object.Destroy(child.gameObject);
            }
            Zentenix.ProtocolService.Param.EncouragementPlayerHisotry result = this.Training.GetEncourageHisotry(index);
            while ((result != null) && (result.isRetire == 1)) //skip retire player
            {
                index++;
                result = this.Training.GetEncourageHisotry(index);
            }

            if (index > HistoryAreas.Length) //normal history player
            {
                area.SetActive(false);
            } else {
                area.SetActive(true);
                var historyObject = this.AddChild(area, this.HistoryPrefab);
                if (result != null) {
                    historyObject.GetComponent<TrainingHistoryValue>().HistoryValueSet(result);
                }
                else {
                    int level = MonoBehaviourSingleton<ApplicationModel>.Instance.GetIndoorAvailableLevel(index);
                    if (level <= this.Training.roomInfo.level) {
                        historyObject.GetComponent<TrainingHistoryValue>().SetEmpty();
                    }
                    else {
                        historyObject.GetComponent<TrainingHistoryValue>().SetLvCaption(level);
                    }
                }

                index++;
            }
        }

        int specialIndex = 0; //special history player
        if (specialArias.Count < this.Training.GetSpecialEncourageHisotryCount()) {
            specialIndex = this.Training.GetSpecialEncourageHisotryCount() - specialArias.Count;
        }

        Dictionary<long, MiniCardDrawer> specialPlayersDrawer = new Dictionary<long, MiniCardDrawer>();
        foreach (var area in specialArias) {
            var specialResult = this.Training.GetSpecialEncourageHisotry(specialIndex);
            while ((specialResult != null) && (specialResult.baseHistory.isRetire == 1)) //skip retire player
            {
                specialIndex++;
                specialResult = this.Training.GetSpecialEncourageHisotry(specialIndex);
            }

            if (specialIndex + 1 > Mathf.Max(specialArias.Count, this.Training.GetSpecialEncourageHisotryCount())) //获取不到更多数据，现在只有四个位置。已经超出返回
            {
                area.gameObject.SetActive(false);
            }
            else {
                area.gameObject.SetActive(true);
                if (specialResult == null) {
                    area.SetViewEmpty(string.Empty);
                }
                else {
                    if (specialResult.baseHistory.playerId != 0) {
                        area.SetViewResult(HistoryPrefab.GetComponent<TrainingHistoryValue>().MiniCard, specialResult);

                        if (!specialPlayersDrawer.ContainsKey(area.result.playerId)) {
                            specialPlayersDrawer.Add(area.result.playerId, area.result.cardDrawer);
                        }
                    } else {
                        area.SetViewEmpty(specialResult.execYcNum.ToString());
                    }


                    specialIndex++;
                }
            }
        }
        if (specialPlayersDrawer.Count != 0) {
            StartCoroutine(SpecialEncouragementHistoryValue.PlayersInfoSet(specialPlayersDrawer));
        }

    }

    private void OnReceivedCue_HistoryPanelOpen(TrainingCue cue) {
        this.Open(null);
    }


}

}
