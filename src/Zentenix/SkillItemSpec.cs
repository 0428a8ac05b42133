/*
 * Pairs a SkillInfoSpec with an ItemSpec; the constructor sets both fields.
 */
using UnityEngine;

namespace Zentenix
{
	//マスターデータクラス
	//スキルなどのマスターデータクラスをまとめたクラス
	public class SkillItemSpec
	{
		//スキルのマスターデータ
		public SkillInfoSpec skillSpec;
		//道具のマスターデータ
		public ItemSpec itemSpec;
		public SkillItemSpec(SkillInfoSpec skill, ItemSpec item) {
			skillSpec = skill;
			itemSpec = item;
		}
	}
}
