/*
 * A list row for one skill that can be synthesized. SetParameter fills the icon, level sprite,
 * name, up to four effect lines, owned count and the two shortage masks from a
 * SynthesisDataProperty. Start finds the detail panel, points this object's UIPlayTween at it and
 * re-enables input. A click plays two sounds and passes the same property to that panel, so Start
 * must have run before a click and SetParameter before the panel is used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Zentenix.Define.Skill;


namespace Zentenix
{
	public class SkillListItem : UIElement
	{
		public UISprite SkillIconSprite;
		public UISprite SkillLvSprite;
		public UILabel SkillName;
		/// <summary>
		/// At least four labels are needed; SetParameter writes indices 0 to 3.
		/// </summary>
		public List<UILabel> UpParameterList;
		public UILabel Count;
		//素材が足りない
		public GameObject LessMaterialMask;
		//合成施設レベルが足りない
		public GameObject LessLvMask;

		public UILabel LessLvMaskText;

		public int Id;

		public int skillId;

		private SkillSynthesisDetailPanel SynthesisDetailPanel;

		Define.Skill.SynthesisDataProperty property;

		void Start()
		{
			SynthesisDetailPanel = FindElement<SkillSynthesisDetailPanel>();

			// GetComponent returns null when no UIPlayTween is attached, and the next line would
			// then throw.
			UIPlayTween playTween = gameObject.GetComponent<UIPlayTween>();
			playTween.tweenTarget = SynthesisDetailPanel.gameObject;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
			playTween.tweenGroup = 3;

			//ボタン入力許可
			Basic.AllowInput = true;

		}

		//プロパティセット
		public void SetParameter(Define.Skill.SynthesisDataProperty prop)
		{
			//パラメータをセット
			property = prop;
			skillId = prop.skillData.id;

			//スキルアイテムアイコン
			ItemSpec spec = ApplicationModel.Instance.GetItemSpec(property.skillData.itemId);
			SkillIconSprite.spriteName = spec.ImageName;
			//スキル必須レベルアイコン
			SkillDefines.SetLevelIcon(SkillLvSprite, property.skillData.level);
			//スキル名
			SkillName.text = property.skillData.name;

			//野手・投手で場合分け
			if(property.skillData.kind == SkillKind.Batter)
			{
				//上昇値
				int i = 0;
				// Entries with param 0 or less are skipped, and labels fill in order up to four.
				// For example, params 5, 0, 3 fill labels 0 and 1 and blank labels 2 and 3.
				foreach(SkillUpParam skillUp in property.skillData.upParameters)
				{
					if (skillUp.param > 0)
					{
						UpParameterList [i].text = Zentenix.Define.Skill.SkillDefines.GetBatterSkillEffectText (skillUp.type, skillUp.param);
						i++;
					}
					if(i >= 4)
					{
						break;
					}
				}
				for(int j = i; j < 4; j++)
				{
					UpParameterList [j].text = string.Empty;
				}
			}
			else
			{
				//上昇値
				int i = 0;
				foreach(SkillUpParam skillUp in property.skillData.upParameters)
				{
					if (skillUp.param > 0)
					{
						UpParameterList [i].text = Zentenix.Define.Skill.SkillDefines.GetPitcherSkillEffectText (skillUp.type, skillUp.param);
						i++;
					}
					if(i >= 4)
					{
						break;
					}
				}
				for(int j = i; j < 4; j++)
				{
					UpParameterList [j].text = string.Empty;
				}
			}
			//所持数
			Count.text = Math.Max(property.skillData.count, 0).ToString();

			//合成施設のレベルが足りないか
			LessLvMask.gameObject.SetActive(property.isLessLevel);
			if(property.isLessLevel)
			{
				//該当の施設レベルを合成素材アイコンレベルに置き換える「■■で作成可能」
				List<SkillInstitutionSpec> instituSpecList = ApplicationModel.Instance.GetSkillInstitutionSpecList();
				// Takes the first facility in list order whose CreatableSkillLevel is at least the
				// skill's level. For example, a skill of level 3 against creatable levels 2, 4 and
				// 6 uses the second facility's Level; when none matches, the wild card is not set.
				foreach(SkillInstitutionSpec spec1 in instituSpecList)
				{
					if(property.skillData.level <= spec1.CreatableSkillLevel)
					{
						//■■■にワイルドカードを代入
						SetWildCard(TextWildCard.SKILL_FACILITY_LV, spec1.Level.ToString());
						break;
					}
				}
				
				LessLvMaskText.text = GetText(TextId.SKILL_FACILITY_AVAILABLE_LV_ICON);
				UILocalizeCustom localize = LessLvMaskText.GetComponent<UILocalizeCustom>();
				localize.enabled = false;
			}
			

			//施設が足りていれば合成素材が足りないかをチェックできるように
			if(property.isLessLevel == false)
			{
				LessMaterialMask.gameObject.SetActive(property.isLessCost);
			}
			else
			{
				//施設が足りていない場合素材が足りない表示はなしにする
				LessMaterialMask.gameObject.SetActive(false);
			}
		}

		//自身のプロパティ取得
		public Zentenix.Define.Skill.SynthesisDataProperty  GetParameter()
		{
			// Returns the same object passed to SetParameter, not a copy.
			return property;
		}



		/// <summary>
		/// NGUI sends OnClick by name to this object when it is clicked.
		/// </summary>
		private void OnClick()
		{

			SeHandler.Instance.Play(SystemSeID.Click);
			SeHandler.Instance.Play(SystemSeID.DialogOpen);

			// The panel receives the row's own property object, so any changes it makes show here
			// too.
			SynthesisDetailPanel.SetSynthesisParameter(property);
		}
	}
}
