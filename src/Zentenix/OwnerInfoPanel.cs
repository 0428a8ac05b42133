/*
 * Exposes profile, record and hometown panel objects, and sets Basic.AllowInput on start.
 */
using UnityEngine;

namespace Zentenix
{
	public class OwnerInfoPanel : UIElement
	{
		public GameObject ProfilePanel;
		public GameObject RecordPanel;
		public GameObject HometownPanel;

		void Start()
		{
			// 複数エレメントのタッチを可能にする
			Basic.AllowInput = true;
		}

		public void SetParameter()
		{
		}
	}
}
