/*
 * Defines the cue for Stream.EventLog, which carries one of two ids.
 */
namespace Zentenix {

  public class EventLogCue : Cue {

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to Id, so 1 gives ChangeCategory.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
      CloseScene,
      ChangeCategory
    };

    public EventLogCue(Category category, Id id) : base(Stream.EventLog, category, (int)id) {
    }
  }
}
