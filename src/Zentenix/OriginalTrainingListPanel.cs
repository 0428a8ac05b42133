/*
 * Fills this panel's list of OriginalTrainingListItem slots from one OriginalPlayerInfomation.
 * Each slot's status comes from its player id, its index and the user's platinum flag. Screen
 * input is blocked in Start and turned back on at the end of SetParameter.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

using Zentenix.Define.Original;

using Zentenix.Define.BigCard;
namespace Zentenix
{
    // 育成中のプレイヤー表示パネル
    // ミニカード
    // 育成判定までの時間
    // スタミナ回復までの時間
    // プレイヤーパラメータ図示
    // トレーニング回復ボタン
    // スタミナ回復ボタン

    public class OriginalTrainingListPanel : UIElement
    {
        // 自身の持つトレーニング中のパネル
        public List<OriginalTrainingListItem> TrainingPlayerList;

        private Zentenix.Define.Original.OriginalPlayerInfomation originalInfo;
        //=============================================
        /*
        * 育成選手のセット
        */
        void Start()
        {
            //スクリーンタッチ禁止
            Basic.AllowInput = false;
        }

        void Update()
        {

        }

        public void SetParameter(Zentenix.Define.Original.OriginalPlayerInfomation info)
        {
            originalInfo = info;
            OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
            //マスター&スカウト選手のセット
            if (worker != null)
            {
                // Slots are matched to players by index, so TrainingPlayerList needs at least as
                // many items as trainingPlayers. Without a worker, no slot is set, but input is
                // still re-enabled.
                for ( int i = 0; i < originalInfo.trainingPlayers.Count; i++ )
                {
                    // An id above zero means training. Slot 0 with no player is NotTraining. A
                    // later slot is NotTraining when isPlatinum is above zero and PlatinumLock
                    // otherwise.
                    if ( originalInfo.trainingPlayers[i].playerInfo.originalPlayerId > 0 )
                    {
                        TrainingPlayerList[i].SetOriginalPlayer(i, OriginalTrainingListItem.ItemStatus.TrainingNow, originalInfo.trainingPlayers[i], originalInfo.trainingTicketNum, originalInfo.staminaTicketNum);
                    }
                    else if ( i > 0)
                    {
                        if ( MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum > 0 )
                        {
                            TrainingPlayerList[i].SetOriginalPlayer(i, OriginalTrainingListItem.ItemStatus.NotTraining, null, 0, 0);
                        }
                        else
                        {
                            TrainingPlayerList[i].SetOriginalPlayer(i, OriginalTrainingListItem.ItemStatus.PlatinumLock, null, 0, 0);
                        }

                    }
                    else
                    {
                        TrainingPlayerList[i].SetOriginalPlayer(i, OriginalTrainingListItem.ItemStatus.NotTraining, null, 0, 0);
                    }
                }
            }

            //スクリーンタッチ有効化
            Basic.AllowInput = true;
        }
    }
}
