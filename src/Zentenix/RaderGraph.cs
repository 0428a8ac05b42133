/*
 * Draws a filled radar chart as a triangle fan: one center vertex plus one vertex per axis marker.
 * SetData must run first; it creates one child axis object per value, each rotated a further
 * 360/axisNum degrees around z, and adds the mesh components. SetGraphAnimation then tweens each
 * axis from 0 to its value, and Update rebuilds the vertex list from the tweens every frame until
 * all axes arrive or the scheduled callback ends it, calling DrawGraph to refill the mesh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
		[ExecuteInEditMode]
		public class RaderGraph : MonoBehaviourExtends
		{
				private const float Round = 360f;
				/// <summary>
				/// Axis values are percentages: a value equal to MaxPercent puts the marker at the
				/// full axisLength.
				/// </summary>
				private const float MaxPercent = 100f;

				public int axisNum;                                //軸の数
				public float axisLength;                //軸の長さ
				public Material mater;                  //グラフのテクスチャ　UIDefaultAtrasでは奇麗に表示されないので別途用意
				public UIWidget target;                //UIPanelを挿入してUIWidgetとして機能させ表示順序を制御できるようにする
				public float movingTime;                //データ設定時にグラフが変形する時間
				/// <summary>
				/// One target percentage per axis; SetData and SetGraphAnimation ignore calls when
				/// the count differs from axisNum.
				/// </summary>
				public float[] values;                  //各軸に設定する値

				/// <summary>
				/// While true, Update does nothing; SetGraphAnimation clears it, and either the
				/// scheduled callback or the last axis to arrive sets it again.
				/// </summary>
				private bool finished = true;
				/// <summary>
				/// One entry per axis, set to true once that axis's tween equals its target.
				/// </summary>
				private List<bool> flags = new List<bool>();
				/// <summary>
				/// Vertices in the target widget's local space: index 0 is the graph center and
				/// index i+1 is the marker of axis i.
				/// </summary>
				private List<Vector3> points = new List<Vector3>();
				private List<RaderGraphAxis> axes = new List<RaderGraphAxis>();

				void Start()
				{
						this.finished = true;                   //初期時は強制的に動きを終了させる
				}

				void Update()
				{
						if (this.finished) return;              //動きが終了していたらこれ以降の動作はしない

						points.Clear();                                 //ポイントは中心点をまず登録する　頂点はこれしか無いので１つでいい
						points.Add(this.target.transform.InverseTransformPoint(this.gameObject.transform.position));

						for (int i = 0; i < this.axisNum; i++)         //軸の数だけ処理をする
						{
								float value = this.axes[i].GetValue();                                      //今の値を取得
								Vector3 pos = this.axes[i].marker.localPosition;              //取得した値を適応する
								// The marker slides along its rotated axis: with axisLength 200
								// and a current value of 50, y becomes 200 * 50 / 100 = 100.
								pos.y = this.axisLength * (value / MaxPercent);
								this.axes[i].marker.localPosition = pos;

								points.Add(this.target.transform.InverseTransformPoint(this.axes[i].marker.position));      //終点をポイントに加える

								// Equality is exact; if it is never met, the callback scheduled in
								// SetGraphAnimation still ends the animation.
								if (value == this.values[i])             //値が指定量と一致したらそのフラグを立てる
								{
										this.flags[i] = true;

										if (!this.flags.Contains(false))         //全ての値の達しているフラグが立ったら終了フラグを立てる
												this.finished = true;
								}
						}

						DrawGraph();                            //グラフを作成
				}

				// データを設定
				public void SetData(params float[] percents)
				{
						// Any other count leaves the current graph untouched.
						if (percents.Length != this.axisNum)
								return;

						this.flags.Clear();
						this.points.Clear();
						this.axes.Clear();

						// 作成済みのやつ削除
						var meshFilter = this.gameObject.GetComponent<MeshFilter>();
						// DestroyImmediate rather than Destroy, so the components are gone before
						// the AddComponent and GetComponent calls below, and so removal also works
						// in edit mode, where Destroy cannot be used.
						if (meshFilter != null)
								DestroyImmediate(meshFilter);
						var meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
						if (meshRenderer != null)
								DestroyImmediate(meshRenderer);
						var uiRenderDepthController = this.gameObject.GetComponent<UIRenderDepthController>();
						if (uiRenderDepthController != null)
								DestroyImmediate(uiRenderDepthController);

						// The array itself is stored, not a copy.
						this.values = percents;

						float angle = 0;
						// Example: 5 axes give 72 degrees each, placing them at 0, 72, 144, 216
						// and 288 degrees around z.
						float perAngle = Round / this.axisNum;                  //1つの軸の角度

						this.points.Add(this.target.transform.InverseTransformPoint(this.transform.position));  //ポイントは中心点をまず登録する 頂点はこれしか無いので１つでいい

						for (int i = 0; i < axisNum; i++)          //軸の数だけ処理をする
						{
								//プラグインが使え無いので機能のみ作成
								GameObject axes = NGUITools.AddChild(this.gameObject);//軸作成
								axes.name = "Axes";
								axes.AddComponent<RaderGraphAxis>();
								Transform tra = axes.transform;
								Vector3 localScale = tra.localScale;
								// A z scale of 0 flattens the axis object along z.
								localScale.Set(1f, 1f, 0);
								tra.localScale = localScale;

								RaderGraphAxis raderGraphAxis = tra.gameObject.GetComponent<RaderGraphAxis>();   //マーカーと先端作成
								raderGraphAxis.marker = NGUITools.AddChild(axes).transform;
								raderGraphAxis.marker.name = "Marker";
								raderGraphAxis.top = NGUITools.AddChild(axes).transform;
								raderGraphAxis.top.name = "Top";

								Vector3 topPos = raderGraphAxis.top.position;           //先端座標を軸の長さだけ伸ばし設定する
								topPos.y = this.axisLength;
								// Markers start at the center, so the first DrawGraph after
								// SetData produces zero-area triangles until an animation moves
								// them.
								Vector3 markerPos = raderGraphAxis.marker.localPosition;        //マーカー座標を０に設定する
								markerPos.y = 0;
								raderGraphAxis.marker.localPosition = markerPos;

								// The z rotation points the axis so that moving its marker along
								// local y moves it in this axis's direction.
								Vector3 angleX = tra.eulerAngles;                       //角度を設定する
								angleX.z = angle;
								tra.eulerAngles = angleX;
								angle += perAngle;

								tra.localPosition.Set(0f, 0f, 0f);              // 大きいサイズのときに調整つたらためこちらも適応して表示出来るようにする
								tra.localScale.Set(1f, 1f, 0);

								// Markers are added in axis order, which DrawGraph relies on to
								// join neighbouring axes.
								this.points.Add(this.target.transform.InverseTransformPoint(raderGraphAxis.marker.position));    //マーカーをポイントに加える（三角形を作る用）
								this.axes.Add(raderGraphAxis);                                                                                                                                  //作成したaxesクラスを登録
								this.flags.Add(false);                                                                                                                                           //ターゲット値計算用Boolを登録
						}
						// コンポーネントオブジェクトなどへの参照が0の場合、内部でGameObject.Destroy(this)するため、
						// this.AddComponent系を行う前に行います
						this.gameObject.AddComponent<MeshFilter>();
						this.gameObject.AddComponent<MeshRenderer>();
						this.gameObject.AddComponent<UIRenderDepthController>();
						var dc = this.gameObject.GetComponent<UIRenderDepthController>();
						dc.depth = target.depth + 1;                                                              //これ以下の深さだとUIに隠れるようになるのでこれより大きくする
						this.gameObject.GetComponent<Renderer>().material = this.mater;                           // マテリアル
						this.gameObject.GetComponent<MeshFilter>().mesh = new Mesh();

						DrawGraph();
				}

				/// <summary>
				/// グラフのアニメーションを設定する    
				/// 設置されている配列の中身（データの値を）
				/// movingTime秒かけて遷移する
				/// </summary>
				public void SetGraphAnimation()
				{
						// Requires SetData to have run, because the tweens belong to the axes it
						// created; each call restarts every axis from 0.
						if (this.values.Count() != this.axisNum)                        //データの値はaxisNumsと同じ数なので違っていたら返す
								return;

						this.finished = false;                                  //動いている感にしたいのでここでフラグを折ることで動作させる

						for (int i = 0; i < this.axisNum; i++)
						{
								//現在の値から設定する値に指定時間をかけて移動する   値とは　取る選択肢の合計値が　割合（%） 最大で100（%）
								axes[i].SetValue(0f, this.values[i], this.movingTime);
						}

						// The callback handed to Invoke with movingTime + 0.1 sets finished, so
						// Update stops even if an axis never matched its target exactly.
						Invoke(() =>
						{
								this.finished = true;               //終了予約
						}, this.movingTime + 0.1f);
				}

				/// <summary>
				/// グラフを描画する
				/// </summary>
				private void DrawGraph()
				{
						// Reads the mesh from the MeshFilter that SetData adds.
						var mesh = this.gameObject.GetComponent<MeshFilter>().mesh;

						//編集エラー回避
						if (mesh == null)
								return;

						//表示する図形の頂点を設定する
						Vector3[] verts = new Vector3[this.points.Count];
						for (int i = 0; i < this.points.Count; i++)
						{
								//中心点と作成した軸のマーカーを設定する
								verts[i] = this.points[i];
						}
						mesh.vertices = verts;

						//uvをセットしないと表示されないのでuvも適当なサイズで作って設定する                    
						Vector2[] uv = new Vector2[mesh.vertices.Length];
						for (int i = 0; i < uv.Length; i++)
								uv[i] = new Vector2(mesh.vertices[i].x, mesh.vertices[i].z);

						mesh.uv = uv;                                                   // 上記で計算したテクスチャのuv位置を登録する

						// One triangle per axis, each joining the center (vertex 0) to two
						// neighbouring markers.
						var tris = new int[this.axisNum * 3];                           // ここから三角形を計算する

						var index2 = 1;                                                         //点１
						var index3 = 2;                                                         //点２
						var tri = index2;                                                       //点３ ( また使いたいので値を保管しておく )

						// The loop writes the first axisNum - 1 triangles as (0, i+1, i); the
						// triangle written after it closes the fan between the last marker and
						// marker 1. Example with 3 axes: 0,2,1 then 0,3,2, then 0,1,3.
						var loop = (this.axisNum - 1) * 3;                                      //軸の数ループ

						for (int num = 0; num < loop; num += 3)
						{
								tris[num] = 0;                                                          //中心点
								tris[num + 1] = index3;                                         //軸のマーカーの１つ目
								tris[num + 2] = index2;                                         //軸のマーカーの２つ目

								index2++;
								index3++;
						}
						// After the loop, index2 equals axisNum, the last marker's vertex, and tri
						// still holds 1.
						tris[(this.axisNum * 3) - 3] = 0;
						tris[(this.axisNum * 3) - 1] = index2;
						tris[(this.axisNum * 3) - 2] = tri;
						mesh.triangles = tris;
						mesh.RecalculateNormals();
				}
		}
}
