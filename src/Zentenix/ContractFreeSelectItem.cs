/*
 * Shows one free-agent reward entry as a mini card for either a player or a manager, plus three
 * count labels. Awake looks up the count labels by child name, then SetParameter stores the item,
 * creates or reuses the mini card under MiniCardRoot, wires its tap handlers and fills the labels.
 * A single tap on the card raises OnCancelClick with the stored item, and a double tap opens a
 * big-card scene for that player or manager. OnDestroy removes the mini card, and two request
 * helpers fetch free-agent details from the server and report a nonzero status in an error dialog.
 */
using System;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using PlayerInfo = Zentenix.ProtocolService.Param.PlayerInfo;

namespace Zentenix
{
    /// <summary>
    /// 獲得する報酬アイテム
    /// </summary>
    public class ContractFreeSelectItem : UIElement
    {
        public GameObject MiniCardRoot;
        public GameObject MiniCard;
        public UIButtonCustom CancelButton;

        // 「キャンセル」ボタンを押したときに呼ばれるコールバック(選択情報付き)
        public Action<GameObject, ContractFreeTopWindow.ContractFreeItem> OnCancelClick;

        /// <summary>
        /// Set only by SetParameter and read by OnCancel, the tap handlers and SetRewardInfo, so
        /// SetParameter must run before the card can be tapped.
        /// </summary>
        private ContractFreeTopWindow.ContractFreeItem itemInfo;
        UILabel soulNumLabel;
        UILabel hidenNumLabel;
        UILabel spSoulNumLabel;

        /// <summary>
        /// Each label is optional: if its named child is not found the field stays null and
        /// SetRewardInfo skips it.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            var obj = UnityExtention.FindChild(this.gameObject, "Label_Count_Soul", true);
            if (obj != null)
            {
                soulNumLabel = obj.GetComponent<UILabel>();
            }
            obj = UnityExtention.FindChild(this.gameObject, "Label_Count_Hiden", true);
            if (obj != null)
            {
                hidenNumLabel = obj.GetComponent<UILabel>();
            }
            obj = UnityExtention.FindChild(this.gameObject, "Label_Count_SPSoul", true);
            if (obj != null)
            {
                spSoulNumLabel = obj.GetComponent<UILabel>();
            }
        }

        void Start()
        {
            CancelButton.isEnabled = true;
            Basic.AllowInput = true;
        }
        public override void OnDestroy()
        {
            // Only the first MiniCardDrawer under the root is found and destroyed, before the base
            // teardown runs.
            var real = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if (real != null)
            {
                UnityEngine.Object.Destroy(real.gameObject);
            }
            base.OnDestroy();
        }

        void OnCancel()
        {
            // Passes this entry's game object together with the stored item, so the owner can tell
            // which entry was cancelled.
            if (OnCancelClick != null)
                OnCancelClick.Call(this.gameObject, itemInfo);
        }

        public void SetParameter(ContractFreeTopWindow.ContractFreeItem info)
        {
            itemInfo = info;

            // Reusing an existing drawer keeps repeated SetParameter calls from stacking a second
            // card under the root.
            var miniCard = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if (miniCard == null)
            {
                var obj = NGUITools.AddChild(this.MiniCardRoot, this.MiniCard);
                // Forwards drags on the card to the enclosing NGUI scroll view, so the list can
                // still scroll when a drag starts on a card.
                obj.AddComponent<UIDragScrollView>();
                miniCard = obj.GetComponent<MiniCardDrawer>();
            }

            // A non-null player picks the player branch; any other item is treated as a manager
            // card.
            if (itemInfo.player != null)
            {
                miniCard.SetPlayerInfo(itemInfo.player);
                // The handlers read the itemInfo field when they fire, not when they are created,
                // so a later SetParameter call changes what a tap opens.
                miniCard.OnDoubleClickAction = (obj) =>
                {
                    OnDoubleClickPlayerMiniCard(miniCard.gameObject, itemInfo.player);
                };
                miniCard.OnClickAction = (obj) =>
                {
                    // ミニカードタッチ
                    OnCancel();
                };
            }
            else
            {
                miniCard.SetManagerInfo(itemInfo.manager, false);
                miniCard.OnDoubleClickAction = (obj) =>
                {
                    OnDoubleClickManagerMiniCard(miniCard.gameObject, itemInfo.manager);
                };
                miniCard.OnClickAction = (obj) =>
                {
                    // ミニカードタッチ
                    OnCancel();
                };
            }

            SetRewardInfo();
        }
        public ContractFreeTopWindow.ContractFreeItem GetParameter()
        {
            return itemInfo;
        }
        void OnDoubleClickPlayerMiniCard(GameObject obj, PlayerInfo playerInfo)
        {
            // Opens the big card for the current team's id and this player in full display.
            BigCardSceneWorker.AddBigCardScene(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, playerInfo.playerId, true, Define.BigCard.BigCardDispType.Full, 0);
            SeHandler.Instance.Play(SystemSeID.Click);
        }
        void OnDoubleClickManagerMiniCard(GameObject obj, ManagerCard managerInfo)
        {
            // The manager must be handed to the scene worker before the BigCard scene is added,
            // because the manager is passed through the worker and AddScene gets an empty argument
            // list.
            var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
            worker.SetBigCardManagerInfo(managerInfo);
            SceneManager.AddScene(ScenePattern.BigCard, new object[0]);
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        void requestGetFreeAgentPlayerInfo(long playerId, Action<GetFreeAgentPlayerInfo.Response> onAction = null)  //<< フリーエージェント獲得人材情報を取得
        {
            var request = new GetFreeAgentPlayerInfo();
            request.request.playerId = playerId;
            ProtocolManager.Request(request, -1f);

            request.onReceiveResponse += (ProtocolServiceBase s) =>
             {
                 var r = s.responseObject as GetFreeAgentPlayerInfo.Response;
                 // On a nonzero status an error dialog is shown, but onAction is still called with
                 // the same response, so callers must check the status themselves.
                 if (r.status != 0)
                 {
                     MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)r.status, null, false);
                 }

                 if (onAction != null)
                 {
                     onAction(r);
                 }
             };
        }
        void requestGetFreeAgentManagerInfo(int managerId, Action<GetFreeAgentManagerInfo.Response> onAction = null)  //<< フリーエージェント人材情報取得
        {
            var request = new GetFreeAgentManagerInfo();
            request.request.managerId = managerId;
            ProtocolManager.Request(request, -1f);

            request.onReceiveResponse += (ProtocolServiceBase s) =>
            {
                // As in the player request, the error dialog does not stop onAction from being
                // called.
                var r = s.responseObject as GetFreeAgentManagerInfo.Response;
                if (r.status != 0)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)r.status, null, false);
                }

                if (onAction != null)
                {
                    onAction(r);
                }
            };
        }
        /// <summary>
        /// Writes each count as a plain decimal string, for example a soulNum of 12 becomes "12".
        /// </summary>
        private void SetRewardInfo()
        {
            if (soulNumLabel != null)
            {
                soulNumLabel.text = itemInfo.soulNum.ToString();
            }
            if (hidenNumLabel != null)
            {
                hidenNumLabel.text = itemInfo.specialMaterialNum.ToString();
            }
            if (spSoulNumLabel != null)
            {
                spSoulNumLabel.text = itemInfo.spSoulNum.ToString();
            }
        }
    }
}
