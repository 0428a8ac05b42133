/*
 * Routes cues to registered receivers by stream. A persistent singleton keeps a set of receivers
 * for each Cue.Stream, filled by AddReceiver and emptied by RemoveReceiver. Post looks up the set
 * for the cue's stream and skips receivers whose Unity object is gone. It hands each remaining
 * receiver to postCue, which picks the cue subclass for that stream and calls the receiver's typed
 * OnReceivedCue. Delivery is synchronous, in no guaranteed order, and Post returns the cue's own
 * task.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
  /// <summary>
  /// The receiver table belongs to the single shared instance, so every AddReceiver, RemoveReceiver
  /// and Post call must reach that same instance.
  /// </summary>
  public class CueManager : MonoBehaviourSingleton<CueManager> {

    /// <summary>
    /// Cue受信リスト（キー：ストリーム、バリュー：レシーバー）
    /// </summary>
    private Dictionary<Cue.Stream, HashSet<ICueReceiverBase>> receiverTable = new Dictionary<Cue.Stream, HashSet<ICueReceiverBase>>() ;

    public override void Awake() {
      base.Awake();
      // Keeps the manager, and so its registrations, alive across scene loads; a destroyed
      // receiver stays in its set but Post skips it.
      DontDestroyOnLoad(gameObject);
    }

    void Start () {
    }
	
    void Update () {
    }

    void OnLevelWasLoaded(int level) {
    }//OnLeveWasLoaded

    /// <summary>
    /// 受信レシーバー登録
    /// </summary>
    /// <param name="receiver"></param>
    /// <param name="stream"></param>
    public void AddReceiver(ICueReceiverBase receiver, Cue.Stream stream)
    {
      // Only MonoBehaviour receivers are accepted and anything else is ignored silently, because
      // Post needs the MonoBehaviour to check that the object still exists.
      MonoBehaviour receiverMb = receiver as MonoBehaviour;
      // Unity's overloaded == also treats an already destroyed component as null, so such a
      // receiver is not registered.
      if (receiverMb == null)
        return;

      if (!receiverTable.ContainsKey(stream))
        receiverTable.Add(stream, new HashSet<ICueReceiverBase>());

      // The HashSet makes a repeat registration on the same stream a no-op, but one receiver may
      // sit in several streams' sets.
      receiverTable[stream].Add(receiver);
    }

    /// <summary>
    /// 受信リストから強制的に削除
    /// </summary>
    /// <param name="receiver"></param>
    public void RemoveReceiver(ICueReceiverBase receiver)
    {
      // Searches every stream because the caller does not say which ones the receiver joined; a
      // set left empty stays in the table.
      foreach (var list in receiverTable.Values) {
        if (list != null) {
          list.Remove(receiver);
        }
      }
    }

    /// <summary>
    /// Cueをポストする
    /// </summary>
    /// <param name="cue"></param>
    /// <param name="sender">送信者がMonoBehaviourの場合</param>
    /// <returns></returns>
    public SimpleTask Post(Cue cue, MonoBehaviour sender = null)
    {
      if (sender != null)
        cue.Sender(sender);
      var param = string.Empty;
      if (cue.parameter != null) {
        param = "\nparam=" + cue.parameter.GetType().Name + " value=" + cue.parameter;
      }

      // With no set for the stream, nobody is notified and the task is still returned. The set is
      // enumerated live, so a receiver that adds to this stream or calls RemoveReceiver from
      // inside OnReceivedCue makes the loop throw InvalidOperationException.
      if (receiverTable.ContainsKey(cue.stream))
        foreach (var receiver in receiverTable[cue.stream]) {
          MonoBehaviour receiverMb = receiver as MonoBehaviour;
          // A receiver destroyed after registering fails the Unity null check here and is skipped
          // but not removed.
          if (receiver == null || receiverMb == null) {
            continue;
          } else {
            if(receiverMb.gameObject == null) {
              continue;
            }
            // Every live receiver gets the same cue object, so changes one receiver makes to it
            // are seen by the receivers after it.
            postCue(cue, receiver);
          }
        }
      return cue.task;
    }

    /// <summary>
    /// キューをポストする（ストリーム毎に処理する）
    /// </summary>
    /// <param name="cue"></param>
    /// <param name="receiver"></param>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    void postCue(Cue cue, ICueReceiverBase receiver)
    {
      // Maps each stream to the cue subclass its receivers expect. For example, Stream.EventLog is
      // delivered as EventLogCue to an ICueReceiver<EventLogCue>. A stream without a case throws
      // below.
      switch (cue.stream) {
        case Cue.Stream.Common:
          postCueToReceiver<Cue>(cue, receiver);
          break;
        case Cue.Stream.MainMenu: 
          postCueToReceiver<MainMenuCue>(cue, receiver);
          break;
        case Cue.Stream.TopBar:
          postCueToReceiver<TopBarCue>(cue, receiver);
          break;
        case Cue.Stream.HomeTown:
          postCueToReceiver<HomeTownCue>(cue, receiver);
          break;
        case Cue.Stream.TeamOrganization:
          postCueToReceiver<TeamOrganizationCue>(cue, receiver);
          break;
        case Cue.Stream.Manager:
          postCueToReceiver<ManagerCue>(cue, receiver);
          break;
        case Cue.Stream.TeamColor:
          postCueToReceiver<TeamColorCue>(cue, receiver);
          break;
        case Cue.Stream.Training:
          postCueToReceiver<TrainingCue>(cue, receiver);
          break;
        case Cue.Stream.OriginalPlayer:
          postCueToReceiver< OriginalPlayerCue> (cue, receiver);
          break;
        case Cue.Stream.Pennant:
          postCueToReceiver<PennantCue>(cue, receiver);
          break;
        case Cue.Stream.LevelUp:
          postCueToReceiver<LevelUpCue>(cue, receiver);
          break;
        case Cue.Stream.GameResult:
          postCueToReceiver<GameResultCue>(cue, receiver);
          break;
        case Cue.Stream.Present:
          postCueToReceiver<PresentCue>(cue, receiver);
          break;
        case Cue.Stream.ExciteMatch:
          postCueToReceiver<ExciteMatchCue>(cue, receiver);
          break;
        case Cue.Stream.Medal:
          postCueToReceiver<MedalCue>(cue, receiver);
          break;
        case Cue.Stream.ExciteMatchRanking:
          postCueToReceiver<ExciteMatchRankingCue>(cue, receiver);
          break;
        case Cue.Stream.Quest:
          postCueToReceiver<QuestCue>(cue, receiver);
          break;
        case Cue.Stream.RandomOrganization:
          postCueToReceiver<RandomOrganizationCue>(cue, receiver);
          break;
        case Cue.Stream.MySet:
          postCueToReceiver<MySetCue>(cue, receiver);
          break;
        case Cue.Stream.HomeTownUI:
          postCueToReceiver<HomeTownUICue>(cue, receiver);
          break;
        case Cue.Stream.TownDraw:
          postCueToReceiver<TownDrawCue>(cue, receiver);
          break;
        case Cue.Stream.EventLog:
          postCueToReceiver<EventLogCue>(cue, receiver);
          break;
        case Cue.Stream.StudyAbroad:
          postCueToReceiver<StudyAbroadCue>(cue, receiver);
          break;
        case Cue.Stream.EventPlayer:
          postCueToReceiver<EventPlayerCue>(cue, receiver);
          break;
        case Cue.Stream.OwnerInformation:
          postCueToReceiver<OwnerInformationCue>(cue, receiver);
          break;
        case Cue.Stream.UniformLogoEdit:
          postCueToReceiver<UniformLogoEditCue>(cue, receiver);
          break;
        case Cue.Stream.FanClub:
          postCueToReceiver<FanClubCue>(cue, receiver);
          break;
        case Cue.Stream.Tutorial:
          postCueToReceiver<TutorialCue>(cue, receiver);
          break;
        case Cue.Stream.Scout:
          postCueToReceiver<ScoutCue>(cue, receiver);
          break;
        case Cue.Stream.Friend:
          postCueToReceiver<FriendCue>(cue, receiver);
          break;
        case Cue.Stream.Shop:
          postCueToReceiver<ShopCue>(cue, receiver);
          break;
        case Cue.Stream.BigCard:
          postCueToReceiver<BigCardCue>(cue, receiver);
          break;
        case Cue.Stream.WebView:
          postCueToReceiver<WebViewCue>(cue, receiver);
          break;
        default:
          // Reached only when a stream has no case and at least one live receiver is registered
          // for it.
          throw new ArgumentOutOfRangeException();
      }
    }


    /// <summary>
    /// キューをポストする
    /// </summary>
    /// <param name="cue"></param>
    /// <param name="receiver"></param>
    /// <typeparam name="T"></typeparam>
    void postCueToReceiver<T>(Cue cue, ICueReceiverBase receiver) where T : Cue
    {
      // Both casts throw InvalidCastException on a mismatch: the cue must be a T, and the receiver
      // must implement ICueReceiver<T> for the stream it joined. AddReceiver does not check this.
      var t = (T)cue;
      var r = (ICueReceiver<T>)receiver;
      r.OnReceivedCue(t);
    }

  }
}
