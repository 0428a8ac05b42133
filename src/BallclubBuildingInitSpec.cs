using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BallclubBuildingInit.Specクラス
/// </summary>
[System.Serializable]
public class BallClubBuildingInitSpec
{
  /// <summary>
  /// 施設種別
  /// </summary>
  public int  Type ;
  /// <summary>
  /// 使用可能Lv
  /// </summary>
  public int  UsableLevel ;

  /// <summary>
  /// 施設の種類に基づいて設定されるデフォルト値
  /// 初期データの生成で必要なため、スプレッドシートマスタから生成する。
  /// </summary>
  public enum BallClubBuildingType
  {
      /// <summary>
      /// Numbers match the Type values in the master data, so existing numbers must not change.
      /// </summary>
      Studium  = 1,   /// 球場
      Support  = 2,   /// 支援センター
      Scout    = 3,   /// スカウトセンター
      Study    = 4,   /// 研究所
      Training = 5,   /// 育成センター
      Skill    = 6,   /// スキル研究所
      Fanclub  = 7,   /// ファンクラブ
  }
}

/// <summary>
/// BallClubBuildingInit.Specながーいリスト
/// </summary>
public class BallClubBuildingInitSpecList : ScriptableObject
{
  /// <summary>
  /// Asset container for the initial building rows, in data order.
  /// </summary>
  public List<BallClubBuildingInitSpec> list = new List<BallClubBuildingInitSpec>();
}
