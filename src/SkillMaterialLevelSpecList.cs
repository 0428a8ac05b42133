using System.Collections.Generic;
using UnityEngine;

///<summary>
///個別素材ランク
///素材のランクのデータリスト
///</summary>
public class SkillMaterialLevelSpecList : ScriptableObject
{
	//初期化
	public List<SkillMaterialLevelSpec> list = new List<SkillMaterialLevelSpec>();
}
