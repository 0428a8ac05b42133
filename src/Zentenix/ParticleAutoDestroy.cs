using System;
using UnityEngine;

namespace Zentenix
{
	public class ParticleAutoDestroy : MonoBehaviour
	{
		private ParticleSystem particle;
		
		// Use this for initialization
		void Start ()
		{
			this.particle = GetComponent<ParticleSystem> ();
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Removes the object once the particle system has stopped playing.
			if(particle != null && particle.isPlaying == false)	//Parycle終了してたら
				UnityEngine.Object.Destroy(gameObject);		//自分を消去
		}
	}
}
