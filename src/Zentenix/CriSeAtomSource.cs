/*
 * Drives an atom source by numeric sound-effect id. Setting seId, or initializing, looks the id up
 * in SeID.CueInfoDict for cueName (empty when the id is absent) and uses the shared sheet name.
 * Play does nothing while effects are muted and otherwise applies the effect volume first.
 */
using UnityEngine;

namespace Zentenix {
	public class CriSeAtomSource : CriAtomSource {

		private int _seId;

		public int seId {
			get { return this._seId; }
			set {
				this._seId = value;
				SeIdtoCue(_seId);
			}
		}
		protected override void InternalInitialize(){
			SeIdtoCue(seId);
			base.InternalInitialize();
		}

		public new void Play(){
			if (SoundVolume.IsMuteSe) {
				return;
			}
			volume =  SoundVolume.Se;
			base.Play();
		}

		private void SeIdtoCue(int id){
			{
				SeID.CueInfo cueInfo;
				cueName = SeID.CueInfoDict.TryGetValue(id, out cueInfo) ? cueInfo.cueName : string.Empty;

				cueSheet = CriSeHandler.cueSheetName;
			}

		}
	}
}
