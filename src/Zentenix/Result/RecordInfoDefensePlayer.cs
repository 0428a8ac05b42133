/*
 * Holds one fielder's line built from a DefenseResult. Chances, contribution and fielding rate are
 * derived from the putout, assist, error and inning values when the object is built. RecordInfo
 * later sums these rows and may zero stealhome and prevention on them.
 */
using Zentenix.ProtocolService.Param;
namespace Zentenix.Result
{
	public class RecordInfoDefensePlayer 
	{
        /// <summary>名前</summary>
        private string      name;
        /// <summary>守備位置</summary>
        public int          position;
        /// <summary>イニング数</summary>
        public double       no;
        /// <summary>全打球処理</summary>
        public int          chances;
        /// <summary>刺殺</summary>
        public int          stabbing;
        /// <summary>補殺</summary>
        public int          assist;
        /// <summary>失策</summary>
        public int          blunder;
        /// <summary>併殺</summary>
        public int          doublePlay;
        /// <summary>盗塁刺</summary>
        public int          stealhome;
        /// <summary>盗塁刺</summary>
        public int          prevention;
        /// <summary>貢献度</summary>
        public double       contribution;
        /// <summary>失策率</summary>
        public double       defense;
        /// <summary>打順</summary>
        public int          battingOrder;
        /// <summary>プレイヤーカードID</summary>
        private int         playerCardId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecordInfoDefensePlayer(){}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecordInfoDefensePlayer(DefenseResult dr)
        {
            name            = dr.name;  
            position        = dr.position;  
            no              = dr.no;  
            // Combined from putouts, assists and errors through GetAddtion, then cast to int,
            // which drops any fraction.
            chances         = (int)GameScoreUtility.GetAddtion( new double [] {dr.stabbing, dr.assist, dr.blunder});  
            stabbing        = dr.stabbing;  
            assist          = dr.assist;  
            blunder         = dr.blunder;  
            doublePlay      = dr.doublePlay;  
            stealhome       = dr.stealhome;
            prevention      = dr.prevention;  
            // Contribution and the rate below are computed once, here, from the source values.
            // Later edits to stabbing, assist, blunder or no do not update them.
            contribution    = GameScoreUtility.GetContribution( dr.stabbing, dr.assist, dr.no); 
            defense         = GameScoreUtility.GetGuardRate( dr.stabbing, dr.assist, dr.blunder );
            battingOrder    = dr.battingOrder; 
            playerCardId    = dr.playerCardId; 
        }
        
        /// <summary>
        /// Same lookup as the batting row: a card id of 0 or a missing spec falls back to the
        /// stored name, which is null after the parameterless constructor.
        /// </summary>
        public string GetFullName(bool myself)
        {
            if(playerCardId == 0){
                return name;
            }
            else{
                PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(playerCardId);  
                if(spec != null){
                    return spec.GetFullName(myself);
                }
                else{
                    return name;
                }
            }
        }

        /// <summary>
        /// Allows direct assignment of a DefenseResult; a new object is created on each conversion.
        /// </summary>
        public static implicit operator RecordInfoDefensePlayer(DefenseResult dr)
        {
            return new RecordInfoDefensePlayer(dr);
        }
    }
}
