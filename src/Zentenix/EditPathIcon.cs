/*
 * Shows a start flag icon and an end flag icon over a path being edited. The two serialized
 * objects are mapped by icon type in a dictionary built on Awake, and positioning or toggling an
 * icon goes through that map. After each change, the icons that exist get their sprite depths
 * re-sorted by height.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
	public class EditPathIcon  : MonoBehaviourExtends
	{
		public enum IconType
		{
			StartFlag = 1,
			EndFlag = 2,
		}

		// アイコンのオブジェクト
		public GameObject StartIcon;
		public GameObject EndIcon;

		// アイコンタイプとオブジェクトの対応
		private Dictionary<IconType, GameObject> IconDic;

		public override void Awake()
		{
			base.Awake();

			// AwakeはStartよりも優先
			if(this.IconDic == null)
			{
				Init();
			}
		}

		private void Start()
		{
		}

		public void OnDestroy()
		{
			StartIcon = null;
			EndIcon = null;
			IconDic[IconType.StartFlag]=null;
			IconDic[IconType.EndFlag]=null;
		}

		private void Init()
		{
			// The dictionary holds whatever StartIcon and EndIcon reference when Init runs; the
			// map does not see a later change to those fields.
			this.IconDic = new Dictionary<IconType, GameObject>
			{
				{IconType.StartFlag, this.StartIcon},
				{IconType.EndFlag, this.EndIcon}
			};
		}

		/// <summary>
		/// アイコンの座標をセット
		/// </summary>
		public void SetIconPos(IconType type, Vector3 pos)
		{
			if(!IsExistObject(type))
			{
				return;
			}
			var obj = IconDic[type];
			obj.transform.localPosition = pos;

			NGUITools.SetActive(obj, true);

			// 深度変更
			ChangeDepth();
		}

		/// <summary>
		/// 全てのアイコンの有効状態を変更
		/// </summary>
		public void ChangeActive(bool flg)
		{
			if(this.IconDic == null)
			{
				Init();
			}
			foreach(KeyValuePair<IconType, GameObject> pair in IconDic)
			{
				ChangeActive(pair.Key, flg);
			}

			ChangeDepth();
		}

		/// <summary>
		/// アイコンの有効状態を変更
		/// </summary>
		public void ChangeActive(IconType type, bool flg)
		{
			if(!IsExistObject(type))
			{
				return;
			}
			NGUITools.SetActive(IconDic[type], flg);

			ChangeDepth();
		}

		/// <summary>
		/// アイコンの表示深度を下から順番に変更する
		/// </summary>
		private void ChangeDepth()
		{
			// 配列で並び替えた後、順番にdepthを変更する
			List<GameObject> depthList = new List<GameObject>();
			foreach(IconType key in Enum.GetValues(typeof(IconType)))
			{
				// 存在チェック
				if(!IsExistObject(key))
				{
					continue;
				}
				depthList.Add(IconDic[key]);
			}

			// Higher local y sorts first and gets depth 0, so the lower icon draws in front. At
			// equal y the end flag sorts after the start flag and draws over it. Example: start at
			// y 10 and end at y -5 give start depth 0 and end depth 1.
			depthList.Sort(delegate(GameObject A, GameObject B)
			{
				// ローカル座標のy値が大きいほど深度が小さい
				// ただし、同じ高さならendアイコンを後ろにする
				if(A.transform.localPosition.y < B.transform.localPosition.y)
				{
					return 1;
				}
				else if(A.transform.localPosition.y > B.transform.localPosition.y)
				{
					return -1;
				}
				else if(IconDic[IconType.EndFlag]==A)
				{
					return 1;
				}
				else if(IconDic[IconType.EndFlag]==B)
				{
					return -1;
				}

				return 0;
			});

			// depthの設定
			for(int i=0;i < depthList.Count;++i)
			{
				// An icon without a UISprite keeps its depth but still uses up an index.
				var sprite = depthList[i].GetComponent<UISprite>();
				if(sprite==null)
				{
					continue;
				}
				sprite.depth = i;
			}
		}

		/// <summary>
		/// 指定のスケールにする
		/// </summary>
		public void ChangeScale(Vector3 scale)
		{
			// Only active icons are rescaled; a hidden icon keeps its old scale until this is
			// called again while it is shown.
			if(StartIcon.activeSelf)
			{
				StartIcon.transform.localScale = scale;
			}
			if(EndIcon.activeSelf)
			{
				EndIcon.transform.localScale = scale;
			}
		}

		/// <summary>
		/// 指定したアイコンタイプが管理中かどうか
		/// </summary>
		private bool IsContainsKey(IconType type)
		{
			if(!IconDic.ContainsKey(type))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 指定したアイコンタイプのオブジェクトの存在チェック
		/// </summary>
		private bool IsExistObject(IconType type)
		{
			if(!IsContainsKey(type))
			{
				return false;
			}
			var obj = IconDic[type];
			if(obj==null)
			{
				// 存在しない場合
				return false;
			}
			return true;
		}
	}
}
