/*
 * A panel whose one control is a confirmation button. A click plays the button's click animation
 * and asks the parent window's scene manager to open the ranking window.
 */
using UnityEngine;

namespace Zentenix
{
    public class GekitoJapanTopRankinPanel : AppUIPanel
    {
        private AppUIButton m_confirmButton;

        public GekitoJapanTopRankinPanel(AppUIControl parent, GameObject go) : base(parent, go)
        {
            Initialize();
        }

        public void Initialize()
        {
            GameObject go;

            if ((go = gameObject.FindChild("Button_Confirmation", true)) != null)
            {
                m_confirmButton = new AppUIButton(go, AppUIButton.Type.None);
                m_confirmButton.onClick += OnClickConfirmButton;
            }
        }

        private void OnClickConfirmButton(object sender, object args)
        {
            AppUIButton button = (AppUIButton)sender;
            if (button != null)
            {
                button.PlayAnimation(AnimationOrTween.Trigger.OnClick);
            }
            // Parent and ParentScene are cast directly, so the panel must sit in an AppUIWindow
            // whose scene is a GekitoJapanSceneManager. Another type throws, and the null checks
            // only cover null.
            AppUIWindow window = (AppUIWindow)Parent;
            if (window != null)
            {
                GekitoJapanSceneManager sceneManager = (GekitoJapanSceneManager)window.ParentScene;
                if (sceneManager != null)
                {
                    sceneManager.OpenWindow((int)GekitoJapanSceneManager.WindowType.Ranking);
                }
            }
        }
    }
}
