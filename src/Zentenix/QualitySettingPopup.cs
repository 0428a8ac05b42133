/*
 * Lets the login screen pick a Unity graphics quality level from a popup. The popup lists
 * QualitySettings.names in order, so a name's position in the list is its quality level index.
 * InitializeQualityAndPopup selects the name saved in PrefsManager, applies it if the current
 * level differs, and falls back to "Good" when the saved name is not listed. Every change goes
 * through ChangeQualityAndPopup, which saves the name, sets the level and updates the label.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// login画面のクオリティ設定
    /// </summary>
    public class QualitySettingPopup : MonoBehaviourExtends
    {
        //UIPopupList
        public UIPopupList QualityPopup;

        public UILabel QualityPopupLabel;

        void Start()
        {
            // The popup object starts hidden.
            NGUITools.SetActive(QualityPopup.gameObject, false);
        }

    	//--- Quality ---

        /// <summary>
        /// QualityとPopupの初期化
        /// </summary>
        private void InitializeQualityAndPopup()
        {
            QualityPopup.items.Clear();

            // QualitySettingsから一覧を入れる
            foreach (var qualityName in QualitySettings.names)
            {
                QualityPopup.items.Add(qualityName);
            }

            // Qualityが設定されてなかったら「Good」に設定
            var quality = MonoBehaviourSingleton<PrefsManager>.Instance.Quality;
            // The index doubles as the quality level. For example, with names Fast, Good, a saved
            // "Good" has index 1, and level 1 is applied if the current level is different.
            var index   = QualityPopup.items.IndexOf(quality);
            if (index >= 0)
            {
                // まずPrefの値でセワット
                QualityPopup.value = quality;

                if (QualitySettings.GetQualityLevel() != index)
                {
                    // 現状値と違っているなら適用
                    this.ChangeQualityAndPopup(quality);
                }
                else
                {
                    // 画面表示する値を変更
                    this.QualityPopupLabel.text = "Quality: " + quality;
                }
            }
            else
            {
                // If no quality level is named "Good", ChangeQualityAndPopup finds index -1 and
                // changes nothing.
                this.ChangeQualityAndPopup("Good");
            }

            // PopupListのイベントを追加
            EventDelegate.Add(this.QualityPopup.onChange, this.OnChangeQuality);
        }

        /// <summary>
        /// Qualityの選択が変更された
        /// </summary>
        public void OnChangeQuality()
        {
            // Ignores change events from any popup other than this one.
            if (UIPopupList.current == null || UIPopupList.current != this.QualityPopup)
            {
                return;
            }

            // Qualityが変更されていたら適用
            this.ChangeQualityAndPopup(this.QualityPopup.value);
        }

        /// <summary>
        /// Qualityの変更
        /// </summary>
        /// <param name="value"></param>
        private void ChangeQualityAndPopup(string value)
        {
            // Names not in the list are ignored, so nothing is saved and the level is not changed.
            var index   = QualityPopup.items.IndexOf(value);
            if (index >= 0)
            {
                // Prefに保存
                MonoBehaviourSingleton<PrefsManager>.Instance.Quality = value;

                // 画質設定
                QualitySettings.SetQualityLevel(index);

                // 画面表示する値を変更
                this.QualityPopupLabel.text = "Quality: " + value;
            }
        }
    }
}
