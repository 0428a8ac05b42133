/*
 * Turns spreadsheet text copied as tab-separated values into a deserialized BaseballSceneData, one
 * at-bat for each row whose 打席結果 cell is filled. The text is split into rows of cells, row 1 is
 * read as the header and mapped from column name to index, and each later row either starts a new
 * at-bat or adds runner and throw entries to the one already open. A second pass then walks the
 * at-bats in order. It fills batter outs, strike and ball counts, total bases, runs and the legacy
 * per-runner arrays, and it keeps a running out count that stops count carry-over every three
 * outs. The result goes through BaseballSceneData.Deserialize, and that outcome is reduced to the
 * importer's own error type for getErrorType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// An instance holds the outcome of its most recent import, so getErrorType only reports
    /// Success or Failed after createBaseballSceneDataFromBaseballTSVText has run on that instance.
    /// </summary>
    public class BaseballSceneExcelDataImporter
    {
        /// <summary>
        /// None is the first member and therefore the field's default value, so getErrorType
        /// returns None before any import has run.
        /// </summary>
        public enum ErrorType
        {
            None,
            Success,
            Failed,
        };

        /// <summary>
        /// Replaced on every call to the list-building method, with one entry per stored at-bat
        /// carrying the inning and side values held at the moment that at-bat was stored.
        /// </summary>
        private List<BaseballSceneExcelDataAtBatDataInfo> m_atBatDataInfoList;

        /// <summary>
        /// Set to Success or Failed at the end of each import and never reset between imports.
        /// </summary>
        private ErrorType                           m_importErrorType;
        /// <summary>
        /// Raw result of the last Deserialize call; the import error is derived from it, with every
        /// value other than Success collapsing to Failed.
        /// </summary>
        private BaseballSceneDataSerializer.ErrorType   m_deserializeErrorType;

        public
        BaseballSceneExcelDataImporter()
        {
        }

        public ErrorType
        getErrorType()
        {
            return  m_importErrorType;
        }

        /// <summary>
        /// TSVテキストからBaseballSceneDataインスタンスを直接作る
        /// TSVテキストはgoogleスプレッドシートのデータをコピーしてExcel貼り付けした文字列
        /// </summary>
        /// <returns>変換されたBaseballSceneDataインスタンス</returns>
        /// <param name="tsvText">変換する元となるTSVテキスト</param>
        public BaseballSceneData
        createBaseballSceneDataFromBaseballTSVText(
            string                  tsvText,
            int                     gameId,
            BaseballSceneTeamData   visitorTeamData,
            BaseballSceneTeamData   homeTeamData)
        {
            // The steps must run in this order: the setup pass needs the complete at-bat list,
            // because each at-bat's counts and the running out total depend on the at-bats before
            // it.
            BaseballSceneRawData    sceneRawData = new BaseballSceneRawData();
            sceneRawData.version = 1200;
            //シートデータを作る（ わかりやすくするためにシートデータをテキストから作る ）
            List<List<string>>                      sheetData       = this.createSheetDataFromTSVText(tsvText);
            //シートデータ（ Excel ）からBaseballSceneAtBatRawDataのリストを作る
            List<BaseballSceneAtBatRawData>         atBatRawDataList= this.createBaseballSceneAtBatRawDataListFromBaseballSceneSheetData(sheetData);
            //BaseballSceneAtBatRawDataのリストに演出に必要なターン情報をセットアップする
            this.setupBaseballSceneAtBatRawDataList(atBatRawDataList);
            //BaseballSceneRawDataに反映する
            sceneRawData.atBatData = atBatRawDataList;
            //Excelから演出データ作る
            BaseballSceneData    sceneData = new BaseballSceneData();
            // gameId and both team data objects are passed straight through, and the third
            // argument is fixed at 0.
            m_deserializeErrorType = sceneData.Deserialize( sceneRawData, gameId, 0, visitorTeamData, homeTeamData );
            // Any Deserialize result other than Success, not just one particular failure code, is
            // reported as Failed.
            if ( m_deserializeErrorType == BaseballSceneDataSerializer.ErrorType.Success )
            {
                m_importErrorType = ErrorType.Success;
            }
            else
            {
                m_importErrorType = ErrorType.Failed;
            }
            // The scene data is returned even when deserialization failed, so getErrorType is the
            // way to tell a usable result from a failed one.
            return sceneData;
        }

        /// <summary>
        /// シートデータから打席データを作る
        /// </summary>
        /// <returns>打席データのリスト</returns>
        /// <param name="sheetData">シートデータ</param>
        private List<BaseballSceneAtBatRawData>
        createBaseballSceneAtBatRawDataListFromBaseballSceneSheetData(List<List<string>> sheetData)
        {
            // A new list is assigned rather than the old one cleared, so entries from an earlier
            // import never carry over.
            m_atBatDataInfoList = new List<BaseballSceneExcelDataAtBatDataInfo>();

            // Inning and side start at No1 and None and carry forward from row to row; a row
            // changes them only when its own cell is non-empty.
            ConstBaseballCommon.Inning      currentInning                       = ConstBaseballCommon.Inning.No1;
            ConstBaseballCommon.InningSide  currentInningSide                   = ConstBaseballCommon.InningSide.None;
            List<BaseballSceneAtBatRawData> baseballSceneRawDataAtBatDataList   = new List<BaseballSceneAtBatRawData>();
            //ヘッダー行を検索する
            int             headerRowIndex  = 1;//暫定マジックナンバー
            // Only the row at index 1 is read as the header. Row 0 is skipped entirely, and data
            // rows begin at index 2.
            Dictionary<string, int>     headerInfo = createColumnNameToIndexInfo(sheetData, headerRowIndex);
            int             inningColumnIndex   = getColumnIndexFromHeaderInfo(headerInfo, "イニング");
            int             inningSideColumnIndex   = getColumnIndexFromHeaderInfo(headerInfo, "裏表");
            //親データ
            BaseballSceneAtBatRawData   currentAtBatData        = null;
            BaseballSceneRunnerActionInfoRawData    currentRunnerActionInfoData     = null;

            // Scene ids count the stored at-bats from 0, so each id equals that at-bat's position
            // in the returned list.
            int     currentSceneId      = 0;
            Zentenix.Baseball.ConstBaseballScene.SceneType      currentSceneType = Zentenix.Baseball.ConstBaseballScene.SceneType.None;
            Zentenix.Baseball.ConstBaseballScene.PitBatType     currentPitBatType = Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball;
            // Example: a sheet made of a title row, a header row and five data rows is read as
            // rows 2 to 6.
            for ( int row = headerRowIndex + 1; row < sheetData.Count; row++ )
            {
                var rowData = sheetData[row];
                //イニングテキスト
                {
                    // Every cell is looked up by header name, so column order in the sheet does
                    // not matter, and a column whose header is missing or renamed simply reads as
                    // empty.
                    var inningStr = getColumnString( headerInfo, rowData, "イニング" );
                    if ( inningStr != string.Empty )
                    {
                        int     inning  = -1;
                        // A non-numeric inning cell leaves inning at 0, not the -1 set above,
                        // because TryParse writes 0 on failure; the cast then gives enum value 0.
                        int.TryParse( inningStr, out inning );
                        currentInning   = (ConstBaseballCommon.Inning)inning;
                    }
                }
                //裏表
                {
                    var inningSideStr = getColumnString( headerInfo, rowData, "裏表" );
                    if ( inningSideStr != string.Empty )
                    {
                        // The side must be written as an enum member name or number; any other
                        // text gives None.
                        currentInningSide   = Get<ConstBaseballCommon.InningSide>( inningSideStr, ConstBaseballCommon.InningSide.None );
                    }
                }

                //シーンの種類
                var sceneTypeRowStr     = getColumnString( headerInfo, rowData, "シーンの種類" );
                //スイングの種類
                var swingTypeStr        = getColumnString( headerInfo, rowData, "スイングの種類" );
                //投球結果
                var pitBatResultStr     = getColumnString( headerInfo, rowData, "打席結果" );
                //球種
                var breakingBallTypeStr = getColumnString( headerInfo, rowData, "球種" );
                // Numeric cells that are empty or cannot be parsed become 0 through TryParse.
                // These values reach the at-bat only on a row that starts one.
                var ballSpeedStr        = getColumnString( headerInfo, rowData, "球速" );
                int ballSpeedValue      = 0;
                int.TryParse( ballSpeedStr, out ballSpeedValue );
                int pitchedBallLevel     = 0;
                var pitchedBallLevelStr  = getColumnString( headerInfo, rowData, "レベル" );
                int.TryParse( pitchedBallLevelStr, out pitchedBallLevel );
                //投球コース左右
                var pitchedCourseXStr   = getColumnString( headerInfo, rowData, "投球コース左右" );
                int pitchedCourseXValue = 0;
                int.TryParse( pitchedCourseXStr, out pitchedCourseXValue );
                //投球コース上下
                var pitchedCourseYStr   = getColumnString( headerInfo, rowData, "投球コース上下" );
                int pitchedCourseYValue = 0;
                int.TryParse( pitchedCourseYStr, out pitchedCourseYValue );
                //ストライクカウント
                var strikeCountStr   = getColumnString( headerInfo, rowData, "ストライクカウント" );
                //ボールカウント
                var ballCoutStr      = getColumnString( headerInfo, rowData, "ボールカウント" );
                //打席結果
                var batResultType    = getColumnString( headerInfo, rowData, "打撃結果" );
                //球が飛ぶエリア
                var battedFlyAreaStr          = getColumnString( headerInfo, rowData, "球が飛ぶエリア" );
                //打球の種類
                var battedBallTypeStr          = getColumnString( headerInfo, rowData, "打球の種類" );
                //打球の処理結果
                var  battedBallProceStr          = getColumnString( headerInfo, rowData, "打球の処理結果" );
                //スイングの種類
                var battedSwingTypeStr          = getColumnString( headerInfo, rowData, "スイングの種類" );
                //塁打
                int battedTotalBaseInt          = 0;
                // This sheet value is kept only when the at-bat ends up with no runner entries;
                // otherwise the setup pass overwrites it from the batter's runner entry.
                var battedTotalBase          = getColumnString( headerInfo, rowData, "塁打" );
                int.TryParse( battedTotalBase, out battedTotalBaseInt );
                
                //目標
                var targetBaseP          = getColumnString( headerInfo, rowData, "目標" );
                //送球野手
                var throwPlayerPosIdStr          = getColumnString( headerInfo, rowData, "送球野手" );
                //送球結果
                var throwResultStr          = getColumnString( headerInfo, rowData, "送球結果" );
                //捕球野手
                var catchPlayerPosIdStr          = getColumnString( headerInfo, rowData, "捕球野手" );
                //捕球結果
                var catchResultStr          = getColumnString( headerInfo, rowData, "捕球結果" );
                //送球バックアップ野手
                var throwBackupPlayerPosIdStr          = getColumnString( headerInfo, rowData, "送球バックアップ野手" );
                //現在の塁
                var currentBaseIdStr          = getColumnString( headerInfo, rowData, "現在の塁" );
                //目標の塁
                var targetBaseIdStr          = getColumnString( headerInfo, rowData, "目標の塁" );
                //走者行動
                var runnerActionTypeStr          = getColumnString( headerInfo, rowData, "走者行動" );
                //走者結果
                var runnerResultTypeStr          = getColumnString( headerInfo,   rowData, "走者結果" );
                //走者インデックス
                var rosterTypeStr          = getColumnString( headerInfo, rowData, "走者インデックス" );
                //スライディングタイプ
                var slidingTypeStr          = getColumnString( headerInfo, rowData, "スライディングタイプ" );
                //内野シフト
                var inFielderShiftStr          = getColumnString( headerInfo, rowData, "内野シフト" );
                //外野シフト
                var outFielderShiftStr          = getColumnString( headerInfo, rowData, "外野シフト" );
                //捕球位置X
                var battedBallCatchPosXStr          = getColumnString( headerInfo, rowData, "捕球位置X" );
                //捕球位置Y
                var battedBallCatchPosYStr          = getColumnString( headerInfo, rowData, "捕球位置Y" );


                if ( sceneTypeRowStr != string.Empty )
                {
                    currentSceneType    = Get<Zentenix.Baseball.ConstBaseballScene.SceneType>( sceneTypeRowStr, Zentenix.Baseball.ConstBaseballScene.SceneType.None );
                }

                //１投が記載されていれば親データを作成する
                if ( pitBatResultStr != string.Empty )
                {
                    currentPitBatType   = Get<Zentenix.Baseball.ConstBaseballScene.PitBatType>( pitBatResultStr, Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball );
                }
                // Both values are parsed again from this row's own cells, so an empty シーンの種類 gives
                // None and an empty 打席結果 gives Ball here, whatever earlier rows held.
                var         sceneType   = Get<Zentenix.Baseball.ConstBaseballScene.SceneType>( sceneTypeRowStr, Zentenix.Baseball.ConstBaseballScene.SceneType.None );
                var         pitBatType  = Get<Zentenix.Baseball.ConstBaseballScene.PitBatType>( pitBatResultStr, Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball );
                //演出と投球種類から演出種類を決定する
                BaseballSceneFielderThrowingInfoRawData actionInfoRawData;
                // Only Switch is taken from the sheet as written. Every other scene type, None
                // included, becomes Batted when the pitch result is Batted and Pitbat otherwise.
                // Example: シーンの種類 empty with 打席結果 Batted gives Batted.
                switch ( sceneType )
                {
                    case Zentenix.Baseball.ConstBaseballScene.SceneType.Switch:
                        break;
                    default:
                        sceneType   = pitBatType == Zentenix.Baseball.ConstBaseballScene.PitBatType.Batted ? Zentenix.Baseball.ConstBaseballScene.SceneType.Batted : Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat;
                        break;
                }
                //親データを作成するかを決定する
                if ( pitBatResultStr != string.Empty )
                {
                    //直近のオブジェクトを格納 
                    if ( currentAtBatData != null )
                    {
                        // The open at-bat is stored before the new one replaces it, and the id is
                        // bumped so the next at-bat gets the next index. Example: rows A (with
                        // result), B (runner only), C (with result) give A with id 0 holding B's
                        // entries, then C with id 1.
                        baseballSceneRawDataAtBatDataList.Add( currentAtBatData );
                        m_atBatDataInfoList.Add( new BaseballSceneExcelDataAtBatDataInfo( currentInning, currentInningSide, currentAtBatData ) );
                        currentAtBatData    = null;
                        currentSceneId++;
                    }
                    // A filled 打席結果 cell is the only thing that starts an at-bat. Rows where it is
                    // empty only add runner and throw entries to the at-bat already open, and rows
                    // before the first such row add nothing.
                    currentAtBatData    = new BaseballSceneAtBatRawData();
                    currentAtBatData.sceneId        = currentSceneId;
                    currentAtBatData.sceneType      = sceneType;
                    // Pitch fields come from the at-bat's starting row only; the same cells on the
                    // later rows of that at-bat are ignored.
                    currentAtBatData.swingType      = Get<Zentenix.Baseball.ConstBaseballScene.SwingType>( swingTypeStr, Zentenix.Baseball.ConstBaseballScene.SwingType.None );
                    currentAtBatData.pitBatResult   = pitBatType;
                    currentAtBatData.breakingBallType   = Get<ConstBaseballCommon.BreakingBallType>( breakingBallTypeStr, ConstBaseballCommon.BreakingBallType.None );
                    currentAtBatData.ballSpeed      = ballSpeedValue;
                    currentAtBatData.pitchedBallLevel    = pitchedBallLevel;
                    currentAtBatData.pitchedCourseX = pitchedCourseXValue;
                    currentAtBatData.pitchedCourseY = pitchedCourseYValue;

                    //カウント
                    if ( strikeCountStr != string.Empty )
                    {
                        // An empty count cell becomes -1 so that setupStrikeBallCount fills it in
                        // later. A non-empty cell that cannot be parsed becomes 0 and is kept as
                        // if it were given.
                        int.TryParse( strikeCountStr, out currentAtBatData.strikeCount );
                    }
                    else
                    {
                        currentAtBatData.strikeCount = -1;//２回目以降の設定時に未設定な場合は計算する
                    }
                    if( ballCoutStr != string.Empty )
                    {
                        int.TryParse( ballCoutStr, out currentAtBatData.ballCount );
                    }
                    else
                    {
                        currentAtBatData.ballCount = -1;//２回目以降の設定時に未設定な場合は計算する
                    }
                    // Batted-ball fields are filled only for Batted pitches; for any other result
                    // battedResultInfo keeps whatever the new at-bat object started with.
                    if ( currentAtBatData.pitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.Batted )
                    {
                        currentAtBatData.battedResultInfo.m_battedResultType        = Get<ConstBaseballCommon.BattedResultType>( batResultType, ConstBaseballCommon.BattedResultType.None );
                        currentAtBatData.battedResultInfo.m_battedBallPosId         = Get<ConstBaseballCommon.PosId>( battedFlyAreaStr, ConstBaseballCommon.PosId.None );
                        currentAtBatData.battedResultInfo.m_battedBallType          = Get<ConstBaseballCommon.BattedBallType>( battedBallTypeStr, ConstBaseballCommon.BattedBallType.None );
                        currentAtBatData.battedResultInfo.m_battedTotalBases        = battedTotalBaseInt;
                        currentAtBatData.battedResultInfo.m_battedFieldingResultType = Get<ConstBaseballCommon.BattedFieldingResultType>( battedBallProceStr, ConstBaseballCommon.BattedFieldingResultType.None );
                        currentAtBatData.battedResultInfo.m_battedSwingType          = Get<Zentenix.Baseball.ConstBaseballScene.SwingType>( battedSwingTypeStr, Zentenix.Baseball.ConstBaseballScene.SwingType.None );
                        // float.TryParse uses the current culture and leaves 0 on failure, so an
                        // empty catch position reads as 0.
                        float.TryParse( battedBallCatchPosXStr, out currentAtBatData.battedResultInfo.m_battedBallCatchPosition.x );
                        float.TryParse( battedBallCatchPosYStr, out currentAtBatData.battedResultInfo.m_battedBallCatchPosition.y );
                    }
                    // Shifts are read for every at-bat, Switch included; an empty or unknown name
                    // gives None.
                    currentAtBatData.m_fielderShift.InFielderShift = Get<ConstBaseballCommon.FielderShift>( inFielderShiftStr, ConstBaseballCommon.FielderShift.None );
                    currentAtBatData.m_fielderShift.OutFielderShift = Get<ConstBaseballCommon.FielderShift>( outFielderShiftStr, ConstBaseballCommon.FielderShift.None );
                    // Same rule as the scene-type switch above: every non-Switch at-bat takes its
                    // scene type from the pitch result.
                    if ( currentAtBatData.sceneType != Zentenix.Baseball.ConstBaseballScene.SceneType.Switch )
                    {
                        switch ( currentAtBatData.pitBatResult )
                        {
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.Batted:
                                currentAtBatData.sceneType  = Zentenix.Baseball.ConstBaseballScene.SceneType.Batted;
                                break;
                            default:
                                currentAtBatData.sceneType  = Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat;
                                break;
                        }
                    }
                    
                }

                //打者走者
                if( currentAtBatData != null )
                {
                    // Runner and throw entries are collected only for Batted and Pitbat at-bats. A
                    // Switch at-bat gets neither, and the rows after it add nothing until the next
                    // at-bat starts.
                    switch ( currentAtBatData.sceneType )
                    {
                        case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:
                        case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
                            // A runner entry is made only when 現在の塁 is filled. Later passes read
                            // entry 0 as the batter, so within each at-bat the batter's runner row
                            // must come first.
                            if ( currentBaseIdStr != string.Empty )
                            {
                                currentRunnerActionInfoData    = new BaseballSceneRunnerActionInfoRawData();
                                currentRunnerActionInfoData.m_currentBaseId = Get<ConstBaseballCommon.BaseId>( currentBaseIdStr, ConstBaseballCommon.BaseId.Invalid );
                                currentRunnerActionInfoData.m_targetBaseId  = Get<ConstBaseballCommon.BaseId>( targetBaseIdStr, ConstBaseballCommon.BaseId.Invalid );
                                currentRunnerActionInfoData.m_actionType    = Get<ConstBaseballCommon.RunnerActionType>( runnerActionTypeStr, ConstBaseballCommon.RunnerActionType.None );
                                currentRunnerActionInfoData.m_resultType    = Get<ConstBaseballCommon.RunnerResultType>( runnerResultTypeStr, ConstBaseballCommon.RunnerResultType.None );
                                currentRunnerActionInfoData.m_rosterType    = Get<ConstBaseballCommon.RosterType>( rosterTypeStr, ConstBaseballCommon.RosterType.None );
                                currentRunnerActionInfoData.m_slidingType   = Get<ConstBaseballCommon.SlidingType>( slidingTypeStr, ConstBaseballCommon.SlidingType.None );
                                // Only the advancing actions get the Home rewrite; a Stay or Back
                                // entry keeps Home as its target.
                                switch ( currentRunnerActionInfoData.m_actionType )
                                {
                                    case ConstBaseballCommon.RunnerActionType.Go:
                                    case ConstBaseballCommon.RunnerActionType.Start:
                                    case ConstBaseballCommon.RunnerActionType.Steal:
                                    case ConstBaseballCommon.RunnerActionType.TagUp:
                                        if ( currentRunnerActionInfoData.m_targetBaseId == ConstBaseballCommon.BaseId.Home )
                                        {
                                            // An advance whose target is Home is stored as Num.
                                            // Runs and total bases then treat Num as reaching
                                            // home.
                                            currentRunnerActionInfoData.m_targetBaseId  = ConstBaseballCommon.BaseId.Num;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                // Entries keep their sheet order; setupOldRunnerData and the run
                                // count look only at the first four.
                                currentAtBatData.m_runnerActionInfoList.Add( currentRunnerActionInfoData );
                            }
                            // A throw entry needs only 目標 to be filled; the other throw columns
                            // fall back to None or Invalid when empty. A single row can add both a
                            // runner entry and a throw entry.
                            if ( targetBaseP != string.Empty )
                            {
                                actionInfoRawData    = new BaseballSceneFielderThrowingInfoRawData();
                                actionInfoRawData.m_targetBaseId = Get<ConstBaseballCommon.TargetBaseId>( targetBaseP, ConstBaseballCommon.TargetBaseId.Invalid );
                                actionInfoRawData.m_throwPlayerPosId = Get<ConstBaseballCommon.PosId>( throwPlayerPosIdStr, ConstBaseballCommon.PosId.None );
                                actionInfoRawData.m_throwingResult = Get<ConstBaseballCommon.ThrowingResult>( throwResultStr, ConstBaseballCommon.ThrowingResult.None );
                                actionInfoRawData.m_catchPlayerPosId = Get<ConstBaseballCommon.PosId>( catchPlayerPosIdStr, ConstBaseballCommon.PosId.None );
                                actionInfoRawData.m_catchingResult = Get<ConstBaseballCommon.CatchingResult>( catchResultStr, ConstBaseballCommon.CatchingResult.None );
                                actionInfoRawData.m_backupPlayerPosId = Get<ConstBaseballCommon.PosId>( throwBackupPlayerPosIdStr, ConstBaseballCommon.PosId.None );
                                // When no thrower is given, one is inferred from the at-bat by
                                // getThrowPlayerPosIdFromAtBatRawData.
                                if ( actionInfoRawData.m_throwPlayerPosId == ConstBaseballCommon.PosId.None )
                                {
                                    actionInfoRawData.m_throwPlayerPosId = getThrowPlayerPosIdFromAtBatRawData( currentAtBatData );
                                }
                                currentAtBatData.m_fielderThrowingInfoList.Add( actionInfoRawData );
                            }
                            break;
                        case Zentenix.Baseball.ConstBaseballScene.SceneType.Switch:
                            break;
                    }
                }
            }
            //直近のオブジェクトを格納
            if ( currentAtBatData != null )
            {
                // The last open at-bat has no later result row to store it, so it is stored here;
                // without this step the final at-bat would be dropped.
                baseballSceneRawDataAtBatDataList.Add( currentAtBatData );
                m_atBatDataInfoList.Add( new BaseballSceneExcelDataAtBatDataInfo( currentInning, currentInningSide, currentAtBatData ) );
                currentAtBatData    = null;
                currentSceneId++;
            }
            return  baseballSceneRawDataAtBatDataList;
        }

        //ターン情報を全て作成して打席データにセットアップする
        private int
        setupBaseballSceneAtBatRawDataList(List<BaseballSceneAtBatRawData> atBatRawDataList)
        {
            // At-bats are processed in list order because each one's strike and ball counts may be
            // derived from the one before it.
            ConstBaseballCommon.Inning      currentInning       = ConstBaseballCommon.Inning.No1;
            ConstBaseballCommon.InningSide  currentInningSide   = ConstBaseballCommon.InningSide.Top;
            int                             currentOutCount     = 0;
            var                             runnerBaseIdArray   = new int[4];
            var                             runnerOldBaseIdArray   = new int[4];
            // Holds the previous at-bat within the current half-inning only; null means the next
            // at-bat's counts cannot be carried over.
            BaseballSceneAtBatRawData       prevAtBatRaw        = null;
            for ( int atBatIdx = 0; atBatIdx < atBatRawDataList.Count; atBatIdx++)
            {
                var atBatRawData    = atBatRawDataList[atBatIdx];
                //ヒットを設定する
                switch ( atBatRawData.sceneType )
                {
                    case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
                        break;
                    // isHit is written only for Batted scenes; Pitbat and Switch at-bats leave it
                    // unchanged.
                    case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:
                        if ( atBatRawData.battedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit )
                        {
                            atBatRawData.isHit=true;
                        }
                        else
                        {
                            atBatRawData.isHit=false;
                        }
                        break;
                    default:
                        break;
                }
                //対決で打者に設定した走者アウトを別の場所にコピーする
                setupBatterOutRunnerActionInfo( atBatRawData );
                //カウントを設定する
                setupStrikeBallCount( atBatRawData, prevAtBatRaw );
                //塁打を設定
                if ( atBatRawData.m_runnerActionInfoList.Count > 0 )
                {
                    // Total bases come from entry 0, the batter, and replace the 塁打 cell.
                    // setupBatterOutRunnerActionInfo runs first because it may fill in that entry.
                    // Example: a batter entry of Go to Second with Safe gives 2.
                    atBatRawData.battedResultInfo.m_battedTotalBases    = getTotalBasesFromBatterRunnerActionInfo( atBatRawData.m_runnerActionInfoList[0] );
                }
                //走者インフォから打点を算出
                atBatRawData.run    = getRunsFromRunnerActionInfoList( atBatRawData.m_runnerActionInfoList );
                // Runs batted in, runs allowed and earned runs are all set equal to the run count;
                // nothing here tells them apart.
                atBatRawData.runBattedIn    = atBatRawData.run;
                atBatRawData.runsArrowed    = atBatRawData.run;
                atBatRawData.earnedRun      = atBatRawData.runsArrowed;
                //全プレー種別を設定する
                setupPlusResult(atBatRawData);
                //消えているデータを設定する
                setupOldRunnerData( atBatRawData );

                //打席中アウトを算出
                int outCount        = getOutsInScene( atBatRawData );//打席内アウト数
                //アウトカウントを算出する
                currentOutCount    += outCount;
                //アウトカウントがたまればイニングを進める
                //このデータ駆動は暫定であり、正確ではない可能性がある
                if ( currentOutCount >= 3 )
                {
                    // Only strikeouts and batted outs add to the out count, at most one per
                    // at-bat; runners put out do not count. Example: StrikeOut, batted Out,
                    // StrikeOut add 1, 1, 1, and on the third the side flips from Top to Bottom
                    // and the count resets. Flipping back from Bottom to Top also advances the
                    // inning by one.
                    if ( currentInningSide == ConstBaseballCommon.InningSide.Top )
                    {
                        currentInningSide   = ConstBaseballCommon.InningSide.Bottom;
                    }
                    else
                    {
                        currentInningSide   = ConstBaseballCommon.InningSide.Top;
                        currentInning       = (ConstBaseballCommon.Inning)( (int)currentInning + 1 );
                    }
                    currentOutCount     = 0;
                    // Clearing the previous at-bat keeps the first at-bat of the new half-inning
                    // from inheriting the last count of the old one.
                    prevAtBatRaw        = null;
                }
                else
                {
                    prevAtBatRaw        = atBatRawData;
                }

            }
            // The return value is always 0.
            return  0;
        }
        private ConstBaseballCommon.PosId
        getThrowPlayerPosIdFromAtBatRawData( BaseballSceneAtBatRawData atBatRawData )
        {
            // A Batted at-bat throws from the batted-ball area position (球が飛ぶエリア); every other
            // pitch result throws from the catcher.
            ConstBaseballCommon.PosId   throwPosId  = ConstBaseballCommon.PosId.None;
            var                         pitBatType  = atBatRawData.pitBatResult;
            var                         battedInfo  = atBatRawData.battedResultInfo;
            switch ( pitBatType )
            {
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.Batted:
                    throwPosId  = battedInfo.m_battedBallPosId;
                    break;
                default:
                    throwPosId   = ConstBaseballCommon.PosId.Catcher;
                    break;
            }
            return  throwPosId;
        }
        private static void setupBatterOutRunnerActionInfo( BaseballSceneAtBatRawData atBatRawData )
        {
            var battedInfo = atBatRawData.battedResultInfo;
            // Reads entry 0 as the batter. A Switch at-bat never receives runner entries, so it
            // has no batter entry to adjust.
            if ( atBatRawData.m_runnerActionInfoList.Count == 0 )
            {
                return;
            }
            var batterAction = atBatRawData.m_runnerActionInfoList[0];
            switch ( atBatRawData.sceneType )
            {
                case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:
                    // A batted out whose batter entry has no action is treated as the batter
                    // running to first and being put out. A grounder gives ForceOut and a liner or
                    // fly gives FlyOut; other ball types keep the entry's result unchanged.
                    if( battedInfo.m_battedResultType == ConstBaseballCommon.BattedResultType.Out
                        && batterAction.m_actionType == ConstBaseballCommon.RunnerActionType.None )
                    {
                        batterAction.m_actionType = ConstBaseballCommon.RunnerActionType.Go;
                        batterAction.m_targetBaseId = ConstBaseballCommon.BaseId.First;
                        switch (battedInfo.m_battedBallType)
                        {
                            case ConstBaseballCommon.BattedBallType.Grounder:
                                batterAction.m_resultType = ConstBaseballCommon.RunnerResultType.ForceOut;
                                break;
                            case ConstBaseballCommon.BattedBallType.Liner:
                            case ConstBaseballCommon.BattedBallType.Fly:
                                batterAction.m_resultType = ConstBaseballCommon.RunnerResultType.FlyOut;
                                break;
                        }
                    }
                    break;
                case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
                    switch ( atBatRawData.pitBatResult )
                    {
                        case Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills the per-runner arrays for slots 0 to 3 from the runner entries there are. A
        /// Switch at-bat has none and keeps the arrays' defaults.
        /// </summary>
        private static void setupOldRunnerData( BaseballSceneAtBatRawData atBatRawData )
        {
            //レガシーデータ変換
            for ( int r = 0; r < 4 && r < atBatRawData.m_runnerActionInfoList.Count; r++ )
            {
                // Entry index r is also the slot in the legacy arrays, so slot 0 holds the batter.
                var sceneRunnerInfo = atBatRawData.m_runnerActionInfoList[r];
                switch ( sceneRunnerInfo.m_actionType )
                {
                    // Go and Steal store the target base and Stay and Back store the current base.
                    // Start and TagUp, like any other action, store -1.
                    case ConstBaseballCommon.RunnerActionType.Go:
                    case ConstBaseballCommon.RunnerActionType.Steal:
                        atBatRawData.runnerToGoData[r]      = (int)sceneRunnerInfo.m_targetBaseId;
                        break;
                    case ConstBaseballCommon.RunnerActionType.Stay:
                    case ConstBaseballCommon.RunnerActionType.Back:
                        atBatRawData.runnerToGoData[r]      = (int)sceneRunnerInfo.m_currentBaseId;
                        break;
                    default:
                        atBatRawData.runnerToGoData[r]      = -1;
                        break;
                }
                //スタートをセット
                switch ( sceneRunnerInfo.m_actionType )
                {
                    // The start flag is 1 for Start and Steal and 0 for every other action.
                    case ConstBaseballCommon.RunnerActionType.Start:
                    case ConstBaseballCommon.RunnerActionType.Steal:
                        atBatRawData.runnerStartData[r]      = 1;
                        break;
                    default:
                        atBatRawData.runnerStartData[r]      = 0;
                        break;
                }
                //結果をセット

                switch ( sceneRunnerInfo.m_resultType )
                {
                    // Safe into Num, the stored form of home, becomes Homein; Safe into any other
                    // base becomes Safe.
                    case ConstBaseballCommon.RunnerResultType.Safe:
                        if ( sceneRunnerInfo.m_targetBaseId == ConstBaseballCommon.BaseId.Num )
                        {
                            atBatRawData.runnerResultData[r]    = Zentenix.Baseball.ConstBaseballScene.RunnerResultType.Homein;
                        }
                        else
                        {
                            atBatRawData.runnerResultData[r]    = Zentenix.Baseball.ConstBaseballScene.RunnerResultType.Safe;
                        }
                        break;
                    case ConstBaseballCommon.RunnerResultType.ForceOut:
                        atBatRawData.runnerResultData[r]    = Zentenix.Baseball.ConstBaseballScene.RunnerResultType.Fout;
                        break;
                    case ConstBaseballCommon.RunnerResultType.TouchOut:
                        atBatRawData.runnerResultData[r]    = Zentenix.Baseball.ConstBaseballScene.RunnerResultType.Tout;
                        break;
                    default:
                        atBatRawData.runnerResultData[r]    = Zentenix.Baseball.ConstBaseballScene.RunnerResultType.None;
                        break;
                }
                //打者だけ特別な調整が必要な場合がある
                if ( r == 0 )
                {
                    // The batter's result is overridden: a strikeout, or a batted out on a fly or
                    // liner, is shown as Fout whatever result the sheet gave.
                    switch ( atBatRawData.sceneType )
                    {
                        case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
                            if ( atBatRawData.pitBatResult == Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut )
                            {
                                atBatRawData.runnerResultData[r]    = Zentenix.Baseball.ConstBaseballScene.RunnerResultType.Fout;
                            }
                            break;
                        case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:
                            if( atBatRawData.battedResultInfo.m_battedResultType == ConstBaseballCommon.BattedResultType.Out )
                            {
                                if( atBatRawData.battedResultInfo.m_battedBallType == ConstBaseballCommon.BattedBallType.Fly ||
                                    atBatRawData.battedResultInfo.m_battedBallType == ConstBaseballCommon.BattedBallType.Liner )
                                {
                                    atBatRawData.runnerResultData[r]    = Zentenix.Baseball.ConstBaseballScene.RunnerResultType.Fout;
                                }
                            }
                            break;
                    }
                }
                //スチールは盗塁の結果に反映
                if ( sceneRunnerInfo.m_actionType == ConstBaseballCommon.RunnerActionType.Steal )
                {
                    // For a steal, Safe means Success and TouchOut means Failure; any other
                    // result, and every action that is not a steal, gives None.
                    switch ( sceneRunnerInfo.m_resultType )
                    {
                        case ConstBaseballCommon.RunnerResultType.Safe:
                            atBatRawData.stealResultData[r] = Zentenix.Baseball.ConstBaseballScene.StealResultType.Success;
                            break;
                        case ConstBaseballCommon.RunnerResultType.TouchOut:
                            atBatRawData.stealResultData[r] = Zentenix.Baseball.ConstBaseballScene.StealResultType.Failure;
                            break;
                        default:
                            atBatRawData.stealResultData[r] = Zentenix.Baseball.ConstBaseballScene.StealResultType.None;
                            break;
                    }
                }
                else
                {
                    atBatRawData.stealResultData[r] = Zentenix.Baseball.ConstBaseballScene.StealResultType.None;
                }
            }
        }

        /// <summary>
        /// Counts runs as the entries among the first four whose target is Num and whose result
        /// is Safe, as setupOldRunnerData makes them Homein. A runner sent home and put out does
        /// not count. A Switch at-bat has no entries and no runs.
        /// </summary>
        private static int
        getRunsFromRunnerActionInfoList(List<BaseballSceneRunnerActionInfoRawData>  runnerActionInfoList)
        {
            int runs = 0;
            // Example: entries Go to Num with Safe, Go to Third with Safe and Go to Num with
            // TouchOut give 1 run.
            for ( int r = 0; r < 4 && r < runnerActionInfoList.Count; r++ )
            {
                var runnerInfo = runnerActionInfoList[r];
                switch ( runnerInfo.m_targetBaseId )
                {
                    case ConstBaseballCommon.BaseId.Num:
                        if ( runnerInfo.m_resultType == ConstBaseballCommon.RunnerResultType.Safe )
                        {
                            runs++;
                        }
                        break;
                }
            }
            return  runs;
        }

        private static int
        getTotalBasesFromBatterRunnerActionInfo(BaseballSceneRunnerActionInfoRawData batterRunnerActionInfo)
        {
            int totalBases = 0;
            //結果がセーフの場合だけ適用
            if ( batterRunnerActionInfo.ActionType == ConstBaseballCommon.RunnerActionType.Go && batterRunnerActionInfo.ResultType == ConstBaseballCommon.RunnerResultType.Safe )
            {
                // Only a Go action with a Safe result earns bases, so a batter who is put out or
                // has no action gives 0. Example: Go to Num with Safe gives 4.
                switch ( batterRunnerActionInfo.TargetBaseId )
                {
                    case ConstBaseballCommon.BaseId.First:
                        totalBases  = 1;
                        break;
                    case ConstBaseballCommon.BaseId.Second:
                        totalBases  = 2;
                        break;
                    case ConstBaseballCommon.BaseId.Third:
                        totalBases  = 3;
                        break;
                    case ConstBaseballCommon.BaseId.Num:
                        totalBases  = 4;
                        break;
                }
            }
            return  totalBases;
            
        }
        //プレー結果を設定する
        private static void setupPlusResult(BaseballSceneAtBatRawData atBatRawData)
        {
            ConstBaseballCommon.PlusResult type = ConstBaseballCommon.PlusResult.Not;
            // Only an intentional walk changes the result; every other pitch result, and any value
            // not listed, leaves Not.
            switch ( atBatRawData.pitBatResult )
            {
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.Intentional:
                    type    = ConstBaseballCommon.PlusResult.Intentional;
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.HitByPitch:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.Batted:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.PassedBall:
                    break;
                case Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike:
                    break;
            }
            atBatRawData.pitBatPlusResult   = type;
        }
        //ストライクボールを設定する
        private static void setupStrikeBallCount(BaseballSceneAtBatRawData atBatRawData, BaseballSceneAtBatRawData prevAtBatRawData)
        {
            int top     = 0;
            int btoom   = 0;
            bool setuped  = false;
            // Carry-over applies only when the previous at-bat was a Pitbat Strike or Ball.
            // Example: a previous Strike at 1 strike and 2 balls gives this at-bat 2 strikes and 2
            // balls.
            if ( prevAtBatRawData != null )
            {
                switch ( prevAtBatRawData.sceneType )
                {
                    case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
                        switch ( prevAtBatRawData.pitBatResult )
                        {
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike:
                                top     = prevAtBatRawData.strikeCount + 1;
                                btoom   = prevAtBatRawData.ballCount;
                                setuped = true;
                                break;
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball:
                                top     = prevAtBatRawData.strikeCount;
                                btoom   = prevAtBatRawData.ballCount + 1;
                                setuped = true;
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            //前データがない場合・カウントが有効ではない場合は、自分で計算
            if ( setuped == false )
            {
                // Without carry-over, counts are made up from sceneId. Example with sceneId 7: a
                // Strike or Ball gives 1 strike and 1 ball, a StrikeOut gives 2 and 3, a Walk
                // gives 1 and 3, and a Batted scene gives 1 and 3.
                switch ( atBatRawData.sceneType )
                {
                    case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
                        switch ( atBatRawData.pitBatResult )
                        {
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike:
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball:
                                top     = atBatRawData.sceneId % 2;
                                btoom   = atBatRawData.sceneId % 3;
                                break;
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
                                top     = 2;
                                btoom   = atBatRawData.sceneId % 4;
                                break;
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk:
                            case Zentenix.Baseball.ConstBaseballScene.PitBatType.Intentional:
                                top     = atBatRawData.sceneId % 3;
                                btoom   = 3;
                                break;
                            default:
                                //なんとなく０を返す
                                break;
                        }
                        break;
                    case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:
                        top     = atBatRawData.sceneId % 3;
                        btoom   = atBatRawData.sceneId % 4;
                        break;
                    case Zentenix.Baseball.ConstBaseballScene.SceneType.Switch:
                        top     = 0;
                        btoom   = 0;
                        break;
                    default:
                        break;
                }
            }
            //regist
            if ( atBatRawData.strikeCount < 0 )
            {
                // Only counts left negative are replaced, so values typed in the sheet win. Every
                // path above yields values of at least 0, so both counts are non-negative
                // afterwards and the next at-bat's carry-over never starts from -1.
                atBatRawData.strikeCount    = top;
            }
            if ( atBatRawData.ballCount < 0 )
            {
                atBatRawData.ballCount      = btoom;
            }
        }

        //シーン内のアウトを取得する
        private static int
        getOutsInScene(BaseballSceneAtBatRawData atBatRawData)
        {
            // Returns 0 or 1; Switch scenes and all pitch results other than StrikeOut give no
            // out.
            int outCount = 0;
            switch ( atBatRawData.sceneType )
            {
                case Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat:
                    switch ( atBatRawData.pitBatResult )
                    {
                        case Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
                            outCount++;
                            break;
                    }
                    break;
                case Zentenix.Baseball.ConstBaseballScene.SceneType.Batted:
                    if ( atBatRawData.battedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Out )
                    {
                        outCount++;
                    }
                    break;
            }
            return  outCount;
        }

        //汎用関数・・・Excel等から入手したテキストを列挙子に変換する
        private static T
        Get<T>( string str, T defaultType )
        {
            try
            {
                // Null or empty text returns the default without parsing.
                if ( string.IsNullOrEmpty( str ) ) return defaultType;

                // Enum.Parse accepts a case-sensitive member name or a numeric string; anything
                // else throws, and the catch turns that into the default. A number outside the
                // defined members still parses to that value.
                return (T)Enum.Parse( typeof( T ), str );
            }
            catch ( Exception ) { }
            return defaultType;

        }
        //ヘッダー行を検索して名前をキーにしたインデックス番号を返す
        private static Dictionary<string,int>
        createColumnNameToIndexInfo( List<List<string>> sheetData, int headerRowIndex )
        {
            Dictionary<string, int> info = new Dictionary<string,int>();
            // Throws ArgumentOutOfRangeException when the sheet has no row at headerRowIndex, for
            // example when the text has fewer than two lines.
            List<string>    row = sheetData[headerRowIndex];
            for( int column = 0; column < row.Count; column++ )
            {
                // Empty header cells are skipped, so those columns cannot be looked up by any
                // name.
                if ( row[column] != string.Empty )
                {
                    //TSVでは\nを表現できない。セルが多数選択されていると改行が含まれている場合に無理やり削除してくれる動きが入る
                    //これをブロックする
                    string  columnText  = row[column].Replace( "\n" , string.Empty );

                    // On a duplicate name the first column keeps the name, and later ones are only
                    // logged.
                    if ( info.ContainsKey( columnText ) )
                    {
                        Debug.LogError( "ヘッダー行のカラムが重複しています " + columnText );
                    }
                    else
                    {
                        info.Add( columnText, column );
                    }
                }
            }
            return  info;
        }

        private static int
        getColumnIndexFromHeaderInfo(Dictionary<string,int> headerInfo, string columnName)
        {
            // Returns -1 for a column name that is not in the header.
            int columnIndex = -1;
            if ( headerInfo.ContainsKey( columnName ) )
            {
                columnIndex = headerInfo[columnName];
            }
            else
            {
                columnIndex = -1;
            }
            return  columnIndex;
        }

        public static string
        getColumnString( Dictionary<string,int> headerInfo, List<string> rowData, string columnName )
        {
            string      str = string.Empty;
            // A column missing from the header gives an empty string, which callers treat the same
            // as an empty cell.
            int         columnIndex = headerInfo.ContainsKey( columnName ) ? headerInfo[columnName] : -1;
            if ( columnIndex >= 0 )
            {
                // A row with fewer cells than the column index throws ArgumentOutOfRangeException
                // from the list indexer.
                str = rowData[columnIndex];
            }
            return  str;
        }

        //excelTSVからシートデータを作る
        public List<List<string>>
        createSheetDataFromTSVText(string tsv)
        {
            List<List<string>> data = new List<List<string>>();
            //最終行は改行で終わっているはずなので余分なデータが入っているため、１行めかす
            string[] lines = tsv.Split(new char[] {'\n'});
            // The piece after the last newline is always dropped. Example: "a\tb\nc\td\n" splits
            // into three pieces and yields two rows, while text without a trailing newline loses
            // its last line.
            for(int i = 0, j = lines.Length-1; i < j; i++)
            {
                var line = lines[i];
                // Cells are split on tabs only, with no quote handling, so every tab starts a new
                // cell.
                string[] row = line.Split(new char[] {'\t'});
                List<string> rowList = new List<string>();
                for(int k = 0, l = row.Length; k < l; k++)
                {
                    rowList.Add(row[k]);
                }
                data.Add(rowList);
            }
            return  data;
        }
    }
}
