using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class ButtonColorController : MonoBehaviourExtends
    {
        public List<ButtonSet> buttons;

        Color32 from;
        Color32 to;

        public ButtonColorController()
        {
            buttons = new List<ButtonSet>();
        }

        public void SetButtonList(string defaultButtonGameObjectName, List<string> buttonGameObjectNameList)
        {
            SetButtonList(defaultButtonGameObjectName, buttonGameObjectNameList, ApplicationModel.Instance.buttonSelectColorFrom, ApplicationModel.Instance.buttonSelectColorTo);
        }
        /// <summary>
        /// ボタンのリストをセットする
        /// </summary>
        /// <param name='defaultButtonGameObjectName'>
        /// デフォルトの発光アニメしているボタンのGameObject名
        /// 一つのシーンに発光アニメしているボタンが一つという前提なのでデフォルト用の引数を用意
        /// </param>
        /// <param name='buttonGameObjectNameList'>
        /// ボタンのリスト
        /// Hierarchyを幅検索して探し出すのでこのGameObject配下全体から探し出される
        /// </param>
        /// <param name='_from'>
        /// 発光色(from)R,G,B
        /// ApplicationModel にてシーン毎の設定可能
        /// </param>
        /// <param name='_to'>
        /// 発光色(to)R,G,B
        /// ApplicationModel にてシーン毎の設定可能
        /// </param>
        public void SetButtonList(string defaultButtonGameObjectName, List<string> buttonGameObjectNameList, Color32 _from, Color32 _to)
        {
            from = _from;
            to = _to;
            foreach (var buttonGameObjectName in buttonGameObjectNameList)
            {
                ButtonSet set = new ButtonSet();

                //ゲームオブジェクトを取得
                var target = gameObject.FindChild(buttonGameObjectName, true);
                if (target == null)
                {
#if ERROR_CHECK
                    Debug.LogError("ApplicationScene.New():" + buttonGameObjectName + " が見つかりません。");
#endif
                    continue;
                }

                set.button = target.GetComponent<UIButton>();
                if (set.button == null)
                {
#if ERROR_CHECK
                    Debug.LogError("ApplicationScene.New():" + buttonGameObjectName + " の UIButton コンポーネントがアタッチされていません。");
#endif
                    continue;
                }

                //ボタンのイベントハンドラを登録
                EventDelegate.Remove(set.button.onClick, OnClick);
                EventDelegate.Add(set.button.onClick, OnClick);

                if (defaultButtonGameObjectName == buttonGameObjectName)
                    AddTweenAnim(set);
                buttons.Add(set);
            }
        }
        /// <summary>
        /// ボタンが押された
        /// 今までエフェクト追加されたボタンの消去。
        /// 押されたボタンに対して、エフェクト追加
        /// シーンで１つのボタンだけにエフェクトを与えるように実装
        /// </summary>
        private void OnClick()
        {
            if (buttons != null)
            {
                foreach (var button in buttons)
                {
                    //今まで発光アニメが走っているボタンの発光解除
                    if (button.isSelect == true)
                    {
                        //発光アニメのバインディング解除
                        Destroy(button.tweenColor);
                        button.tweenColor = null;
                        //アニメ再生中オブジェクトのMark解除
                        button.isSelect = false;
                    }

                    // ボタンが押された
                    if (UIButton.current == button.button)
                    {
                        AddTweenAnim(button);
                    }
                }
            }
        }

        /// <summary>
        /// 発光アニメを追加する
        /// </summary>
        /// <param name='item'>
        /// コンポーネントを付ける対象のボタン
        /// </param>
        private void AddTweenAnim(ButtonSet item)
        {
            if (item.button.tweenTarget.GetComponent<TweenColor>() == null)
            {
                item.button.tweenTarget.AddComponent <TweenColor>();
            }

            if (item.tweenColor != null)
            {
                //今まで発光アニメが走っているボタンの発光解除
                Destroy(item.tweenColor);
                item.tweenColor = null;
            }
            if (item.button.tweenTarget != null)
            {
                //ボタンにTween なコンポーネント追加
                item.tweenColor = item.button.tweenTarget.AddComponent <TweenColor>();
                /*
         *  Once			一度のみ実行 
         *   Loop			ループ
         *   ClampForever	値の続行を、無期限に取得します
         *   PingPong		繰り返す前後の逆の順序
         */
                item.tweenColor.style = UITweener.Style.PingPong;
                item.tweenColor.from = from;
                item.tweenColor.to = to;
                //どれくらいの時間がかかり
                item.tweenColor.delay = 0f;
                //どれくらい間隔で終了かかるか
                item.tweenColor.duration = 1f;
            }

            item.isSelect = true;
        }

        public void SetEnable(int index)
        {
            for (var i = 0; i < buttons.Count; i++)
            {
                var button = buttons[i];
                //今まで発光アニメが走っているボタンの発光解除
                if (button.isSelect == true)
                {
                    //発光アニメのバインディング解除
                    Destroy(button.tweenColor);
                    button.tweenColor = null;
                    //アニメ再生中オブジェクトのMark解除
                    button.isSelect = false;
                }

                // ボタンが押された
                if (index == i)
                {
                    AddTweenAnim(button);
                }
            }
        }

        [System.Serializable]
        public class ButtonSet
        {
            public UIButton button;
            //イベント時に発行するならボタンならtrue
            public bool isSelect;
            //ボタン発行アニメのバインディング変数
            public TweenColor tweenColor;
        }
    }
}
