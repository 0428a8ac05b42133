/*
 * Loads one texture through an AssetLoader and shows it in a new UITexture under LogoParent. It
 * then adds fifteen 200×200 widgets at depth 30 to LogoGrid and hands each to TeamLogoManager with
 * its index 0 to 14. Finally it lays the grid out and calls UnLoadAll on the loader.
 */
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	public class AssetTestSceneWorker : SceneWorker
	{
		public UIGrid LogoGrid;

		public UIWidget LogoParent;

		private IEnumerator Start()
		{
			yield return StartCoroutine(CoTest());
		}

		private IEnumerator CoTest()
		{
			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<Texture>(AssetLoader.Type.PlayerImageLarge, "l_00001_sample_player");
			Texture texture = loader.GetAsset<Texture>();
			UITexture tex = LogoParent.gameObject.AddWidget<UITexture>();
			tex.mainTexture = texture;
			for (int i = 0; i < 15; i++)
			{
				UIWidget widget = LogoGrid.gameObject.AddWidget<UIWidget>();
				widget.depth = 30;
				widget.SetDimensions(200, 200);
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(widget, i);
			}
			LogoGrid.Reposition();
			loader.UnLoadAll();
		}
	}
}
