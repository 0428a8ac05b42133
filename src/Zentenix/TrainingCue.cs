/*
 * Defines training cues on Stream.Training, keeping the Id as an int in the Cue base and turning
 * it back into a name through idName. The using aliases shorten the Training and protocol type
 * names used below. ErrorPanel, the start parameters and the encouragement parameters are plain
 * field holders with no logic.
 */
using System.Collections.Generic;

namespace Zentenix
{
using GameType = Zentenix.Training.GameType;
using TrainingType = Zentenix.Training.TrainingType;
using PlayerInfo = ProtocolService.Param.PlayerInfo;
using KeyWordInfo = ProtocolService.Param.KeyWordInfo;

public class TrainingCue : Cue
{
    public TrainingCue(Category category, Id id)
        : base(Stream.Training, category, (int)id)
    {
    }

    protected override string idName
    {
        get { return ((Id)id).ToString(); }
    }

    public enum Id
    {
        FirstUpdate,

        OpenTrainingSetting,
        OpenTraining,
        ConfirmDialog,
        TrainingStart,
        TrainingResult,
        TrainingDetail,
        TrainingDetailOpen,
        TrainingStop, // 訓練キャンセル
        MainPanelRestart,
        CautionDialog,
        OpenOwnKeyWord,
        TeamPanelOpen,
        TrainingDetailAction,
        //訓練パネル終了キュー
        TrainingPanelEnd,
        TrainingPanelNG,

        FielderTrainingPanelOpen,//野手訓練パネルオープン
        FielderTrainingRegist,//野手訓練パネル登録ボタンクリック
        FielderTrainingResultEvent,//野手訓練結果
        FielderTrainingStart,//野手訓練開始
        FielderSpecialTrainingResult,//野手特別訓練結果

        PitcherTrainingStart,//投手訓練開始
        PitcherSpecialTrainingResult,//投手特別訓練結果
        PitcherTrainingRegist,//投手訓練パネル登録ボタンクリック
        PitcherTrainingResultEvent,//投手訓練結果

        HistoryPanelOpen,//履歴パネルオープン
        //ホームパネルの訓練状況をアップデートするキュー
        HistoryPanelSet,
        MainPanelUpdate,//メインパネルアップデートキュー

        PitcherTrainingPanelOpen,//投手訓練パネルオープン

        EncourageTrainingPanelOpen,//激励パネルオープン
        EncourageTrainingPanelReOpen,//激励訓練パネル再度開く

        StartEncourageTrainingChoice,//激励訓練を開始する際、ストーリーを組むキュー
        EncourageTrainingChoiceRequest,//激励訓練選択肢リクエスト

        EncourageTrainingPanelStart,//激励訓練パネルを開始直後に激励訓練選択肢パネルを表示する。
        EncourageTrainingChoiceDecide,//激励訓練選択肢登録した場合、ストーリーを組むキュー
        EncourageTrainingPanelResult,//激励訓練選択結果パネルを表示する。

        TrainingCautionPanelOpen,//訓練注意パネルオープン

        //訓練レベル注意パネルオープン
        TrainingLvCautionPanelOpen,

        /// <summary>
        /// 帰省ボタンを押したとき
        /// </summary>
        HomeTownButton,
        GetFirstTeamMember,

        PlayerBigCardInfo,

        TrainingStartRequest,
        SpecialEncouragementOpen,
    }

    /// <summary>
    /// メインメニューエラーキュー
    /// </summary>
    public enum ErrorType
    {
        //リトライ可能
        Retry,            // エラーで「リトライ可能」
        SpecialExecuted,   // 特別訓練実績あり
        ConditionsMax,     // 体調取扱注意
        ConditionsSlump,   // 不調取扱注意
        ConditionsRemaining,   // あと何回で体調取扱い注意になるか(激励)
        ConditionsMaxSpecial,   // 体調取扱注意時にあと何回で体調取扱い注意になるか
        SpecialEncouragementExec,   // 特別激励所実行
        ConditionsSlumpSpecial,   // 不調取扱注意時に特別訓練の残り回数
        /// <summary>
        /// NG_CONDITION is given Retry's value 0, so both names stand for the same value.
        /// Comparisons treat them as equal, and a switch cannot list both as separate case labels.
        /// </summary>
        NG_CONDITION = Retry,     // 練習のリトライ (Retry の別名)
    }

    public class ErrorPanel
    {
        public TrainingType trainingType;
        public ErrorType errorType;
        
         /// <summary>
         /// Player ids here and in the encouragement parameters are long, so copying one into an
         /// int field would truncate large ids.
         /// </summary>
         public long selectPlayerId;
        public int specialEncourageCost;
    }

    /// <summary>
    /// 担当選手訓練開始パラメータ
    /// </summary>
    public class OpenChangeListParam
    {
        public List<KeyWordInfo> infos;
        public bool isDaily;
        public int frameNo;
        /// <summary>
        /// type and level are plain ints here, not TrainingType, so nothing limits them to declared
        /// enum values.
        /// </summary>
        public int type;
        public int level;
    }
    /// <summary>
    /// 野手訓練開始パラメータ
    /// </summary>
    public class TrainingStartParam
    {
        /// <summary>
        /// Holds keyword ids as a list of ints rather than the KeyWordInfo objects that
        /// OpenChangeListParam carries. The list has no initializer, so it may be null.
        /// </summary>
        public List<int> KeyWordIds;
        public int frameNo;
        public int type;
        public int level;
        public int effectActivateNum;
    }

    public class FacilityDetailParam
    {
        /// <summary>
        /// Fully qualified to reach the Define.Manager type, not a member of this class.
        /// </summary>
        public global::Zentenix.Define.Manager.FacilityDetailAction type;
        public int level;
    }

    /// <summary>
    /// 主力選手情報取得
    /// </summary>
    public class GetFirstTeamParam
    {
        public GameType gameType;
        public TrainingType trainingType;
    }
    
    /// <summary>
    /// Adds choiceId to the same playerId and type fields that EncouragementChoicesParam holds.
    /// </summary>
    public class EncourageDecideParam
    {
       public int choiceId;
        public long playerId;
        public TrainingType type;
    }
    public class EncouragementChoicesParam
    {
        public long playerId;
        public TrainingType type;
    }
}
}
