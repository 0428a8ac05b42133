/*
 * Drives a panel that browses revival player cards as a carousel, with detail, decide, next and
 * previous buttons. SetParameter builds three front big cards (centre, right, left) and one back
 * card for each player up to twelve. It shows an empty view when there are fewer players than back
 * slots. Next or Prev disables input, plays a 30-degree rotation tween on the back ring, centres
 * the scroll view on the neighbouring front card and moves currentCard with wrap-around. When
 * centring finishes, OnCardSlideFinished shifts the cards between front slots, refills the new
 * edge slot from the back list and re-enables input. SetCurrentRevivalPlayerInfo reads the shared
 * revivalList and currentCard to fill the mini card, the term and cost labels and the decide
 * button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zentenix.Define.BigCard;
using Zentenix.ProtocolService.Param;
using RevivalState = Zentenix.Define.Support.RevivalStatus;

namespace Zentenix
{
    /// <summary>
    /// 復活選手パネルイベント
    /// </summary>
    public class SupportRevivalPlayerPanel : UIElement
    {
        // UICamera同等カメラ
        public Camera CardCamera;

        // 復活カード生成用プレハブ
        public GameObject RevivalCardPrefab;

        // 前面全体カードマスク
        public List<GameObject> FrontCardMask;

        // 前面全体カードルート
        public List<GameObject> FrontCardRoots;

        // 前面複数大カードリスト
        public List<GameObject> FrontBigCardList;

        // 背面複数大カードリスト
        public List<GameObject> BackBigCardList;

        // 前面選手カードスクロールビュー
        public UIScrollView FrontScrollView;

        // 背面選手カードルート
        public GameObject BackCardRoot;

        // 復活選手詳細情報ルート
        public GameObject MiniCardRoot;

        // 復活選手詳細
        public GameObject MiniCard;

        // 契約日数ラベル
        public UILabel TermDate;

        // 必要ソウルラベル 
        public UILabel CostSoul;

        // 必要YPラベル
        public UILabel CostYp;

        // 復活選手詳細
        public UIButtonCustom DetailButton;

        // 契約決定ボタン
        public UIButtonCustom DecideButton;

        // 復活選手データ変更
        public UIButtonRepeat NextButton;
        public UIButtonRepeat PrevButton;

        // 復活選手契約パネル
        public SupportRevivalConfirmationPanel RevivalConfirmationPanel;

        // 復活リスト
        public GameObject RevivalListRoot;
        /// <summary>
        /// Shown in place of RevivalListRoot when SetParameter receives fewer players than there
        /// are back card slots.
        /// </summary>
        public GameObject EmptyListRoot;

        /// <summary>
        /// 復活選手表示情報
        /// </summary>
        List<RevivalPlayerInfo> revivalList;

        /// <summary>
        /// 現在の復活選手表示位置
        /// </summary>
        int currentCard;

        // 復活契約期間
        public static readonly int RevivalContractDays = 50;

        // 必要ソウル
        int costSoul;

        // 必要YP
        int costYp;

        // 左右どちらへスライドするのか
        bool bSlideRight;

        /// <summary>
        /// False while the SetParameter coroutine is still building cards; IsOpenReady reports it
        /// to callers that wait before opening.
        /// </summary>
        bool isPanelReady = false;

        // 表示位置リスト
        readonly float[] FrontCardPos = { 0.0f, 274.0f, -274.0f };

        /// <summary>
        /// All four buttons share the single OnClick handler, which tells them apart through
        /// UIButton.current.
        /// </summary>
        void Start()
        {
            EventDelegate.Add(DetailButton.onClick, OnClick);
            EventDelegate.Add(DecideButton.onClick, OnClick);

            // Next and Prev subscribe to onRepeat instead of onClick; the timing fields set below
            // configure that repeat.
            EventDelegate.Add(NextButton.onRepeat, OnClick);
            EventDelegate.Add(PrevButton.onRepeat, OnClick);

            NextButton.FirstIntervalTime = 1.0f;
            NextButton.IntervalTime = 1.0f;
            NextButton.LinearSpeedMax = 0.5f;

            PrevButton.FirstIntervalTime = 1.0f;
            PrevButton.IntervalTime = 1.0f;
            PrevButton.LinearSpeedMax = 0.5f;

            DetailButton.isEnabled = true;
            DecideButton.isEnabled = true;

            NextButton.isEnabled = true;
            PrevButton.isEnabled = true;

            // Input stays blocked from a Shift call until OnCardSlideFinished, so it starts out
            // enabled here.
            Basic.AllowInput = true;
        }

        public override void OnDestroy()
        {
            // The mini card is created lazily by SetCurrentRevivalPlayerInfo, so it may not exist
            // yet and is null-checked.
            MiniCardDrawer getMiniCard = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if(getMiniCard != null) {
                Destroy(getMiniCard.gameObject);
            }

            // 前面カード
            foreach (GameObject card in FrontCardRoots)
            {
                ClearCard(card);
            }

            // 背面カード
            foreach (GameObject card in BackBigCardList)
            {
                ClearCard(card);
            }

            // Card objects are destroyed first, then the base class teardown runs.
            base.OnDestroy();
        }

        void OnClick()
        {
            // Dispatches on whichever button raised the current event; no other branch runs.
            if (UIButton.current == DetailButton)
            {
                SupportSceneWorker ssw = SceneManager.FindWorker<SupportSceneWorker>();
                if (ssw != null)
                {
                    // The detail view shows the offered revival player with its revival flag set
                    // to 1. Double-clicking the mini card shows the target player instead.
                    PlayerInfo info = revivalList[this.currentCard].revivalPlayer.ToPlayerInfo();
                    info.revival = 1;
                    ssw.SetBigCardPlayerInfo(info);
                }
                // The big card scene is added even when no SupportSceneWorker is found. In that
                // case no player info is set first.
                SceneManager.AddScene(ScenePattern.BigCard);

                SeHandler.Instance.Play(Zentenix.SystemSeID.Click);
            }
            else if (UIButton.current == DecideButton)
            {
                // Passes the costs cached by the last SetCurrentRevivalPlayerInfo call, so the
                // confirmation matches the labels on screen.
                RevivalConfirmationPanel.SetParameter(this.revivalList[this.currentCard], this.costSoul, this.costYp);

                SeHandler.Instance.Play(Zentenix.SystemSeID.Click);
                SeHandler.Instance.Play(Zentenix.SystemSeID.DialogOpen);
            }
            else if (UIButton.current == NextButton)
            {
                // The shift changes currentCard first, so the refresh that follows reads the newly
                // selected player.
                ShiftNextPlayerCard();
                SetCurrentRevivalPlayerInfo();

                SeHandler.Instance.Play(Zentenix.SystemSeID.Click);
                SeHandler.Instance.Play(Zentenix.SystemSeID.WindowSlideIn);
            }
            else if (UIButton.current == PrevButton)
            {
                ShiftPrevPlayerCard();
                SetCurrentRevivalPlayerInfo();

                SeHandler.Instance.Play(Zentenix.SystemSeID.Click);
                SeHandler.Instance.Play(Zentenix.SystemSeID.WindowSlideIn);
            }
        }

        /// <summary>
        /// Runs as the UICenterOnChild onFinished callback once a slide ends. Front slot 0 is the
        /// centre, 1 the right and 2 the left, matching FrontCardPos x values 0, 274 and -274.
        /// </summary>
        void OnCardSlideFinished()
        {
            if (bSlideRight)
            {
                // 右側とスワップ
                int frontCardNum = Math.Min(this.revivalList.Count, 2);
                // Moving right: i=0 moves the centre card into the left slot 2, then i=1 moves the
                // right card into the centre slot 0. The old left card is cleared first.
                for (int i = 0; i < frontCardNum; i++)
                {
                    int nRight = (i == 0) ? 2 : i - 1;

                    // 削除
                    ClearCard(FrontBigCardList[nRight]);

                    BigCardValues obj = FrontBigCardList[i].GetComponentInChildren<BigCardValues>();
                    FrontBigCardList[nRight].AddChild(obj.gameObject);
                    FrontBigCardList[nRight].name = FrontBigCardList[i].name;
                    FrontCardMask[nRight].SetActive(FrontCardMask[i].activeSelf);
                }

                // 右側に次のカードを生成する
                int pos = currentCard + 1;
                if (pos >= this.revivalList.Count)
                {
                    pos -= this.revivalList.Count;
                }

                // 右側削除
                ClearCard(FrontBigCardList[1]);

                // The right slot is refilled from the back card at pos. Back cards are built at
                // scale 0.6, so the scale is reset to 1.
                BigCardValues backobj = BackBigCardList[pos].GetComponentInChildren<BigCardValues>();
                GameObject middle = FrontBigCardList[1].AddChild(backobj.gameObject);
                middle.transform.localScale = new Vector3(1f, 1f, 1f);
                FrontBigCardList[1].name = BackBigCardList[pos].name;
                // The mask is driven by the player's state instead of being copied from another
                // slot, because this card is new to the front.
                FrontCardMask[1].SetActive(this.revivalList[pos].state == (int)RevivalState.REVIVAL_GOT);
            }
            else
            {
                // 左側とスワップ
                int frontCardNum = Math.Min(this.revivalList.Count, 2);
                // Moving left runs downward: i=1 moves the centre card into the right slot 1, then
                // i=0 moves the left card from slot 2 into the centre.
                for (int i = frontCardNum - 1; i >= 0; i--)
                {
                    int nLeft = (i == 0) ? 2 : i - 1;

                    // 削除
                    ClearCard(FrontBigCardList[i]);

                    BigCardValues obj = FrontBigCardList[nLeft].GetComponentInChildren<BigCardValues>();
                    FrontBigCardList[i].AddChild(obj.gameObject);
                    FrontBigCardList[i].name = FrontBigCardList[nLeft].name;
                    FrontCardMask[i].SetActive(FrontCardMask[nLeft].activeSelf);
                }

                // 左側に前のカードを生成する
                int pos = currentCard - 1;
                if (pos < 0)
                {
                    pos += this.revivalList.Count;
                }

                // 左側削除
                ClearCard(FrontBigCardList[2]);

                BigCardValues backobj = BackBigCardList[pos].GetComponentInChildren<BigCardValues>();
                GameObject middle = FrontBigCardList[2].AddChild(backobj.gameObject);
                middle.transform.localScale = new Vector3(1f, 1f, 1f);
                FrontBigCardList[2].name = BackBigCardList[pos].name;
                FrontCardMask[2].SetActive(this.revivalList[pos].state == (int)RevivalState.REVIVAL_GOT);
            }

            // 前面スクロールビューの位置を元に戻す
            FrontScrollView.transform.localPosition = new Vector3(70f, 75f, 0f);
            UIPanel getPanel = FrontScrollView.GetComponent<UIPanel>();
            getPanel.clipOffset = new Vector2(0f, 0f);

            Basic.AllowInput = true;
        }

        /// <summary>
        /// Uses the same fallback as SetCurrentRevivalPlayerInfo: targetPlayerInfoOwn when the
        /// converted target has cardId 0. This keeps the big card consistent with the mini card.
        /// </summary>
        void OnDoubleClickMiniCard(GameObject obj) {
            SupportSceneWorker ssw = SceneManager.FindWorker<SupportSceneWorker>();
            if(ssw != null) {
                PlayerInfo info = this.revivalList[this.currentCard].targetPlayerInfo.ToPlayerInfo();
                if(info.cardId == 0) {
                    info = this.revivalList[this.currentCard].targetPlayerInfoOwn;
                }
                ssw.SetBigCardPlayerInfo(info);
            }
            SceneManager.AddScene(ScenePattern.BigCard);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public IEnumerator SetParameter(List<RevivalPlayerInfo> revivals)
        {
            // The list is held by reference, and every later index into it uses currentCard.
            this.revivalList = revivals;
            this.isPanelReady = false;

            // 登録してある選手がビックカードリスト未満の場合は空表示
            if(revivals.Count < BackBigCardList.Count) {
                EmptyListRoot.SetActive(true);
                RevivalListRoot.SetActive(false);
                isPanelReady = true;
                yield break;
            }

            EmptyListRoot.SetActive(false);
            RevivalListRoot.SetActive(true);

            // 前面カードは3つ固定(スクロールするごとにスワップする)
            int frontCardNum = Math.Min(this.revivalList.Count, 3);
            for (int i = 0; i < frontCardNum; i++)
            {
                // 存在しなければ先頭か末尾のカードを生成
                int playerIdx = (i < 2) ? i : (this.revivalList.Count - 1);

                // Each card is awaited in turn, so slot positions are set only after that slot's
                // card exists.
                yield return StartCoroutine(CoAddRevivalCard(FrontBigCardList[i], revivalList[playerIdx], 1.0f, true, i));
                FrontCardRoots[i].transform.localPosition = new Vector3(FrontCardPos[i], 0f, 0f);
            }

            FrontScrollView.ResetPosition();

            // 背面カードは存在するものだけ生成
            int backCardNum = Math.Min(this.revivalList.Count, 12);
            for (int i = 0; i < backCardNum; i++)
            {
                yield return StartCoroutine(CoAddRevivalCard(BackBigCardList[i], revivalList[i], 0.6f));
            }

            // スクロールビューの表示先をビックカード中央にセットする
            UICenterOnChild centerOnChild = FrontScrollView.gameObject.GetComponentInChildren<UICenterOnChild>();
            // The view centres on slot 0, so the first player is selected when the info labels are
            // filled below.
            Transform targetObj = FrontCardRoots[0].transform;
            centerOnChild.CenterOn(targetObj);
            SetCurrentRevivalPlayerInfo();

            // From here on, every finished centring triggers the slot shift in
            // OnCardSlideFinished.
            FrontScrollView.GetComponentInChildren<UICenterOnChild>().onFinished = OnCardSlideFinished;
            this.isPanelReady = true;
        }

        /// <summary>
        /// 初期化完了判定
        /// </summary>
        public bool IsOpenReady()
        {
            return this.isPanelReady;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void UpdateParameter(List<RevivalPlayerInfo> revivals)
        {
            // Swaps in new data without rebuilding any big cards. Only the mini info and the
            // centre mask are refreshed, so the list is expected to keep its order and length.
            this.revivalList = revivals;
            SetCurrentRevivalPlayerInfo();

            FrontCardMask[0].SetActive(this.revivalList[this.currentCard].state == (int)RevivalState.REVIVAL_GOT);
        }

        /// <summary>
        /// 復活カードの生成
        /// </summary>
        IEnumerator CoAddRevivalCard(GameObject root, RevivalPlayerInfo revival, float scale = 1f, bool bFront = false, int frontIdx = 0)
        {
            // 初期化
            ClearCard(root);

            // With no PlayerSpec for the card id, no card is built; the root is only renamed so
            // the missing id shows in the hierarchy.
            PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(revival.revivalPlayer.cardId);
            if(spec != null) {
                BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, new PlayerInfoExtends(revival.revivalPlayer.ToPlayerInfo()));
                // Waits for the big card assets before any object is created from the loader.
                yield return loader.LoadAsset();

                bool isSetting = false;
                // The callback applies the camera and scale and sets isSetting. SetPlayerCard
                // invokes it before returning.
                SetPlayerCard(root, revival, loader, bFront, frontIdx, (obj) => {
                    obj.gameObject.GetComponentInChildren<ReversibleCard>().CardCamera = this.CardCamera;
                    obj.gameObject.transform.localScale = new Vector3(scale, scale, scale);
                    isSetting = true;
                });

                while (!isSetting) { yield return null; }
            } else {
                root.name = string.Format("List : [{0}] !! PlayerSpec NotFound!!", revival.revivalPlayer.cardId);
            }
        }

        /// <summary>
        /// ビックカードを生成する
        /// </summary>
        void SetPlayerCard(
            GameObject obj,
            RevivalPlayerInfo revivalInfo,
            BigCardLoader loader,
            bool bFront,
            int frontIdx,
            Action<BigCardValues> onAction)
        {
            PlayerInfoExtends playerInfo = new PlayerInfoExtends(revivalInfo.revivalPlayer.ToPlayerInfo());
            // Root names carry the card id and full name. OnCardSlideFinished copies these names
            // along with the cards as slots shift.
            obj.name = string.Format("List : [{0}]{1}", playerInfo.playerInfo.cardId, PlayerInfoExtends.GetPlayerSpec(revivalInfo.revivalPlayer.ToPlayerInfo()).FullName);

            GameObject bigObj = loader.CreateBigCard(obj);
            // Gives the created card the root's layer so it renders together with the rest of the
            // panel.
            NGUITools.SetLayer(bigObj, obj.layer);

            BigCardValues values = bigObj.GetComponentInChildren<BigCardValues>();
            values.SetAssets(loader);
            values.SetViewData(playerInfo, null, BigCardDispType.Full);
            // Always shows the fixed RevivalContractDays (50) as the remaining period, whatever
            // the player's own dates are.
            values.RemainingLabelShow(RevivalContractDays);


            // ビックカードの各パラメータ設定
            values.SetActiveGrossEffect(false);
            values.SetActiveRarityEffect(false);

            // マスクの設定
            if (bFront)
            {
                // Only front slots have masks; they show when the player's state is REVIVAL_GOT.
                FrontCardMask[frontIdx].SetActive(revivalInfo.state == (int)RevivalState.REVIVAL_GOT);
            }

            if (onAction != null)
            {
                onAction.Invoke(values);
            }
        }

        /// <summary>
        /// ビックカードの画像の読み込み
        /// </summary>
        IEnumerator CoLoadBigCardTexture(string resourceName, Action<Texture2D> action)
        {
            // Loads one large player image, takes the texture, unloads the loader, then passes the
            // texture to the callback.
            AssetLoader loader = AssetLoader.Create();
            yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.PlayerImageLarge, resourceName);

            Texture2D bigCardTexture = loader.GetAsset<Texture2D>();
            loader.UnLoadAll();

            action.Call(bigCardTexture);
        }

        /// <summary>
        /// 全部破棄する
        /// </summary>
        void ClearCard(GameObject obj)
        {
            // Destroys every BigCardValues object at any depth under obj, including obj itself if
            // it carries one. Unity's Destroy takes effect at the end of the frame.
            BigCardValues[] values = obj.GetComponentsInChildren<BigCardValues>();
            foreach (BigCardValues value in values)
            {
                Destroy(value.gameObject);
            }
        }

        /// <summary>
        /// スワイプに合わせて背面選手の回転を行う(次を表示)
        /// 現在の位置を見ながら30度ずつ回す
        /// </summary>
        void ShiftNextPlayerCard()
        {
            // Input stays off until OnCardSlideFinished re-enables it, so a second shift cannot
            // start mid-slide.
            Basic.AllowInput = false;

            UICenterOnChild targetScroll = FrontScrollView.GetComponentInChildren<UICenterOnChild>();
            // Centring on the right slot's card scrolls the front view one card to the right.
            BigCardValues target = FrontBigCardList[1].GetComponentInChildren<BigCardValues>();
            targetScroll.CenterOn(target.gameObject.transform);

            TweenRotation[] tweens = BackCardRoot.GetComponents<TweenRotation>();
            foreach (TweenRotation tween in tweens)
            {
                // Tween group 10 is the next-direction rotation. With currentCard 3 it turns from
                // -90 to -120 degrees.
                if (tween.tweenGroup == 10)
                {
                    tween.from = new Vector3(0f, currentCard * -30f, 0f);
                    tween.to = new Vector3(0f, (currentCard + 1) * -30f, 0f);
                }
            }

            // The button's UIPlayTween plays the tweens just configured, if the button has one.
            UIPlayTween playTween = NextButton.GetComponent<UIPlayTween>();
            if (playTween != null)
            {
                playTween.Play(true);
            }

            ++this.currentCard;
            // Wraps on the back list size. With 12 slots, 11 goes to 0, and the next rotation
            // starts from 0, the same angle as -360.
            if (this.currentCard >= BackBigCardList.Count)
            {
                this.currentCard = 0;
            }

            // Tells OnCardSlideFinished which way to shift the front slots.
            this.bSlideRight = true;
        }

        /// <summary>
        /// スワイプに合わせて背面選手の回転を行う(前を表示)
        /// 現在の位置を見ながら30度ずつ回す
        /// </summary>
        void ShiftPrevPlayerCard()
        {
            Basic.AllowInput = false;

            UICenterOnChild targetScroll = FrontScrollView.GetComponentInChildren<UICenterOnChild>();
            // The left slot 2 holds the previous player, so centring on it slides the view
            // leftward.
            BigCardValues target = FrontBigCardList[2].GetComponentInChildren<BigCardValues>();
            targetScroll.CenterOn(target.gameObject.transform);

            TweenRotation[] tweens = BackCardRoot.GetComponents<TweenRotation>();
            foreach (TweenRotation tween in tweens)
            {
                // Tween group 11 is the previous-direction rotation. From currentCard 0 it turns
                // from 0 to 30 degrees.
                if (tween.tweenGroup == 11)
                {
                    tween.from = new Vector3(0f, currentCard * -30f, 0f);
                    tween.to = new Vector3(0f, (currentCard - 1) * -30f, 0f);
                }
            }

            UIPlayTween playTween = PrevButton.GetComponent<UIPlayTween>();
            if (playTween != null)
            {
                playTween.Play(true);
            }

            --this.currentCard;
            if (this.currentCard < 0)
            {
                // Wraps to the last back slot. With 12 slots the next start angle is -330, the
                // same angle as 30.
                this.currentCard = this.BackBigCardList.Count - 1;
            }

            this.bSlideRight = false;
        }

        /// <summary>
        /// Rebuilds every per-player display from revivalList[currentCard] and the user's point
        /// balances. The costs it caches are the ones the decide button sends on.
        /// </summary>
        void SetCurrentRevivalPlayerInfo()
        {
            PointInfo point = ApplicationModel.Instance.pointInfo;
            RevivalPlayerInfo revivalPlayer = revivalList[this.currentCard];

            bool isOwn = false;
            PlayerInfo playerInfo = revivalPlayer.targetPlayerInfo.ToPlayerInfo();
            // A target with cardId 0 falls back to targetPlayerInfoOwn, and isOwn records that
            // this fallback was taken.
            if(playerInfo.cardId == 0) {
                playerInfo = revivalPlayer.targetPlayerInfoOwn;
                isOwn = true;
            }

            // The mini card is instantiated once and then reused on later calls.
            MiniCardDrawer miniCard = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if (miniCard == null) {
                var obj = NGUITools.AddChild(this.MiniCardRoot, this.MiniCard);
                miniCard = obj.GetComponent<MiniCardDrawer>();
            }

            // The handler is replaced on each call instead of added to, so only one double-click
            // action exists.
            miniCard.OnDoubleClickAction = (obj) => {
                OnDoubleClickMiniCard(miniCard.gameObject);
            };

            miniCard.SetPlayerInfo(playerInfo);
            // Each status flag is true only when state equals its enum value, so at most one of
            // these is set.
            miniCard.Param.Status.FirstTeam = (revivalPlayer.state == (int)RevivalState.FIRST_TEAM);
            miniCard.Param.Status.Overseas = (revivalPlayer.state == (int)RevivalState.OVERSEA_TRANSFER);
            miniCard.Param.Status.RarityShortage = (revivalPlayer.state == (int)RevivalState.RARITY_INSUFFICIENCY);
            miniCard.Param.Status.NotPossesion = (revivalPlayer.state == (int)RevivalState.NOT_POSSESON);
            miniCard.Param.Status.RevivalGot = (revivalPlayer.state == (int)RevivalState.REVIVAL_GOT);
            miniCard.Param.Status.Leader = (revivalPlayer.state == (int)RevivalState.LEADER);
            miniCard.updateParameter();
            // When the target came from targetPlayerInfo instead of the own fallback, the mini
            // card is marked as another player's card.
            if(isOwn == false) {
                miniCard.SetOthersCard();
            }
            
            // 契約期間の表示
            StringBuilder termSb = new StringBuilder();
            // The term text is a heading line followed by "start from end".
            termSb.AppendLineFeed(GetText(TextId.SUPPORT_REVIVAL_TERM));
            termSb.Append(revivalPlayer.startTime);
            termSb.Append(" ");
            termSb.Append(GetText(TextId.COMM_FROM));
            termSb.Append(" ");
            termSb.Append(revivalPlayer.endTime);
            TermDate.text = termSb.ToString();

            // Cached for the decide button, which passes these values to the confirmation panel.
            costSoul = revivalPlayer.baseball_soul;
            costYp = revivalPlayer.yp;

            // 必要ソウルの表示
            StringBuilder ssb = new StringBuilder();
            ssb.Append(GetText(TextId.SUPPORT_COST_SOUL));
            ssb.Append(StringConversion.CommaStyle(costSoul));
            CostSoul.text = ssb.ToString();

            // A cost above the soul balance is drawn in red; otherwise it is white.
            if (costSoul > point.baseballsoul)
            {
                CostSoul.color = new Color32(255, 80, 80, 255);
            }
            else
            {
                CostSoul.color = new Color32(255, 255, 255, 255);
            }

            // 必要YPの表示
            StringBuilder ysb = new StringBuilder();
            ysb.Append(GetText(TextId.SKILL_NEED_YP));
            ysb.Append(StringConversion.CommaStyle(costYp));
            ysb.Append(GetText(TextId.COMM_PARAMETER_YP));
            CostYp.text = ysb.ToString();

            // YP is compared against point.ap.
            if (costYp > point.ap)
            {
                CostYp.color = new Color32(255, 80, 80, 255); ;
            }
            else
            {
                CostYp.color = new Color32(255, 255, 255, 255); ;
            }

            // 契約可能判定
            if (costSoul <= point.baseballsoul && costYp <= point.ap && revivalPlayer.state == (int)RevivalState.REVIVAL_POSSIBLE )
            {
                DecideButton.isEnabled = true;
            }
            else
            {
                DecideButton.isEnabled = false;
            }
        }
    }
}
