/*
 * Shows a scrolling pick list whose labels are cloned from a template, centers a start item, and
 * closes with the index of the centered item or -1. Open builds the labels from a Param and starts
 * CoOpen, which blocks input, waits one frame, springs the list to the start item at high speed,
 * and opens the window only after the spring has settled. Decide and Cancel both close through the
 * base class with their result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

namespace Zentenix
{
		public class SystemDrumrollDialog : AppUIWindow
		{
				// ドラムロールパラメータ
				public class Param
				{
						/// <summary>
						/// Each entry becomes one label, in order; startIndex must be a valid index
						/// into them, and color tints the header.
						/// </summary>
						public List<string> items;
						public int startIndex;
						public Color32 color;
				}
				private UISprite header;                    // タイトルバー背景
				private UIScrollView scrollView;            // スクロールビュー
				private List<UILabel> scrollViewListItem;
				private GameObject listItem;                // リストアイテム

				private int startIndex;

				/// <summary> 
				/// コンストラクタ
				/// </summary>
				public SystemDrumrollDialog(AppUIControl parent, GameObject rootObject) :
						base(parent, rootObject, AppUIWindow.Type.None, true, true)
				{
						InitializeUI();
				}

				/// <summary> 
				/// 開放処理
				/// </summary>
				public override void Dispose()
				{
						FinalizeUI();
						base.Dispose();
				}

				// 初期化
				private void InitializeUI()
				{
						AppUIButton dummy = null;

						dummy = GetButton("Panel_Drumroll_Window/Button_Decide");
						dummy.onClick += OnDecide;

						dummy = GetButton("Panel_Drumroll_Window/Button_Cancel");
						dummy.onClick += OnCancel;

						var obj = gameObject.FindChildPath("Panel_Drumroll_Window/Window/Header");
						if (obj != null)
						{
								this.header = obj.GetComponent<UISprite>();
						}

						obj = gameObject.FindChildPath("Panel_Drumroll_Window/Panel_Text_Area_1");
						if (obj != null)
						{
								this.scrollView = obj.GetComponent<UIScrollView>();
								// The scroll view is emptied, so it holds only the labels that
								// Open adds.
								NGUITools.DestroyChildren(this.scrollView.transform);
						}

						// Template for each entry; Open clones it under the scroll view and
						// activates each copy.
						this.listItem = gameObject.FindChildPath("Panel_Drumroll_Window/Label_Text");
				}

				// 解放
				private void FinalizeUI()
				{
				}

				public override void Open(object args)
				{
						// Any other argument leaves the list unbuilt; CoOpen then skips centering
						// and Decide returns -1.
						var param = args as Param;

						if (param != null)
						{
								this.startIndex = param.startIndex;

								if (this.header != null)
								{
										this.header.color = param.color;
								}

								this.scrollViewListItem = new List<UILabel>();
								for (int i = 0; i < param.items.Count; ++i)
								{
										var obj = NGUITools.AddChild(scrollView.gameObject, listItem);
										obj.SetActive(true);

										var label = obj.GetComponent<UILabel>();
										label.text = param.items[i];
										this.scrollViewListItem.Add(label);
								}
						}

						// CoOpen runs on the ApplicationCore singleton, so that object must stay
						// active while the dialog opens.
						MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoOpen(args));
				}

				private IEnumerator CoOpen(object args)
				{
						// Input stays blocked from here until centering has finished.
						WindowManager.InputGuard(true);

						var go = gameObject.FindChildPath("Panel_Drumroll_Window");
						if (go != null)
						{
								go.SetActive(true);
						}

						// 表示哀せてから初期設定する。を2回実行するとスクロールバーの状態が不定になる。
						scrollView.ResetPosition();

						// ここでもう一度描画させる
						// ＵＩの表示がされる前に init を2回呼び出すと、どうも NGUI の内部で Unity の boundary を取得でき無くなる。
						yield return null;
						// isBusy is captured by the onFinished callback below, which clears it
						// when the spring settles.
						var isBusy = false;
						if (this.scrollViewListItem != null)
						{
								isBusy = true;
								// HACK.
								// このScript自体が非同期で走ってるせいでこのRecenter自体が上書きされる可能性がある。
								// なので走るScriptを止めてるため、もしCenter/Resetをしても反映されない場合はこの「一つ上から実行された」問題を調べたほうが良いかもしれない。
								scrollView.GetComponent<UICenterOnChild>().Recenter();
								// springStrengthを挙動中はスピードアップさせて、挙動が落ち着いたら元に戻し、onFinishedの予約を解除する。
								var originalStrength = scrollView.centerOnChild.springStrength;
								// The raised strength makes the jump to startIndex fast; the
								// callback puts the original strength back.
								scrollView.centerOnChild.springStrength = 1000;
								scrollView.centerOnChild.onFinished = () =>
								{
										scrollView.centerOnChild.springStrength = originalStrength;
										isBusy = false;
								};
								// 指定したインデックスをセンターに持ってくる。
								scrollView.centerOnChild.CenterOn(scrollViewListItem[startIndex].transform);
						}

						// Busyが完全に落ちるまで待機させる。落ちきる前にフォーカスが当たるようになっていると、スクロールによるボタン誤爆が発生してしまう。
						while (isBusy)
						{
								// １フレーム待機
								yield return null;
						}

						// Removing the callback keeps later scrolling by the user from changing
						// springStrength or isBusy.
						scrollView.centerOnChild.onFinished = null;

						WindowManager.InputGuard(false);

						// オープン処理呼び出し
						base.Open(args);
						yield break;
				}

				private void OnDecide(object sender, object args)
				{
						if (this.scrollViewListItem != null)
						{
								// The result is whichever label is centered when Decide is
								// pressed, as its 0-based position in creation order; a centered
								// object that is not one of those labels gives -1 through IndexOf.
								var label = scrollView.centerOnChild.centeredObject;
								if (label != null)
								{
										var comp = label.GetComponent<UILabel>();
										if (comp != null)
										{
												// 0～の値で返す
												base.Close(this.scrollViewListItem.IndexOf(comp));
												return;
										}
								}
						}
						// エラーの場合は-1を返す
						base.Close(-1);
				}

				private void OnCancel(object sender, object args)
				{
						// Cancel reports -1, the same value as a failed Decide.
						base.Close(-1);
				}
		}
}
