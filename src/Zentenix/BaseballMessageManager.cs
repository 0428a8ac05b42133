using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	public class BaseballMessageManager : MonoBehaviour 
	{
		/// <summary>
		/// 通知を送る階層
		/// </summary>
		public enum Layer
		{
						/// <summary>
						/// プレイヤー
						/// ピッチャー、バッター等
						/// </summary>
						Player,

						/// <summary>
						/// サーバー通信等、ゲームのロジック的
						/// </summary>
						Scene,			

						/// <summary>
						/// 野手
						/// </summary>
						FieldPlayer,
			
						/// <summary>
						/// UI
						/// </summary>
						UI,
			
						Props,

						/// <summary>
						/// スタジアム
						/// </summary>
						Stadium,
			
						/// <summary>
						/// カメラ
						/// </summary>
						Camera,
		}

				/// <summary>
				/// レイヤーグループ
				/// 複数のレイヤー
				/// </summary>
		public enum LayerGroup
		{
						/// <summary>
						/// バッターと捕手
						/// </summary>
						BattersBox,
		}

		/// <summary>
		/// メッセージ送受信ロックするかの判定
		/// </summary>
		private bool locked;

				/// <summary>
				/// 遅延送信用リストのロック用
				/// </summary>
		private bool holdingListLocked;

		/// <summary>
		/// 階層とイベント登録
		/// </summary>
		private Dictionary<Layer, List<IBaseballMessageBehavior>> messageListener = new Dictionary<Layer, List<IBaseballMessageBehavior>>();

				/// <summary>
				/// イベントのハッシュとレイヤー
				/// 解除用
				/// </summary>
		private Dictionary<int, Layer> messageListenerHashToLayer = new Dictionary<int, Layer>();

		/// <summary>
		/// グループとレイヤーの名前
		/// </summary>
		private Dictionary<LayerGroup, List<Layer>> layerGroup = new Dictionary<LayerGroup, List<Layer>>();


				/// <summary>
				/// 遅延送信用
				/// </summary>
		private class HoldingEventMessageData
		{
						public Layer layer;
						public BaseballEventMessage message;
						public float seconds;

				public HoldingEventMessageData(Layer l, BaseballEventMessage m, float s)
				{
						layer = l;
						message = m;
						seconds = s;
				}
		}

		/// <summary>
		/// 遅延送信用
		/// </summary>
		private List<HoldingEventMessageData> holdingEventMessageDataList = new List<HoldingEventMessageData>();

		/// <summary>
		/// Returns null while BaseballPlaybackEngine.Instance is null, so callers must check.
		/// </summary>
		public static BaseballMessageManager Instance
		{
			get
			{
				if(BaseballPlaybackEngine.Instance != null)
				{
					return BaseballPlaybackEngine.Instance.messageManager;
				}
				return null;
			}
		}

		// Use this for initialization
		void Start () 
		{
						//バッターボックスのみ使用するグループ、レイヤーを追加
						layerGroup.Add(LayerGroup.BattersBox, new List<Layer>() {Layer.Player});

						locked = false;
						holdingListLocked = false;
		}
		
		// Update is called once per frame
		void Update () {
						//遅延送信リストが空でなければ、遅延時間が経過した通知のみ実行する
						if(holdingEventMessageDataList.Count > 0)
						{
								// Blocks delayed sends while the list is being walked, so a
								// receiver that queues a delayed message here cannot change the
								// list during enumeration.
								holdingListLocked = true;

								var itr = holdingEventMessageDataList.GetEnumerator();
								
								while(itr.MoveNext())
								{
										// With a delay of 0.5 and steps of 0.1 per frame, the
										// message goes out on the fifth Update. A delay of zero or
										// less goes out on the next Update.
										itr.Current.seconds -= Yto3Time.deltaTime;
					
										//経過したら通知を送る
										if(itr.Current.seconds <= 0f)
										{
												// Sent entries stay in the list until RemoveAll
												// below drops everything at or under zero.
												SendEventMessage(itr.Current.layer, itr.Current.message);
										}
								}

								//経過したデータをリストから除外
								holdingEventMessageDataList.RemoveAll((obj) => {return obj.seconds <= 0f;} );

								holdingListLocked = false;
						}
		}

		/// <summary>
		/// 通知を受け取る
		/// </summary>
		/// <param name="layer">登録するレイヤーを指定</param>
		/// <param name="behavior">Behavior.</param>
		public void Register(Layer layer, IBaseballMessageBehavior behavior)
		{
						//ロック中は登録できない
						if(locked)
						{
								Debug.LogError("cannot register because messageManager locked.");
								return;
						}

						//未登録なら登録する
						if(!messageListener.ContainsKey(layer))
						{
								messageListener.Add(layer, new List<IBaseballMessageBehavior>());
						}
						// A behavior may be registered only once. The hash map below takes one
						// entry per hash code and throws on a repeat, after this list has already
						// taken the behavior.
						messageListener[layer].Add(behavior);

						//登録した番号とレイヤーを保存しておく
						messageListenerHashToLayer.Add(behavior.GetHashCode(), layer);
		}

		/// <summary>
		/// 通知受取を解除する
		/// </summary>
		/// <param name="behavior">Behavior.</param>
		public void Unregister(IBaseballMessageBehavior behavior)
		{
						//ロック中は解除できない
						if(locked)
						{
								Debug.LogError("cannot unregister because messageManager locked.");
								return;
						}

						//behaviorのhashが、イベントのIDなので、そこからレイヤーを探して、解除する
						var hash = behavior.GetHashCode();
						// A behavior that was never registered is ignored.
						if(messageListenerHashToLayer.ContainsKey(hash))
						{
								var layer = messageListenerHashToLayer[hash];
								if(messageListener.ContainsKey(layer) && messageListener[layer].Remove(behavior))
								{
												//解除に成功した
								}
								// The hash entry is dropped even when the list no longer held the
								// behavior.
								messageListenerHashToLayer.Remove(hash);
						}
		}

		/// <summary>
		/// 通知を送る
		/// </summary>
		/// <param name="layer">対象のレイヤー</param>
		/// <param name="message">送信情報</param>
		public void SendEventMessage(Layer layer, BaseballEventMessage message)
		{
						//送信ロック
						locked = true;
						// Register and Unregister are refused while this is set, so receivers
						// cannot change the list being walked.
						if(messageListener.ContainsKey(layer))
						{
								var itr = messageListener[layer].GetEnumerator();
								while(itr.MoveNext())
								{
										//対象が受信可能なら、通知を送る
										if(itr.Current.activeListener)
										{
												itr.Current.ReceiveEventMessage(message);
										}
								}
						}
						//送信ロック解除
						locked = false;
		}

				/// <summary>
				/// イベントを送る（制限版）
				/// </summary>
				/// <param name="layer">対象のレイヤー</param>
				/// <param name="message">送信情報</param>
				/// <param name="hash">登録番号</param>
		public void SendEventMessage(Layer layer, BaseballEventMessage message, int hash)
		{
						//送信ロック
						locked = true;
						// Only a receiver whose GetHashCode equals the given hash gets the
						// message. That is the same value stored at Register.
						if(messageListener.ContainsKey(layer))
						{
								var itr = messageListener[layer].GetEnumerator();
								while(itr.MoveNext())
								{
										//対象が受信可能かつ、ハッシュ番号が同じなら、通知を送る
										if(itr.Current.activeListener && itr.Current.GetHashCode() == hash)
										{
												itr.Current.ReceiveEventMessage(message);
										}
								}
						}
						//送信ロック解除
						locked = false;
		}

		/// <summary>
		/// 遅延付き通知を送る
		/// </summary>
		/// <param name="layer">Layer.</param>
		/// <param name="message">Message.</param>
		/// <param name="delaySeconds">Delay seconds.</param>
		public void SendEventMessage(Layer layer, BaseballEventMessage message, float delaySeconds)
		{
						// A delayed send requested while Update is sending delayed messages is
						// dropped with an error, not queued.
						if(holdingListLocked)
						{
								Debug.LogError("cannot send message.");
								return;
						}

						holdingEventMessageDataList.Add(new HoldingEventMessageData(layer, message, delaySeconds));
		}

		/// <summary>
		/// レイヤーグループから送る
		/// </summary>
		/// <param name="group">レイヤーグループ</param>
		/// <param name="message">送る情報</param>
		public void SendEventMessage(LayerGroup group, BaseballEventMessage message)
		{
						//レイヤーグループ存在するなら
						if(layerGroup.ContainsKey(group))
						{
								//レイヤー一式を取ってくる
								var layers = layerGroup[group];
								// Each layer gets an immediate send. Before Start runs, no group
								// exists and nothing is sent.
								var itr = layers.GetEnumerator();
								while(itr.MoveNext())
								{
										//そのレイヤーに送信する
										SendEventMessage(itr.Current, message);
								}
						}
		}

		/// <summary>
		/// 遅延付き通知のリストをクリアする
		/// </summary>
		public void ClearHodlingList()
		{
				// Pending delayed messages are discarded without being sent.
				holdingEventMessageDataList.Clear();
		}

	}
}
