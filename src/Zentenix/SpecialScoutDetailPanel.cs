/*
 * Holds the label that LimterPanel fills with the scout detail text.
 */
namespace Zentenix
{
    using UnityEngine;

    public class SpecialScoutDetailPanel : UIElement
    {
		public UILabel Details;
	}
}
