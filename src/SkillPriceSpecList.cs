using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルSP価格
///リサイクル時に手に入るSPのデータリスト
///</summary>
public class SkillPriceSpecList : ScriptableObject
{
	//初期化
	public List<SkillPriceSpec> list = new List<SkillPriceSpec>();
}
