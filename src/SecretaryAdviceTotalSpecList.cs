using System.Collections.Generic;
using UnityEngine;

///<summary>
///秘書からのアドバイス
///アドバイスの総評データリスト
///</summary>
public class SecretaryAdviceTotalSpecList : ScriptableObject
{
	//初期化
	public List<SecretaryAdviceTotalSpec> list = new List<SecretaryAdviceTotalSpec>();
}
