using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキル情報
///スキル情報のデータリスト
///</summary>
public class SkillInfoSpecList : ScriptableObject
{
	//初期化
	public List<SkillInfoSpec> list = new List<SkillInfoSpec>();
}
