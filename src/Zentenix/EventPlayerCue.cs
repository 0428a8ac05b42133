/*
 * Defines the cue for Stream.EventPlayer, which has a single id, EndUnknownGame.
 */
namespace Zentenix {

  public class EventPlayerCue : Cue {

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // EndUnknownGame is 0, the only value with a name here.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
      EndUnknownGame,
    };

    public EventPlayerCue(Category category, Id id) : base(Stream.EventPlayer, category, (int)id) {
    }
  }
}
