/*
 * Re-centers a drum after mouse wheel scrolling stops. Each DrumUpdate call with wheel input
 * resets a countdown and each idle call lowers it; at zero the drum is recentered once, then again
 * half a second later.
 */
using UnityEngine;
using System.Collections;

namespace Zentenix
{
	/// <summary>
	/// WrapContentCenterOn
	/// </summary>
	public class WrapContentCenterOn : MonoBehaviourExtends
	{
		const int ScrollMaxTimer = 3;

		// アイテムをスクロールビュー中央で止めるコンポーネント
		public UICenterOnChild centerOnChild = null;

		// ドラムロールタイマー
		private int scrollTimer = 0;

		/// <summary>
		///  centerOnChildが更新されているか確認する
		/// </summary>
		public void DrumUpdate()
		{
			float scroll = Input.GetAxis( "Mouse ScrollWheel" );
			if( scroll != 0 )
			{
				// With ScrollMaxTimer at 3, recentering happens on the third idle call in a row.
				scrollTimer = ScrollMaxTimer;
			}
			else if( scrollTimer > 0 )
			{
				scrollTimer--;
				if( scrollTimer <= 0 )
				{
					//補正終了
					centerOnChild.Recenter();
					//補正0.5秒後に再度補正
					StartCoroutine( WaitFor( 0.5f,
						() =>
						{
							//補正終了
							centerOnChild.Recenter();
						} ) );
					scrollTimer = 0;
				}
			}
		}

		//Sec秒後に処理を走らせる
		private IEnumerator WaitFor( float time, System.Action act )
		{
			yield return new WaitForSeconds( time );
			//処理呼び出し
			act.Call();
		}
	}
}
