using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルボード報酬テーブル
///スキルボードの報酬の種類・数のデータリスト
///</summary>
public class SkillBoardPrizeSpecList : ScriptableObject
{
	//初期化
	public List<SkillBoardPrizeSpec> list = new List<SkillBoardPrizeSpec>();
}
