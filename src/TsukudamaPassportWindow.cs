/*
 * Shows a 30-day passport bonus grid filled from a server response. The constructor looks up the
 * title and caption labels, then for each of days 1 to 30 finds the received icon, background
 * sprite, day label and effect object, keyed by day number. Open keeps the response, sets each day
 * panel's state from getCount and dayCount, and only then shows the window; a missing or
 * wrong-typed response closes it instead. The close button may show an expiry dialog before
 * closing.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Zentenix;

/// <summary>
/// つくだまっしゅパスポートウィンドウクラス
/// </summary>
public class TsukudamaPassportWindow : AppUIWindow
{
    #region 型定義

    /// <summary>
    /// Per-day references gathered in InitializeUI; each field stays null when its child object is
    /// not found.
    /// </summary>
    private struct PassportPanel
    {
        public GameObject getIcon;          //　お礼のアイコン
        public UISprite bgSprite;
        public AppUILabel dayLabel;
    }

    #endregion

    #region 定数

    // パスポートの最大個数
    private static readonly int PASSPORT_MAX_COUNT = 30;

    // マスクした時の色
    private static readonly Color PASSPORT_DISABLE_COLOR = new Color(0.39f, 0.39f, 0.39f, 1.0f);

    // パネル開くのウエイト
    private static readonly int PANEL_OPEN_AFTER_WAIT = 5;

    #endregion

    #region メンバ変数

    // つくだまっしゅパスポートデータ
    private Zentenix.ProtocolService.GetTsukudamaPassportData.Response m_tsukudamaPassportData = null;

    /// <summary>
    /// Filled with the response's start and end values each time passport data is applied.
    /// </summary>
    private AppUILabel m_limitTimeLabel;

    //　パスポートパネル
    private Dictionary<int, PassportPanel> m_bonusPanelDic;

    //　パスポートアニメ
    private Dictionary<int, GameObject> m_bonusPanelAnimationDic;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="parent">親ＵＩコントロール</param>
    /// <param name="go">ゲームオブジェクト</param>
    public TsukudamaPassportWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
    {
        // UI初期化
        InitializeUI();
    }

    #endregion

    #region 破棄

    /// <summary>
    /// 破棄
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }

    #endregion

    #region 初期化

    /// <summary>
    /// UI初期化
    /// </summary>
    public void InitializeUI()
    {
        GameObject obj = null;
        AppUILabel label;

        // 見だし
        if ((label = GetLabel("Panel_TsukutamaPass/Label_Title")) != null)
        {
            label.Text = GetText(TextId.PASSPORT_EXPLANATORY_BONUS);
            label.NoLocalize();
        }

        // 有効期限
        m_limitTimeLabel = GetLabel("Panel_TsukutamaPass/Label_Limit");

        // 利用期限注意文言
        if ((label = GetLabel("Panel_TsukutamaPass/Label_Caption1")) != null)
        {
            label.Text = GetText(TextId.PASSPORT_LIMIT_CAUTION);
            label.NoLocalize();
        }

        // パスポート説明文
        if ((label = GetLabel("Panel_TsukutamaPass/Label_Caption2")) != null)
        {
            label.Text = GetText(TextId.PASSPORT_BONUS_TEXT);
            label.NoLocalize();
        }

        // ボーナスパネル
        m_bonusPanelDic = new Dictionary<int, PassportPanel>();

        // ボーナスパネルエフェクトアニメ
        m_bonusPanelAnimationDic = new Dictionary<int, GameObject>();

        // パスポートパネル
        for (int i = 1; i <= PASSPORT_MAX_COUNT; i++)
        {
            // Every field is assigned explicitly because a struct local must be fully assigned
            // before it can be stored in the dictionary.
            PassportPanel uiitem;
            uiitem.getIcon = null;
            uiitem.bgSprite = null;
            uiitem.dayLabel = null;

            // お礼アイコン
            if ((obj = this.PanelRoot.FindChildPath("Panel_Set_Bonus/Panel_Bonus_Day" + i + "/Icon_Get")) != null)
            {
                uiitem.getIcon = obj;
            }

            // 背景画像
            if ((obj = this.PanelRoot.FindChildPath("Panel_Set_Bonus/Panel_Bonus_Day" + i + "/Bonus_BG")) != null)
            {
                uiitem.bgSprite = obj.GetComponent<UISprite>();
            }

            // 日数ラベル
            if ((label = GetLabel("Panel_TsukutamaPass/Panel_Set_Bonus/Panel_Bonus_Day" + i + "/Label_Num_Day")) != null)
            {
                // The day number fills the SYSTEM_PASSPORT_DAY wildcard, so panel i carries the
                // text for day i.
                label.Text = GetText(TextId.PASSPORT_DAYS, new Dictionary<TextWildCard, string>
                {
                    { TextWildCard.SYSTEM_PASSPORT_DAY, i.ToString() }
                }, false);

                label.NoLocalize();

                uiitem.dayLabel = label;
            }

            //　エフェクトアニメ
            if ((obj = this.PanelRoot.FindChildPath("Panel_Set_Bonus/Panel_Bonus_Day" + i + "/Panel_Get_Event")) != null)
            {
                // Only days whose effect object exists get an entry here, unlike m_bonusPanelDic,
                // which receives every day from 1 to 30.
                m_bonusPanelAnimationDic.Add(i, obj);
            }

            m_bonusPanelDic.Add(i, uiitem);
        }

        // X（クローズボタン）
        AppUIButton button;
        if ((button = GetButton("Panel_TsukutamaPass/Button_Close")) != null)
        {
            button.onClick += new AppUIEventHandler(OnClickClose);
        }

        // 開かれた時
        this.onOpen += new AppUIEventHandler(this.OnOpen);
    }



    #endregion

    #region 更新

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="elapsedTime"></param>
    public override void Update(float elapsedTime)
    {
        base.Update(elapsedTime);
    }

    #endregion

    #region 操作

    /// <summary>
    /// 開く
    /// </summary>
    /// <param name="args"></param>
    public override void Open(object args)
    {
        // as yields null instead of throwing when args is missing or of another type, and that
        // null leads to Close.
        m_tsukudamaPassportData = args as Zentenix.ProtocolService.GetTsukudamaPassportData.Response;

        if (m_tsukudamaPassportData != null)
        {
            // SetTsukudamaPassportData calls base.Open itself, so the window appears only after
            // every panel has been set.
            SetTsukudamaPassportData();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// 開かれた時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void OnOpen(object sender, object args)
    {
    }

    //--------------
    // ログインボーナス情報セット
    //
    private void SetTsukudamaPassportData()
    {
        // startAt and endAt are inserted as given into the PASSPORT_LIMIT text.
        m_limitTimeLabel.Text = GetText(TextId.PASSPORT_LIMIT, new Dictionary<TextWildCard, string>
        {
            { TextWildCard.SYSTEM_PASSPORT_START, m_tsukudamaPassportData.startAt },
            { TextWildCard.SYSTEM_PASSPORT_END, m_tsukudamaPassportData.endAt }
        }, false);
        m_limitTimeLabel.NoLocalize();

        PassportPanel panel;
        GameObject animeObj;

        // Each day falls into one of four states. With getCount 7 and dayCount 10: days 1 to 6
        // show the received icon, day 7 plays its effect, days 8 to 27 stay unmarked, and days 28
        // to 30 are greyed, because 30 - (10 - 7) = 27 < i.
        for (int i = 1; i <= PASSPORT_MAX_COUNT; i++)
        {
            if (m_bonusPanelDic.TryGetValue(i, out panel))
            {
                // 貰ったパスポート
                if (m_tsukudamaPassportData.getCount > i)
                {
                    panel.getIcon.SetActive(true);
                }
                // 今日のやつ！
                else if (m_tsukudamaPassportData.getCount == i)
                {
                    if (m_bonusPanelAnimationDic.TryGetValue(i, out animeObj))
                    {
                        // Only tweeners whose tweenGroup is 10 are replayed, and each is reset
                        // first so the effect restarts from its beginning on every open.
                        UITweener[] tweens = animeObj.GetComponentsInChildren<UITweener>().Where(t => t.tweenGroup == 10).ToArray();

                        foreach (var t in tweens)
                        {
                            NGUIExtensions.StopAndReset(t);
                            t.PlayForward();
                        }
                    }
                }
                // 期間を過ぎていたら、無効化
                else if ((PASSPORT_MAX_COUNT - (m_tsukudamaPassportData.dayCount - m_tsukudamaPassportData.getCount)) < i)
                {
                    // Reached when i lies within the last (dayCount - getCount) days of the 30.
                    // The icon is hidden and both the background and the day label take
                    // PASSPORT_DISABLE_COLOR.
                    panel.getIcon.SetActive(false);

                    panel.bgSprite.color = PASSPORT_DISABLE_COLOR;
                    panel.dayLabel.SetColor(PASSPORT_DISABLE_COLOR);
                }
                // まだ貰っていない
                else
                {
                    // Days after today that are not cut off from the end only have their icon
                    // hidden.
                    panel.getIcon.SetActive(false);
                }
            }
        }
        // Calls the parameterless base Open directly, so this class's Open override does not parse
        // the response a second time.
        base.Open();
    }

    /// <summary>
    /// クローズクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void OnClickClose(object sender, object args)
    {
        // 取得期限の処理
        if (m_tsukudamaPassportData.endCount <= m_tsukudamaPassportData.dayCount)
        {
            // Relies on Open having stored a response. When endCount is not above dayCount (for
            // example, 30 and 30), the expiry notice is shown and the window closes only from the
            // dialog's button callback.
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
            GetText(TextId.PASSPORT_EXPIRED),
            GetText(TextId.PASSPORT_EXPIRED_TEXT),
            GetText(TextId.COMM_CLOSE),
            s => { Close(); });
        }
        else
        {
            Close();
        }
    }


    /// <summary>
    /// 閉じる
    /// </summary>
    public override void Close()
    {
        // 親クラスへ
        base.Close();
    }

    #endregion
}
