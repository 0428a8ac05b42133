/*
 * Turns an animation event on the camera into a next-scene message for the scene layer of
 * BaseballMessageManager, then logs the name of the clip that fired it.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballCameraEventReceiver : MonoBehaviour
    {
        // Use this for initialization
        private void Start()
        {

        }

        // Update is called once per frame
        private void Update()
        {

        }
        
        public void OnReceiveEvent(AnimationEvent evt )
        {
            // Without a message manager, the event is only logged.
            if(BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage() );
            }

            Debug.Log("OnReceiveEvent[ " + evt.animatorClipInfo.clip.name + " ].");
        }
    }
}
