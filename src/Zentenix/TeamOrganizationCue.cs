/*
 * Defines team-organization cues on Stream.TeamOrganization; the constructor stores the Id as an
 * int in the Cue base and idName recovers its name. CautionDialogType, SideBarButtonId and
 * TicketDialogType name the cases that the parameter classes carry. CautionDialogButtonParam pairs
 * a caution type with the OK choice, and TicketDialogParam holds a ticket dialog type together
 * with its counts and flags.
 */
namespace Zentenix
{
public class TeamOrganizationCue : Cue
{
    public TeamOrganizationCue(Category category, Id id)
        : base(Stream.TeamOrganization, category, (int)id)
    {
    }

    protected override string idName
    {
        get { return ((Id)id).ToString(); }
    }

    /// <summary>
    /// Values follow declaration order from 0, and the blank lines only group members without
    /// affecting them. For example, FirstUpdate is 0 and SetSceneId is 30, so adding a member
    /// anywhere but the end renumbers every later one.
    /// </summary>
    public enum Id
    {
        FirstUpdate,
        FielderListButton,
        PitcherListButton,
        OpenChangeList,
        OpenChangePlayer,
        OpenBattingOrder,
        OpenPitcherRotation,
        OpenPowerAnalysis,
        MiniCardClickChangePlayer,
        MiniCardDoubleClick,
        TempPlayOrderUpdate,
        StatusUpdate,
        DecidePlayerOrder,
        FinishDecidePlayerOrder,
        ManagerUpdate,
        SideBarMenuButton,
        CautionDialog,
        CautionDialogButton,
        TicketDialog,
        CloseDialogPanel,
        TeamColorDialog,

        OpenRandomOrganization,
        TempDecideRandomOrganization,
        DecideRandomOrganization,
        OpenMySet,
        DecideMyset,

        OrderMatchConfirmButton,

        CostUpStart,
        CostUpUseBallConfirm,
        CostUpUseBall,

        SetSceneId,
        PushSceneId,
        PopSceneId,

        TransitionPlayerScene,
        DecideTransitionMenu,

        GvgRentalComfirmButton,
        GvgRentalRegister,
        OpenGvgRentalComfirm,
        OpenGvgRentalRegister,
        FinishGvgRentalRegister,
        DisableGvgRentalRegister,

        DetecteddBattleType,
    }

    /// <summary>
    /// The existing comments label each case. ManagerLostMain and TeamColorLostMain are separate
    /// members with their own values, not aliases of ManagerLost and TeamColorLost.
    /// </summary>
    public enum CautionDialogType
    {   
        ScheduleGoAhead, // スケジュール日数に変更があったとき「いってこい」
        PlayOrderLost, // 打順に空欄があるとき
        EmptyPosition, // 守備に空白があるとき
        CostOver, // コストオーバーの時
        PitcherSlump, // ピッチャー不調かつスタミナが足りないとき
        TeamColorLost, // チームカラーがないとき
        ManagerLost, // 監督がいないとき
        SwitchingProcess,               // お着替え加工
        SwitchingProcessNow,            // お着替え加工中(確認ダイアログから)
        CostUpTeamOrganization,         // チーム編成コストアップ
        CostUpLeagueDecision,           // リーグ開始コストアップ
        ContractOutPennant,             // スタメンデフォルトに契約選手存在時（ペナントリーグ）
        ContractOutExciteMatch,//契約選手存在時（盛り上がれ勝利）
        RecommendOrderFailed,           // オススメオーダーを設定できなかったとき
        PlayerDuplicateEntry,           //スタメンに重複があったとき
        ManagerLostMain,
        TeamColorLostMain,
        PitcherSlump2,                               //　遷移メニューへ移動するときスタミナが足りないとき
        GvgChangeAlternateRental,             //入れ替えレンタル変更時チェック
        GvgUnassignedRental,                     //入れ替えレンタル未登録あり
        RentalDuplicateEntry,                           //スタメンにレンタル重複があったとき
        RentalCountOver,                                //レンタル枠超過
    }

    public enum SideBarButtonId
    {
        Decide,
        PlayerOrder,
        MySet,
        Recommended,
        Manager,
        TeamColor,
        MainMenu,
        Back,
    }

    public enum TicketDialogType
    {
        CostUp,
        CostUpConfirm,
        LegendUp,
        LegendPlatinum,
        TeamColorUp,
        TeamColorConfirm,
    }

    /// <summary>
    /// isOK records the bool outcome of the caution dialog identified by type.
    /// </summary>
    public class CautionDialogButtonParam
    {
        public CautionDialogType type;
        public bool isOK;
    }

    /// <summary>
    /// Shares its name with the OpenChangeListParam classes nested in StudyAbroadCue and
    /// TrainingCue, but it is a distinct nested type, so outside code must qualify it with
    /// TeamOrganizationCue.
    /// </summary>
    public class OpenChangeListParam
    {
        public TeamOrganizationInfo team;
        public bool isFielder;
    }

    /// <summary>
    /// limitTime is kept as a string, not a parsed time. ticketID, ballCount and useBall sit beside
    /// ticketNum and day, and no field here is checked when set.
    /// </summary>
    public class TicketDialogParam
    {
        public TicketDialogType type;
        public int ticketNum;
        public int day;
        public bool isChanged;
        public string limitTime;

        public int ticketID;
        public int ballCount;
        public bool useBall;
    }
}
}
