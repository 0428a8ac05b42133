/*
 * Describes one server API endpoint per class as a request/response pair. Each class derives from
 * ProtocolServiceBase and supplies three things through its overrides: a relative path under
 * "api/", the Request object to send and the Response object to fill. A caller sets the public
 * fields of `request` first. When a reply arrives, the Response is swapped in through the
 * responseObject setter and read from `response`. Request and Response are [Serializable] nested
 * classes holding only public fields. The only logic in the file is the property overrides and a
 * few status or flag constants that give meaning to int result codes.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using System;

namespace Zentenix.ProtocolService{
    /// <summary>
    /// 配備中止（マッチング詳細：2、マッチング：2）
    /// <para>概要：ファームで年間アクションが終わっていること
    /// ファームで年間アクションを止めている場合は、「この育成計画をキャンセルしますか？」
    /// OKを押すと、年間アクションを一つ前のステップに戻して、配備されていた選手を戻す
    /// 訓練アイテムは、死んでいても消費したものを返却する</para>
    /// </summary>
    public class AbortFanServicePlan : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>計画ライン</summary>
            public long planLineId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>Values of status.</summary>
            public static class Status {
                /// <summary>
                /// Casts the ProtocolStatusCode enum member to int so it can be compared directly
                /// with the int status field. As a const, its value is copied into every caller at
                /// compile time, so a change to the enum needs those callers rebuilt.
                /// </summary>
                public const int OK = (int)ProtocolStatusCode.OK;
            }

            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AbortFanServicePlan/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Returns the same Response instance that the public field holds, not a copy. Before
            // any reply is assigned, it is the empty Response created with the service object, so
            // status is still the int default of 0.
            get { return response; }
            // `as` gives null when value is not this class's own nested Response, so a mismatched
            // or null assignment leaves `response` null instead of throwing. Readers of
            // `response.status` must allow for that.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 育成中止（マッチング詳細：1、マッチング：1）
    /// <para>概要：ファームに出て育成を行っている選手の育成を１日目の状態に戻す
    /// 本計画で通常打撃練習をやっていた場合は、ここで返してもよい。</para>
    /// </summary>
    public class AbortOriginalPlayerDevelopment : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>対象となるファーム選手ID</summary>
            public long originalPlayerId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AbortOriginalPlayerDevelopment/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // This Response defines no Status constants, unlike AbortFanServicePlan, so the bare
            // int status is the whole result the caller gets back.
            get { return response; }
            // Replaces the field wholesale rather than copying values into the existing Response,
            // so any reference taken from `response` before the assignment still points at the
            // old, empty object.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// ファーム特訓中止（マッチング詳細：-、マッチング：-）
    /// <para>概要：ファーム特訓中の訓練者を中止する</para>
    /// </summary>
    public class AbortOriginalPlayerTraining : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>対象となるファーム選手ID</summary>
            public long originalPlayerId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AbortOriginalPlayerTraining/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The Request here has the same single long originalPlayerId as
            // AbortOriginalPlayerDevelopment. Only the url literal tells the two apart, so
            // choosing the wrong class sends the same id to a different endpoint.
            get { return response; }
            // Accepts only AbortOriginalPlayerTraining.Response. A Response object from the
            // similarly shaped development-abort class is a separate type, so the cast would yield
            // null.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 滞在してる支援室配置を解除する
    /// </summary>
    public class AbortUsingSupportRoom : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>支援室のID</summary>
            public long roomId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AbortUsingSupportRoom/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Hands back the live Response, whose single int status reports the outcome for the
            // roomId sent in the request.
            get { return response; }
            // `request` and `response` are created once per service object and nothing here resets
            // `request`. If the object is reused, a later call sends the previous roomId unless
            // the caller overwrites it.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 施設建築コマ数の追加（マッチング詳細：1、マッチング：2）
    /// <para>概要：GDから施設建築コマ数を追加要求があった際に情報を追加する。
    /// ブレイクスルーはType「CM」（小物）を使用する。使用前にGetResourcePlusを実行してあるため何も条件はない</para>
    /// </summary>
    public class AddConstructionTaskFrame : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>追加コマ数</summary>
            public int frameNum;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>通貨情報</summary>
            public PointInfo pointInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AddConstructionTaskFrame/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Besides status, this Response carries pointInfo. A caller refreshing currency
            // display after adding frames reads it from this same instance.
            get { return response; }
            // The setter is the path by which the filled reply reaches `response`. Until it runs,
            // pointInfo holds whatever the parameterless Response construction left there.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// アイテム購入制限リセット回数の追加
    /// </summary>
    public class AddStudyEnableCount : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>購入するプレイヤーID</summary>
            public long playerId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AddStudyEnableCount/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Returns the Response for the playerId sent. status is the only field it carries.
            get { return response; }
            // A null or foreign ProtocolResponse becomes a null `response` through the `as` cast,
            // because no exception is raised here.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// クラブチーム管理人交代（マッチング詳細：-、マッチング：-）
    /// <para>概要：チームの管理責任者を交代する。</para>
    /// </summary>
    public class AppointLeader : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>交代するプレイヤーのID</summary>
            public long player_id;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>強制リーダー交代までに残り時間</summary>
            public int remain_day;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AppointLeader/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Unlike most classes in this file, both payload fields use snake_case (player_id,
            // remain_day). Renaming them to camelCase would change the member names that any
            // name-based serializer reads or writes.
            get { return response; }
            // After assignment, remain_day sits next to status on the new object. Code holding the
            // earlier empty Response will not see it.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// パスワード変更ユーザーをアカウントに紐付ける
    /// </summary>
    public class AssociateAccountToUser : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>パスワード変更ユーザー種別</summary>
            public int type;
            /// <summary>パスワード変更ユーザー識別キー</summary>
            public string key;
            /// <summary>パスワード変更ユーザーごとの結合キー</summary>
            public long customerCode;
            /// <summary>パスワード</summary>
            public string password;
            /// <summary>無条件上書き認証フラグ</summary>
            public int force;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/AssociateAccountToUser/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Returns the Response whose status reports whether the account binding succeeded. The
            // request's key, customerCode, password and force flag stay in `request` after the
            // call because nothing here clears them.
            get { return response; }
            // Only AssociateAccountToUser.Response passes the cast. ClosedAssociateAccountToUser
            // declares an identically shaped but separate Response type, which would turn into
            // null here.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 施設の建築（マッチング詳細：1、マッチング：1 ※ブレイクスルー発動時はマッチング改変あり）
    /// <para>概要：施設を建築し、TownItemに登録する</para>
    /// </summary>
    public class BuildFacility : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>施設ID</summary>
            public int facilityId;
            /// <summary>施設の配置座標（X）</summary>
            public int startX;
            /// <summary>施設の配置座標（Y）</summary>
            public int startY;
            /// <summary>施設の配置向き（0：右 1：左下 2：左 3：右下）</summary>
            public int direction;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>マップアイテムID</summary>
            public long townItemId;
            /// <summary>通貨情報</summary>
            public PointInfo pointInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/BuildFacility/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Gives access to townItemId, the map item id returned for the new facility, together
            // with status and pointInfo. The request's direction field uses the 0 to 3 codes
            // listed on it, so for example 2 means facing left.
            get { return response; }
            // Stores the reply object itself; townItemId and pointInfo are read from whatever
            // instance is assigned here.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 道の建築（マッチング詳細：-、マッチング：1）
    /// <para>概要：道を引き、TownItemに登録する</para>
    /// </summary>
    public class BuildRoad : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>道の開始座標（X）</summary>
            public int startX;
            /// <summary>道の開始座標（Y）</summary>
            public int startY;
            /// <summary>道の終了座標（X）</summary>
            public int endX;
            /// <summary>道の終了座標（Y）</summary>
            public int endY;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>通貨情報</summary>
            public PointInfo pointInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/BuildRoad/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The Response carries status and pointInfo only. No item id comes back for the road,
            // unlike BuildFacility.
            get { return response; }
            // The request's start and end coordinates are four independent ints. Nothing here
            // checks that they form a line or lie in any range before sending.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 施設一括チェック（施設タマゴ対応 60分ルール）（マッチング詳細：1）
    /// <para>概要：TownItemTypeが８（施設タマゴ）のTownItemについて、一括チェックを行う</para>
    /// </summary>
    public class BulkCheckFacilityEvent : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>通貨情報</summary>
            public PointInfo pointInfo;
            /// <summary>TownItemIDのリスト</summary>
            public List<long> checkedTownItemIds;
            /// <summary>取得したスペシャルチケット</summary>
            public int getYp;
            /// <summary>取得したマネスリップ</summary>
            public int getMp;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/BulkCheckFacilityEvent/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The Request has no fields, so each call sends an empty payload and the outcome rests
            // on server state alone. The reply bundles checkedTownItemIds, getYp and getMp with
            // status and pointInfo.
            get { return response; }
            // checkedTownItemIds is a List field on the assigned Response. Whether it is empty or
            // null after a reply depends on what the deserializer produced, since nothing here
            // initialises it.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// ショップアイテム購入（マッチング詳細：1、マッチング：1）
    /// <para>概要：ショップで商品を購入する</para>
    /// </summary>
    public class BuyShopItem : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>ショッププライスID、ショップアイテムIDのいずれか</summary>
            public int shopItemid;
            /// <summary>数</summary>
            public int count;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>通貨情報</summary>
            public PointInfo pointInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/BuyShopItem/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // count is a plain int with no bounds set on the client. Zero, negative or very large
            // values go to the server unchanged.
            get { return response; }
            // Swaps in the purchase reply; pointInfo on it reflects currency after the purchase
            // attempt.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// プラチナ購入
    /// </summary>
    public class BuyShopPlatinum : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>プラチナ購入one情報のTableId</summary>
            public int platinumType;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>URL</summary>
            public string url;
            /// <summary>商品ID</summary>
            public string commondityId;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/BuyShopPlatinum/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // response.url is a data field returned by the server. It is distinct from this
            // class's overridden url property, which is the fixed endpoint path
            // "api/BuyShopPlatinum/".
            get { return response; }
            // `commondityId` is spelled as declared. Name-based mapping of the reply depends on
            // that exact member name, so it must not be silently renamed.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// SC購入リスト一覧
    /// </summary>
    public class BuyShopSCList : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>SC購入one情報のTableId</summary>
            public int scid;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>URL</summary>
            public string url;
            /// <summary>商品ID</summary>
            public string commondityId;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/BuyShopSCList/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Same Response shape as BuyShopPlatinum (status, url, commondityId). Only the request
            // field scid and the endpoint path differ.
            get { return response; }
            // Because BuyShopSCList.Response and BuyShopPlatinum.Response are separate nested
            // types, assigning one to the other's service yields null.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// SC購入
    /// </summary>
    public class BuyShopScPlatinum : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>有効期限</summary>
            public string expireDate;
            /// <summary>加算するSC(個数)</summary>
            public int sc;
            /// <summary>有効期間として必要なのは今日の日付を引いて何日あるか？（1以上保持必要）</summary>
            public int remainingDays;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/BuyShopScPlatinum/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The Request is empty. The reply gives sc as a count to add, expireDate as a string
            // and remainingDays as an int, which its own comment says must stay at 1 or more.
            get { return response; }
            // expireDate arrives as text. Nothing here parses or validates it, so format handling
            // falls to whoever reads this Response.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 施設建築予約（建築コマ数の消費）をキャンセル
    /// <para>概要：施設建築予約をキャンセルし、建築コマ数を元に戻す</para>
    /// </summary>
    public class CancelBuildFacility : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>施設建築タスクID</summary>
            public long taskId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CancelBuildFacility/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Returns the Response for the taskId sent. The reply itself carries no frame count,
            // only status.
            get { return response; }
            // Assignment through `as` keeps the service free of exceptions on a wrong type, at the
            // cost of a null `response`.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// ファンクラブの計画をキャンセルする
    /// </summary>
    public class CancelFanClubPlan : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>フレームID</summary>
            public long frameID;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>Values of status.</summary>
            public static class Status {
                /// <summary>
                /// Pairs with NOT_PLANED below. A status equal to neither constant matches no named
                /// outcome in this class.
                /// </summary>
                public const int OK = (int)ProtocolStatusCode.OK;
                /// <summary>The plan is not (or no longer) planned: the cancel request differs from the server's plans.</summary>
                public const int NOT_PLANED = (int)ProtocolStatusCode.ErrorFanClubCancel;
            }

            /// <summary>ステータス(OK/NG)</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CancelFanClubPlan/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The returned status is meant to be compared with Status.OK or Status.NOT_PLANED.
            // Those values come from ProtocolStatusCode, so their numbers follow that enum.
            get { return response; }
            // frameID in the request is a long with no client-side check. The server's answer,
            // possibly NOT_PLANED, arrives on the object assigned here.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// チームオーナー引退
    /// </summary>
    public class ChangeGuildLeader : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>チームID</summary>
            public long teamId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ChangeGuildLeader/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Returns the Response for the teamId sent. status is its only result field.
            get { return response; }
            // A successful assignment replaces the initial empty Response; a failed cast leaves
            // null.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// ファーム育成中選手徴兵（マッチング詳細：1、マッチング：-）
    /// <para>概要：ファームで育成中の選手を、ドラフト会議対象にする</para>
    /// </summary>
    public class ChangeOriginalPlayerToFreeAgent : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>ファーム選手ID</summary>
            public long originalPlayerId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>
            /// 残りの選手数
            /// <para>※ファームから徴兵することでドラフト対象になった選手の数 ( =ファーム選手の「残りの選手数」は-1する )</para>
            /// </summary>
            public int originalPlayerNum;
            /// <summary>野球魂</summary>
            public int baseballSoul;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ChangeOriginalPlayerToFreeAgent/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Alongside status, the reply gives originalPlayerNum, which its own comment relates
            // to the farm's remaining-player count, and baseballSoul.
            get { return response; }
            // Both originalPlayerNum and baseballSoul are plain ints on the assigned object.
            // Before assignment they read 0 from the default construction.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 施設チェック（施設タマゴ対応 60分ルール）（マッチング詳細：1）
    /// <para>概要：指定した施設について、イベントチェック及び回収を行う</para>
    /// </summary>
    public class CheckFacilityEvent : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>TownItemID</summary>
            public long townItemId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>施設のイベント情報</summary>
            public EventInfo eventInfo;
            /// <summary>通貨情報</summary>
            public PointInfo pointInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CheckFacilityEvent/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // eventInfo and pointInfo come back together with status for the single townItemId
            // sent.
            get { return response; }
            // Only CheckFacilityEvent.Response is accepted. The bulk variant's Response, though it
            // also carries pointInfo, is a different type and would cast to null.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// フォロー中ユーザーの施設に対するイベント回収(NPC用)
    /// <para>概要：指定したフォロー中ユーザー施設イベントを取得し、回収する
    /// 施設のイベントは回収しスタッフを出すイベント（施設チェック時に回収を行うと出るイベント）はスタッフが出る</para>
    /// </summary>
    public class CheckFollowUserFacilityEvent : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>フォロー中ユーザーの施設TownItemID</summary>
            public long townItemId;
            /// <summary>自分の施設のあるプレイヤーのID</summary>
            public long followTownId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>施設のイベント情報</summary>
            public EventInfo eventInfo;
            /// <summary>発生したイベントにより獲得した選手ポイント</summary>
            public int possession;
            /// <summary>発生したイベントにより獲得した招集枠</summary>
            public int invitationCard;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CheckFollowUserFacilityEvent/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The request needs two ids: townItemId for the followed user's facility and
            // followTownId as described on that field. The reply adds possession and
            // invitationCard counts to eventInfo.
            get { return response; }
            // possession and invitationCard default to 0 until a reply object is assigned here, so
            // 0 alone does not show that a reply arrived.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// チームペナント「合同集令」開催状況
    /// </summary>
    public class CheckGuildMemberCampaign : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>所属チームマスタID</summary>
            public long guildId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CheckGuildMemberCampaign/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Returns the Response for the guildId sent. Only status is returned, with no detail
            // about the campaign itself.
            get { return response; }
            // The `as` cast accepts only this class's nested Response.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// イサオパス購入済みかどうか取得
    /// </summary>
    public class CheckZensavikPassportPurchased : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>購入済みかどうか</summary>
            public int purchased;

            /// <summary>一度も購入したことが無いか、有効期限切れ</summary>
            public const int PURCHASED_NG = 0;
            /// <summary>有効な購入状態</summary>
            public const int PURCHASED_OK = 1;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CheckZensavikPassportPurchased/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // purchased is compared with PURCHASED_OK (1) and PURCHASED_NG (0) declared on the
            // Response. A value of, say, 2 would match neither constant.
            get { return response; }
            // The constants are const members of the Response type, not instance data, so they
            // stay readable even when `response` is null after a failed cast.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 選手トレーナー配属判定
    /// </summary>
    public class CheckTrainerExistence : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>判定フラグ（0：なし 1：あり）</summary>
            public int isExistence;
            /// <summary>配属数</summary>
            public int trainerNum;
            /// <summary>最大配属数</summary>
            public int maxTrainerNum;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CheckTrainerExistence/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // isExistence is a 0/1 flag. trainerNum and maxTrainerNum are separate counts, for
            // example 2 of 3. Nothing here ties the flag to trainerNum being above zero.
            get { return response; }
            // All three values arrive together on the assigned object, so they describe the same
            // server snapshot.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// ドリスカ次のゲームへ
    /// </summary>
    public class ChooseDreamScoutGame : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>選択（１：得点 2：ホームラン 3：盗塁）</summary>
            public int choice;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>スカウトした選手</summary>
            public MiniPlayerInfo playerCard;
            /// <summary>現在のコンボ数</summary>
            public int comboCount;
            /// <summary>ミラクル発生 (1:発動 0:通常)</summary>
            public int isMiracle;
            /// <summary>AP消費値</summary>
            public int useAp;
            /// <summary>最終回フラグ</summary>
            public int isLast;
        }
        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ChooseDreamScoutGame/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // choice takes 1, 2 or 3 as listed on the field. The reply's isMiracle and isLast are
            // int flags, with isMiracle 1 meaning triggered, alongside comboCount, useAp and
            // playerCard.
            get { return response; }
            // Each call assigns a fresh Response, so comboCount is the server's current value
            // rather than a total kept on the client.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// パスワード変更ユーザーをアカウントに紐付ける
    /// </summary>
    public class ClosedAssociateAccountToUser : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>パスワード変更ユーザー種別</summary>
            public int type;
            /// <summary>パスワード変更ユーザー識別キー</summary>
            public string key;
            /// <summary>パスワード変更ユーザーごとの結合キー</summary>
            public long customerCode;
            /// <summary>パスワード</summary>
            public string password;
            /// <summary>無条件上書き認証フラグ</summary>
            public int force;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ClosedAssociateAccountToUser/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Fields match AssociateAccountToUser exactly; only the endpoint path
            // "api/ClosedAssociateAccountToUser/" differs. The password likewise stays in
            // `request` after the call.
            get { return response; }
            // The nested types here are separate from AssociateAccountToUser's. Passing that
            // class's Response to this setter gives null even though every field matches.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 返金ページURL取得
    /// </summary>
    public class ClosedGetRefundPageUrl : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>パスワード変更ユーザー種別</summary>
            public int type;
            /// <summary>種別毎の識別キー</summary>
            public string key;
            /// <summary>作成フラグ</summary>
            public int create;
            /// <summary>端末トークン</summary>
            public string deviceToken;
            /// <summary>OS種別</summary>
            public string os;
            /// <summary>端末名</summary>
            public string device;
            /// <summary>Macアドレス</summary>
            public string macAddress;
            /// <summary>ライン</summary>
            public int line;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>返金ページURL</summary>
            public string url;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ClosedGetRefundPageUrl/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // response.url is the refund page address returned by the server, not the endpoint
            // path returned by this class's url property. The request carries device details:
            // deviceToken, os, device, macAddress and line.
            get { return response; }
            // create and line are ints sent as set by the caller. Nothing here checks that they
            // are 0 or 1 or limits their range.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 403 Authentication for Terms of Service failure対応ログインページ認証（Web画面でログイン状態の認証を可能としたもの）
    /// <para>概要：後に特定画面のみWeb対応となった場合を考慮し、本処理専用の処理を作成</para>
    /// </summary>
    public class ClosedGetWebSessionIdWithLogin : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>パスワード変更ユーザー種別</summary>
            public int type;
            /// <summary>パスワード変更ユーザー識別キー</summary>
            public string key;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>セッションID</summary>
            public string sessionId;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ClosedGetWebSessionIdWithLogin/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The reply's sessionId is a string returned for the type and key sent. Only status
            // and sessionId are returned.
            get { return response; }
            // Until a reply is assigned, sessionId on the default Response is the unset string
            // default, so callers should check status before using it.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 施設建築の完了（マッチング詳細：1、マッチング：1）
    /// <para>概要：施設建築タスクを完了する</para>
    /// </summary>
    public class CompleteBuildFacility : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>施設建築タスクID</summary>
            public long taskId;
            /// <summary>行動カウンタ回数(YC受け渡し用)</summary>
            public int yc;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
            /// <summary>通貨情報</summary>
            public PointInfo pointInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/CompleteBuildFacility/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // taskId names the build task to complete. yc passes the action-counter count
            // described on it, and the reply returns updated pointInfo.
            get { return response; }
            // The assigned Response holds pointInfo after completion. The earlier empty instance
            // is dropped.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// CategoryIdチェック
    /// </summary>
    public class ConfirmCategoryId : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>シリアル</summary>
            public string serial;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>カテゴリーID</summary>
            public int categoryId;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ConfirmCategoryId/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Sends the serial string and returns categoryId with status. categoryId reads 0
            // before a reply is assigned.
            get { return response; }
            // The `as` cast keeps the service from throwing on a wrong type, leaving `response`
            // null instead.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 熱闘イベントの確認
    /// </summary>
    public class ConfirmExciteMatchEvent : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>熱闘イベントタスクID</summary>
            public int eventId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>攻撃成功の確率ボーナスリスト</summary>
            public List<ExciteMatchEventChanceBonus> hitChanceBonuses;
            /// <summary>攻撃成功の確率ボーナスの箱リスト</summary>
            public List<ExciteMatchEventChanceBonusBox> getChanceBonusBoxes;
            /// <summary>ボーナスゲージ</summary>
            public int bonusGauge;
            /// <summary>ボーナスゲージ増分</summary>
            public int bonusGaugeIncrement;
            /// <summary>所有数キャラの鍵</summary>
            public int keyNum;
            /// <summary>1キャラゲット必要枚数数</summary>
            public int requireKeyNum;
            /// <summary>1キャラゲット必要SC</summary>
            public int requireSC;
            /// <summary>ボーナスタイム中1:true 0:false</summary>
            public int isBonusTime;
            /// <summary>ボーナスタイム残り時間</summary>
            public int bonusTimeSec;
            /// <summary>ボーナスタイム中攻撃力上昇倍率</summary>
            public double bonusTimeRate;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ConfirmExciteMatchEvent/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The reply bundles two lists (hitChanceBonuses and getChanceBonusBoxes), gauge
            // values, key counts, bonus-time fields and bonusTimeRate as a double. eventId in the
            // request is an int, unlike the long ids used by most other requests here.
            get { return response; }
            // isBonusTime is a 1/0 int, and bonusTimeSec and bonusTimeRate sit beside it on the
            // same assigned object. Readers should check isBonusTime before relying on them.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 施設スタッフ育成確認
    /// <para>概要：決着後の施設スタッフ育成で育成結果により、スタッフランクを１つ上げる</para>
    /// </summary>
    public class ConfirmFacilityStateResut : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>TownItemID</summary>
            public long townItemId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>施設のイベント情報</summary>
            public EventInfo eventInfo;
            /// <summary>施設情報</summary>
            public FacilityInfo facilityInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ConfirmFacilityStateResut/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The class name and the url literal both use the spelling "Resut". The path string is
            // separate from the class name, so renaming the class alone does not change the route
            // called.
            get { return response; }
            // Returns eventInfo and facilityInfo for the townItemId sent.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 建築施設確認
    /// <para>概要：建築確認 建築イベント回収</para>
    /// </summary>
    public class ConfirmNewFacility : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>施設ID</summary>
            public int facilityId;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)※章末参照</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ConfirmNewFacility/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // Sends only facilityId and returns only status, so any facility details must come
            // from another call.
            get { return response; }
            // A wrong-type or null value sets `response` to null through `as`.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// チーム施設確認
    /// <para>概要：決着後のチーム施設で育成結果により、スタッフランクを１つ上げる</para>
    /// </summary>
    public class ConfirmTeamFacilityStateResut : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>TeamFacilityMasterTable.Type</summary>
            public int type;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
            /// <summary>施設のイベント情報</summary>
            public EventInfo eventInfo;
            /// <summary>施設情報</summary>
            public FacilityInfo facilityInfo;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ConfirmTeamFacilityStateResut/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // The request identifies the facility by an int type, matching TownItem-free team
            // facilities, rather than by townItemId as ConfirmFacilityStateResut does. The reply
            // shape is the same.
            get { return response; }
            // Even though its fields match ConfirmFacilityStateResut.Response, this setter only
            // accepts its own nested Response; the other type casts to null.
            set { response = value as Response; }
        }
    }

    /// <summary>
    /// 確認済み設定を取得
    /// </summary>
    public class ConfirmedSettings : ProtocolServiceBase {
        /// <summary>リクエストパラメータ</summary>
        [Serializable]
        public class Request : ProtocolRequest {
            /// <summary>取得するタイプ：1 施設、2 スタッフ、 3 支援室</summary>
            public int readType;
            /// <summary>確認済みのマスタIDの配列　例）[ 200001, 200002, . . . 203119 ]</summary>
            public List<int> readIds;
        }
        /// <summary>レスポンスパラメータ</summary>
        [Serializable]
        public class Response : ProtocolResponse {
            /// <summary>ステータス(OK/NG)</summary>
            public int status;
        }

        /// <summary>リクエストパラメータインスタンス</summary>
        public Request request = new Request();
        /// <summary>レスポンスパラメータインスタンス</summary>
        public Response response = new Response();

        /// <summary>機能名(URL)</summary>
        public override string url { get { return "api/ConfirmedSettings/"; } }
        /// <summary>リクエストパラメータ</summary>
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>レスポンスパラメータ</summary>
        public override ProtocolResponse responseObject {
            // readType selects 1 facility, 2 staff or 3 support room. readIds is a list of master
            // ids, for example [200001, 200002], and the reply returns only status.
            get { return response; }
            // readIds is not initialised in Request, so it stays null unless the caller assigns a
            // list before sending.
            set { response = value as Response; }
        }
    }
}
