/*
 * Defines the Stream.OwnerInformation cue, with eight ids for uniform and team-logo list updates,
 * profile editing and closing.
 */
namespace Zentenix {

  public class OwnerInformationCue : Cue {

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id
    {
      UpdateUniform,               // ユニフォームリストを更新
      Update12TeamUniform,         // １２チームのユニフォームを更新
      NoUpdateUniform,             // ユニフォームリスト更新しませんでした
      UpdateTeamLogo,              // チームロゴリストを更新
      NoUpdateTeamLogo,            // チームロゴリスト更新しませんでした
      CloseMenu,                   // メニュー閉じる
      ClickMainProfileEdit,        // メインプロフィール変更クリック
      Close,                       // 閉じる

    };

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Maps the stored int back to Id, so 3 gives UpdateTeamLogo.
      get { return ((Id)id).ToString(); }
    }

    public OwnerInformationCue(Category category, Id id) : base(Stream.OwnerInformation, category, (int)id) {
    }
  }
}
