/*
 * Stores stamp entries, each pairing an integer id with a texture name and substitute string, in a
 * list Unity saves as an asset.
 */
using System.Collections.Generic;
using UnityEngine;

#region テンプレートオブジェクトとして呼び出すことを意識したクラス
[System.Serializable]
public class BbsStampSpec {
  public int StampId;
  public string TextureName;
  public string SubstituteString;
}

public class BbsStampSpecList : ScriptableObject {
  public List<BbsStampSpec> list = new List<BbsStampSpec>();
}
#endregion
