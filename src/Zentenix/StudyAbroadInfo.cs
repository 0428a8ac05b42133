/*
 * Holds the state of the study-abroad screen and derives its numbers from ApplicationModel spec
 * tables. SetStudyAbroadInfo stores the facility level and center spec, and builds the ten slot
 * entries with their unlock conditions. SetSpecList supplies the place specs that selectDay picks
 * from. SetSelectPlayer stores the player's age and cost and the raised parameter list.
 * GetPlayerUpParam, GetAbilityExplosion and useMaxMenber read what those setters stored, so they
 * depend on the setters having run first. The remaining methods turn place specs into six batter
 * or six pitcher values and pick the highest ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix;
using System.Linq;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.StudyAbroad;

namespace Zentenix
{
// 留学画面で利用する情報を管理するクラス
public class StudyAbroadInfo
{
    /// <summary>
    /// Type keys passed to the age and cost correction lookups: 1 for parameter gains and 2 for
    /// ability explosion.
    /// </summary>
    const int ParamUP = 1;
    const int ExpUP = 2;

    // 留学画面で利用する留学施設のスペック一覧
    List<AbroadPlaceSpec> _selectSpecLists;
    // 留学施設の情報がはいったレスポンス
    public GetPreparationTeamfacility.Response facilityInfo;

    int playerAge;
    int playerCost;

    /// <summary>
    /// Stays -1 until SetStudyAbroadInfo. Until then, PlaceListSet marks a non-premium place Enable
    /// only if its level is -1 or lower.
    /// </summary>
    public int facilityLevel { get; private set; }
    public int useMenber { get; private set; }
    /// <summary>
    /// Platinum users (playerType 1) get two extra slots on top of the center's maximum. This needs
    /// studyCenterSpec from SetStudyAbroadInfo.
    /// </summary>
    public int useMaxMenber {
        get{
            if (playerType == 1)
                return studyCenterSpec.MaxPlayers + 2;
            else
                return studyCenterSpec.MaxPlayers;
        }
    }
    public int playerType { get; private set; }
    public AbroadCenterSpec studyCenterSpec { get; private set; }
    public List<StudyAbroadList> studyAbroadList { get; private set; }
    public PlayerInfo selectPlayer { get; private set; }
    // 選んだ日数
    public int selectDay { get; private set; }
    // 本人の能力値
    public List<double> playerUpParam { get; private set; }
    public float abilityExplosion { get; private set; }
    /// <summary>
    /// 15 days selects index 2 and 7 days selects index 1. Any other value selects index 0. The
    /// list set by SetSpecList must hold enough entries for the chosen index.
    /// </summary>
    public AbroadPlaceSpec selectAbroadPlaceSpec
    {
        get
        {
            if (selectDay == 15)
                return _selectSpecLists[2];
            else if (selectDay == 7)
                return _selectSpecLists[1];
            else
                return _selectSpecLists[0];
        }
    }

    // 選択留学日数と現在日時から算出する 現在も基本夜22時から基本1件の為、1日はひくようにしないと翌日に表示される
    public DateTime returnDay
    {
        // Example: at 10:00, with an AbroadPeriod of 7, the result is six days later at the
        // current time of day. At 23:00 it is seven days later.
        get{
            DateTime st = RealServerTime.GetCurrentRealTime();
            if (st.Hour < 22) st = st.AddDays(-1);
            st = st.AddDays(selectAbroadPlaceSpec.AbroadPeriod);
            return st;
        }

    }

    public StudyAbroadInfo(){
        // The 15-day course is selected until SetSelectPlayer changes it.
        selectDay = 15;

        studyAbroadList = new List<StudyAbroadList> ();
        studyAbroadList.Clear();

        _selectSpecLists = null;
        playerUpParam = null;
        BackupBatter = null;
        BackupPitcher = null;

        facilityLevel = -1;
        useMenber = 0;
        // isPlatinum is stored as the player type. The value 1 unlocks platinum slots and places,
        // and any value above 0 turns the last two slots into Platinum instead of Lock.
        playerType =  MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum ;
        selectPlayer = null;
        abilityExplosion = 0;
        playerAge = 0;
        playerCost = 0;
    }

    /// <summary>
    /// With a null player, only the player and the day are stored, and the age, cost and parameter
    /// list keep their previous values.
    /// </summary>
    public void SetSelectPlayer(PlayerInfo pl = null,int day = 15) {
        selectPlayer = pl;
        selectDay = day;
        if (selectPlayer != null)
        {
            var spec = pl.GetPlayerSpec();
            DateTime bdays = new DateTime(spec.BirthYear, spec.BirthMonth, spec.BirthDay);
            DateTime now = RealServerTime.GetCurrentRealTime();
            // Age is the difference in years, lowered by one when this year's birthday is still
            // ahead. Example: born in month 10, now in month 6, with a year difference of 24,
            // gives 23.
            int age = now.Year - bdays.Year;
            // A February 29 birthday counts as February 28 when the current year is not a leap
            // year.
            DateTime current = new DateTime(now.Year, bdays.Month, Math.Min(bdays.Day, DateTime.DaysInMonth(now.Year, bdays.Month)));
            if (current > now) --age;
            playerAge = age;
            playerCost = spec.Cost;
            var ageCor = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadAgeCorrectionSpec(ParamUP, playerAge);
            // Type 1 is treated as a batter, with position-dependent values. Every other type gets
            // the pitcher list. Both are scaled by the cost and age corrections.
            if (selectPlayer.type == 1)
            {
                playerUpParam = GetBatterParamList(selectAbroadPlaceSpec, GetAbroadCostCorrection(ParamUP), ageCor.Value, selectPlayer.mainPositionId);
            }
            else {
                playerUpParam = GetPicherParamList(selectAbroadPlaceSpec, GetAbroadCostCorrection(ParamUP), ageCor.Value);
            }
            
        }
    }

    /// <summary>
    /// Costs 1 to 10 choose the matching column of the correction row. Any other cost returns 0,
    /// which makes every value scaled by it 0.
    /// </summary>
    double GetAbroadCostCorrection(int type) {
        var cost = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadCostCorrectionSpec(type);
        double val = 0;
        switch (playerCost)
        {
            case 1:
                val = cost.Cost1;
                break;
            case 2:
                val = cost.Cost2;
                break;
            case 3:
                val = cost.Cost3;
                break;
            case 4:
                val = cost.Cost4;
                break;
            case 5:
                val = cost.Cost5;
                break;
            case 6:
                val = cost.Cost6;
                break;
            case 7:
                val = cost.Cost7;
                break;
            case 8:
                val = cost.Cost8;
                break;
            case 9:
                val = cost.Cost9;
                break;
            case 10:
                val = cost.Cost10;
                break;
            default:
                break;
        }
        return val;
    }

    // パラメータアップの取得
    public int GetPlayerUpParam(double p,bool min) {
        // 取得結果
        double abroderTotal = 0;
        // Only the first row of the success correction list is used.
        var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadSuccessCorrectionSpecList().First();

        if(min)
            abroderTotal = (p * spec.SuccessMin - p) * spec.RandomLow;
        else
            abroderTotal = (p * spec.SuccessMax - p) * spec.RandomHigh;

        // The gain is scaled and added to the base. Example: p 10, SuccessMin 1.2 and RandomLow
        // 0.5 give (12 - 10) * 0.5 = 1, so val is 11. This needs a selected player.
        double val = abroderTotal + p;

        // 選手特効
        if (selectPlayer.spEffect != null && selectPlayer.spEffect[0] > 0)
        {
            // The player's first effect value multiplies the result only when it is positive.
            val *= selectPlayer.spEffect[0];
        }

        // オリジナル選手
        if (selectPlayer.IsOriginal())
        {
            val *= MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadOriginalCorrectionValue(playerCost);
        }

        // Halves round away from zero. Example: 10.5 becomes 11 and -10.5 becomes -11.
        return (int)Math.Round(val,MidpointRounding.AwayFromZero);
    }

    // 爆発力
    public double GetAbilityExplosion() {
        var ageCor = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadAgeCorrectionSpec(ExpUP, playerAge);

        // Example: place value 5, age correction 2, cost correction 1.5 and center rate 1 give 5 +
        // 2 * 1.5 + 1 = 9. This needs SetStudyAbroadInfo and SetSelectPlayer to have run.
        double val = selectAbroadPlaceSpec.AbilityExplosion + ageCor.Value * GetAbroadCostCorrection(ExpUP) + studyCenterSpec.Rate;

        return val;
    }

    /// <summary>
    /// Every study abroad place (the spec rows of one country) with its condition: Premium places
    /// are for platinum members only (PlatinumEnable for a member, Platinum otherwise), the others
    /// open once the facility level reaches the place's level (Enable, else Level).
    /// </summary>
    public List<StudyAbroadPlaceCondition> PlaceListSet() {
        var list = new List<StudyAbroadPlaceCondition>();
        foreach (var place in MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadPlaceSpecAll()) {
            // The first spec row of each country decides its condition.
            var first = place.Value[0];
            var condition = new StudyAbroadCondition();
            condition.level = first.Level;
            if (first.Kind == (int)Zentenix.Define.AbroadPlace.Kind.Premium) {
                condition.type = (playerType == 1) ? StudyAbroadSpotType.PlatinumEnable : StudyAbroadSpotType.Platinum;
            } else {
                condition.type = (first.Level <= facilityLevel) ? StudyAbroadSpotType.Enable : StudyAbroadSpotType.Level;
            }
            list.Add(new StudyAbroadPlaceCondition() { condition = condition, countryId = place.Key, spec = place.Value });
        }
        return list;
    }

    public void SetSpecList(List<AbroadPlaceSpec> specs) {
        _selectSpecLists = specs;
    }

    // 留学状態リストの初期化
    public void StudyAbroadListReset(){
        studyAbroadList.Clear();
    }
    // 留学状態リストの設定
    public void SetStudyAbroadInfo(GetStudyAbroadInfo.Response sa){
        facilityLevel = sa.facilityLevel;

        // 留学の最大人数
        studyCenterSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStudyCenterLevelSpec(facilityLevel);
        // The players in the response are counted as the members in use.
        useMenber = sa.players.Count();

        // 留学枠の条件付けの配列
        List<StudyAbroadCondition> conditions = new List<StudyAbroadCondition>();
        // Carried across loop passes, so the level search for each locked slot resumes from the
        // last level found.
        int tmpLevel = 1;
        for (int i=1;i<=10;i++){
            StudyAbroadCondition condition = new StudyAbroadCondition();
            // 留学施設の最大数内は、留学施設レベルを基準とした
            if(i <= studyCenterSpec.MaxPlayers){
                condition.level = 0;
                condition.type = StudyAbroadSpotType.Enable;
                tmpLevel = facilityLevel;
            }
            // 留学施設の最大数を超えて8枠目までなら、条件付き枠を作成(この条件は留学施設のレベルによって解放される)
            else if(i <= 8){
                // Walks up one level at a time until a center level has room for slot i. Example:
                // facility level 2 with 3 slots. Slot 4 checks level 3 and, if that level allows 4
                // players, requires level 3.
                while(true){
                    tmpLevel++;
                    var cenSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStudyCenterLevelSpec(tmpLevel);
                    if(i <= cenSpec.MaxPlayers){
                        condition.level = cenSpec.Level;
                        condition.type = StudyAbroadSpotType.Level;
                        break;
                    }
                }
            }
            // 条件付きの枠を超えた残りの枠は、プラチナ扱いの枠とする
            else{
                condition.level = 0;
                condition.type = (playerType > 0)? StudyAbroadSpotType.Platinum : StudyAbroadSpotType.Lock;
            }
            conditions.Add(condition);
        }
        // Slots are ordered by type and then by required level before players are placed.
        conditions.Sort((a, b) => CompareByCondition(a, b)) ;

        // 留学枠情報の作成
        int playerNum = 1;
        foreach (StudyAbroadCondition info in conditions){
            StudyAbroadList sList = new StudyAbroadList();
            sList.condition = info;

            // Level and Platinum slots are disabled. An Enable or Lock slot at position n takes
            // players[n-1] when that index exists and is otherwise left empty.
            if(info.type == StudyAbroadSpotType.Level || info.type == StudyAbroadSpotType.Platinum){
                sList.listType = StudyAbroadListType.Disable;
            }
            else if(sa.players.Count >= playerNum){
                sList.playerInfo = sa.players[playerNum-1];
                sList.listType = StudyAbroadListType.Set;
                // The full player data arrives through a callback and is stored on the slot when
                // the response comes back. With several players in the response, the last one is
                // kept.
                ProtocolCommon.GetPlayersList( new List<long>() { sList.playerInfo.playerId },
                response =>{
                    foreach (PlayerInfo p in response.players){
                        sList.player = p;
                    }
                });
            }
            else{
                sList.playerInfo = null;
                sList.listType = StudyAbroadListType.Empty;
            }
            studyAbroadList.Add(sList);
            playerNum++;
        }
    }

    // 留学の設定にそったリストの取得
    public List<int> GetAbloadPlaceParam(AbroadPlaceSpec spec) {
        // Returns four keys: the best batter key, the second-best batter key, the best pitcher key
        // and the second-best pitcher key. Batter keys run from 1 to 6 and pitcher keys from 7 to
        // 12. The spec values are unscaled, with a catcher reaction.
        List<int> ret = new List<int>();
        ret.Add(ParameterMaxScore(GetBatterParamList(spec),1));
        ret.Add(ParameterMaxScore(GetBatterParamList(spec),1,ret[0]));
        ret.Add(ParameterMaxScore(GetPicherParamList(spec),2));
        ret.Add(ParameterMaxScore(GetPicherParamList(spec),2,ret[2]));
        return ret;
    }

    // パラメータの最大値を計測
    public int ParameterMaxScore(List<double> paramList,int batter,int ignore = -1) {
        double max = 0;
        int masterKey = 0;
        // Pitcher keys are shifted down by 6 so they compare with index + 1. The default of -1
        // becomes -7 and never matches.
        if(batter != 1) ignore -= 6;
        foreach(var x in paramList.Select((x, i) => new {x,i})){
            // The strict comparison keeps the earliest of equal values. When no value is above 0,
            // the first key (1 or 7) is returned. Example: pitcher values [3, 5, 4, ...] with
            // ignore 8 skip index 1 and return 3 + 6 = 9.
            if(max < x.x && !(ignore == x.i+1) ) {
                max = x.x;
                masterKey = x.i;
            }
        }
        masterKey += 1;
        if(batter != 1) masterKey += 6;
        return masterKey;
    }

    public List<PlayerInfo> BackupBatter { get; private set; }

    public void SetBackupBatter(List<PlayerInfo> info = null) {
        BackupBatter = info;
        // The selected player is switched to the object with the same id in the new list. That
        // player must be in the list, because First throws when nothing matches.
        if(info != null && selectPlayer != null && selectPlayer.type != 2 ){
            selectPlayer = BackupBatter.Where( p => p.playerId == selectPlayer.playerId ).First();
        }
    }

    public List<PlayerInfo> BackupPitcher { get; private set; }

    public void SetBackupPitcher(List<PlayerInfo> info = null) {
        BackupPitcher = info;
        // Same swap as for batters, applied to any selected player whose type is not 1.
        if(info != null && selectPlayer != null && selectPlayer.type != 1 ){
            selectPlayer = BackupPitcher.Where( p => p.playerId == selectPlayer.playerId ).First();
        }
    }

    // 選手本人の能力値をスペック表から引いてリストに格納するメソッド
    public List<double> GetBatterParamList(AbroadPlaceSpec spec , double cost = 1 ,double age = 1 ,int position = 4){
        double rightBattingAverage = spec.RightHitLv * cost * age;
        double leftBattingAverage = spec.LeftHitLv * cost * age;
        double longBall = spec.LongHitLv * cost * age;
        // 走力と走塁の平均
        double speed = spec.RunningLv * cost * age;
        double technique = spec.RunTechnologyLv * cost * age;
        double bunt = spec.BuntLv * cost * age;
        double defense = spec.CatchLv * cost * age;
        double shoulder = spec.ShoulderLv * cost * age;
        double pitching = spec.PitchingLv * cost * age;
        double leading = spec.CatcherLeadLv * cost * age;
        double morale = spec.FielderEmotionalStrengthLv * cost * age;
        // ポジションによって反応を出し分け
        double reaction = GetReactionLv(spec,position) * cost * age;

        List<double> param = new List<double>();
        // The six values are: the hit average, long hit, the average of speed and technique, bunt,
        // the defense average and morale.
        param.Add( (rightBattingAverage + leftBattingAverage) / 2);
        param.Add(longBall);
        param.Add((speed + technique) / 2);
        param.Add(bunt);
        // Position 4 also averages in the catcher lead value, over five values. Other positions
        // average four values.
        if (position == 4) 
            param.Add((defense + shoulder + pitching + leading + reaction) / 5);
        else 
            param.Add((defense + shoulder + pitching + reaction) / 4);
        param.Add(morale);
        
        return param;
    }

    /// <summary>
    /// Positions 4 to 9 choose a reaction column. Any other position gives 0, which lowers the
    /// defense average.
    /// </summary>
    double GetReactionLv(AbroadPlaceSpec spec,int position) {
        var ret = 0d;
        if(position == 4) {
            ret = spec.CatcherReactionLv;
        }else if(position == 5) {
            ret = spec.FirstReactionLv;
        }else if(position == 6) {
            ret = spec.SecondReactionLv;
        }else if(position == 7) {
            ret = spec.ThirdReactionLv;
        }else if(position == 8) {
            ret = spec.ShortstopReactionLv;
        }else if(position == 9) {
            ret = spec.OutfieldReactionLv;
        }
        return ret;
    }

    public List<double> GetPicherParamList(AbroadPlaceSpec spec ,double cost = 1 ,double age = 1 ){
        double ballSpeed = spec.BallSpeedLv * cost * age;
        double ballPower = spec.PowerLv * cost * age;
        double concentration = spec.ControlLv * cost * age;
        // The breaking-ball value is the highest of the ten pitch variety levels.
        double change = GetPitchesVarietyMaxLv(spec) * cost * age;
        double stamina = spec.PhysicalStrengthLv * cost * age;
        double pitchingMorbo = spec.PitcherEmotionalStrengthLv * cost * age;
        
        List<double> param = new List<double>();
        param.Add(ballSpeed);
        param.Add(ballPower);
        param.Add(concentration);
        param.Add(change);
        param.Add(stamina);
        param.Add(pitchingMorbo);

        return param;
    }

    public double GetPitchesVarietyMaxLv(AbroadPlaceSpec spec) {
        List<int> pLv = new List<int>();
        pLv.Add(spec.PitchesVarietyLv1);
        pLv.Add(spec.PitchesVarietyLv2);
        pLv.Add(spec.PitchesVarietyLv3);
        pLv.Add(spec.PitchesVarietyLv4);
        pLv.Add(spec.PitchesVarietyLv5);
        pLv.Add(spec.PitchesVarietyLv6);
        pLv.Add(spec.PitchesVarietyLv7);
        pLv.Add(spec.PitchesVarietyLv8);
        pLv.Add(spec.PitchesVarietyLv9);
        pLv.Add(spec.PitchesVarietyLv10);

        return pLv.Max();
    }


    /// <summary>
    /// Type ascending, then level ascending. Levels are compared only when the types are equal.
    /// </summary>
    private static int CompareByCondition(StudyAbroadCondition a, StudyAbroadCondition b)
    {
        if (a.type != b.type)
        {
            // Enum values are subtracted, so the sign alone sets the order.
            return (int)a.type - (int)b.type;
        }
        else
        {
            return a.level - b.level;
        }
    }
}
}
