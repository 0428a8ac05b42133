/*
 * Handles an event panel action by passing a string payload as a URL to the banner manager, which
 * sets it on the banner texture; other payloads, or missing banner or image objects, do nothing.
 */
using UnityEngine;

namespace Zentenix
{
public class EventPanelBanner : EventPanel {

	public UITexture BannerTexture;
	public GameObject BannerObject;
	public GameObject ImageObject;

	void Start() {}

	void Update() {}

    public override void Action(object obj)
    {
        base.Action(obj);
        if (!(obj is string))
        {
            return;
        }
        if (ImageObject == null || BannerObject == null)
        {
            return;
        }
        string url = obj as string;
        if (BannerTexture != null && url != null)
        {
            MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(BannerTexture, EventPlayerSceneWorker.EventBannerScene, url);
        }
    }
}
}
