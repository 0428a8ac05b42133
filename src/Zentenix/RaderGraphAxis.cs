using UnityEngine;

namespace Zentenix
{
		/// <summary>
		/// レーダーグラフの任意の軸情報
		/// </summary>
		public class RaderGraphAxis : MonoBehaviourExtends
		{
				public Transform marker;       //変形マーカー軸の先端の丸
				public Transform top;          //軸の先端にある丸

				private TweenValue tween;  //変形マーカー変形用

				void Start()
				{

				}

				void Update()
				{

				}

				/// <summary>
				/// マーカーの値設定
				/// </summary>
				/// <param name="min">最初の値</param>
				/// <param name="max">最終の値</param>
				/// <param name="time">変化時間</param>
				public void SetValue(float min, float max, float time)
				{
						// Restarts the tween on this object every time; GetValue needs SetValue to
						// have run at least once.
						this.tween = TweenValue.Begin(this.gameObject, min, max, time);
				}

				/// <summary>
				/// 現在の値を取得
				/// </summary>
				/// <returns>値</returns>
				public float GetValue()
				{
						return this.tween.value;
				}
		}
}
