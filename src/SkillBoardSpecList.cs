using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルボードリスト
///スキルボードのデータリスト
///</summary>
public class SkillBoardSpecList : ScriptableObject
{
	//初期化
	public List<SkillBoardSpec> list = new List<SkillBoardSpec>();
}
