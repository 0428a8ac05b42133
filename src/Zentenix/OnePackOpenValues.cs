/*
 * Drives the pack-opening view. It picks or loads the pack image shown on packSprite, fills the
 * result message sprites, and instantiates player, manager or plain card prefabs under cardParent.
 * CoLoadPackAsset loads an atlas through AtlasManager and keeps it in the at field, and OnDestroy
 * unloads that same atlas, so the field links loading and release. The click handlers do no work
 * themselves; they only set skipButtonClick or resultState, which other code reads through these
 * public fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService.Param;
using Zentenix.Scout;

namespace Zentenix
{
    /// <summary>
    /// SC025パック開封イベント
    /// SC02501-1 ガチャ排出パック画面
    /// </summary>
    public class OnePackOpenValues : MonoBehaviourExtends
    {
        public List<Animator> animatorTargets;
        public List<UISprite> resultMassage;
        public SpriteStocker scoutMessageStocker;
        public UISprite packSprite;
        public GameObject cardParent;
        public SpriteStocker packStocker;
        public GameObject getObj;
        public GameObject skipButton;
        public ScoutResultState resultState;
        ScoutDefines scoutDefines;
        /// <summary>
        /// Holds the atlas loaded by CoLoadPackAsset. While it is non-null, OnDestroy still has to
        /// unload it by name.
        /// </summary>
        private UIAtlas at;

        /// <summary>
        /// パックを選択した場合スキップ可能フラグ
        /// </summary>
        public bool skipButtonClick;
        
        /// <summary>
        /// Only the atlas held in the field is unloaded here. CoLoadPackAsset stores the atlas
        /// it loads in this field.
        /// </summary>
        public void OnDestroy()
        {
            if (at!=null)
            {
                AtlasManager.Instance.UnLoad(at.name);
                // Clearing the field means a repeat call finds nothing to unload.
                this.at=null;
            }
        }

        /// <summary>
        /// アニメーション差し替え
        /// </summary>
        /// <param name="type"></param>
        public void FixPackView(ScoutPackType type)
        {
            if (scoutDefines == null)
            {
                scoutDefines = new ScoutDefines();
            }

            // LocationList is indexed from zero while the pack type starts at one, so the type is
            // shifted down by one. A type past the list length falls back to entry 0. For example,
            // with 3 locations, type 2 gives index 1 and type 5 gives index 0.
            int typeInt = (int)type > packStocker.LocationList.Count ? 0 : (int)type - 1;
            SpriteLocation location = packStocker.GetSpriteLocation(typeInt);
            packSprite.atlas = location.Atlas;
            packSprite.spriteName = location.SpriteName;
        }

        /// <summary>
        /// Coroutine that takes the atlas and sprite name from the spec, or the default normal
        /// random pack when the spec is null. If the requested atlas is not available after
        /// loading, it retries once with the default pair. The caller must run it with
        /// StartCoroutine and wait for it to finish before relying on packSprite.
        /// </summary>
        public IEnumerator CoLoadPackAsset(ScoutPackImageSpec scoutPackImageSpec)
        {
            // Reset so that the field reflects only the result of this load.
            at = null;
            string atName = string.Empty;
            string packName = string.Empty;

            if (scoutPackImageSpec != null)
            {
                atName = scoutPackImageSpec.AtlasImage;
                packName = scoutPackImageSpec.PackImage;
                Debug.Log("OnePackOpenValues packName : " + packName);
            }
            else
            {
                atName = "UIAtlas_Pack_Normal_Random";
                packName = "UIParts_pack_normal_random";
                Debug.Log("OnePackOpenValues packName : default");
            }

            yield return AtlasManager.Instance.Load(atName);
            at = AtlasManager.Instance.GetLoadedAtlas(atName);
            
            // The atlas name and sprite name are replaced together, so the sprite is always looked
            // up in the atlas it belongs to.
            if (at == null)
            {
                Debug.LogError("OnePackOpenValues atName : " + atName + " is null");
                atName = "UIAtlas_Pack_Normal_Random";
                packName = "UIParts_pack_normal_random";
                Debug.Log("OnePackOpenValues packName : default");
                yield return AtlasManager.Instance.Load(atName);
                at = AtlasManager.Instance.GetLoadedAtlas(atName);
            }

            if (at == null)
            {
                Debug.LogError("OnePackOpenValues atName : " + atName + " is null");
            }

            // Assigned even when both loads failed; the atlas is then null and only the error log
            // records it.
            packSprite.atlas = at;
            packSprite.spriteName = packName;
        }

        /// <summary>
        /// Type 0 copies the stocker's sprite locations onto the message sprites and skips entries
        /// whose location is null. Any other type hides getObj instead.
        /// </summary>
        public void SetResultMassage(int type)
        {
            int i = 0;
            if (type == 0)
            {
                foreach (UISprite sprite in resultMassage)
                {
                    if (scoutMessageStocker.GetSpriteLocation(i) == null)
                    {
                        continue;
                    }

                    SpriteLocation.SetSprite(sprite, scoutMessageStocker.GetSpriteLocation(i));
                }
            }
            else
            {
                getObj.SetActive(false);
            }
        }

        /// <summary>
        /// プレイヤーカードを設定
        /// </summary>
        /// <param name="go"></param>
        /// <param name="playerInfo"></param>
        /// <param name="bigCardTexture"></param>
        /// <param name="onAction"></param>
        public void SetPlayerCard(GameObject go, PlayerInfo playerInfo, Texture2D bigCardTexture , System.Action<BigCardValues> onAction)
        {
            var playerInfoExtends = new PlayerInfoExtends();
            playerInfoExtends.playerInfo = playerInfo;

            // AddChild instantiates the prefab under cardParent, so the new card takes that
            // parent's layer and layout.
            GameObject obj = NGUITools.AddChild(cardParent, go);
            BigCardValues bigCardValues = obj.GetComponent<BigCardValues>();
            // プレイヤーのカード画像を差し替える
            bigCardValues.SetPlayerImage(bigCardTexture);
            // プレイヤーのカードに情報をセットする
            bigCardValues.SetViewData(playerInfoExtends, null, BigCardDispType.Full);
            bigCardValues.RemainingLabelHide();
            // The callback receives the filled card, so the caller can keep or animate it after
            // setup.
            if(onAction != null)
            {
                onAction.Invoke(bigCardValues);
            }
        }

        /// <summary>
        /// マネージャーカードを設定
        /// </summary>
        /// <param name="go"></param>
        /// <param name="info"></param>
        /// <param name="bigCardTexture"></param>
        /// <param name="onAction"></param>
        public void SetPlayerCard(GameObject go, HitManagerInfo info, Texture2D bigCardTexture, System.Action<BigManagerCardValues> onAction)
        {
            // The manager card data is built from the manager id alone; no other field of info is
            // read.
            var managerInfoExtends = new ManagerCard();
            managerInfoExtends.BaseManagerCard(info.managerId);

            GameObject obj = NGUITools.AddChild(cardParent, go);
            BigManagerCardValues bigManagerCardValues = obj.GetComponent<BigManagerCardValues>();
            // プレイヤーのカード画像を差し替える
            bigManagerCardValues.SetManagerImage(bigCardTexture);
            // プレイヤーのカードに情報をセットする
            bigManagerCardValues.SetViewData(managerInfoExtends, BigCardDispType.Full);
            bigManagerCardValues.RemainingLabelHide();
            if (onAction != null)
            {
                onAction.Invoke(bigManagerCardValues);
            }
        }

        /// <summary>
        /// This overload only instantiates the prefab under cardParent and returns it, leaving all
        /// data setup to the caller.
        /// </summary>
        public GameObject SetPlayerCard(GameObject go )
        {
            return NGUITools.AddChild(cardParent, go);
        }

        /// <summary>
        /// スキップボタンクリック時
        /// </summary>
        public void OnClickSkipButton()
        {
            skipButtonClick = true;
        }

        /// <summary>
        /// 画面クリック
        /// </summary>
        public void OnClickWindow()
        {
            // A click skips the animation unless the state has already moved on to Next, so a late
            // click cannot pull the flow back.
            if (resultState != ScoutResultState.Next)
            {
                resultState = ScoutResultState.Skip;
            }
        }
    }
}
