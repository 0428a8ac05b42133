/*
 * Dialog that lets the player pick one of up to three card images for an original player and, on
 * confirm, saves the choice to the server and rebuilds the big card preview. SetParameter filters
 * the image specs by position and pitching form. It puts the current image first, adds up to two
 * others in ascending Priority, and picks each sprite by left or right hand. The radio buttons
 * only store an index in selectImage. OnDecide compares that entry with the current image and
 * either sends the change and reloads the card or simply closes. SetParameter must run before
 * OnDecide, because it fills playerInfo and cardImageList.
 */
using UnityEngine;
using Zentenix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Original;
using Zentenix.Define.Player;
using Zentenix.Define.BigCard;

namespace Zentenix
{
    public class OriginalCardImageChangeDialog : UIElement
    {
        public GameObject BigCard;
        public Camera CardCamera;
        public SpriteStocker ImageStocker;
        public List<UISprite> CardImageList;
        public List<UIButtonCustom> SelectButtons;
        public UIButtonCustom DecideButton;

        OriginalPlayerInfo playerInfo;
        List<OriginalPlayerImageSpec> cardImageList;

        /// <summary>
        /// Index into cardImageList; it can point past the end when fewer than three images were
        /// found, which OnDecide checks.
        /// </summary>
        int selectImage;


        /// <summary>
        /// Values are compared with OriginalPlayerImageSpec.Condition; no filter in SetParameter
        /// removes images with None.
        /// </summary>
        enum CardImageCondition
        {
            None = 0,
            Catcher = 1,
            OverThrow = 2,
            ThreeQuarter = 3,
            Sidearm = 4,
            Submarine = 5,
        }

        void Start()
        {
            EventDelegate.Add(DecideButton.onClick, OnDecide);
            EventDelegate.Add(SelectButtons[0].onClick, OnSelect1);
            EventDelegate.Add(SelectButtons[1].onClick, OnSelect2);
            EventDelegate.Add(SelectButtons[2].onClick, OnSelect3);
            Basic.AllowInput = true;
        }

