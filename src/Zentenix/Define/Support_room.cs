namespace Zentenix.Define {
    /// <summary>サポートマスター.</summary>
    public class Support_room {
        /// <summary>ルームタイプ.</summary>
        public enum RoomType {
            /// <summary>ミーディングルーム.</summary>
            MeetingRoom,
            /// <summary>浴場.</summary>
            Bath,
            /// <summary>リラクゼーションルーム.</summary>
            RelaxationRoom,
            /// <summary>マッサージルーム.</summary>
            MassageRoom,
            /// <summary>シアタールーム.</summary>
            TheaterRoom,
            /// <summary>バーラウンジ.</summary>
            BarLounge,
            /// <summary>プール.</summary>
            Pool,
            /// <summary>サウナルーム.</summary>
            SaunaRoom
        };

        /// <summary>ルームカテゴリ.</summary>
        public enum RoomCategory {
            /// <summary>ノーマル.</summary>
            Normal,
            /// <summary>VIPルーム.</summary>
            VipRoom,
        };
    }
}
