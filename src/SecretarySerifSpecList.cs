using System.Collections.Generic;
using UnityEngine;

///<summary>
///秘書台詞セット
///秘書が連続して台詞を喋る際に使う文章を指定（ページ）のデータリスト
///</summary>
public class SecretarySerifSpecList : ScriptableObject
{
	//初期化
	public List<SecretarySerifSpec> list = new List<SecretarySerifSpec>();
}
