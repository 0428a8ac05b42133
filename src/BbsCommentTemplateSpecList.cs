/*
 * Stores template text entries, each pairing an integer id with its template string, in a list
 * Unity saves as an asset.
 */
using System.Collections.Generic;
using UnityEngine;

#region テンプレートオブジェクトとして呼び出すことを意識したクラス
[System.Serializable]
public class BbsTemplateTextSpec {
  public int TemplateTextId;
  public string TemplateString;
}

public class BbsTemplateTextSpecList : ScriptableObject {
  public List<BbsTemplateTextSpec> list = new List<BbsTemplateTextSpec>();
}
#endregion
