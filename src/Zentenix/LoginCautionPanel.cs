/*
 * Shows one of several caution or error explanations on a login panel and closes the panel when
 * the player presses one of its buttons. SetPanelType activates the explanation whose list index
 * equals the PanelType value, plays a sound and clears any pending decide callback, so a caller
 * must set OnDecideAction after choosing the type. Open plays the entry tweens. Start wires the
 * decide, cancel and end buttons to one handler per list. Each handler finds the pressed button
 * through UIButton.current, plays a sound and runs PanelClose, which plays that button's tweens
 * and then deactivates the panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
    public class LoginCautionPanel : UIElement
    {
        //遷移先一覧
        public List<GameObject> Explanations;
        //事前登録・データ継承ボタン一覧
        public List<UIButtonCustom> DecideButtons;
        //閉じるボタン一覧
        public List<UIButtonCustom> CancelButtons;
        //終了ボタン一覧
        public List<UIButtonCustom> EndButtons;

        //終了ボタンなどの機能がちゃんと動くように閉じる時のアクションを呼ぶ
        //このアクションは呼ぶ時にGameObjectを引数にしないといけない
        //(ボタンの送りをthis.gameObjectとして迅速に行う都合上)
        public Action<GameObject> OnDecideAction = null;

        /// <summary>
        /// The order of these members matters because each value's integer is used as the index
        /// into Explanations, so TimeOut selects element 0 and CashClear selects element 10.
        /// Explanations therefore needs at least eleven entries in this order, and adding or
        /// reordering values means reordering that list to match.
        /// </summary>
        public enum PanelType
        {
            TimeOut,					//Timeout
            LineOut,					//LineOut
            Maintenance,				//メンテナンス
            CustomerCodeError,			//お客様コードが間違った時
            BanAccount,					//利用停止アカウント処理発生
            SuccessionedDorbetorId,			//IDで引き継ぎ行われた場合
            SuccessionedYahooId,		//YahooIDで引き継ぎ行われた場合
            PlayedSuccession,			//既に一度引き継ぎを行っている場合
            RenewPlayedConfirm,			//PC版/プレイ済み引き継ぎ確認画面
            SuccessionError,			//引継ぎ時のエラー
            CashClear,					//ID使えないエラー
        }

        //----------------------------------------------------------------------------------------
        //Initialize
        //----------------------------------------------------------------------------------------
        void Start()
        {
            // Each list shares a single handler, so the handler must work out which button fired.
            // EventDelegate.Add appends to a button's onClick and does not replace delegates that
            // are already there.
            foreach (UIButtonCustom button in DecideButtons)
            {
                EventDelegate.Add(button.onClick, OnDecide);
            }
            foreach (UIButtonCustom button in CancelButtons)
            {
                EventDelegate.Add(button.onClick, OnCancel);
            }
            foreach (UIButtonCustom button in EndButtons)
            {
                EventDelegate.Add(button.onClick, OnEnd);
            }

            // Input is switched on only after every button list has been wired.
            Basic.AllowInput = true;
        }

        //----------------------------------------------------------------------------------------
        //Update
        //----------------------------------------------------------------------------------------
        void Update()
        {
        }

        //----------------------------------------------------------------------------------------
        //アクション終了処理
        //----------------------------------------------------------------------------------------
        private IEnumerator PanelClose(GameObject obj)
        {
            //既存の名称でtweenグループ設定したもので動かしたあとPanel閉じつつ処理を渡す
            yield return StartCoroutine(CoActionTween(obj));
            // Deactivation waits for the tween coroutine so the exit animation can play out.
            // Deactivating earlier would also halt this coroutine, because Unity stops coroutines
            // on an inactive object.
            NGUITools.SetActive(this.gameObject, false);
            //画面を一回すべて更新
            yield return new WaitForEndOfFrame();
        }

        //----------------------------------------------------------------------------------------
        //パネル中身更新
        //----------------------------------------------------------------------------------------
        public void SetPanelType(PanelType type)
        {
            //指定されたタイプ以外を閉じる
            foreach (GameObject exp in Explanations)
            {
                // Every explanation is hidden first, so only the requested one is visible even if
                // an earlier type was left active.
                exp.SetActive(false);
            }

            //指定されたタイプを表示
            Explanations[(int)type].SetActive(true);

            //SEを再生
            SeHandler.Instance.Play((int)CommonSE.System.dial);

            //アクションをクリア
            this.OnDecideAction = null;
        }

        //----------------------------------------------------------------------------------------
        //下部：進む系の動きをしたとき実行するコールバック先
        //----------------------------------------------------------------------------------------
        private void OnDecide()
        {
            // Each listed button is compared with UIButton.current, the button NGUI reports as the
            // one being clicked, so only the pressed button triggers the sound and the close. A
            // click on a button that is not in this list does nothing here.
            foreach (UIButtonCustom button in DecideButtons)
            {
                //決定ボタンの処理が動く条件
                if (UIButton.current == button)
                {
                    //決定時
                    SeHandler.Instance.Play((int)CommonSE.Decide.ok_default);

                    //親をちゃんと渡さないとアクションが絶対おかしくなるので撤退
                    StartCoroutine(PanelClose(button.gameObject));

                    //Commonだけ特別で、親アクションを実行しないとダメ
                    if (this.OnDecideAction != null)
                    {
                        // The panel's own gameObject is passed rather than the button's. The
                        // callback runs right after the close coroutine is started, not after it
                        // ends.
                        this.OnDecideAction(this.gameObject);
                    }
                }
            }
        }

        //----------------------------------------------------------------------------------------
        //下部：閉じる系の動きをしたとき実行するコールバック先
        //----------------------------------------------------------------------------------------
        private void OnCancel()
        {
            // Matching works the same way as in OnDecide, but this plays the cancel sound and
            // never invokes OnDecideAction.
            foreach (UIButtonCustom button in CancelButtons)
            {
                //閉じるボタンの処理が動く条件
                if (UIButton.current == button)
                {
                    //閉じる時の音を再生
                    SeHandler.Instance.Play((int)CommonSE.System.cancel);

                    //親をちゃんと渡さないとアクションが絶対おかしくなるので撤退
                    StartCoroutine(PanelClose(button.gameObject));
                }
            }
        }


        //----------------------------------------------------------------------------------------
        //下部：ゲーム終了要求
        //----------------------------------------------------------------------------------------
        private void OnEnd()
        {
            foreach (UIButtonCustom button in EndButtons)
            {
                // End buttons close the panel with the same sound as decide buttons, but they
                // never call OnDecideAction.
                if (UIButton.current == button)
                {
                    SeHandler.Instance.Play((int)CommonSE.Decide.ok_default);
                    StartCoroutine(PanelClose(button.gameObject));
                }
            }
        }

        //----------------------------------------------------------------------------------------
        //示された時の動き
        //----------------------------------------------------------------------------------------
        public void Open()
        {
            //動く時に音を鳴らす
            SeHandler.Instance.Play((int)CommonSE.System.space_down);

            //自分のgameObjectにあるコンポーネントに対し処理をする
            TweenAlpha[] tAlphaComps = this.gameObject.GetComponents<TweenAlpha>();
            // Only TweenAlpha and TweenScale components on this object whose tweenGroup is 3 are
            // rewound and played forward. Tweens in other groups, and tweens on child objects, are
            // left alone.
            foreach (TweenAlpha tw in tAlphaComps)
            {
                if (tw.tweenGroup == 3)
                {
                    tw.ResetToBeginning();
                    tw.PlayForward();
                }
            }

            //自分のgameObjectにあるコンポーネントに対し処理をする
            TweenScale[] tScaleComps = this.gameObject.GetComponents<TweenScale>();
            foreach (TweenScale tw in tScaleComps)
            {
                if (tw.tweenGroup == 3)
                {
                    tw.ResetToBeginning();
                    tw.PlayForward();
                }
            }
        }
    }
}
