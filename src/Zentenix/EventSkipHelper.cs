/*
 * A singleton that shows a skip button during events and reports taps to code that polls it.
 * Enable arms it, and event code calls InvokeSkip each frame. That call marks the frame so
 * LateUpdate shows the button, and it returns true when a tap came earlier in the same frame.
 * LateUpdate hides the button in frames with no call, or while certain scene workers exist, then
 * resets the per-frame flags. Hide blocks showing until Show is called, and Disable or a tap
 * disarms the helper until Enable is called again.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix {

/// <summary>
/// イベントスキップ処理を提供
/// </summary>
public class EventSkipHelper : MonoBehaviourSingleton<EventSkipHelper> {

    /// <summary>
    /// スキップボタンオブジェクト
    /// </summary>
    [SerializeField]
    private UIButton skipButton;

    /// <summary>
    /// スキップボタンのラベル
    /// </summary>
    private UILabel skipLabel;

    /// <summary>
    /// 機能が使用可能かのフラグ
    /// </summary>
    private bool isEnabled;
    /// <summary>
    /// Set by a tap and cleared in every LateUpdate, so InvokeSkip sees it only later in the same
    /// frame.
    /// </summary>
    private bool isInvoked;

    /// <summary>
    /// InvokeSkipが呼ばれたフレーム
    /// </summary>
    private bool invokeFuncExecuted;
    /// <summary>
    /// 機能が使用できるが表示していない場合はtureにする
    /// カットシーン等が終わるまで非表示にしているようなケース
    /// </summary>
    private bool isHide;

    //---------------------------------------------------

    private void Start() {

        // スキップボタンのラベル設定
        EventDelegate.Add(this.skipButton.onClick, this.OnClick);
        // The label is fetched once here. If none exists, Enable skips setting its text.
        skipLabel = skipButton.GetComponentInChildren<UILabel>();

        // 最初は非表示
        skipButton.gameObject.SetActive(false);
    }


    private void Update() {
    }

    private void LateUpdate() {

        if (this.isEnabled) {

            // While a FirstDescriptionSceneWorker or BigCardSceneWorker exists, this frame's call
            // is discarded, so the button stays hidden.
            if (this.invokeFuncExecuted) {
                // デフォルト非表示
                if (SceneManager.FindWorker<FirstDescriptionSceneWorker>() != null) {
                    this.invokeFuncExecuted = false;
                }

                // ビックカードロード中も非表示
                if (SceneManager.FindWorker<BigCardSceneWorker>() != null) {
                    this.invokeFuncExecuted = false;
                }
            }

            // InvokeSkip処理が行われて少なくとも1フレームはボタンを表示しておきたいので
            // LateUpdateで制御を行う
            if (this.invokeFuncExecuted) {
                if (!this.isHide &&
                    !this.skipButton.gameObject.activeSelf) {
                    this.skipButton.gameObject.SetActive(true);
                }
            }
            else {
                // With no InvokeSkip call this frame, the button is hidden, so it stays visible
                // only while polling happens every frame.
                if (this.skipButton.gameObject.activeSelf) {
                    this.skipButton.gameObject.SetActive(false);
                }
            }
        }

        // Both flags are reset every frame, even when disabled, so they describe only the current
        // frame.
        this.invokeFuncExecuted = false;
        this.isInvoked = false;
        
    }

    
    private void OnClick() {
        if (this.isEnabled) {
            SeHandler.Play(SystemSeID.Click); 

            this.isInvoked = true;
            // A tap disarms the helper, and the button stays hidden until Enable runs again.
            this.isEnabled = false;
            if (this.skipButton.gameObject.activeSelf) {
                this.skipButton.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Does nothing during the tutorial or when the event-skip setting is off, so the earlier armed
    /// or unarmed state is kept.
    /// </summary>
    public void Enable() {

        // チュートリアル中は無効化
        if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
            return;
        }

        //マイページ設定
        if(!MonoBehaviourSingleton<SystemSetting>.Instance.isEventSkipActive) return;

        // 「かいわをスキップ」
        if (this.skipLabel != null) {
            this.skipLabel.text = GetText(TextId.BUTTON_SCHEDULE_SKIP);
        }

        this.isEnabled = true;
        this.isInvoked = false;
        this.isHide    = false;
    }


    public void Disable() {
        this.isEnabled = false;
        this.isInvoked = false;
        if (this.skipButton.gameObject.activeSelf) {
            this.skipButton.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Hides the button now and stops LateUpdate from showing it again until Show is called. The
    /// armed state is not changed.
    /// </summary>
    public void Hide() {
        this.isHide = true;
        if(this.skipButton.gameObject.activeSelf) {
            this.skipButton.gameObject.SetActive(false);
        }
    }


    public void Show() {
        this.isHide = false;
    }


    public bool InvokeSkip() {

        if(this.isEnabled) {
            this.invokeFuncExecuted = true;
        }
        if (this.isInvoked) {
            return true;
        }

        return false;
    }
    
}

}
