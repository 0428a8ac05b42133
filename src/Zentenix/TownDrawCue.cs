/*
 * Cue for the TownDraw stream, built from a category and an Id value passed to the base Cue as an
 * int.
 */
namespace Zentenix {
	using UnityEngine;

	public class TownDrawCue : Cue {

		public TownDrawCue( Category category, Id id ) : base( Stream.TownDraw, category, (int)id ) {
		}

		/// <summary>
		/// Casts the stored int back to Id to yield the member name; an int with no matching member
		/// prints as digits.
		/// </summary>
		protected override string idName { get { return ( (Id)this.id ).ToString(); } }

		public enum Id: int {
			StartMoving					= 0,
			StopMoving					= 1,
			RemoveMovingTween			= 2,
			InitalizeCameraZoom			= 3,
			StopMovingImmidiate			= 4,
			ChangeType					= 5,
			SelectedPutPath				= 6,
			SelectedPutPathEnd			= 7,
			CancelPutPath				= 8,
			CancelSelectBuilding		= 9,
			SelectPath					= 10,
			SelectBuilding				= 11,
			SelectBaseballClub			= 12,
			FixInformationIcon			= 13,
			RemoveFacility				= 14,
			UpdateMonument				= 15,
			ChangeActiveCamera			= 16,
			ChangeActiveRoot			= 17,
			FixTrainingCampIcon			= 18,
			OpenFinishedTaskConfPanel	= 19,
			CloseFinishedTaskConfPanel	= 20,
		}
	}
}
