/*
 * Holds one batter's line for the record screen, built from a BlowResult through the constructor
 * or the implicit conversion. RecordInfo sums these rows into its batting total and reads the
 * public counts directly.
 */
using Zentenix.ProtocolService.Param;
namespace Zentenix.Result
{
	public class RecordInfoBattingPlayer 
	{
        /// <summary>守備位置</summary>
        public int          position;
        /// <summary>名前</summary>
        private string      name;
        /// <summary>打席</summary>
        public int          bats;
        /// <summary>得点</summary>
        public int          score;
        /// <summary>安打</summary>
        public int          hit;
        /// <summary>打点</summary>
        public int          rbi;
        /// <summary>四球</summary>
        public int          walk;
        /// <summary>三振</summary>
        public int          strikeout;
        /// <summary>打率</summary>
        public double       batting;
        /// <summary>本塁打</summary>
        public int          homerun;
        /// <summary>盗塁</summary>
        public int          stealhome;
        /// <summary>犠打</summary>
        public int          sacrifice;
        /// <summary>打順</summary>
        public int          battingOrder;
        /// <summary>打数</summary>
        public int          atBats;
        /// <summary>プレイヤーカードID</summary>
        private int         playerCardId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecordInfoBattingPlayer(){}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecordInfoBattingPlayer(BlowResult br)
        {
            position        = br.position;
            name            = br.name;
            bats            = br.bats; 
            score           = br.score; 
            hit             = br.hit; 
            rbi             = br.rbi; 
            walk            = br.walk; 
            strikeout       = br.strikeout; 
            // The average is stored unrounded here, unlike the total in RecordInfo, which is
            // rounded to 4 places.
            batting         = GameScoreUtility.GetDivision (br.hit, br.atBats); 
            homerun         = br.homerun; 
            stealhome       = br.stealhome;
            sacrifice       = br.sacrifice; 
            battingOrder    = br.battingOrder; 
            atBats          = br.atBats; 
            playerCardId    = br.playerCardId;
        }

        
        /// <summary>
        /// A card id of 0 returns the stored name as is. Otherwise the spec's full name is used,
        /// with the stored name as the fallback when no spec is found. Instances made with the
        /// parameterless constructor have neither value set, so they return null.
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
        /// Lets a BlowResult be assigned directly wherever this type is expected; each conversion
        /// allocates a new object.
        /// </summary>
        public static implicit operator RecordInfoBattingPlayer(BlowResult br)
        {
            return new RecordInfoBattingPlayer(br);
        }
    }
}
