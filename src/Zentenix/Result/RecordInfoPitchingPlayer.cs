/*
 * Holds one pitcher's line built from a PitcherResult, with the earned-run rate derived at
 * construction from earned runs and innings pitched. RecordInfo sums these rows, keeping
 * pitchingtime in innings-and-thirds notation, and caps each row's defense value during that pass.
 */
using Zentenix.ProtocolService.Param;
namespace Zentenix.Result
{
	public class RecordInfoPitchingPlayer 
	{
        /// <summary>名前</summary>
        private string      name;
        /// <summary>試合結果</summary>
        public int          result;
        /// <summary>投球回</summary>
        public double       pitchingtime;
        /// <summary>被安打</summary>
        public int          hitsAllowed;
        /// <summary>失点</summary>
        public int          lost;
        /// <summary>自責点</summary>
        public int          earned;
        /// <summary>四死球</summary>
        public int          fourballs;
        /// <summary>奪三振</summary>
        public int          strikeout;
        /// <summary>被本塁打</summary>
        public int          homerunsAllowed ;
        /// <summary>防御率</summary>
        public double       defense;
        /// <summary>投球数</summary>
        public int          pitchesnum;
        /// <summary>打者数</summary>
        public int          bats;
        /// <summary>投球順</summary>
        public int          pitchingOrder;
        /// <summary>プレイヤーカードID</summary>
        private int         playerCardId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecordInfoPitchingPlayer(){}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RecordInfoPitchingPlayer(PitcherResult pr)
        {
            name                = pr.name;
            result              = pr.result;
            // Copied as given, in innings-and-thirds notation; for example, 5.2 means five innings
            // and two outs.
            pitchingtime        = pr.pitchingtime;
            hitsAllowed         = pr.hitsAllowed; 
            lost                = pr.lost;
            earned              = pr.earned; 
            fourballs           = pr.fourballs; 
            strikeout           = pr.strikeout;
            homerunsAllowed     = pr.homerunsAllowed; 
            // Not rounded or capped here. RecordInfo later sets it to 99.99 if it is infinite or
            // at least 99.99, and to 0.0 if it is NaN.
            defense             = GameScoreUtility.GetDefenseRate (pr.earned, pr.pitchingtime);  
            pitchesnum          = pr.pitchesnum; 
            bats                = pr.bats; 
            pitchingOrder       = pr.pitchingOrder; 
            playerCardId        = pr.playerCardId;
        }
        /// <summary>
        /// Returns the stored name for a card id of 0 or when no spec is found, and otherwise the
        /// spec's full name. It returns null for instances from the parameterless constructor.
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
        /// Implicit conversion so a PitcherResult can be assigned directly; each use builds a new
        /// object.
        /// </summary>
        public static implicit operator RecordInfoPitchingPlayer(PitcherResult pr)
        {
            return new RecordInfoPitchingPlayer(pr);
        }
    }
}
