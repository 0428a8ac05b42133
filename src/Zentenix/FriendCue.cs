/*
 * Defines the cue for Stream.Friend, with eight ids numbered 0 through 7, GoMain through
 * UpdateTopMenu.
 */
namespace Zentenix {

  public class FriendCue : Cue {

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
      GoMain,
      GetFollow,
      GetFollower,
      GetReccomend,
      Serach,
      ScrollViewAnim,
      RequestUpdateList,
      UpdateTopMenu,

    };

    /// <summary>
    /// Receivers must register on Stream.Friend to get these cues.
    /// </summary>
    public FriendCue(Category category, Id id) : base(Stream.Friend, category, (int)id) {
    }

  }
}
