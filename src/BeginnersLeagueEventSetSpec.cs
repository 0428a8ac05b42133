using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BeginnersLeagueEventSet.Specクラス
/// </summary>
[System.Serializable]
public class BeginnersLeagueEventSetSpec
{
  /// <summary>
  /// クエストタイプ
  /// </summary>
  public int  QuestType ;
  /// <summary>
  /// イベントタイプ_ホーム_自分チーム_初回開幕前_勝ち
  /// </summary>
  public int  EventTypeBeforeWin ;
  /// <summary>
  /// イベントタイプ_ホーム_自分チーム_初回開幕前_負け
  /// </summary>
  public int  EventTypeBeforeLose ;
  /// <summary>
  /// イベントタイプ_ホーム_自分チーム_2回目以降ゲーム終了_勝ち
  /// </summary>
  public int  EventTypeAfterWin ;
  /// <summary>
  /// イベントタイプ_ホーム_自分チーム_2回目以降ゲーム終了_負け
  /// </summary>
  public int  EventTypeAfterLose ;
}

/// <summary>
/// BeginnersLeagueEventSet.Specながーいリスト
/// </summary>
public class BeginnersLeagueEventSetSpecList : ScriptableObject
{
  /// <summary>
  /// Asset container for the event set rows, one per quest type.
  /// </summary>
  public List<BeginnersLeagueEventSetSpec> list = new List<BeginnersLeagueEventSetSpec>();
}
