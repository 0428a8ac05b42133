// Stand-in for the CRIWARE ADX2 component CriAtomSource: a MonoBehaviour that plays one cue of a cue
// sheet through a CriAtomExPlayer; silent (see CriAtom.cs).
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	public string cueName = string.Empty;
	public string cueSheet = string.Empty;
	public float volume = 1.0f;

	protected CriAtomExPlayer player;

	protected virtual void Awake()
	{
		InternalInitialize();
	}

	protected virtual void InternalInitialize()
	{
		if (player == null)
		{
			player = new CriAtomExPlayer();
		}
	}

	public CriAtomExPlayback Play()
	{
		InternalInitialize();
		player.SetCue(CriAtom.GetAcb(cueSheet), cueName);
		player.SetVolume(volume);
		return player.Start();
	}
}
