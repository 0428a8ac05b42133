using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BeginnersLeagueEvent.Specクラス
/// </summary>
[System.Serializable]
public class BeginnersLeagueEventSpec
{
  /// <summary>
  /// イベントタイプ
  /// </summary>
  public int  EventType ;
  /// <summary>
  /// メッセージタイプ
  /// </summary>
  public int  MessageType ;
  /// <summary>
  /// メッセージNo
  /// </summary>
  public int  MessageNo ;
  /// <summary>
  /// 台詞ID
  /// </summary>
  public int  Selifid ;
  /// <summary>
  /// 画像ID
  /// </summary>
  public int  Imageid ;
  /// <summary>
  /// ブラー
  /// </summary>
  public int  Blur ;
}

/// <summary>
/// BeginnersLeagueEvent.Specながーいリスト
/// </summary>
public class BeginnersLeagueEventSpecList : ScriptableObject
{
  /// <summary>
  /// Asset container for the event rows; several rows can share an event type.
  /// </summary>
  public List<BeginnersLeagueEventSpec> list = new List<BeginnersLeagueEventSpec>();
}
