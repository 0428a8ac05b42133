/*
 * Cue type for the MySet stream, whose Id enum names the my-set window events.
 */
namespace Zentenix
{
	public class MySetCue : Cue
	{
		/// <summary>
		/// Ids are cast to int for the base class, so inserting or reordering members changes the
		/// numbers of the later ones.
		/// </summary>
		public enum Id
		{

			FirstUpdate,
			OpenMainWindow,

			FixMySetTeam,
			FixNowTeam,

			//マイセットをロードするか選択した時
			SelectMySet,

			SelectLoad,

			SelectSave,

			OpenSaveWindow, //確認ウィンドの開く

			OpenLoadWindow,

			DecideLoad,//マイセット読み込みを選択したら

			DecideSave,//マイセットを上書き保存したら


		}

		public MySetCue(Category category, Id id)
			: base(Stream.MySet, category, (int)id)
		{

		}

		protected override string idName { get { return ((Id)id).ToString(); } }
	}
}
