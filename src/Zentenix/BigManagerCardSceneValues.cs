/*
 * Fills a scene-overlay manager card from a ManagerCard: name, kana, birthday, hometown, season
 * record, effect texts, team color background and five helm pointers. SetManagerImage caches a
 * texture and swaps the sprite background for the texture background. SetViewData applies that
 * cached texture only when it is set, so the image call has to come first for the picture to
 * appear. A static ManagerDefines instance is created on first use and shared by every instance of
 * the class. For the Other display type, the listed objects and the rotation button are hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.BigCard;
using Zentenix.Define.Manager;
using Zentenix.Define.Player;

namespace Zentenix
{
    /// <summary>
    /// ビッグカードシーンオーバーレイ情報を格納.
    /// </summary>
    public class BigManagerCardSceneValues : MonoBehaviourExtends
    {
        #region const

        /// <summary> コンストラクト文字数 </summary>
        private const int TextWidth = 18;

        /// <summary> コンストラクト行数 </summary>
        private const int TextHeight = 18;

        #endregion const

        #region SerializeField

        /// <summary> 基本情報</summary>
        public CapabilityValues capabilityValues;

        /// <summary> ヘルム現在位置格納用配列 </summary>
        public HelmPointerValues[] helmPointerValues;

        /// <summary> 背景色切り替え用参照 </summary>
        public List<PropertyReference> teamColorBackground;

        /// <summary> 画像キャッシュ用</summary>
        private Texture2D playerImage;

        /// <summary> 回転ボタンのGameObject </summary>
        public GameObject goRotation;

        /// <summary> 消だけGameObjecのリスト</summary>
        public List<GameObject> hideGameObjects;

        /// <summary> マネージャー定義 </summary>
        private static ManagerDefines managerDefines;

        /// <summary> ヘルム表示位置の配列 </summary>
        private readonly Dictionary<int, float> helmIconPosition = new Dictionary<int, float>()
        {
            { 5, 108f },
            { 4, 68f },
            { 3, 28f },
            { 2, -12f },
            { 1, -52f }
        };

        /// <summary> 効果テーブル文字列格納用変数 </summary>
        private readonly Dictionary<Rarity, int> effectLevelTable = new Dictionary<Rarity, int>()
        {
            { Rarity.A, 1 },
            { Rarity.S, 2 },
            { Rarity.SS, 3 },
        };

        #endregion SerializeField

        #region Method

        /// <summary>
        /// カードイメージをセット.
        /// </summary>
        /// <param name="bigCardTexture"> データ </param>
        public void SetManagerImage(Texture2D bigCardTexture)
        {
            // 画像を変更する
            playerImage = bigCardTexture;
            // Both background widgets are optional; whichever exists is toggled so the sprite
            // background gives way to the texture background.
            if (capabilityValues.background != null)
            {
                NGUITools.SetActive(capabilityValues.background.gameObject, false);
            }

            if (capabilityValues.backgroundTexture != null)
            {
                NGUITools.SetActive(capabilityValues.backgroundTexture.gameObject, true);
            }
        }

        /// <summary>
        /// ビューデータをセット.
        /// </summary>
        /// <param name="mCard">マネージャーデータ</param>
        /// <param name="dispType">ビッグカード表示タイプ</param>
        public void SetViewData(ManagerCard mCard, BigCardDispType dispType)
        {
            // Created once on the first call and kept in the static field, so later cards reuse it
            // for hometown lookups.
            if (managerDefines == null)
            {
                managerDefines = new ManagerDefines();
            }

            capabilityValues.name.Set(mCard.spec.LastName + " " + mCard.spec.FirstName);
            capabilityValues.kana.Set(mCard.spec.LastNameKana + " " + mCard.spec.FirstNameKana);

            // Joins year, month and day with the slash text and no zero padding, e.g. 1970, 4 and
            // 1 give "1970/4/1" when that text is a slash.
            capabilityValues.barthDay.Set(
                mCard.spec.BirthYear +
                GetText(TextId.COMM_SLASH) +
                mCard.spec.BirthMonth +
                GetText(TextId.COMM_SLASH) +
                mCard.spec.BirthDay);
            capabilityValues.town.Set(managerDefines.GetHometown(mCard.spec.Hometown));

            // A fiscal year of 0 counts as no record, so a fixed caption is shown instead of the
            // wildcard-filled score text.
            if (mCard.spec.ResultsFiscalYear == 0)
            {
                capabilityValues.result.Set(GetText(TextId.MANAGER_SCORE_CAP));
            }
            else
            {
                // The five wildcards are set before GetText reads the score template; wins, losses
                // and draws are padded to three digits, e.g. 7 becomes "007" while 1234 stays
                // "1234".
                SetWildCard(TextWildCard.MANAGER_SCORE_WC1, mCard.spec.ResultsFiscalYear.ToString());
                SetWildCard(TextWildCard.MANAGER_SCORE_WC2, string.Format("{0:000}", mCard.spec.Victory).ToString());
                SetWildCard(TextWildCard.MANAGER_SCORE_WC3, string.Format("{0:000}", mCard.spec.Defeat).ToString());
                SetWildCard(TextWildCard.MANAGER_SCORE_WC4, string.Format("{0:000}", mCard.spec.Draw).ToString());
                SetWildCard(TextWildCard.MANAGER_SCORE_WC5, mCard.spec.Rank.ToString());
                capabilityValues.result.Set(GetText(TextId.MANAGER_SCORE_WC));
            }

            // Unity's bool check on the texture is false for null or a destroyed texture, and in
            // that case the previous mainTexture stays in place.
            if (playerImage)
            {
                capabilityValues.backgroundTexture.mainTexture = playerImage;
            }

            // All team backgrounds are hidden first so that only the one chosen below stays
            // active, even when the card is reused.
            foreach (var item in teamColorBackground)
            {
                NGUITools.SetActive(item.target.gameObject, false);
            }

            // A planLineId of 0 skips the effect level and both effect labels, and they keep
            // whatever text they had.
            if (mCard.info.planLineId != 0)
            {
                capabilityValues.effectLevel.text = string.Empty;
                // Only rarities A, S and SS get an effect level; any other rarity leaves the label
                // empty.
                if (effectLevelTable.ContainsKey((Rarity)mCard.info.rarity))
                {
                    capabilityValues.effectLevel.text = GetText(TextId.MANAGER_EFFECT) + " " + ManagerDefines.GetManagerEffectLv((Zentenix.Define.Player.Rarity)mCard.info.rarity, mCard.info.powerupCount);
                }

                // effectList must hold at least two entries; each one is wrapped to TextWidth by
                // TextHeight and measured against its own target label.
                var effectList = ManagerDefines.GetManagerEffectList(mCard);
                HyphenationLabel hyphenationLabel = new HyphenationLabel();
                capabilityValues.effect1.text = hyphenationLabel.TextGetTest(effectList[0], TextWidth, TextHeight, capabilityValues.effect1);
                capabilityValues.effect2.text = hyphenationLabel.TextGetTest(effectList[1], TextWidth, TextHeight, capabilityValues.effect2);
            }

            // TeamNumber is used directly as a list index, so it must fall within
            // teamColorBackground.
            NGUITools.SetActive(teamColorBackground[(int)mCard.spec.TeamNumber].target.gameObject, true);

            float value = 0;
            float pointerPosition = 0;
            // Pointer i is read as helm kind i (Batting, StolenBase, Bunt, PinchHitter,
            // StartingPitcher). A helm level from 1 to 5 picks the x position, e.g. BattingHelm 3
            // gives x = 28, and a level outside that range throws KeyNotFoundException.
            for (int i = 0; i < helmPointerValues.Length; i++)
            {
                helmsValue num = (helmsValue)i;
                if (num == helmsValue.Batting)
                {
                    value = helmIconPosition[mCard.spec.BattingHelm];
                }
                else if (num == helmsValue.StolenBase)
                {
                    value = helmIconPosition[mCard.spec.StolenBaseHelm];
                }
                else if (num == helmsValue.Bunt)
                {
                    value = helmIconPosition[mCard.spec.BuntHelm];
                }
                else if (num == helmsValue.PinchHitter)
                {
                    value = helmIconPosition[mCard.spec.PinchHitterHelm];
                }
                else if (num == helmsValue.StartingPitcher)
                {
                    value = helmIconPosition[mCard.spec.StartingPitcherHelm];
                }

                // Only x changes: y is kept and the two-argument Vector3 sets z to 0.
                pointerPosition = helmPointerValues[i].Pointer.gameObject.transform.localPosition.y;
                helmPointerValues[i].Pointer.gameObject.transform.localPosition = new Vector3(value, pointerPosition);
            }

            // Other display types leave these objects as they are, and nothing here switches them
            // back on.
            if (dispType == BigCardDispType.Other)
            {
                foreach (var item in hideGameObjects)
                {
                    item.SetActive(false);
                }

                goRotation.SetActive(false);
            }
        }

        #endregion Method

        #region inner_class

        /// <summary>
        /// マネージャーカード（基本情報）
        /// </summary>
        [Serializable]
        public class CapabilityValues
        {
            /// <summary> フリガナ </summary>
            public PropertyReference kana;

            /// <summary> 姓名 </summary>
            public PropertyReference name;

            /// <summary> 生年月日 </summary>
            public PropertyReference barthDay;

            /// <summary> 出身地 </summary>
            public PropertyReference town;

            /// <summary> 実績 </summary>
            public PropertyReference result;

            /// <summary> 背景画像 </summary>
            public UISprite background;

            /// <summary> 背景画像 </summary>
            public UITexture backgroundTexture;

            /// <summary> 獲得効果 </summary>
            public UILabel effect1;

            /// <summary> 獲得効果 </summary>
            public UILabel effect2;

            /// <summary> 獲得効果のレベル </summary>
            public UILabel effectLevel;
        }

        /// <summary>
        /// ヘルム選択場所格納用クラス
        /// </summary>
        [Serializable]
        public class HelmPointerValues
        {
            /// <summary> ヘルム選択インジケータ </summary>
            public GameObject Pointer;
        }
        #endregion inner_class
    }
}
