/*
 * Base for the replay UI components. It waits until playback data is ready, registers the
 * component on the UI layer of BaseballMessageManager, then calls OnStart, where subclasses add
 * handlers to messageResponse. ReceiveEventMessage then routes each incoming message to the
 * handler stored for its type. It also provides a coroutine that loads a player's middle card
 * image into a UITexture, falling back to a placeholder card chosen by position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


  
namespace Zentenix
{
    public abstract class BaseballUIMonoBehavior : MonoBehaviour , IBaseballMessageBehavior
    {
        /// <summary>
        /// Handlers keyed by message type; Dictionary.Add throws on a duplicate key, so each type
        /// can be registered only once per component.
        /// </summary>
        protected Dictionary<BaseballEventMessage.MessageType, System.Action<BaseballEventMessage>> messageResponse =
			new Dictionary<BaseballEventMessage.MessageType, System.Action<BaseballEventMessage>>();

        /// <summary>
        /// Polls once per frame until BaseballPlaybackEngine.dataReady is true, so OnStart never
        /// runs before the data exists. OnStart still runs when the manager is missing; the only
        /// effect is a logged error.
        /// </summary>
        private IEnumerator Start()
        {
            while (BaseballPlaybackEngine.dataReady == false)
            {
                yield return null;
            }

            if (BaseballMessageManager.Instance != null)
            {
                BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.UI, this);
            }
            else
            {
                Debug.LogError("not found BaseballMessageManager.");
            }
			OnStart ();	
        }

		void Update() {
		}

		protected virtual void OnStart() {
		}

        /// <summary>
        /// Uses activeSelf, so a component whose own GameObject is active reports true even under
        /// an inactive parent.
        /// </summary>
        public bool activeListener
        {
            get
            {
                return gameObject.activeSelf;
            }
        }

        /// <summary>
        /// Message types without a handler are ignored.
        /// </summary>
        public void ReceiveEventMessage(BaseballEventMessage message)
        {
			if(messageResponse.ContainsKey(message.message)) {
				messageResponse[message.message](message);
			}
        }

		protected void SetChildActive(GameObject obj, bool active)
		{
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				Transform child = obj.transform.GetChild(i);
				child.gameObject.SetActive(active);
			}
		}

        /// <summary>
        /// Returns at once if the texture already shows an image with the requested name. Otherwise
        /// it loads the card, loads the position placeholder when that yields nothing, assigns the
        /// result (which can still be null) and calls UnLoadAll on the loader.
        /// </summary>
        protected IEnumerator CoLoadPlayerMiddleImage(PlayerSpec spec, bool myself, UITexture texture)
        {
            string textureFileName = this.GetPlayerMiddleImageName(spec, myself);
            if(texture.mainTexture != null && texture.mainTexture.name.Equals(textureFileName))
            {
                yield break;
            }

            AssetLoader loader = AssetLoader.Create();
            yield return loader.LoadAsync<Texture2D>(
                AssetLoader.Type.PlayerImageMiddle, 
                textureFileName
            );
            Texture2D tex2d = loader.GetAsset<Texture2D>();

            if(tex2d == null)
            {
                yield return loader.LoadAsync<Texture2D>(
                    AssetLoader.Type.PlayerImageMiddle, 
                    this.GetNowPrintingMiddleImageName(spec)
                );
                tex2d = loader.GetAsset<Texture2D>();
            }
            texture.mainTexture = tex2d;
            loader.UnLoadAll();
        }

        /// <summary>
        /// デフォルトカードの名前を取得する
        /// </summary>
        /// <param name="spec"></param>
        /// <param name="myself"></param>
        /// <returns></returns>
        private string GetPlayerMiddleImageName(PlayerSpec spec, bool myself)
        {
            string textureFileName = spec.GetMiddleCard(myself);
            // A null or empty card name falls back to the placeholder, so the caller always
            // receives a non-empty name.
            if(!string.IsNullOrEmpty(textureFileName))
            {
                return textureFileName;
            }
            return this.GetNowPrintingMiddleImageName(spec);
        }

        /// <summary>
        /// Now Printing用カードの名前を取得する
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        private string GetNowPrintingMiddleImageName(PlayerSpec spec)
        {
            // All four pitcher roles share "M_PITCHER"; every other position, including any not
            // listed, ends at "M_FIELDER".
            switch(spec.MainPosition)
            {
            case Define.Player.MainPositionType.StartingPitcher:
            case Define.Player.MainPositionType.MiddleReliever:
            case Define.Player.MainPositionType.SetupPitcher:
            case Define.Player.MainPositionType.Closer:
                return "M_PITCHER";
            
            case Define.Player.MainPositionType.Catcher:
            case Define.Player.MainPositionType.FirstBase:
            case Define.Player.MainPositionType.SecondBase:
            case Define.Player.MainPositionType.ThirdBase:
            case Define.Player.MainPositionType.ShortStop:
            case Define.Player.MainPositionType.OutFielder:
                return "M_FIELDER";

            default:
                break;
            }
            return "M_FIELDER";
        }
    }
}