        /// <summary>
        /// Waits for the tween on the given object, then hides the whole dialog.
        /// </summary>
        IEnumerator PanelClose(GameObject obj)
        {
            yield return StartCoroutine(CoActionTween(obj));

            NGUITools.SetActive(this.gameObject, false);

            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// OKボタンが押された時
        /// </summary>
        void OnDecide()
        {
            SeHandler.Instance.Play(SystemSeID.Click);

            // An index past the list or an unchanged image only closes the dialog, e.g.
            // selectImage 2 with two entries, or the current image still selected.
            if(selectImage < cardImageList.Count && playerInfo.cardImageId != cardImageList[selectImage].ImageId)
            {
                // The new id is stored on playerInfo first because RequestSetOriginalPlayerImage
                // reads it from there.
                playerInfo.cardImageId = cardImageList[selectImage].ImageId;
                StartCoroutine(ChangeCardImage());

                OriginalPlayerInfoEx player = new OriginalPlayerInfoEx(playerInfo);
                player.playerImageStocker = ImageStocker;
                // Runs beside ChangeCardImage, so the card reload does not wait for the server
                // response.
                StartCoroutine(UpdateCardImage(player));
            }
            else
            {
                StartCoroutine(PanelClose(DecideButton.gameObject));
            }
        }

        /// <summary>
        /// ラジオボタン押した時
        /// </summary>
        void OnSelect1()
        {
            selectImage = 0;
            SeHandler.Instance.Play(SystemSeID.Click);
        }
        void OnSelect2()
        {
            selectImage = 1;
            SeHandler.Instance.Play(SystemSeID.Click);
        }
        void OnSelect3()
        {
            selectImage = 2;
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        /// <summary>
        /// データのセッティング
        /// </summary>
        public void SetParameter(OriginalPlayerInfo player)
        {
            this.playerInfo = player;

            //取得している選手タイプに合わせて画像リストを立てる．
            bool bPitcher = OriginalDefines.isPitcher((MainPositionType)playerInfo.mainPosition);
            // mainPosition 4 is treated as two-way; the image type is 2 for pitchers and 1
            // otherwise.
            bool bTwoWay = playerInfo.mainPosition == 4;

            List<OriginalPlayerImageSpec> list
                =  ApplicationModel.Instance.GetOriginalPlayerImagesByType(bPitcher ? 2 : 1);
            if (!bPitcher)//野手だったら
            {
                // Fielders lose catcher images unless they are two-way.
                if(!bTwoWay)//二刀流じゃない場合、キャッチャーイメージ削除
                list.RemoveAll(x => x.Condition == (int)CardImageCondition.Catcher);
            }
            else//ピッチャーだったら
            {
                //格好にあわせてフォーム削除
                if(playerInfo.pitchingForm != 1)
                    list.RemoveAll(x => x.Condition == (int)CardImageCondition.OverThrow);
                // Each form image stays only when it matches pitchingForm, e.g. pitchingForm 3
                // keeps Sidearm and None images and drops OverThrow, ThreeQuarter and Submarine.
                if (playerInfo.pitchingForm != 2)
                    list.RemoveAll(x => x.Condition == (int)CardImageCondition.ThreeQuarter);
                if (playerInfo.pitchingForm != 3)
                    list.RemoveAll(x => x.Condition == (int)CardImageCondition.Sidearm);
                if (playerInfo.pitchingForm != 4)
                    list.RemoveAll(x => x.Condition == (int)CardImageCondition.Submarine);
            }

            

            // Selection goes back to the first button, which holds the current image whenever it
            // was found.
            selectImage = 0;
            SelectButtons[0].gameObject.GetComponent<UIToggle>().Set(true);

            cardImageList = new List<OriginalPlayerImageSpec>();

            // Moves the current image to the front; the break right after Remove stops the loop
            // from continuing over the changed list.
            foreach (var ite in list)
            {
                if(ite.ImageId == playerInfo.cardImageId)
                {
                    cardImageList.Add(ite);
                    list.Remove(ite);
                    break;
                }
            }

            list = list.OrderBy(x => x.Priority).ToList();
            // At most two more images are taken from the lowest Priority values, e.g. five left
            // gives the current image plus two; without a current match the dialog offers only
            // two.
            var count = Math.Min(list.Count,2);
            foreach (var ite in list.GetRange(0, count))
            {
                cardImageList.Add(ite);
            }

            for (int i = 0; i < cardImageList.Count; i++)
            {
                // Images beyond the number of sprite slots are left out.
                if (i >= CardImageList.Count) break;
                // Pitchers and a two-way player's catcher images follow the throwing hand, all
                // others the batting hand; a value above 0 picks the Left sprite name.
                if(bPitcher||(bTwoWay && cardImageList[i].Condition == (int)CardImageCondition.Catcher))
                {
                    CardImageList[i].spriteName = 
                        playerInfo.thowingType > 0 ? cardImageList[i].LeftCardNameLeft : cardImageList[i].RightCardName;
                }
                else
                {
                    CardImageList[i].spriteName =
                        playerInfo.battingType > 0 ? cardImageList[i].LeftCardNameLeft : cardImageList[i].RightCardName;
                }
            }
        }

        /// <summary>
        /// Sends the image change and yields each frame until the callback fires; the callback also
        /// runs on an error status, so the loop always ends once a response arrives.
        /// </summary>
        IEnumerator ChangeCardImage()
        {
            var isLoaded = false;
            RequestSetOriginalPlayerImage((response) =>
            {
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }
        }

        void RequestSetOriginalPlayerImage(Action<SetOriginalPlayerImage.Response> onAction)
        {
            var request = new SetOriginalPlayerImage();
            request.request.originalPlayerId = playerInfo.originalPlayerId;
            request.request.cardImageId = playerInfo.cardImageId;
            ProtocolManager.Request(request);
            request.onReceiveResponse += (s) =>
            {
                var response = s.responseObject as SetOriginalPlayerImage.Response;

                // A nonzero status shows the error dialog, but onAction is still called so the
                // waiting coroutine can finish.
                if (response.status != 0)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                       (Zentenix.Define.ErrorCode.StatusCode)response.status, null, false);
                }
                
                if (onAction != null) onAction(response);
            };
        }


        /// <summary>
        /// Replaces the big card preview with one built for the new image: destroys the old card,
        /// loads assets, builds a new card under BigCard for CardCamera, fills it, refreshes
        /// development info and closes the dialog.
        /// </summary>
        IEnumerator UpdateCardImage(OriginalPlayerInfoEx playerEx)
        {
            //既存のカードを破棄
            {
                var value = BigCard.GetComponentInChildren<BigCardValues>();
                Destroy(value.gameObject);
            }

            var loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, playerEx);
            yield return loader.LoadAsset();

            var cardParent = loader.CreateBigCard(BigCard, CardCamera);
            // The new card takes BigCard's layer so it matches its parent.
            NGUITools.SetLayer(cardParent, BigCard.layer);

            BigCardValues condition = cardParent.GetComponent<BigCardValues>();

            //シーンで画像を保持しているものに、新しく作ってロードした画像情報を渡す
            condition.SetAssets(loader);

            //既存した選手データと名前をセット
            condition.SetViewData(playerEx, playerEx.playerSpec, BigCardDispType.Full, false);
            condition.RemainingLabelHide();

            //育成情報再読み込み
            OriginalSceneWorker originalSceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            // The refresh is skipped when no OriginalSceneWorker is found.
            if (originalSceneWorker != null)
            {
                yield return StartCoroutine(originalSceneWorker.RefleshOriginalPlayerDevelopmentInfo());
            }

            //終了
            StartCoroutine(PanelClose(DecideButton.gameObject));
        }
    }
}
