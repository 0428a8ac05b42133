/*
 * Shows a support manager's current level, its next level when that is higher, its effect text,
 * two team-colour labels and a mini card. SetParameter stores the card and makes a deep copy
 * carrying the target rarity. It then switches the selected and unselected object groups through
 * SetActive and fills the labels. UpdateRarityInfo reruns SetParameter with the stored card, so
 * SetParameter must have been called first. The mini card is created once under MiniCardRoot,
 * reused on later calls and destroyed in OnDestroy.
 */
namespace Zentenix
{
	using UnityEngine;
	using System.Collections.Generic;
	using System.Text;
	using Zentenix.Define.Manager;

	public class SupportManagerInfoPanel : UIElement
	{
		public List<GameObject> SelectedObj;
		public List<GameObject> UnSelectObj;
 		public GameObject MiniCardRoot;
		public GameObject MiniCard;
		public UILabel CurrentLevel;
		public GameObject NextLevelObj;
		public UILabel NextLevel;
		public UILabel ManagerEffect;
		public List<UILabel> TeamColors;

		private ManagerCard baseManager;
		private ManagerCard nextManager;

		void Start()
		{
			Basic.AllowInput = true;
			SetUnSelectObjectEnable(true);
			SetSelectObjectEnable(false);
		}

		public override void OnDestroy()
		{
			// The mini card is not kept in a field, so it is looked up among MiniCardRoot's
			// children here as well as in SetParameter.
			var card = MiniCardRoot.GetComponentInChildren<global::Zentenix.MiniCardDrawer>();
			if (card != null) {
				Destroy(card.gameObject);
			}

			base.OnDestroy();
		}

		// パネルの表示状態を設定
		public void SetActive(bool enable)
		{
			// パネル表示有効
			if (enable) {
				gameObject.SetActive(true);

				// 現在のマネージャーが存在している
				if (baseManager != null) {
					SetSelectObjectEnable(true);
					SetUnSelectObjectEnable(false);
				} else {
					SetSelectObjectEnable(false);
					SetUnSelectObjectEnable(true);
				}
			} else {
				gameObject.SetActive(false);
				SetUnSelectObjectEnable(false);
				SetSelectObjectEnable(false);
			}
		}

		// 未選択時のGameObjectの有効判定
		private void SetUnSelectObjectEnable(bool bEnable)
		{
			foreach (var selectobj in UnSelectObj) {
				selectobj.SetActive(bEnable);
			}
		}

		// 選択時のGameObjectの有効判定
		private void SetSelectObjectEnable(bool bEnable)
		{
			foreach (var selectobj in SelectedObj) {
				selectobj.SetActive(bEnable);
			}
		}

		public void SetParameter(ManagerCard manager, int nextLv)
		{
			baseManager = manager;
		
			// The copy lets the target rarity be set without changing baseManager, and the effect
			// and colour texts below are built from the copy, so they describe the target level.
			nextManager = DeepCopyUtils.DeepCopy(baseManager) as ManagerCard;
			nextManager.info.rarity = nextLv;

			// パネル有効
			SetActive(true);

			// エフェクトセット
			if (manager.info.planLineId > 0) {
				string effects = ManagerDefines.GetManagerEffectDescription(nextManager);
				List<string> color = ManagerDefines.GetManagerEffectList(nextManager);
				ManagerEffect.text = effects;
				// The colour list must hold at least two entries, one for each TeamColors label.
				TeamColors[0].text = StringConversion.JPHyphenation(22, 4, color[0]);
				TeamColors[1].text = StringConversion.JPHyphenation(22, 4, color[1]);
			} else {
				ManagerEffect.text = GetText(Zentenix.TextId.MANAGER_DEFAULT_NOT_EFFECT);
				TeamColors[0].text = GetText(Zentenix.TextId.MANAGER_DEFAULT_NOT_COLOR);
				TeamColors[1].text = GetText(Zentenix.TextId.MANAGER_DEFAULT_NOT_COLOR);
			}

			// レベルをセット
			var level = new StringBuilder();
			level.Append(GetText(Zentenix.TextId.COMM_PARAMETER_LEVEL));
			// Rarity 3 gives level 1 and rarity 5 gives level 3, while any rarity below 3 is
			// clamped to level 1.
			level.Append(1 + System.Math.Max(baseManager.info.rarity - 3, 0)); // レベルはレアリティー3始まり
			CurrentLevel.text = level.ToString();

			// When nextLv is not above the current rarity, the next-level row is hidden.
			if (baseManager.info.rarity < nextManager.info.rarity) {
				// レベルをセット
				var nextlevel = new StringBuilder();
				nextlevel.Append(GetText(Zentenix.TextId.COMM_PARAMETER_LEVEL));
				nextlevel.Append(1 + System.Math.Max(nextManager.info.rarity - 3, 0)); // レベルはレアリティー3始まり
				NextLevel.text = nextlevel.ToString();
				NextLevelObj.SetActive(true);
			} else {
				NextLevelObj.SetActive(false);
			}

			var card = MiniCardRoot.GetComponentInChildren<global::Zentenix.MiniCardDrawer>();
			if (card == null) {
				// The MiniCard prefab is instantiated under the root only when none exists, and
				// later calls find this instance, so there is at most one.
				GameObject child = NGUITools.AddChild(MiniCardRoot, MiniCard);
				card = child.GetComponent<MiniCardDrawer>();
			}

			card.SetManagerInfo(baseManager, false);
		}

		public void UpdateRarityInfo(int dstRarity)
		{
			// With no earlier SetParameter call, baseManager is null and SetParameter fails on it.
			SetParameter(baseManager, dstRarity);
		}
	}
}
