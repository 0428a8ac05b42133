/*
 * Turns the model given to SetModelGameObject around the y axis as the user drags; the other input
 * callbacks do nothing.
 */
using UnityEngine;

namespace Zentenix
{
	//	モデルのスワイプ
	public class UniformLogoEditUniformSwipe : MonoBehaviour {

		private GameObject go;

		//	オブジェクトセット
		public void SetModelGameObject( GameObject _go )
		{
			this.go = _go;
		}

		//	押したとき
		private void OnPress( bool isDown ) {}

		//	離したとき
		private void OnClick() {}

		//	スワイプスタート
		private void OnDragStart() {}

		//	スワイプ開始
		private void OnDrag( Vector2 delta )
		{
			//	オブジェクトがなければ帰る
			if( this.go == null )
			{
				return;
			}

			//	回転
			this.go.transform.Rotate( new Vector3( 0, 1f, 0 ), -delta.x );
		}

		//	スワイプ終了
		private void OnDragEnd() {}
	}
}
