/*
 * A drag-and-drop item that carries a type, an ID and a slot position. It reports drag start and
 * end through callbacks and lets OnDropAction decide whether a drop is accepted. A refused drop,
 * or a release over no surface, tweens the item back: to local zero, or to (0, positionY) for a
 * TrainingItem. SwapPlace exchanges two items' parents and tweens both to local zero.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class UITeamOrganizationDragDropItem : UIDragDropItem
	{
		private static bool isDebug = false;
		public const float ReturnAnimationDuration = 0.1f;
	    public enum ItemType
	    {
            None,
            MiniCardFirstTeam,  //整列されているチーム内のミニカード
            MiniCardList,       //一覧のミニカード
            DefensePosition,    //守備位置情報
            TrainingItem,       //積み込みアイテム
        }

	    public ItemType Type;
	    public long Id; //Entityのインスタンス化時のHashKey
	    /// <summary>
	    /// In the code shown here, read only on release, as the return Y position for a
	    /// TrainingItem.
	    /// </summary>
	    public int positionY; //Teamの場合、チームを整列させているときに利用する

        // ドロップ時コールバック
	    public Func<GameObject, GameObject, bool> OnDropAction;

        /// <summary>
        /// ドラッグ開始時
        /// ・引数には、自身のGameObjectが入ってくる　
        /// </summary>
        public Action<GameObject> OnDragStartAction;

        /// <summary>
        /// ドラッグ終了時
        /// ・引数には、自身のGameObjectが入ってくる　
        /// </summary>
	    public Action<GameObject> OnDragEndAction;

        // 任意のデータを保持できる様にしている　（主にピープル表示）
	    public object data;

	    public void SetId(ItemType type, long id)
        {
            Type = type;
            Id = id;
        }

        public void SetPosition(ItemType type, int position, long id)
        {
            Type = type;
            positionY = position;
            Id = id;
        }

        protected override void OnDragDropStart()
        {
			base.OnDragDropStart();

            if (isDebug)
            {
            }

            // ドラッグ開始時のイベント発火
            if (OnDragStartAction != null)
            {
                OnDragStartAction(gameObject);
            }
        }

        /// <summary>
        /// Ondragで呼ばれている
        /// </summary>
        /// <param name="delta"></param>
		protected override void OnDragDropMove(Vector2 delta)
		{
			base.OnDragDropMove(delta);

		    if (isDebug)
		    {
		        
		    }
		}

        protected override void OnDragDropRelease(GameObject surface)
        {
            base.OnDragDropRelease(surface);

            if (isDebug)
            {
            }

            // ドラッグ終了時のイベント発火
            if (OnDragEndAction != null)
            {
                OnDragEndAction(gameObject);
            }

            // イベント発火時に当たった場合にはコールバックに通知する
            // boolの返却を可能としているので柔軟に定位置戻しなども記述可能
            bool ret = false;
            // With no surface under the pointer the drop callback is skipped and ret stays false,
            // so the item returns to its place.
            if (OnDropAction != null && surface != null)
            {
                ret = OnDropAction(surface, gameObject);
            }

            if (!ret)
            {
                var pos = Vector3.zero;
                // Every other type returns to local zero under its current parent.
                if (Type == ItemType.TrainingItem)
                {
                    //　アイテムの積み込みで、空の枠に積み込まない場合。枠の位置に戻す
                    pos = new Vector3(0f, positionY, 0f);
                }

                // アイテム移動中のドラッグ時に定位置に戻っているので、数値を０秒にはしないでください
                TweenPosition.Begin(gameObject, ReturnAnimationDuration, pos);
            }
        }

	    // 場所のスワップ　スライドカードなど
        public static void SwapPlace(GameObject obj1,GameObject obj2)
	    {
	        // The parent is held in temp so the two objects exchange parents. After the swap each
	        // one slides to its new parent's origin over ReturnAnimationDuration.
	        var temp = obj2.transform.parent;
            obj2.transform.parent = obj1.transform.parent;
            obj1.transform.parent = temp;
            
	        TweenPosition.Begin(obj1, ReturnAnimationDuration, Vector3.zero);
            TweenPosition.Begin(obj2, ReturnAnimationDuration, Vector3.zero);
	    }
    }
}
