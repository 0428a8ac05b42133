/*
 * Pairs a list index with a debuted player record and formats its active term and its season for
 * display. Both return an empty string while the record is null.
 */
namespace Zentenix
{
	[System.Serializable]
	public class OldPlayerListDrawerData
	{
		public int index;
		public Zentenix.ProtocolService.Param.DebutedOriginalPlayerInfo ropInfo;
		
		public string GetTermString ()
		{
			if(ropInfo == null){
				return string.Empty;
			}
			
			return ropInfo.activateStartAt+"～"+ropInfo.activateEndAt;
		}
		
		public string GetSeasonString ()
		{
			if(ropInfo == null){
				return string.Empty;
			}
			
			return ropInfo.record.game+"シーズン";
		}
	}
}
