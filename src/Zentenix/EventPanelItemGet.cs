/*
 * Builds a vertical list of reward rows inside a scroll view. Action clears old rows, then passes
 * either a plain item list or the item list of an acquisition response to SetupList. SetupList
 * creates one prefab instance per item, stacks them downward by the prefab's collider height and
 * pins each row's position tweens to its final y. It then refreshes the scroll view so the new
 * content is measured.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class EventPanelItemGet : EventPanel
	{
		public UIScrollView ScrollView;
		public GameObject ItemValuePrefab;

		const float defaultY = 182;

		void OnDestroy ( )
		{
			ItemValuePrefab = null;
		}

		public override void Action ( object obj )
		{
			base.Action ( obj );
			
			UnityExtention.DestroyChildren ( ScrollView.gameObject );
			if ( obj == null )
			{
				return;
			}

			if ( obj is List<Param.ItemList> )
			{
				SetupList ( obj as List<Param.ItemList> );
			}
			else if ( obj is GetItemAcquisitionInfo.Response )
			{
				GetItemAcquisitionInfo.Response res = obj as GetItemAcquisitionInfo.Response;
				SetupList ( res.itemLists );
			}
		}

		void SetupList ( List<Param.ItemList> itemList )
		{
			SetupList ( itemList, ( go, item ) =>
			{
				var v = go.GetComponent<ItemGetValue> ( );
				// Unity's object-to-bool conversion is false when the component is missing, so
				// such a row reports failure.
				if ( v == false )
				{
					return false;
				}
				v.SetValue ( item );
				return true;
			} );
		}

		void SetupList<T> ( List<T> itemList, Func<GameObject, T, bool> updateAction )
		{
			int useCount = 0;
			foreach ( T item in itemList )
			{

				var addObj = NGUITools.AddChild ( ScrollView.gameObject, ItemValuePrefab );
				// Only rows that set up successfully advance the offset: with a collider height of
				// 60, the third good row sits at 182 - 120 = 62. A failed row stays in the view,
				// and the next row is placed at the same y.
				int height = ( int ) ( ItemValuePrefab.GetComponent<BoxCollider> ( ).size.y * useCount );
				addObj.transform.localPosition = new Vector3 ( 0, defaultY - height );
				SetTween ( addObj );
				if ( updateAction.Call ( addObj, item ) )
				{
					useCount++;
				}
			}
			ScrollView.UpdateScrollbars ( );
			ScrollView.ResetPosition ( );
		}

		/// <summary>
		/// Sets each TweenPosition's from and to y to the row's current y, so tweens change only x
		/// and keep the stacked layout.
		/// </summary>
		void SetTween ( GameObject go )
		{
			var tplist = go.GetComponents<TweenPosition> ( );
			foreach ( TweenPosition tp in tplist )
			{
				tp.from.y = go.transform.localPosition.y;
				tp.to.y = go.transform.localPosition.y;
			}
		}
	}
}
