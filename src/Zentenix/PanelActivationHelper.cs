/*
 * Tracks the panels it has shown so they can be hidden as a group. The list is created on the
 * first add, and each hide method returns early when nothing was ever added. Activation goes
 * through NGUITools.SetActive or plain GameObject.SetActive, depending on useNGUITools.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {
	public class PanelActivationHelper {
		public bool useNGUITools = true;
		List<UnityEngine.GameObject> activePanels;
		/// <summary>
		/// The same panel can be added twice. With transparent set, a UIPanel's alpha is set to 0
		/// before the panel is shown.
		/// </summary>
		public void addActivePanel(UnityEngine.GameObject panel, bool transparent = false) {

			if(this.activePanels == null ) {
				this.activePanels = new List<UnityEngine.GameObject>();
			}
			this.activePanels.Add(panel);
			if(transparent){
				var p = panel.GetComponent<UIPanel>();
				if(p!=null){
					p.alpha = 0;
				}
			}
			this.setActive(panel, true);
		}
		
		public void hideActivePanel(UnityEngine.GameObject currentPanel) {
			if(this.activePanels == null ) {
				return;
			}
			// Remove drops only the first entry, so a panel added twice stays tracked once.
			if (this.activePanels.Exists(x => x == currentPanel)) {
				this.setActive(currentPanel,false);
				this.activePanels.Remove(currentPanel);
			}
		}
		public void hideActivePanels() {
			if(this.activePanels == null) {
				return ;
			}
			foreach (UnityEngine.GameObject item in this.activePanels) {
				this.setActive(item,false);
			}
			this.activePanels.Clear();
		}
		public void hideActivePanelsAndAddNew(UnityEngine.GameObject panel) {
			this.hideActivePanels();
			this.addActivePanel(panel);
		}
		/// <summary>
		/// currentPanel's active state is left as it is, and it becomes the only tracked panel even
		/// if it was never added.
		/// </summary>
		public void hideActivePanelsExcept(UnityEngine.GameObject currentPanel) {
			if(this.activePanels == null) {
				return;
			}
			foreach (UnityEngine.GameObject item in this.activePanels) {
				if (item != currentPanel) {
					this.setActive(item,false);
				}
			}
			this.activePanels.Clear();
			this.activePanels.Add(currentPanel);
		}
		
		void setActive(GameObject item, bool b) {
			if(this.useNGUITools) {
				NGUITools.SetActive(item,b);
			} else {
				item.SetActive(b);
			}
		}
	}
}
