using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルボード抽選テーブル
///スキルボードの抽選率データリスト
///</summary>
public class SkillBoardLotterySpecList : ScriptableObject
{
	//初期化
	public List<SkillBoardLotterySpec> list = new List<SkillBoardLotterySpec>();
}
