/*
 * Drives a manager big card with a front and a back face. SetAssets keeps a BigCardLoader and
 * takes its person image, frame atlases and background atlas from it. SetManagerImage may then
 * replace the image. SetViewData writes the card data into the front and back widgets, adds the
 * loader's effect prefab and applies the cached image, so both setup calls belong before it.
 * OnDestroy releases the loader through UnLoadAsset, and AutoAttach, run from the inspector
 * context menu, fills the widget groups by finding children by name under Big_Card_Front and
 * Big_Card_Back.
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
    public class BigManagerCardValues : MonoBehaviourExtends
    {
        #region const

        /// <summary> ヘルム用Enum </summary>
        private enum helmsValue
        {
            /// <summary>
            /// Order matters: SetViewData casts each pointer index to this enum, so Pointer[0] is
            /// batting and Pointer[4] is starting pitcher, matching Pointer_1 to Pointer_5 in
            /// AutoAttach.
            /// </summary>
            Batting,
            StolenBase,
            Bunt,
            PinchHitter,
            StartingPitcher,
        }

        /// <summary> プロフィールの文字列長 </summary>
        private const int PROFILE_LENGTH = 20;

        /// <summary> プロフィールに使用するLabelの数 </summary>
        private const int PROFILE_ROW = 3;

        /// <summary> 獲得効果に使用するLabelの数 </summary>
        private const int EFFECT_ROW = 2;
        #endregion const

        #region SerializeField

        /// <summary> カード表面の各項目 </summary>
        public FrontData frontData;

        /// <summary> カード表面のアトラス関連 </summary>
        public FrontFrameGroup frontFrame;

        /// <summary> カード裏面の各項目 </summary>
        public BackData backData;

        /// <summary> 選手の写真 </summary>
        private Texture2D playerImage;

        /// <summary> ポインタ位置用ディクショナリー </summary>
        private readonly Dictionary<int, float> helmIconPosition = new Dictionary<int, float>()
        {
            { 5, 75f },
            { 4, 51f },
            { 3, 27f },
            { 2, 3f },
            { 1, -21f }
        };
        #endregion SerializeField

        #region Member

        /// <summary>
        /// Static, so the one instance created lazily in SetViewData serves every card of this
        /// class.
        /// </summary>
        private static ManagerDefines managerDefines;
        /// <summary>
        /// Set only by SetAssets with a non-null loader; kept so its effect prefab can be read
        /// later and its assets released in OnDestroy.
        /// </summary>
        private BigCardLoader loader;
        #endregion Member

        #region UnityMethods

        /// <summary>
        /// コンポーネントの初期化.
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// Unityアップデート処理.
        /// </summary>
        private void Update()
        {
        }

        /// <summary>
        /// 削除時.
        /// </summary>
        public void OnDestroy()
        {
            // Clearing the reference after UnLoadAsset makes a repeated call do nothing.
            if (loader != null)
            {
                loader.UnLoadAsset();
                loader = null;
            }
        }

        #endregion UnityMethods

        #region Method

        /// <summary>
        /// アセット情報をセット.
        /// </summary>
        /// <param name="bigCardLoader"> ローダークラス </param>
        public void SetAssets(BigCardLoader bigCardLoader)
        {
            // A null loader leaves the previous loader, image and atlases untouched.
            if (bigCardLoader != null)
            {
                loader = bigCardLoader;
                playerImage = loader.Asset.PersonImage;
                frontFrame.frame1.atlas = loader.Asset.FrameAtlas1;
                if (frontFrame.frame1.atlas)
                {
                    // When an atlas is present its first sprite is shown, so the atlas's sprite
                    // list must not be empty; without an atlas the sprite name stays as it was.
                    frontFrame.frame1.spriteName = frontFrame.frame1.atlas.spriteList[0].name;
                }

                frontFrame.frame2.atlas = loader.Asset.FrameAtlas2;
                if (frontFrame.frame2.atlas)
                {
                    frontFrame.frame2.spriteName = frontFrame.frame2.atlas.spriteList[0].name;
                }

                // Only the atlas changes here; the background keeps its current sprite name.
                frontFrame.background.atlas = loader.Asset.BackgroundAtlas;
            }
        }

        /// <summary>
        /// カードイメージをセット.
        /// </summary>
        /// <param name="bigCardTexture">
        /// データ
        /// </param>
        public void SetManagerImage(Texture2D bigCardTexture)
        {
            // 画像を変更する.
            if (bigCardTexture != null)
            {
                // A null texture is ignored, so the image taken from the loader stays.
                playerImage = bigCardTexture;
            }
        }

        /// <summary>
        /// ビューデータをセット.
        /// </summary>
        /// <param name="mCard">マネージャーデータ</param>
        /// <param name="dispType">ビッグカード表示タイプ</param>
        /// <param name="disableRarity">レアリティ非表示フラグ</param>
        public void SetViewData(ManagerCard mCard, BigCardDispType dispType, bool disableRarity = false)
        {
            // Created on the first call of any card and reused afterwards for team names and
            // hometowns.
            if (managerDefines == null)
            {
                managerDefines = new ManagerDefines();
            }

            // ライトエフェクトのパネル深度を親パネル基準にする
            if (frontFrame.lightEffectPanel != null)
            {
                UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
                if (parentPanel)
                {
                    // The panel depth is raised by the parent's depth on every call, e.g. 2 under
                    // a parent at 10 becomes 12, and 22 after a second call.
                    frontFrame.lightEffectPanel.depth += parentPanel.depth;
                }
            }

            // 背景エフェクトを追加
            if (frontFrame.effectHolder && loader != null && loader.Asset.EffectPrefab)
            {
                // This needs both the holder and a loaded effect prefab; each call instantiates
                // another copy under the holder and activates it.
                GameObject addedEffect = NGUITools.AddChild(frontFrame.effectHolder, loader.Asset.EffectPrefab);
                NGUITools.SetActive(addedEffect, true);
            }

            frontData.name.Set(mCard.spec.FullName);
            frontData.teamRoman.Set(managerDefines.GetTeanNameAlphabet(mCard.spec.TeamNumber));  // アルファベットのチーム略称

            // A planLineId of 0 leaves the effect text as it was.
            if (mCard.info.planLineId != 0)
            {
                frontData.managerText.Set(ManagerDefines.GetManagerEffectDescription(mCard));
            }

            // The level sprite is set for every card, including those whose planLineId is 0.
            frontData.effectLevel.spriteName = ManagerDefines.GetManagerEffectLvSpriteName(mCard);

            // Only one of firstObj or secondObj is switched on, for a second or first team manager; neither is
            // turned off, so a reused card can show both.
            if (mCard.spec.ManagerType == (int)Define.CommonDefine.ManagerType.Secondmanager)
            {
                frontData.secondObj.SetActive(true);
            }
            else if (mCard.spec.ManagerType == (int)Define.CommonDefine.ManagerType.Firstmanager)
            {
                frontData.firstObj.SetActive(true);
            }

            // カード詳細用なら残り期間を非表示
            if (dispType != BigCardDispType.Normal)
            {
                // Any type other than Normal shows the cover text instead of the remaining count.
                RemainingLabelHide();
            }
            else
            {
                frontData.remaining.text = mCard.info.remaining.ToString();
            }

            // TeamNumber indexes BelongTeamName directly, so it must be a valid index.
            frontData.teamLogo.spriteName = ManagerDefines.BelongTeamName[mCard.spec.TeamNumber];

            // レジェンドレアリティはレアリティ表示が異なるため分岐
            if (mCard.spec.ManagerType == 3)
            {
                // Manager type 3 uses the legend sprite prefix. The Rarity enum name is appended,
                // e.g. a rarity of SS gives "UIparts_icon_rarity_legend_SS", and disableRarity
                // clears the sprite name instead.
                frontData.rare.spriteName = disableRarity ? string.Empty : "UIparts_icon_rarity_legend_" + (Rarity)mCard.info.rarity;
            }
            else
            {
                frontData.rare.spriteName = disableRarity ? string.Empty : "UIparts_icon_rarity_" + (Rarity)mCard.info.rarity;
            }

            // contractFlag 0 selects the black contract background and any other value the red
            // one; Set writes a sprite name because AutoAttach binds this reference to spriteName.
            if (mCard.info.contractFlag == 0)
            {
                frontData.contract.Set("UIparts_contract_BG_black");
            }
            else
            {
                frontData.contract.Set("UIparts_contract_BG_red");
            }

            // The texture is assigned even when playerImage is null, which clears it.
            if (frontData.playerImage != null)
            {
                frontData.playerImage.mainTexture = playerImage;
            }

            backData.name.Set(mCard.spec.FullName);
            backData.kana.Set(mCard.spec.LastNameKana + " " + mCard.spec.FirstNameKana);
            backData.teamName.Set(managerDefines.GetTeanNameAlphabet(mCard.spec.TeamNumber));
            // The back logo is optional and is skipped when not assigned.
            if (backData.teamLogo)
            {
                backData.teamLogo.spriteName = ManagerDefines.BelongTeamName[mCard.spec.TeamNumber];
            }

            backData.barthDay.Set(
                mCard.spec.BirthYear +
                GetText(TextId.COMM_SLASH) +
                mCard.spec.BirthMonth +
                GetText(TextId.COMM_SLASH) +
                mCard.spec.BirthDay);
            backData.town.Set(managerDefines.GetHometown(mCard.spec.Hometown));

            float value = 0;
            float pointerPosition = 0;
            // Each pointer index maps to a helm kind through helmsValue, and a helm level from 1
            // to 5 gives the x position, e.g. 5 gives x = 75 and 1 gives -21. The lookup runs
            // before the null check, so a level outside 1 to 5 throws even for an unassigned
            // pointer.
            for (int i = 0; i < backData.Pointer.Length; i++)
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

                // Unassigned pointers are skipped, so the array need not have all five entries
                // filled.
                if (backData.Pointer[i] == null)
                {
                    continue;
                }

                // Only x moves; y is kept and the two-argument Vector3 sets z to 0.
                pointerPosition = backData.Pointer[i].gameObject.transform.localPosition.y;
                backData.Pointer[i].gameObject.transform.localPosition = new Vector3(value, pointerPosition);
            }

            HyphenationLabel hyphenationLabel = new HyphenationLabel();
            // The profile is wrapped to PROFILE_LENGTH per line and PROFILE_ROW rows, measured
            // against the profile target, which must carry a UILabel.
            var profile = hyphenationLabel.TextGetTest(mCard.spec.Profile, PROFILE_LENGTH, PROFILE_ROW, backData.profile.target.GetComponent<UILabel>());
            backData.profile.Set(profile);

            // 獲得効果を2行で表示する
            if (mCard.info.planLineId != 0)
            {
                // effectList needs at least two entries, and each effect gets EFFECT_ROW rows of
                // PROFILE_LENGTH; a planLineId of 0 leaves both labels unchanged.
                var effectList = ManagerDefines.GetManagerEffectList(mCard);
                backData.effect1.text = hyphenationLabel.TextGetTest(effectList[0], PROFILE_LENGTH, EFFECT_ROW, backData.effect1);
                backData.effect2.text = hyphenationLabel.TextGetTest(effectList[1], PROFILE_LENGTH, EFFECT_ROW, backData.effect2);
            }

            // ナンバリング版対応
            if (frontData.versionLabel != null)
            {
                // All version icons are hidden and the label cleared first, so a reused card does
                // not keep an earlier version display.
                VersionInfo versionInfo = mCard.spec.VersionInfo;

                foreach (var item in frontData.versionObjects)
                {
                    item.SetActive(false);
                }

                frontData.versionLabel.text = string.Empty;
                // A positive VersionInfo shows the year and the icon at VersionInfo minus one,
                // e.g. 2 turns on versionObjects[1], so versionObjects needs enough entries.
                if (versionInfo > 0)
                {
                    frontData.versionLabel.text = mCard.spec.VersionYearInfo.ToString();
                    frontData.versionObjects[(int)versionInfo - 1].SetActive(true);
                }
            }
        }

        /// <summary>
        /// 残日数文字列を非表示に.
        /// </summary>
        public void RemainingLabelHide()
        {
            // Puts the SCOUT_REMAINING_COVER text in place of the number; SetViewData calls this
            // for non-Normal display types, and it can also be called directly.
            frontData.remaining.text = GetText(TextId.SCOUT_REMAINING_COVER);
        }

        /// <summary>
        /// スプライトを変更.
        /// </summary>
        /// <param name="sprite">
        /// 参照元
        /// </param>
        /// <param name="location">
        /// 設定するデータ
        /// </param>
        public void SetSprite(UISprite sprite, SpriteLocation location)
        {
            // Copies both the atlas and the sprite name from the location onto the given sprite,
            // which must not be null.
            sprite.atlas = location.Atlas;
            sprite.spriteName = location.SpriteName;
        }

        /// <summary>
        /// UIコンポーネントの自動アタッチ
        /// </summary>
        [ContextMenu("自動でアタッチ")]
        public void AutoAttach()
        {
            // 表面のアタッチ
            GameObject front = UnityExtention.FindChild(this.gameObject, "Big_Card_Front", true);
            // Every lookup searches by child name under the front root, so renaming a child in the
            // prefab leaves that field unbound.
            frontFrame.composition   = UnityExtention.FindChild<UITexture>(front, "Composition",    true);
            frontFrame.background    = UnityExtention.FindChild<UISprite>(front, "Rarity_BG",       true);
            frontFrame.frame1        = UnityExtention.FindChild<UISprite>(front, "Card_Parts_1",    true);
            frontFrame.frame2        = UnityExtention.FindChild<UISprite>(front, "Card_Parts_2",    true);
            frontFrame.effectHolder  = UnityExtention.FindChild(front,           "Effect_Rarity",    true);
            frontFrame.lightEffectPanel = UnityExtention.FindChild<UIPanel>(front, "Panel_Effect", true);

            // Text fields are wrapped as PropertyReference on the label's text property, which is
            // what Set writes in SetViewData.
            frontData.name       = new PropertyReference(UnityExtention.FindChild<UILabel>(front, "Label_Player_Name",  true), "text");
            frontData.teamRoman  = new PropertyReference(UnityExtention.FindChild<UILabel>(front, "Label_Team_Name",    true), "text");
            frontData.remaining  = UnityExtention.FindChild<UILabel>(front,  "Label_Contract",     true);
            frontData.playerImage = UnityExtention.FindChild<UITexture>(front, "Player_Image_Front_New", true);
            frontData.teamLogo   = UnityExtention.FindChild<UISprite>(front,  "Team_Logo",         true);
            frontData.rare       = UnityExtention.FindChild<UISprite>(front,  "Rarity",            true);
            // The contract reference targets spriteName, so SetViewData's Set calls switch sprites
            // rather than text.
            frontData.contract   = new PropertyReference(UnityExtention.FindChild<UISprite>(front, "Contract_BG",   true), "spriteName");
            frontData.opening    = UnityExtention.FindChild<UISprite>(front,  "Opening",           true);
            frontData.managerText = new PropertyReference(UnityExtention.FindChild<UILabel>(front, "Label_Effect", true), "text");
            frontData.effectLevel = UnityExtention.FindChild<UISprite>(front, "Lv", true);

            // 裏面のアタッチ
            GameObject back = UnityExtention.FindChild(this.gameObject, "Big_Card_Back", true);
            backData.teamName   = new PropertyReference(UnityExtention.FindChild<UILabel>(back, "Label_Team_Name", true), "text");
            backData.kana       = new PropertyReference(UnityExtention.FindChild<UILabel>(back, "Label_Kana",      true), "text");
            backData.name       = new PropertyReference(UnityExtention.FindChild<UILabel>(back, "Label_Name",      true), "text");
            backData.teamLogo   = UnityExtention.FindChild<UISprite>(back,  "Team_Logo",       true);
            backData.barthDay   = new PropertyReference(UnityExtention.FindChild<UILabel>(back, "Label_Birthday",  true), "text");
            backData.town       = new PropertyReference(UnityExtention.FindChild<UILabel>(back, "Label_Home",      true), "text");
            backData.profile    = new PropertyReference(UnityExtention.FindChild<UILabel>(back, "Label_Profile",   true), "text");

            // Pointer_1 to Pointer_5 are stored in helmsValue order, which decides which helm each
            // pointer shows.
            backData.Pointer    = new GameObject[5]
            {
                UnityExtention.FindChild(back, "Pointer_1", true).gameObject,
                UnityExtention.FindChild(back, "Pointer_2", true).gameObject,
                UnityExtention.FindChild(back, "Pointer_3", true).gameObject,
                UnityExtention.FindChild(back, "Pointer_4", true).gameObject,
                UnityExtention.FindChild(back, "Pointer_5", true).gameObject,
            };

            backData.effect1 = UnityExtention.FindChild<UILabel>(back, "Label_Effect_1", true);
            backData.effect2 = UnityExtention.FindChild<UILabel>(back, "Label_Effect_2", true);
            // Marks the component dirty so the editor keeps the new references.
            NGUITools.SetDirty(this);
        }
        #endregion Method

        #region inner_class

        /// <summary>
        /// マネージャーカード表面
        /// </summary>
        [Serializable]
        public class FrontData
        {
            /// <summary> 姓名 </summary>
            public PropertyReference name;

            /// <summary> アルファベットチーム略称 </summary>
            public PropertyReference teamRoman;

            /// <summary> 効果文言 </summary>
            public PropertyReference managerText;

            /// <summary> 契約年数 </summary>
            public UILabel remaining;

            /// <summary> プレイヤー画像 </summary>
            public UITexture playerImage;

            /// <summary> チーム章 </summary>
            public UISprite teamLogo;

            /// <summary> レアリティ </summary>
            public UISprite rare;

            /// <summary> 下ラベルのヘアライン </summary>
            public UISprite bottomImage;

            /// <summary> 上ラベルのヘアライン </summary>
            public UISprite topImage;

            /// <summary> 契約状況 </summary>
            public PropertyReference contract;

            /// <summary> 開幕スターター </summary>
            public UISprite opening;

            /// <summary> 効果レベル </summary>
            public UISprite effectLevel;

            /// <summary> タイプ1用表示オブジェクト </summary>
            public GameObject firstObj;

            /// <summary> タイプ2用表示オブジェクト </summary>
            public GameObject secondObj;

            /// <summary> 実装時期テキスト </summary>
            public UILabel versionLabel;

            /// <summary> 実装時期アイコン </summary>
            public List<GameObject> versionObjects;
        }

        /// <summary>
        /// マネージャーカード裏面
        /// </summary>
        [Serializable]
        public class BackData
        {
            /// <summary> チーム名 </summary>
            public PropertyReference teamName;

            /// <summary> 選手のフリガナ </summary>
            public PropertyReference kana;

            /// <summary> 選手の姓名 </summary>
            public PropertyReference name;

            /// <summary> チーム章 </summary>
            public UISprite teamLogo;

            /// <summary> 誕生日 </summary>
            public PropertyReference barthDay;

            /// <summary> 出身地 </summary>
            public PropertyReference town;

            /// <summary> プロフィール </summary>
            public PropertyReference profile;

            /// <summary> ポインタ配列 </summary>
            public GameObject[] Pointer;

            /// <summary> 効果１欄 </summary>
            public UILabel effect1;

            /// <summary> 効果２欄 </summary>
            public UILabel effect2;
        }

        /// <summary>
        /// Front frame widgets. SetAssets fills the frame and background atlases, while SetViewData
        /// uses the light effect panel for depth and the effect holder as the parent of the effect
        /// prefab.
        /// </summary>
        [Serializable]
        public class FrontFrameGroup
        {
            /// <summary> 画像（アトラスではなくテクスチャ）</summary>
            public UITexture composition;

            /// <summary> カード背景 </summary>
            public UISprite background;

            /// <summary> レアリティフレーム１ </summary>
            public UISprite frame1;

            /// <summary> レアリティフレーム２ </summary>
            public UISprite frame2;

            /// <summary> カードエフェクト </summary>
            public GameObject effectHolder;

            /// <summary> ライトエフェクトを参照するパネル </summary>
            public UIPanel lightEffectPanel;
        }
        #endregion inner_class
    }
}
