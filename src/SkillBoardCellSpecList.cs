using System.Collections.Generic;
using UnityEngine;

///<summary>
///スキルボードセルリスト
///スキルボードのセルデータリスト
///</summary>
public class SkillBoardCellSpecList : ScriptableObject
{
	//初期化
	public List<SkillBoardCellSpec> list = new List<SkillBoardCellSpec>();
}
