/*
 * Turns clicks on the playback mode buttons into PlayMode messages on the scene layer, carrying
 * All, Digest or Inning as the message data.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballUIPlayMode : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Dispatches on the clicked UIButton's name; any other name sends nothing, and the mode
        /// value travels as the message's data object.
        /// </summary>
        public void OnClickUIButton()
        {
            string name = UIButton.current.name;
            switch (name)
            {
                case "Button_ALL":
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.PlayMode, BaseballSceneData.PlaybackMode.All));
                    break;

                case "Button_Digest":
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.PlayMode, BaseballSceneData.PlaybackMode.Digest));
                    break;

                case "Button_Inning":
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.PlayMode, BaseballSceneData.PlaybackMode.Inning));
                    break;
            }
        }
    }
}
