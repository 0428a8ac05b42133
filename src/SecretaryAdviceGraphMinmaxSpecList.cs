using System.Collections.Generic;
using UnityEngine;

///<summary>
///秘書のアドバイスモノサシ設定
///秘書のアドバイスのモノサシ用最大値・最小値データリスト
///</summary>
public class SecretaryAdviceGraphMinmaxSpecList : ScriptableObject
{
	//初期化
	public List<SecretaryAdviceGraphMinmaxSpec> list = new List<SecretaryAdviceGraphMinmaxSpec>();
}
