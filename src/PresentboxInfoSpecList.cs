using System.Collections.Generic;
using UnityEngine;

///<summary>
///プレゼントボックス制限数ダウンロードデータリスト
///</summary>
public class PresentboxInfoSpecList : ScriptableObject
{
	//初期化
	public List<PresentboxInfoSpec> list = new List<PresentboxInfoSpec>();
}
