/*
 * Defines the Stream.OriginalPlayer cue with 28 ids and two payload classes. PanelConfirm1Data
 * describes a confirmation panel of the develop or debut kind. StartTrainingData carries the
 * stamina and card layout used when training starts.
 */
namespace Zentenix {
  public class OriginalPlayerCue : Cue {

    /// <summary>
    /// CueID
    /// </summary>
    public enum Id
    {
      /// <summary>
      /// Ids number from 0 in order, ShowTrainingPanel 0 through DisableInput 27.
      /// </summary>
      ShowTrainingPanel,
      ShowRecoverWindow,
      ShowProfileWindow,
      ShowFireWindow,
      ShowDebutWindow,
      ShowCandidateListPanel,
      ShowTopPanel,
      ResumeTraining,
      UpdateDevelopInfo,
      UpdateDevelopInfoList,
      RefreshDevelopInfoList,
      ShowDevelopWindow,
      OnProfileClose,
      CloseDevelopAndShowTop,
      CloseDebutAndShowTop,
      ShowCaution,
      CloseCaution,
      OnTrainingClose,
      ShowStartTrainingConfirm,
      StartTraining,
      OnTraininsFinished,
      OnTrainingCardClicked,
      OnTrainingCardOpen,
      OnResumeTraining,
      OnCancelTraining,
      ShowBigCard,
      EnableInput,
      DisableInput,
    };

    /// <summary>
    /// 育成確認パネル１のデータ
    /// </summary>
    public class PanelConfirm1Data {
      /// <summary>
      /// type is meant to hold TYPE_DEVELOP (1) or TYPE_DEBUT (2); left unset, it stays 0, which is
      /// neither.
      /// </summary>
      public static readonly int TYPE_DEVELOP = 1;                                        // 育成
      public static readonly int TYPE_DEBUT = 2;                                          // デビュー

      public int type;                                                                    // パネルの種類
      public OriginalPlayerInfoEx opInfoEx;                                               // オリジナルプレーヤー追加情報
      /// <summary>
      /// ProtocolService here resolves relative to the enclosing Zentenix namespace.
      /// </summary>
      public ProtocolService.Param.OriginalPlayerDevelopmentInfo opDevInfo;                    // 育成情報
      public string comment;                                                              // コメント
    }
    
    /// <summary>
    /// 育成の開始データ
    /// </summary>
    public class StartTrainingData {
      public int stamina;               // 体力
      public TrainingCardDrawerData cardData;   // カード組位置データ
    }
    
    /// <summary>
    /// CueをString型に変換する
    /// </summary>
    protected override string idName {
      get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// Fixes Stream.OriginalPlayer, so CueManager delivers the cue to
    /// ICueReceiver&lt;OriginalPlayerCue&gt; receivers.
    /// </summary>
    public OriginalPlayerCue(Category category, Id id) : base(Stream.OriginalPlayer, category, (int)id) {
    }
  }
}
