/*
 * Defines the study-abroad cue type. The constructor fixes the stream to Stream.StudyAbroad and
 * stores the chosen Id as an int through the Cue base, and idName turns that int back into the Id
 * member's name. The nested enums and classes have no logic of their own; they are plain field
 * holders for values that go with these cues.
 */
namespace Zentenix
{
public class StudyAbroadCue : Cue
{
    public StudyAbroadCue(Category category, Id id)
        : base(Stream.StudyAbroad, category, (int) id)
    {
    }

    protected override string idName
    {
        // The cast relies on id holding a value written by the constructor. An int that matches no
        // Id member makes ToString return its digits instead of a name.
        get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering them
    /// shifts the int stored for every later member.
    /// </summary>
    public enum Id
    {
        DetailPanelOpen,
        ConditionPanelOpen,
        MainPanelOpen,
        MainPanelReturn,
        MainPanelLeave,
        PanelEnd,
        StudyAbroadPlaceListClick,
        PlayerBigCardInfo,
        PlayerBigCardReturn,
        DialogOpen,
        SelectPanelOpen,
        ConfirmPanelOpen,
        InstitutionPanelOpen,
        StudyAbroadStart,
        StudyAbroadEnd,
        StudyAbroadStartingMemberImmediateEnd,
        PurchaseConfirm,
        AddStudyAbroadEnableCountStart,
        MainPanelResetOpen,
        OpenChangeList,
        PlayerListButton,
        HomeTownButton,

        ImmediateComplete,// アイテム使用による即時完了のためのキュー
        StartingMemberImmediateComplete,//スタメン強化の記述のためアイテム使用による即時完了のためのキュー
        ExecuteImmediateComplete,//アイテム即時完了実行のキュー
        ExecuteStartingMemberImmediateComplete,//アイテム即時完了実行の記述のためのキュー
        SetTicketInfo,
        ReturnAbroadPlayer,
        ImmediateReturnAbroadPlayer,
    }

    public enum DialogType
    {
        StudyAbroadLimitOver,
        YPShortage,
        DateShortage,
        StudyAbroadDisable,
        OpenError,
        AddStudyAbroadEnableCountConfirm,//課金ダイアログ
        AddStudyAbroadEnableCount,//課金後ダイアログ
    }


    public class DialogParam
    {
        public DialogType type;
        public System.Action<bool> resultAction;
        public int level;
    }

    public class PurchaseConfirmDialogParam
    {
        public System.Action<bool> resultAction;
        public int costYC;
    }

    public class StudyAbroadParam
    {
        public int placeId;
        public ProtocolService.Param.PlayerInfo player;
        public int days;
    }

    public class OpenChangeListParam
    {
        public System.Collections.Generic.List<ProtocolService.Param.PlayerInfo> info;
        public bool isFielder;
    }
}
}
