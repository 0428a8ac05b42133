/*
 * Fills the attached popup list with the simple names of every exported type whose full name
 * contains ProtocolService and whose direct base class is ProtocolServiceBase, then selects the
 * first name.
 */
using System.Reflection;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class ApiList : MonoBehaviour{
		private UIPopupList popup;

		void Start () {
			popup = GetComponent<UIPopupList>();
			popup.items.Clear();
			foreach (Assembly asm in System.AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (var type in asm.GetExportedTypes()) {
					if( type.FullName.IndexOf ("ProtocolService") < 0 ){
						continue;
					}
					if(type.BaseType == typeof(ProtocolServiceBase)){
						popup.items.Add (type.Name);
					}
				}
			}
			popup.value = popup.items[0];
		}
	}

	
}
