/*
 * Fills the scout result window with mini cards for the hits of a scout. It merges duplicate hits
 * into one card with a count, marks new arrivals and power-ups, and can split the receive-box view
 * into pages of ten. SetMiniCard builds a single page from scratch, while
 * SetPresentRecieveMiniCard stores every page in hitPlayerListDictionary and shows one of them.
 * The page buttons step currentPageIndex in OnClick and report it through onPageChanged, and
 * ChangeMiniCard redraws a stored page from that dictionary. When a card list holds a single card,
 * OnCardSet loads a large card in a coroutine through CoLoadBigCardTexture and moves the buttons;
 * the result buttons only record the pressed choice in tenMiniCardResultState, and SetButtonActive
 * can block them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// スカウト結果 10連返却画面の更新用処理
    /// </summary>
    public class TenPackMiniResultWindow : MonoBehaviourExtends
    {
        /// <summary>
        /// Slots per layout and cards per page. miniCardLists is indexed by card count minus one,
        /// so index MaxNum - 1 is the ten-card layout, which is active by default and is hidden
        /// before another layout is chosen.
        /// </summary>
        private const int MaxNum = 10;

        /// <summary>
        /// Inspector-serialized references for one result slot: the parent the mini card hangs
        /// under, plus its level-up, new-face and count indicators.
        /// </summary>
        [System.Serializable]
        public class MiniCardResult
        {
            public GameObject parent;
            public PropertyReference levelUp;
            public PropertyReference newFace;
            public PropertyReference getNum;
        }

        /// <summary>
        /// One merged mini card. The Set methods fill exactly one of playerInfo or managerInfo.
        /// count is how many hits were merged into it, newComer is 1 when the new-face mark should
        /// show and 0 otherwise, and cost (players only) is the first sort key.
        /// </summary>
        public class CardParam
        {
            public int cost;
            public int newComer;
            public int count;
            public ProtocolService.Param.HitPlayerInfo playerInfo;
            public ProtocolService.Param.HitManagerInfo managerInfo;
        }

        //UIオブジェクト
        public List<GameObject> newFaseButtonsList;
        /// <summary>
        /// Shown in place of newFaseButtonsList by RouletteButtonSet.
        /// </summary>
        public List<GameObject> roulettesButtonsList;

        /// <summary>
        /// Prefab cloned under a slot's parent to build each mini card.
        /// </summary>
        public GameObject miniCard;

        public UILabel oneMoreLabel;
        public UIButton oneMoreButton;

        public UIButton presentReturnButton;

        public UIButton onePackPresentReturnButton;
        /// <summary>
        /// OnCardSet adds a click handler to this button that opens the large view of the single
        /// card through the caller's callback.
        /// </summary>
        public UIButton onePackPresentDetailButton;

        /// <summary>
        /// Gate checked only by OnClickTenPackMiniButton; the page buttons handled in OnClick
        /// ignore it.
        /// </summary>
        private bool buttonEnabled = true;

        public UIPlayTween tween;
        //大型表示カード用アニメーションルート
        public GameObject OneCardArea;
        //大型表示カードオブジェクト
        public GameObject BigCard;

        public List<ScoutResultMiniCardItems> miniCardLists;
        /// <summary>
        /// Set by OnCardSet when a single-card view is built and not cleared in this class;
        /// RouletteButtonSet reads it to lower the roulette buttons.
        /// </summary>
        bool oneCard = false;

        //押されたスカウト結果ボタンの
        public Zentenix.Scout.ScoutResultState tenMiniCardResultState;
        /// <summary>
        /// Used by OnCardSet to flash the parameters of a powered-up player on the large card.
        /// </summary>
        public PlayerParameterFlashing flashing;
        /// <summary>
        /// 全ページ数
        /// </summary>
        public int pageCount;
        /// <summary>
        /// 現在のページ番号
        /// </summary>
        private int currentPageIndex;
        /// <summary>
        /// 全員も受け取るボタンを纏めているオブジェクト
        /// </summary>
        private GameObject setButtonReciveAll;
        /// <summary>
        /// ページ切り替えボタン「back」
        /// </summary>
        private UIButton buttonMiniCardBack;
        /// <summary>
        /// ページ切り替えボタン「next」
        /// </summary>
        private UIButton buttonMiniCardNext;

        /// <summary>
        /// Found by ActiveMiniCardPageButton and written by SetTextPresentRecieveAllPage, so the
        /// lookup must run before the text is set.
        /// </summary>
        private UILabel miniCardPageLabel;
        /// <summary>
        /// 見つかったプレイヤー数
        /// </summary>
        public int miniCardTotal;

        /// <summary>
        /// Running total of cards on the pages up to and including the current one; see
        /// SetTextPresentRecieveAllPage.
        /// </summary>
        private int miniCardShow;

        /// <summary>
        /// OnClick invokes this with the new page index and no null check, so it must be assigned
        /// before the page buttons are pressed.
        /// </summary>
        public System.Action<int> onPageChanged;

        /// <summary>
        /// Layout currently being filled. Each Set and Change method points it at
        /// miniCardLists[count - 1] for the number of cards shown.
        /// </summary>
        public ScoutResultMiniCardItems miniCardItems;

        /// <summary>
        /// Camera passed to the big card loader. It is overwritten by each Set or Change call and
        /// read by OnCardSet.
        /// </summary>
        public Camera scoutSceneCamera;

        /// <summary>
        /// Maps a page index to the merged cards on that page. SetPresentRecieveMiniCard fills it,
        /// and ChangeMiniCard and the page label read it.
        /// </summary>
        private Dictionary<int, List<CardParam>> hitPlayerListDictionary = new Dictionary<int, List<CardParam>>();

        /// <summary>
        /// Drops the references to the prefab and the big card object when the window is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            BigCard = null;
            miniCard = null;
        }

        // Use this for initialization
        private void Start()
        {
        }

        /// <summary>
        /// クリック時コールバック
        /// </summary>
        private void OnClick()
        {
            // Handles only the two page buttons that ActiveMiniCardPageButton registers; any other
            // button name falls through without effect.
            string buttonName = UIButton.current.name;
            switch (buttonName)
            {
                case "Button_Page_Next":
                    // Wraps past the last page back to the first. With pageCount 3, Next from
                    // index 2 gives 3, which resets to 0.
                    currentPageIndex++;
                    if (currentPageIndex >= pageCount)
                    {
                        currentPageIndex = 0;
                    }
                    onPageChanged(currentPageIndex);
                    break;
                case "Button_Page_Back":
                    // Wraps before the first page to the last. With pageCount 3, Back from index 0
                    // gives -1, which becomes 2.
                    currentPageIndex--;
                    if (currentPageIndex < 0)
                    {
                        currentPageIndex = pageCount - 1;
                    }
                    onPageChanged(currentPageIndex);
                    break;
            }
        }
        /// <summary>
        /// ページ表示
        /// </summary>
        private void SetTextPresentRecieveAllPage()
        {
            //ミニカード全数
            miniCardTotal = 0;
            //表示中のミニカードの番号
            miniCardShow = 0;
            //表示するページ数を求める
            for (int i = 0; i < pageCount; i++)
            {
                // Sums the card counts of every stored page, so every key from 0 to pageCount - 1
                // must exist in hitPlayerListDictionary.
                miniCardTotal += hitPlayerListDictionary[i].Count;
            }
            //表示中の番号を求める
            for (int i = 0; i < currentPageIndex + 1; i++)
            {
                // Counts the cards on pages 0 through currentPageIndex, which gives the number of
                // the last visible card. With 23 cards split 10, 10 and 3, page index 1 yields 20
                // against a total of 23.
                miniCardShow += hitPlayerListDictionary[i].Count;
            }
            // Fills the two wildcards of the page text resource with the shown count and the
            // total.
            var dic = new Dictionary<TextWildCard, string>
            {
                {TextWildCard._1013 , miniCardShow.ToString()},
                {TextWildCard._1117 , miniCardTotal.ToString()},
            };
            //リソースからのテキスト生成する。
            miniCardPageLabel.text = GetText(TextId.PRESENT_RECIEVE_ALL_PAGE, dic);
        }
        /// <summary>
        /// 見つかったプレイヤー数が一定数を超えた場合、ページ切り替え
        /// </summary>
        public void ActiveMiniCardPageButton()
        {
            // Resolves the paging controls from fixed child paths under this window on every call.
            GameObject obj = UnityExtention.FindChildPath(gameObject, "Set_Button_Recieve_All/Button_Page_Back");
            buttonMiniCardBack = obj.GetComponent<UIButton>();
            obj = UnityExtention.FindChildPath(gameObject, "Set_Button_Recieve_All/Button_Page_Next");
            buttonMiniCardNext = obj.GetComponent<UIButton>();
            obj = UnityExtention.FindChildPath(gameObject, "Set_Button_Recieve_All/Label_Num_Player");
            miniCardPageLabel = obj.GetComponent<UILabel>();
            miniCardPageLabel.NoLocalize();

            // Both page buttons route to OnClick, which tells them apart by button name.
            EventDelegate.Add(buttonMiniCardBack.onClick, OnClick);
            EventDelegate.Add(buttonMiniCardNext.onClick, OnClick);
            setButtonReciveAll = UnityExtention.FindChildPath(gameObject, "Set_Button_Recieve_All");
            // The label text and miniCardTotal are computed here, before the visibility check
            // below reads miniCardTotal.
            SetTextPresentRecieveAllPage();

            // Ten cards or fewer fit on one page, so the paging set is hidden. With 11 or more,
            // the set, both buttons and the label are shown.
            if (miniCardTotal <= MaxNum)
            {
                setButtonReciveAll.SetActive(false);
            }
            else
            {
                setButtonReciveAll.SetActive(true);
                buttonMiniCardBack.gameObject.SetActive(true);
                buttonMiniCardNext.gameObject.SetActive(true);
                miniCardPageLabel.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// ボタンクリック時の処理
        /// </summary>
        public void OnClickTenPackMiniButton()
        {
            // Ignores presses while SetButtonActive(false) is in effect, for example during an
            // animation.
            if (!buttonEnabled)
            {
                return;
            }

            // Only records the choice in the public tenMiniCardResultState; an unknown button name
            // leaves the state unchanged.
            string buttonName = UIButton.current.name;
            switch (buttonName)
            {
                //ＯＫ受け取りを通知
                case "Button_Next":
                    tenMiniCardResultState = Scout.ScoutResultState.Next;
                    break;

                //もう１回ボタンが押されたことを通知
                case "Button_Onemore":
                    tenMiniCardResultState = Scout.ScoutResultState.Onemore;
                    break;

                //「もどる」ボタンが押されたことを通知
                case "Button_Back":
                    // Only the back choice plays a sound here.
                    SeHandler.Instance.Play((int)SeIndex.SE_CANCEL);
                    tenMiniCardResultState = Scout.ScoutResultState.Back;
                    break;
                case "Button_Roulette":
                    tenMiniCardResultState = Scout.ScoutResultState.Roulette;
                    break;
            }
        }

        /// <summary>
        /// incubator resultで使用する
        /// </summary>
        /// <param name="hitCardList"></param>
        /// <param name="onAction"></param>
        public void SetPresentMiniCard(List<object> hitCardList, System.Action<List<GameObject>> onAction)
        {
            List<GameObject> miniCardList = new List<GameObject>();
            //受け取り箱表示時、デフォルトで表示されているMini_card_root_10を非表示にしておく
            miniCardLists[MaxNum - 1].gameObject.SetActive(false);
            // Selects the layout sized to the hit count, so hitCardList must hold 1 to MaxNum
            // items; an empty list indexes -1 and the List indexer throws.
            miniCardLists[hitCardList.Count - 1].gameObject.SetActive(true);
            //表示対象切り替え
            miniCardItems = miniCardLists[hitCardList.Count - 1];
            for (int i = 0; i < hitCardList.Count; i++)
            {
                // Clears the count text and new-face mark on the slot. levelUp is only ever
                // switched on below and never off.
                miniCardItems.miniCardResultList[i].getNum.Set((System.String.Empty));
                miniCardItems.miniCardResultList[i].newFace.SetActive(false);
                // Clones a fresh mini card under the slot on every call; existing children of the
                // slot are not removed here.
                var go = NGUITools.AddChild(miniCardItems.miniCardResultList[i].parent, miniCard);
                // Moves the clone and all its children to the NGUI : UITop layer so it renders on
                // that layer.
                WindowManager.ChangeLayersRecursively(go.transform, LayerMask.NameToLayer("NGUI : UITop"));
                MiniCardDrawer pMC = go.GetComponent<MiniCardDrawer>();
                pMC.name = "MiniCard";

                // Items are told apart by runtime type. An item of neither type still gets a blank
                // card, which is added to the returned list.
                if (hitCardList[i] is ProtocolService.Param.HitPlayerInfo)
                {
                    ProtocolService.Param.HitPlayerInfo _Resut = (ProtocolService.Param.HitPlayerInfo)hitCardList[i];
                    pMC.SetPlayerInfo(_Resut.evolutionPlayer);

                    // Any positive compStatus lights the slot's level-up indicator.
                    if (_Resut.compStatus > 0)
                    {
                        miniCardItems.miniCardResultList[i].levelUp.SetActive(true);
                    }
                }
                else if (hitCardList[i] is ProtocolService.Param.HitManagerInfo)
                {
                    ProtocolService.Param.HitManagerInfo _Resut = (ProtocolService.Param.HitManagerInfo)hitCardList[i];
                    // Builds a ManagerCard from the master spec and the post-hit status so the
                    // drawer can show it.
                    var managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(_Resut.managerId);
                    ManagerCard _info = new ManagerCard(_Resut.managerId, _Resut.afrerStatus, managerSpec);
                    pMC.SetManagerInfo(_info, false);

                    if (_Resut.compStatus > 0)
                    {
                        miniCardItems.miniCardResultList[i].levelUp.SetActive(true);
                    }
                }
                miniCardList.Add(go);
            }
            // Hands the created card objects to the caller in slot order.
            onAction?.Invoke(miniCardList);
        }
        /// <summary>
        /// ルーレット処理の為のボタンの配置調整
        /// </summary>
        public void RouletteButtonSet()
        {
            // Swaps the normal result buttons for the roulette buttons.
            foreach (GameObject go in newFaseButtonsList)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in roulettesButtonsList)
            {
                go.SetActive(true);
                // In single-card mode the buttons keep their x and move to y = -254, the same
                // height OnCardSet gives the normal buttons.
                if (oneCard)
                {
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x, -254, 0);
                }
            }
        }

        /// <summary>
        /// 単カード演出時、ボタンの配置調整
        /// </summary>
        /// <param name="param"></param>
        /// <param name="bigPlayerCardAction"></param>
        /// <param name="bigManagerCardAction"></param>
        /// <param name="onPresentAction"></param>
        /// <returns></returns>
        IEnumerator OnCardSet(CardParam param, System.Action<ProtocolService.Param.HitPlayerInfo> bigPlayerCardAction, System.Action<ManagerCard> bigManagerCardAction, System.Action<List<GameObject>> onPresentAction = null)
        {
            // Marks single-card mode for RouletteButtonSet, then shows the one-slot layout at
            // index 0.
            oneCard = true;
            miniCardLists[0].gameObject.SetActive(true);
            // The load callback sets this flag, and the loop further down waits on it.
            bool cardSet = false;
            if (param.playerInfo != null)
            {
                PlayerInfoExtends infoExtends = new PlayerInfoExtends(param.playerInfo.evolutionPlayer);
                // Waits for the player's big card to load and be built under OneCardArea. The
                // callback wires the detail button to open the player's large view and flashes
                // parameters when compStatus is positive.
                yield return StartCoroutine(CoLoadBigCardTexture(infoExtends, OneCardArea, scoutSceneCamera, BigCardLoader.Mode.CardOnly, (card) =>
                {
                    EventDelegate.Add(onePackPresentDetailButton.onClick, () =>
                    {
                        bigPlayerCardAction(param.playerInfo);
                    });
                    if (param.playerInfo.compStatus > 0)
                    {
                        flashing.FlashingParamSet(param.playerInfo, card);
                    }
                    cardSet = true;
                }));
            }
            else
            {
                var managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(param.managerInfo.managerId);
                ManagerCard managerCard = new ManagerCard(param.managerInfo.managerId, param.managerInfo.afrerStatus, managerSpec);
                // Same steps as the player branch, but for a manager built from the master spec;
                // no flashing is done.
                yield return StartCoroutine(CoLoadBigCardTexture(managerCard, OneCardArea, scoutSceneCamera, BigCardLoader.Mode.CardOnly, (cardObj) =>
                {
                    EventDelegate.Add(onePackPresentDetailButton.onClick, () =>
                    {
                        bigManagerCardAction(managerCard);
                    });
                    cardSet = true;
                }));
            }

            // Shows the normal result buttons, lowered to y = -254 beneath the large card.
            foreach (GameObject go in newFaseButtonsList)
            {
                go.SetActive(true);
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, -254, 0);
            }

            // Holds until the load callback has run, so onPresentAction only fires once the card
            // is in place.
            while (!cardSet)
            {
                yield return null;
            }

            // With onPresentAction set, the buttons are hidden again and the caller receives the
            // one-slot layout root instead of mini card objects. The Set methods pass their own
            // onAction here, so for a single card that callback runs twice: first when the Set
            // method returns, then here after loading.
            if (onPresentAction != null)
            {
                foreach (GameObject go in newFaseButtonsList)
                {
                    go.SetActive(false);
                }
                List<GameObject> miniCardList = new List<GameObject>();
                miniCardList.Add(miniCardLists[0].gameObject);
                onPresentAction.Invoke(miniCardList);
            }
        }

        /// <summary>
        /// Loads a player's big card assets and builds the card under cardAnimationObj for the
        /// given camera. It then fills the card in Full display mode and passes its BigCardValues
        /// to onAction.
        /// </summary>
        IEnumerator CoLoadBigCardTexture(PlayerInfoExtends playerInfoExtends, GameObject cardAnimationObj, Camera camera, BigCardLoader.Mode cardMode, System.Action<BigCardValues> onAction = null)
        {
            BigCardLoader loader = BigCardLoader.Create(cardMode, playerInfoExtends);
            // The assets must finish loading before CreateBigCard and SetAssets use the loader.
            yield return loader.LoadAsset();
            GameObject cardParent = loader.CreateBigCard(cardAnimationObj, camera);
            BigCardValues cardValues = cardParent.GetComponent<BigCardValues>();
            cardValues.SetAssets(loader);
            cardValues.SetViewData(playerInfoExtends, null, Define.BigCard.BigCardDispType.Full, false);
            if (onAction != null)
            {
                onAction(cardValues);
            }
        }

        /// <summary>
        /// Manager counterpart of the overload above. It is driven by the ManagerCardInfo inside
        /// managerCard and hands back BigManagerCardValues.
        /// </summary>
        IEnumerator CoLoadBigCardTexture(ManagerCard managerCard, GameObject cardAnimationObj, Camera camera, BigCardLoader.Mode cardMode, System.Action<BigManagerCardValues> onAction = null)
        {
            ProtocolService.Param.ManagerCardInfo managerInfo = managerCard.info;
            // BigCardLoaderを作る
            BigCardLoader loader = BigCardLoader.Create(cardMode, managerInfo);
            yield return loader.LoadAsset();
            GameObject cardParent = loader.CreateBigCard(cardAnimationObj, camera);
            BigManagerCardValues cardValues = cardParent.GetComponent<BigManagerCardValues>();
            cardValues.SetAssets(loader);
            cardValues.SetViewData(managerCard, Define.BigCard.BigCardDispType.Full, false);
            if (onAction != null)
            {
                onAction(cardValues);
            }
        }


        /// <summary>
        /// ミニカードを設定
        /// </summary>
        /// <param name="hitCardList"></param>
        public void SetMiniCard(List<object> hitCardList, System.Action<ProtocolService.Param.HitPlayerInfo> bigPlayerCardAction, System.Action<ManagerCard> bigManagerCardAction, Camera camera, System.Action<List<GameObject>> onAction = null)
        {
            // Stores the camera that OnCardSet reads when it loads a big card.
            scoutSceneCamera = camera;
            List<GameObject> miniCardList = new List<GameObject>();
            List<CardParam> playerHitCardList = new List<CardParam>();
            //フレンズだけ集めたもの
            foreach (var item in hitCardList.OfType<ProtocolService.Param.HitPlayerInfo>())
            {
                // Cost comes from the player master spec and is the first key in
                // ComparePlayerMiniCard.
                int cost = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(item.player.cardId).Cost;
                playerHitCardList.Add(new CardParam()
                {
                    cost = cost,
                    playerInfo = item
                });
            }
            //重複カード探し
            if (playerHitCardList.Count > 0)
            {
                // Sorts by cost descending and the tie-breaks in ComparePlayerMiniCard, so the
                // first entry met for each cardId below is its highest-sorted one.
                playerHitCardList.Sort(ComparePlayerMiniCard);
                List<CardParam> checkedCardList = new List<CardParam>();
                foreach (var itemP in playerHitCardList)
                {
                    // Skips cards whose cardId already has a kept entry. The first entry met for a
                    // cardId is itemP itself, so it is also list[0] and is the entry that carries
                    // count and newComer.
                    if (checkedCardList.Count(x => x.playerInfo.player.cardId == itemP.playerInfo.player.cardId) > 0)
                    {
                        continue;
                    }

                    var list = playerHitCardList.Where(x => x.playerInfo.player.cardId == itemP.playerInfo.player.cardId).ToList();
                    itemP.count = list.Count;
                    // For a duplicated card, the new mark follows isNew on any copy. For a single
                    // hit it follows compStatus being zero; otherwise newComer keeps its default
                    // of 0. Example: two hits of card 5, one of them isNew, give count 2 and
                    // newComer 1; one hit of card 7 with compStatus 0 gives count 1 and newComer
                    // 1.
                    if (list.Count > 1) itemP.newComer = list.Any(h => h.playerInfo.isNew == true) ? 1 : 0;
                    else if (itemP.playerInfo.compStatus == 0) itemP.newComer = 1;

                    checkedCardList.Add(list[0]);
                }
                foreach (var checkedCard in checkedCardList)
                {
                    // Removes every other entry that shares a kept cardId, leaving one entry per
                    // card in sorted order.
                    playerHitCardList.RemoveAll(h => h.playerInfo.player.cardId == checkedCard.playerInfo.player.cardId && h != checkedCard);
                }
            }
            List<CardParam> managerHitCardList = new List<CardParam>();
            //マネージャーだけ集めたもの
            foreach (var item in hitCardList.OfType<ProtocolService.Param.HitManagerInfo>())
            {
                managerHitCardList.Add(new CardParam()
                {
                    managerInfo = item
                });
            }

            //重複カード探し
            if (managerHitCardList.Count > 0)
            {
                List<CardParam> checkedCardList = new List<CardParam>();
                foreach (var itemM in managerHitCardList)
                {
                    // Unlike the player loop, every manager entry in a group gets the group's
                    // count and newComer, so whichever entry survives carries them.
                    var list = managerHitCardList.Where(p => p.managerInfo.managerId == itemM.managerInfo.managerId).ToList();
                    itemM.count = list.Count;
                    if (list.Count > 1)
                    {
                        // A duplicated manager is marked new when any copy has compStatus zero.
                        var orverlapNewManager = list.Where(h => h.managerInfo.compStatus == 0);
                        if (orverlapNewManager.Count() > 0)
                        {
                            itemM.newComer = 1;
                        }
                        else
                        {
                            itemM.newComer = 0;
                        }
                        // Keeps the copy with the largest afrerStatus.remaining as the group's
                        // representative.
                        list.Sort((a, b) => b.managerInfo.afrerStatus.remaining - a.managerInfo.afrerStatus.remaining);
                        checkedCardList.Add(list[0]);
                    }
                    else if (itemM.managerInfo.compStatus == 0)
                    {
                            itemM.newComer = 1;
                    }
                }
                foreach (var checkedCard in checkedCardList)
                {
                    // Removes the other copies of each kept managerId.
                    managerHitCardList.RemoveAll(p => p.managerInfo.managerId == checkedCard.managerInfo.managerId && checkedCard != p);
                }
            }
            // Managers come after all players, unsorted and in hit order.
            playerHitCardList.AddRange(managerHitCardList);

            //受け取り箱表示時、デフォルトで表示されているMini_card_root_10を非表示にしておく
            miniCardLists[MaxNum - 1].gameObject.SetActive(false);
            // The card count after merging picks the layout, so it must lie between 1 and the
            // number of layouts; 0 indexes -1 and throws.
            int miniCardLength = playerHitCardList.Count;
            if (miniCardLength == 1)
            {
                // A lone card also gets the large-card presentation. It is started as a coroutine
                // that keeps running after this method returns.
                StartCoroutine(OnCardSet(playerHitCardList[0], bigPlayerCardAction, bigManagerCardAction, onAction));
            }
            miniCardLists[miniCardLength - 1].gameObject.SetActive(true);
            //リザルト表示対象切り替え
            miniCardItems = miniCardLists[miniCardLength - 1];
            for (int i = 0; i < playerHitCardList.Count; i++)
            {
                // Resets the slot's count text and new-face mark before filling it.
                miniCardItems.miniCardResultList[i].getNum.Set((System.String.Empty));
                miniCardItems.miniCardResultList[i].newFace.SetActive(false);
                // Creates a new clone on each call, as SetPresentMiniCard does, and moves it to
                // the UITop layer.
                var go = NGUITools.AddChild(miniCardItems.miniCardResultList[i].parent, miniCard);
                WindowManager.ChangeLayersRecursively(go.transform, LayerMask.NameToLayer("NGUI : UITop"));
                MiniCardDrawer pMC = go.GetComponent<MiniCardDrawer>();
                //D&D禁止
                pMC.EnableDragAndDrop = false;

                // Double-clicking a mini card opens the large view through the caller's callback
                // for that hit.
                if (playerHitCardList[i].playerInfo != null)
                {
                    ProtocolService.Param.HitPlayerInfo hit = playerHitCardList[i].playerInfo;
                    pMC.SetPlayerInfo(hit.evolutionPlayer);
                    pMC.OnDoubleClickAction = (target) =>
                    {
                        bigPlayerCardAction(hit);
                    };

                    if (hit.compStatus > 0)
                    {
                        // A powered-up card gets the drawer's power-up status and its effect
                        // object.
                        pMC.Param.Status.PowerUp = true;
                        pMC.Widgets.EffectPowerUp.SetActive(true);
                    }
                }
                else
                {
                    ProtocolService.Param.HitManagerInfo hit = playerHitCardList[i].managerInfo;
                    var managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(hit.managerId);
                    ManagerCard _info = new ManagerCard(hit.managerId, hit.afrerStatus, managerSpec);
                    pMC.SetManagerInfo(_info, false);
                    pMC.OnDoubleClickAction = (target) =>
                    {
                        // Passes the ManagerCard held by the drawer (pMC.mCard) to the callback.
                        bigManagerCardAction(pMC.mCard);
                    };

                    if (hit.compStatus > 0)
                    {
                        pMC.Param.Status.PowerUp = true;
                        pMC.Widgets.EffectPowerUp.SetActive(true);
                    }
                }

                // Lights the new-face mark when the merge step set newComer.
                if (playerHitCardList[i].newComer > 0)
                {
                    miniCardItems.miniCardResultList[i].newFace.SetActive(true);
                }

                // The wildcard must be set before GetText runs, so the count text picks up this
                // card's merged count.
                SetWildCard(TextWildCard._1001, playerHitCardList[i].count.ToString());
                //リソースからのテキスト生成する。
                miniCardItems.miniCardResultList[i].getNum.Set(GetText(TextId.SCOUT_RESULT_COUNT_WC));
                miniCardList.Add(go);
            }
            // The normal result buttons are shown whatever the layout size.
            foreach (GameObject go in newFaseButtonsList)
            {
                go.SetActive(true);
            }
            // Returns the mini card objects in slot order; for a single card, OnCardSet invokes
            // the callback again later.
            onAction?.Invoke(miniCardList);
        }
        /// <summary>
        /// ミニカードを設定
        /// </summary>
        /// <param name="hitCardList"></param>
        public void SetPresentRecieveMiniCard(List<object> hitCardList, System.Action<ProtocolService.Param.HitPlayerInfo> bigPlayerCardAction, System.Action<ManagerCard> bigManagerCardAction, Camera camera, System.Action<List<GameObject>> onAction = null, int pageIndex = 0)
        {
            // Merges duplicates exactly as SetMiniCard does, then splits the merged list into
            // pages of MaxNum and shows only page pageIndex.
            scoutSceneCamera = camera;
            List<GameObject> miniCardList = new List<GameObject>();
            List<CardParam> playerHitCardList = new List<CardParam>();
            //フレンズだけ集めたもの
            foreach (var item in hitCardList.OfType<ProtocolService.Param.HitPlayerInfo>())
            {
                int cost = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(item.player.cardId).Cost;
                playerHitCardList.Add(new CardParam()
                {
                    cost = cost,
                    playerInfo = item
                });
            }
            //重複カード探し
            if (playerHitCardList.Count > 0)
            {
                playerHitCardList.Sort(ComparePlayerMiniCard);
                List<CardParam> checkedCardList = new List<CardParam>();
                foreach (var itemP in playerHitCardList)
                {
                    if (checkedCardList.Count(x => x.playerInfo.player.cardId == itemP.playerInfo.player.cardId) > 0)
                    {
                        continue;
                    }

                    var list = playerHitCardList.Where(x => x.playerInfo.player.cardId == itemP.playerInfo.player.cardId).ToList();
                    itemP.count = list.Count;
                    if (list.Count > 1) itemP.newComer = list.Any(h => h.playerInfo.isNew == true) ? 1 : 0;
                    else if (itemP.playerInfo.compStatus == 0) itemP.newComer = 1;

                    checkedCardList.Add(list[0]);
                }
                foreach (var checkedCard in checkedCardList)
                {
                    playerHitCardList.RemoveAll(h => h.playerInfo.player.cardId == checkedCard.playerInfo.player.cardId && h != checkedCard);
                }
            }
            List<CardParam> managerHitCardList = new List<CardParam>();
            //マネージャーだけ集めたもの
            foreach (var item in hitCardList.OfType<ProtocolService.Param.HitManagerInfo>())
            {
                managerHitCardList.Add(new CardParam()
                {
                    managerInfo = item
                });
            }

            //重複カード探し
            if (managerHitCardList.Count > 0)
            {
                List<CardParam> checkedCardList = new List<CardParam>();
                foreach (var itemM in managerHitCardList)
                {
                    var list = managerHitCardList.Where(p => p.managerInfo.managerId == itemM.managerInfo.managerId).ToList();
                    itemM.count = list.Count;
                    if (list.Count > 1)
                    {
                        var orverlapNewManager = list.Where(h => h.managerInfo.compStatus == 0);
                        if (orverlapNewManager.Count() > 0)
                        {
                            itemM.newComer = 1;
                        }
                        else
                        {
                            itemM.newComer = 0;
                        }
                        list.Sort((a, b) => b.managerInfo.afrerStatus.remaining - a.managerInfo.afrerStatus.remaining);
                        checkedCardList.Add(list[0]);
                    }
                    else if (itemM.managerInfo.compStatus == 0)
                    {
                        itemM.newComer = 1;
                    }
                }
                foreach (var checkedCard in checkedCardList)
                {
                    managerHitCardList.RemoveAll(p => p.managerInfo.managerId == checkedCard.managerInfo.managerId && checkedCard != p);
                }
            }
            playerHitCardList.AddRange(managerHitCardList);

            if (playerHitCardList.Count > 0)
            {
                // Ceiling division: 23 cards give (22 / 10) + 1 = 3 pages, and exactly 10 cards
                // give 1.
                pageCount = (playerHitCardList.Count - 1) / MaxNum + 1;
                for (int i = 0; i < pageCount; i++)
                {
                    // The last page takes the remainder, so page 2 of 23 cards holds min(23 - 20,
                    // 10) = 3 cards.
                    var pageCardCount = Mathf.Min(playerHitCardList.Count - i * MaxNum, MaxNum);
                    // Pages are stored with Dictionary.Add, which throws when a key already
                    // exists, so this expects hitPlayerListDictionary to be empty on entry.
                    List<CardParam> list = new List<CardParam>();
                    for (int j = 0; j < pageCardCount; j++)
                    {
                        list.Add(playerHitCardList[i * MaxNum + j]);
                    }
                    //ページ数、カードリストを保存
                    hitPlayerListDictionary.Add(i, list);
                }
            }
            //受け取りページ指定のカードリストのみ表示
            playerHitCardList = hitPlayerListDictionary[pageIndex];

            //受け取り箱表示時、デフォルトで表示されているMini_card_root_10を非表示にしておく
            miniCardLists[MaxNum - 1].gameObject.SetActive(false);
            // With no hits, no page is stored and the pageIndex lookup above throws; otherwise the
            // chosen page holds 1 to MaxNum cards.
            int miniCardLength = playerHitCardList.Count;
            // Sets up the paging controls and label. The label is computed from currentPageIndex,
            // not from pageIndex.
            ActiveMiniCardPageButton();
            // A page of one card gets the large-card view, and the paging set is hidden again.
            if (playerHitCardList.Count == 1)
            {
                StartCoroutine(OnCardSet(playerHitCardList[0], bigPlayerCardAction, bigManagerCardAction, onAction));
                setButtonReciveAll.SetActive(false);
            }
            miniCardLists[miniCardLength - 1].gameObject.SetActive(true);
            //リザルト表示対象切り替え
            miniCardItems = miniCardLists[miniCardLength - 1];
            for (int i = 0; i < playerHitCardList.Count; i++)
            {
                miniCardItems.miniCardResultList[i].getNum.Set((System.String.Empty));
                miniCardItems.miniCardResultList[i].newFace.SetActive(false);
                // A slot's card object is created once and stored on the slot, so later calls only
                // refill the existing card.
                if (miniCardItems.miniCardResultList[i].miniCard == null)
                {
                    miniCardItems.miniCardResultList[i].miniCard = NGUITools.AddChild(miniCardItems.miniCardResultList[i].parent, miniCard);
                    WindowManager.ChangeLayersRecursively(miniCardItems.miniCardResultList[i].miniCard.transform, LayerMask.NameToLayer("NGUI : UITop"));
                }
                MiniCardDrawer pMC = miniCardItems.miniCardResultList[i].miniCard.GetComponent<MiniCardDrawer>();
                //D&D禁止
                pMC.EnableDragAndDrop = false;

                if (playerHitCardList[i].playerInfo != null)
                {
                    ProtocolService.Param.HitPlayerInfo hit = playerHitCardList[i].playerInfo;
                    pMC.SetPlayerInfo(hit.evolutionPlayer);
                    pMC.OnDoubleClickAction = (target) =>
                    {
                        bigPlayerCardAction(hit);
                    };

                    if (hit.compStatus > 0)
                    {
                        pMC.Param.Status.PowerUp = true;
                        pMC.Widgets.EffectPowerUp.SetActive(true);
                    }
                }
                else
                {
                    ProtocolService.Param.HitManagerInfo hit = playerHitCardList[i].managerInfo;
                    var managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(hit.managerId);
                    ManagerCard _info = new ManagerCard(hit.managerId, hit.afrerStatus, managerSpec);
                    pMC.SetManagerInfo(_info, false);
                    pMC.OnDoubleClickAction = (target) =>
                    {
                        bigManagerCardAction(pMC.mCard);
                    };

                    if (hit.compStatus > 0)
                    {
                        pMC.Param.Status.PowerUp = true;
                        pMC.Widgets.EffectPowerUp.SetActive(true);
                    }
                }
                if (playerHitCardList[i].newComer > 0)
                {
                    miniCardItems.miniCardResultList[i].newFace.SetActive(true);
                }

                SetWildCard(TextWildCard._1001, playerHitCardList[i].count.ToString());
                //リソースからのテキスト生成する。
                miniCardItems.miniCardResultList[i].getNum.Set(GetText(TextId.SCOUT_RESULT_COUNT_WC));
                // Returns the stored slot objects, whether they were just created or reused.
                miniCardList.Add(miniCardItems.miniCardResultList[i].miniCard);
            }
            foreach (GameObject go in newFaseButtonsList)
            {
                go.SetActive(true);
            }
            onAction?.Invoke(miniCardList);
        }
        /// <summary>
        /// ミニカード切り替え
        /// </summary>
        public void ChangeMiniCard(System.Action<ProtocolService.Param.HitPlayerInfo> bigPlayerCardAction, System.Action<ManagerCard> bigManagerCardAction, Camera camera, System.Action<List<GameObject>> onAction = null, int pageIndex = 0)
        {
            // Redraws a page already stored by SetPresentRecieveMiniCard, so pageIndex must be a
            // stored key.
            scoutSceneCamera = camera;
            List<GameObject> miniCardList = new List<GameObject>();
            List<CardParam> playerHitCardList = new List<CardParam>();

            //受け取りページ指定のカードリストのみ表示
            playerHitCardList = hitPlayerListDictionary[pageIndex];
            //ページ数表示変更
            SetTextPresentRecieveAllPage();
            //受け取り箱表示時、デフォルトで表示されているMini_card_root_10を非表示にしておく
            foreach (var item in miniCardLists)
            {
                // Every layout is hidden first, because the previous page may have used a layout
                // of a different size.
                item.gameObject.SetActive(false);
            }
            int miniCardLength = playerHitCardList.Count;
            // Uses the total over all pages, refreshed by SetTextPresentRecieveAllPage just above,
            // so the large card only appears when the whole result is a single card.
            if (miniCardTotal == 1)
            {
                StartCoroutine(OnCardSet(playerHitCardList[0], bigPlayerCardAction, bigManagerCardAction, onAction));
            }
            miniCardLists[miniCardLength - 1].gameObject.SetActive(true);
            // For a one-card page, the Mni_Card_Root_1 child that holds a BoxCollider2D is
            // switched on explicitly.
            if (miniCardLength - 1 == 0)
            {
                UnityExtention.FindChild<BoxCollider2D>(miniCardLists[miniCardLength - 1].gameObject, "Mni_Card_Root_1", true).gameObject.SetActive(true);
            }
            //リザルト表示対象切り替え
            miniCardItems = miniCardLists[miniCardLength - 1];
            for (int i = 0; i < playerHitCardList.Count; i++)
            {
                miniCardItems.miniCardResultList[i].getNum.Set((System.String.Empty));
                miniCardItems.miniCardResultList[i].newFace.SetActive(false);
                // Slot cards persist per layout, so a page with the same card count as an earlier
                // page reuses and refills those cards.
                if (miniCardItems.miniCardResultList[i].miniCard == null)
                {
                    miniCardItems.miniCardResultList[i].miniCard = NGUITools.AddChild(miniCardItems.miniCardResultList[i].parent, miniCard);
                    // New clones made here also switch on their second child (index 1).
                    miniCardItems.miniCardResultList[i].miniCard.transform.GetChild(1).gameObject.SetActive(true);
                    WindowManager.ChangeLayersRecursively(miniCardItems.miniCardResultList[i].miniCard.transform, LayerMask.NameToLayer("NGUI : UITop"));
                }
                MiniCardDrawer pMC = miniCardItems.miniCardResultList[i].miniCard.GetComponent<MiniCardDrawer>();

                //D&D禁止
                pMC.EnableDragAndDrop = false;
                if (playerHitCardList[i].playerInfo != null)
                {
                    ProtocolService.Param.HitPlayerInfo hit = playerHitCardList[i].playerInfo;
                    pMC.SetPlayerInfo(hit.evolutionPlayer);
                    pMC.OnDoubleClickAction = (target) =>
                    {
                        bigPlayerCardAction(hit);
                    };

                    if (hit.compStatus > 0)
                    {
                        pMC.Param.Status.PowerUp = true;
                        pMC.Widgets.EffectPowerUp.SetActive(true);
                    }
                }
                else
                {
                    ProtocolService.Param.HitManagerInfo hit = playerHitCardList[i].managerInfo;
                    var managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(hit.managerId);
                    ManagerCard _info = new ManagerCard(hit.managerId, hit.afrerStatus, managerSpec);
                    pMC.SetManagerInfo(_info, false);
                    pMC.OnDoubleClickAction = (target) =>
                    {
                        bigManagerCardAction(pMC.mCard);
                    };

                    if (hit.compStatus > 0)
                    {
                        pMC.Param.Status.PowerUp = true;
                        pMC.Widgets.EffectPowerUp.SetActive(true);
                    }
                }
                // Lights the new-face mark for merged cards flagged as new.
                if (playerHitCardList[i].newComer > 0)
                {
                    miniCardItems.miniCardResultList[i].newFace.SetActive(true);
                }

                // Sets the wildcard before GetText runs so the slot shows this card's merged
                // count.
                SetWildCard(TextWildCard._1001, playerHitCardList[i].count.ToString());
                //リソースからのテキスト生成する。
                miniCardItems.miniCardResultList[i].getNum.Set(GetText(TextId.SCOUT_RESULT_COUNT_WC));
                // Returns the slot objects of the redrawn page in slot order.
                miniCardList.Add(miniCardItems.miniCardResultList[i].miniCard);
            }
            foreach (GameObject go in newFaseButtonsList)
            {
                go.SetActive(true);
            }
            onAction?.Invoke(miniCardList);
        }

        /// <summary>
        /// Sort order is cost descending first. For different evolved card ids, the larger
        /// evolutionPlayer.remaining comes first; for the same id, the larger orverlapCount comes
        /// first. Example: when a has cost 5 and b has cost 3, b.cost - a.cost = -2, so a sorts
        /// first.
        /// </summary>
        private static int ComparePlayerMiniCard(CardParam a, CardParam b)
        {
            if (a.cost != b.cost)
            {
                return b.cost - a.cost;
            }
            if (a.playerInfo.evolutionPlayer.cardId != b.playerInfo.evolutionPlayer.cardId)
            {
                return b.playerInfo.evolutionPlayer.remaining - a.playerInfo.evolutionPlayer.remaining;
            }
            return b.playerInfo.evolutionPlayer.orverlapCount - a.playerInfo.evolutionPlayer.orverlapCount;
        }

        /// <summary>
        /// チケットスカウト結果画面
        /// </summary>
        public void ScoutTicketResultSet()
        {
            // Hides the new-face mark on every slot of the layout that miniCardItems currently
            // refers to.
            foreach (var item in miniCardItems.miniCardResultList)
            {
                item.newFace.SetActive(false);
            }
        }

        /// <summary>
        /// ボタン有効無効(演出中等の反応させたくないタイミングで)
        /// </summary>
        public void SetButtonActive(bool enable)
        {
            // Read by OnClickTenPackMiniButton to accept or ignore result button presses.
            buttonEnabled = enable;
        }
    }
}
