/*
 * On click, takes the link text under the last touch position from the label, passes it to
 * returnAction if one is set, and opens an owner information scene using that text parsed as a
 * long id. A static IsWaiting flag, shared by all instances, drops clicks while that scene is
 * loading. Start and OnDestroy clear the flag.
 */
using System.Collections.Generic;

using System.Collections;

using System;

using UnityEngine;

namespace Zentenix
{
	public class UILinkLabel : MonoBehaviourExtends {

		public UILabel lbl;

		public Action<string> returnAction;

		private static bool IsWaiting = false;

		void OnDestroy()
		{
			IsWaiting = false;
		}
		
		void Start()
		{
			IsWaiting = false;
		}

		void OnClick()
		{
			if(IsWaiting) { return; }
			
			if (lbl != null)
			{
				string url = lbl.GetUrlAtPosition(UICamera.lastWorldPosition);
			
				if (!string.IsNullOrEmpty(url))
				{
					if(returnAction != null)
					{
						returnAction(url);
					}
					
					StartCoroutine (LinkClick(url));	
				}
			}
		}


		IEnumerator LinkClick( string url )
		{
			IsWaiting = true;

			yield return SceneManager.AddScene ( ScenePattern.OwnerInformationTeamOther, long.Parse( url ) );
			
			// 重複防止
			IsWaiting = false;
		}

	}

}
