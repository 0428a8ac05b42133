/*
 * Holds one form row: ItemName and ItemValue pass straight through to the label and input widgets,
 * while ItemNameType and ItemType are plain stored values the widgets never see.
 */
using UnityEngine;

namespace Zentenix{
	public class InputItem : MonoBehaviour {

		public UILabel label;
		public UIInput input;

		System.Type item_type;
		private string itemName;

		void Start () {

		}

		void Update () {
		}

		/// <summary>
		/// Keeps the bare field name used for reflection lookups, apart from the displayed label
		/// text.
		/// </summary>
		public string ItemNameType{
			get{
				return itemName;
			}
			set{
				itemName = value;
			}
		}

		public string ItemName{
			get{
				return label.text;
			}
			set{
				label.text = value;
			}
		}

		public string ItemValue{
			get{
				return input.value;
			}
			set{
				input.value = value;
			}
		}

		public System.Type ItemType{
			get{
				return item_type;
			}
			set{
				item_type = value;
			}
		}

		public void OnSubmit(){
			
		}
		
	}
	
}
