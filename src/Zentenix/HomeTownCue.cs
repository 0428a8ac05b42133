/*
 * Defines the cue for Stream.HomeTown. Its ids are mostly Request and Finish pairs for home-town
 * operations such as building roads, moving facilities and warehouse transfers, plus view and
 * movement events. The constructor stores the Id as an int, and idName restores its name.
 */
using Define = Zentenix.Define;

namespace Zentenix {
  public class HomeTownCue : Cue {

    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      // Casts the stored int back to Id and names it, so 2 gives StopMoving.
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id {
      /// <summary>
      /// Values run from 0 in order, UpdateHomeTownInfo 0 through TrainerAppearance 43, and the int
      /// the constructor stores depends on this order.
      /// </summary>
      UpdateHomeTownInfo,
      StartMoving,
      StopMoving,
      SetInstTask,
      FinishInstTask,
      RequestBuildRoad,
      RequestRemoveRoad,
      RequestFacilityDetail,
      RequestLevelupFacility,
      RequestMoveFacility,
      RequestBuildFacility,
      RequestLevelupBallClubFacility,
      RequestUpdateUserStatus,
      RequestCheckFacilityEvent,
      RequestGetTaskInfo,
      RequestGetConfirmBuildState,
      RequestMoveFacilityToWarehouse,
      RequestGetWarehouseInfomation,
      RequestMoveFacilityFromWarehouse,
      RequestGetMpRecoverTicketInfo,   // MP回復チケット情報
      RequestExecuteMpRecover,         // 施設工事から戻る(MP回復を実行する)
      RequestGetFollowTownList,                 // フォローしている人の一覧を取得しよう
      RequestGetUseSCCount,
      RequestGetHomeTownInfo,
      RequestFollowTownEventInfo,             // フォローしている人の交流イベント
      RequestConfirmNewFacility,             // 定着施設確認
      RequestBulkCheckFacilityEvent,         // 施設まとめてイベントチェック
      FinishLevelupFacility,
      FinishGetFacilityDetail,
      FinishBuildRoad,
      FinishMoveFacility,
      FinishBuildFacility,
      FinishRequestBuildFacility,
      FinishRequestLevelupBallClubFacility,
      FinishGetHomeTownFacilitiesList,
      FinishRequestGetConfirmBuildState,
      FinishRequestMoveFacilityToWarehouse,
      FinishRequestGetWarehouseInfomation,
      FinishRequestGetMpRecoverTicketInfo,  // サーバAPI経由で取得した回復チケット情報だ・・・返すぜ！
      FinishRequestGetFollowTownList,       // 自分や他人のホームタウンに表示する人の交流一覧が返ってきたのでUIに反映するぞ
      FinishRequestGetUseSCCount,           // セーブカウンター値取得APIが終了したので、返ってきた値で初期化する
      FinishRequestBulkCheckFacilityEvent,  // 施設まとめてイベントチェック
      ChangeHomeTownView,
      TrainerAppearance,                    // トレーナー登録登場エフェクト
    };

    /// <summary>
    /// Fixing Stream.HomeTown here routes the cue through CueManager to
    /// ICueReceiver&lt;HomeTownCue&gt; receivers.
    /// </summary>
    public HomeTownCue(Category category, Id id) : base(Stream.HomeTown, category, (int)id) {
    }
  }
}
