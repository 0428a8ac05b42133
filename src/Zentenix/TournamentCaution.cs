/*
 * A UIElement subclass whose only members are empty Start and Update methods.
 */
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	public  class  TournamentCaution : UIElement
	{
		private void Start ()
		{
		}
		
		private  void Update ()
		{
		}
	}
}
