/*
 * A scene worker for checking text lookups. Start finds three labels by object name, so those
 * objects must exist before the button handlers run. The output handler loads a text asset, shows
 * its text, looks that text up as a text ID and shows the result or a not-found message. The
 * language handler switches language and reruns the output.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Zentenix
{
    public class TextTestSceneWorker : SceneWorker
    {
        // 入力用ラベル
        private UILabel inlabel1;
        // 出力用ラベル
        private UILabel outlabel1;
        //言語確認用
        private UILabel langlabel;

        private void Start()
        {
            inlabel1 = GameObject.Find("InputLabel1").GetComponent<UILabel>();
            outlabel1 = GameObject.Find("OutputLabel1").GetComponent<UILabel>();
            langlabel = GameObject.Find("LanguageLabel").GetComponent<UILabel>();
        }

        public void OnClickOutput()
        {
			//直接TextAssetに入っている文字を持ってくる
			var versionAsset = Resources.Load("svnversion") as TextAsset;
			//取ってきた文字をラベルに入れる
			inlabel1.text = versionAsset.text;
			//テキストIDから文字列を取得する
			var restext = MonoBehaviourSingleton<TextManager>.Instance.GetText(inlabel1.text, false);

            // A lookup result equal to ToBlack of the ID itself is treated as no entry found.
            if (restext != MonoBehaviourSingleton<TextManager>.Instance.ToBlack(inlabel1.text))
            {
                outlabel1.text = restext;
            }
            else
            {
                outlabel1.text = MonoBehaviourSingleton<TextManager>.Instance.ToBlack("テキストIDに対応するデータが存在しません！"); 
            }
         }

        public void OnClickBack()
        {
            //ログイン画面に戻る
            SceneManager.ResetScene(ScenePattern.Login);
        }

        /// <summary>
        /// Does nothing if the language label was not found. Otherwise it switches to the language
        /// named by the label's text and refreshes the output in that language.
        /// </summary>
        public void OnChangeLanguage()
        {
            if (langlabel != null)
            {
                //変換開始
                MonoBehaviourSingleton<TextManager>.Instance.ChangeLanguage(langlabel.text);
                //入力を飛ばす。
                OnClickOutput();
            }
        }
    }
}
