/*
 * Loads baseball scene data from binary. The path overload reads the whole file into a byte array
 * and passes it to the one-argument byte overload. That overload creates visitor and home team
 * data through BaseballTeamDataProxy.Create and deserializes with a fixed game id and stadium
 * type. The five-argument overload runs the same Deserialize call with values the caller supplies.
 * Decode and IO failures are logged with Debug.LogError and turned into a null return, and
 * LastErrorType keeps the result of the most recent Deserialize call.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// ベースボールシステム/シーンデータ統合マネージャ.
    /// </summary>
    public class BaseballSceneDataUtility
    {
        /// <summary>
        /// 前回のエラーの種類.
        /// </summary>
        public static BaseballSceneDataSerializer.ErrorType LastErrorType
        {
            // Only this class's loaders set this. A file open or read failure happens before
            // Deserialize runs, so in that case it still holds the previous call's result.
            get; private set;
        }

        /// <summary>
        /// シーンデータをJSONファイルに冗長化セーブする.
        /// </summary>
        /// <param name="path">パス名</param>
        /// <param name="data">シーンデータ</param>
        public static void SaveToJsonFile(string path, BaseballSceneRawData data)
        {
        }

        /// <summary>
        /// シーンデータを ScriptableObject に冗長化セーブする.
        /// </summary>
        /// <param name="path">パス名</param>
        /// <param name="data">シーンデータ</param>
        public static void SaveToScriptableObject(string path, BaseballSceneRawData data)
        {
        }

        /// <summary>
        /// ファイルへのセーブ.
        /// </summary>
        /// <param name="path">ファイル名</param>
        /// <param name="data">データ</param>
        public static void SaveToFile(string path, byte[] data)
        {
        }

        /// <summary>
        /// シーンデータをCsvファイルに冗長化セーブする.
        /// </summary>
        /// <param name="path">パス名</param>
        /// <param name="sceneData">シーンデータ</param>
        public static void SaveTeamDataToCSV(string path, BaseballSceneData sceneData)
        {
        }

        /// <summary>
        /// ファイルからシーンデータをロードする.
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ラストピッチのデータ、エラーの場合はnull</returns>
        public static BaseballSceneData LoadFromJsonFile(string path)
        {
            return null;
        }

        /// <summary>
        /// ScriptableObjectファイルからシーンデータをロードする.
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>ラストピッチのデータ、エラーの場合はnull</returns>
        public static BaseballSceneData LoadFromScriptableObject(string path)
        {
            return null;
        }

        /// <summary>
        /// バイナリからシーンデータをロードする.
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>シーンデータ、エラーの場合はnull</returns>
        public static BaseballSceneData LoadFromBinary(string path)
        {
            // Only errors from opening or reading the file reach this catch, because the nested
            // byte overload catches its own exceptions.
            try
            {
                // FileMode.Open throws when the file does not exist, and the catch below turns
                // that into a null result.
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // The buffer is sized to the full file length so the whole file is passed on
                    // as one block.
                    byte[] src = new byte[(int)fs.Length];
                    fs.Read(src, 0, src.Length);
                    fs.Close();
                    // On a decode failure this call logs and returns null itself, so that null is
                    // passed straight back to the caller.
                    return BaseballSceneDataUtility.LoadFromBinary(src);
                }
            }
            catch (System.Exception e)
            {
                // Only the message is logged here, while the byte overloads log the whole
                // exception.
                Debug.LogError(e.Message);
            }
            return null;
        }

        /// <summary>
        /// バイナリからシーンデータをロードする.
        /// </summary>
        /// <param name="data">バイナリデータ</param>
        /// <returns>シーンデータ、エラーの場合はnull</returns>
        public static BaseballSceneData LoadFromBinary(byte[] data)
        {
            try
            {
                // Fresh team data is created for each side on every call and filled by
                // Deserialize.
                BaseballSceneTeamData visitorTeamData = BaseballTeamDataProxy.Create(ConstBaseballCommon.TeamSide.Visitor);
                BaseballSceneTeamData homeTeamData = BaseballTeamDataProxy.Create(ConstBaseballCommon.TeamSide.Home);

                // Fixed values passed unchanged to Deserialize in place of caller-supplied ones.
                long gameId = 2149548231L;
                int stadiumType = 4;
                BaseballSceneData sceneData = new BaseballSceneData();
                // The result is stored before the check so a caller that gets null can still read
                // why from LastErrorType.
                LastErrorType = sceneData.Deserialize(data, gameId, stadiumType, visitorTeamData, homeTeamData);
                if (LastErrorType != BaseballSceneDataSerializer.ErrorType.Success)
                {
                    // The throw routes the failure into the catch below, which logs it and returns
                    // null, so no exception leaves this method.
                    throw new System.Exception("cannot decode scene data from binary.");
                }

                return sceneData;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            return null;
        }

        /// <summary>
        /// バイナリからシーンデータをロードする.
        /// </summary>
        /// <param name="data">バイナリデータ</param>
        /// <param name="gameId">ゲームID.</param>
        /// <param name="visitorTeamData">ビジター</param>
        /// <param name="homeTeamData">ホーム</param>
        /// <returns>シーンデータ、エラーの場合はnull</returns>
        public static BaseballSceneData LoadFromBinary(byte[] data, long gameId, int stadiumType, BaseballSceneTeamData visitorTeamData, BaseballSceneTeamData homeTeamData)
        {
            try
            {
                var scene = new BaseballSceneData();

                // Same flow as the one-argument overload, but the caller supplies the game id,
                // stadium type and both teams' data.
                LastErrorType = scene.Deserialize(data, gameId, stadiumType, visitorTeamData, homeTeamData);
                if (LastErrorType != BaseballSceneDataSerializer.ErrorType.Success)
                {
                    throw new Exception("cannot decode scene data from binary.");
                }

                return scene;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            return null;
        }
    }
}
