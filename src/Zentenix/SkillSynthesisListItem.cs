/*
 * One row of the synthesis list: SetSkillListItem passes a recipe to the SkillListItem on button
 * idx and allows input, and SetEnable shows or hides the first two buttons independently.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.Skill;
using SkillDefines = Zentenix.Define.Skill.SkillDefines;

namespace Zentenix {
public class SkillSynthesisListItem : UIElement {
	public List<UIButtonCustom> ItemList;
	
	void Start() {}

	public void SetSkillListItem(int idx, SynthesisDataProperty prop) {
		ItemList [idx].GetComponent<SkillListItem> ().SetParameter (prop);
		Basic.AllowInput = true;
	}

	public void SetEnable(bool bLeft, bool bRight) {
		ItemList [0].gameObject.SetActive (bLeft);
		ItemList [1].gameObject.SetActive (bRight);
	}
}

}
