using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BeginnersLeagueEventImage.Specクラス
/// </summary>
[System.Serializable]
public class BeginnersLeagueEventImageSpec
{
  /// <summary>
  /// 画像ID
  /// </summary>
  public int  ImageId ;
  /// <summary>
  /// ファイル名
  /// </summary>
  public string  ImageName ;
}

/// <summary>
/// BeginnersLeagueEventImage.Specながーいリスト
/// </summary>
public class BeginnersLeagueEventImageSpecList : ScriptableObject
{
  /// <summary>
  /// Asset container for the event image rows, keyed by image ID.
  /// </summary>
  public List<BeginnersLeagueEventImageSpec> list = new List<BeginnersLeagueEventImageSpec>();
}
