namespace Zentenix
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 汎用状態遷移マシン主.
	/// </summary>
	/// <typeparam name="T">状態遷移が介すコンテクストクラス型.</typeparam>
	public class FiniteStateMachine<T>
	{
		/// <summary>
		/// Gets the current state string.
		/// </summary>
		public string CurrentState
		{
			get
			{
				// currentState is null until the first SetState, so this getter needs a state to
				// have been set.
				return this.currentState.Name;
			}
		}

		/// <summary>
		/// Context class.
		/// </summary>
		protected T Context;

		/// <summary>
		/// 現在の遷移状態.
		/// </summary>
		protected AbstractState<T> currentState;

		/// <summary>
		/// ステートメソッドの群.
		/// </summary>
		private Dictionary<string, AbstractState<T>> states = new Dictionary<string, AbstractState<T>>();

		/// <summary>
		/// 利用可能な状態であるかの比較とステートの更新.
		/// </summary>
		public void Update()
		{
			// Requests made through ChangeState are applied here, at the start of the next Update
			// and before any state's Update. A state therefore never switches in the middle of its
			// own Update.
			if (this.currentState != null && string.IsNullOrEmpty(this.currentState.RequestedStateName) == false)
			{
				// An unknown name only logs an error and keeps currentState. The request is cleared
				// first, so it is not retried every frame.
				string requestedStateName = this.currentState.RequestedStateName;
				this.currentState.RequestedStateName = string.Empty;
				this.SetState(requestedStateName);
			}

			if (this.currentState != null)
			{
				// The time is added before Update, and Enter reset it to zero. On the first frame
				// after a switch, the new state sees ElapsedSeconds equal to that frame's delta.
				this.currentState.ElapsedSeconds += Yto3Time.deltaTime;
				this.currentState.Update(Yto3Time.deltaTime);
			}
		}

		/// <summary>
		/// ステートメソッドの追加.
		/// </summary>
		/// <param name="name">State 名前 SString.</param>
		/// <param name="state">State インスタンス.</param>
		public void Add(string name, AbstractState<T> state)
		{
			// SetContext must come before Add. Each state receives the context only here, so a
			// later SetContext does not reach states already added.
			if (this.Context == null)
			{
				UnityEngine.Debug.LogError("Context must be initialized. please call SetContext.");
				return;
			}

			// With a duplicate name, the state registered first is kept.
			if (this.states.ContainsKey(name) == true)
			{
				UnityEngine.Debug.LogError("State[ " + name + " ] already exists.");
				return;
			}

			state.SetName(name);
			state.SetContext(Context);

			this.states.Add(name, state);
		}

		/// <summary>
		/// コンテクストクラスの引数入力.
		/// </summary>
		/// <param name="context">パラメータ情報</param>
		public void SetContext(T context)
		{
			this.Context = context;
		}

		/// <summary>
		/// コンテキスト情報更新
		/// </summary>
		/// <param name="name">名称.</param>
		public void SetState(string name)
		{
			// 定義された状態か比較
			if (this.states.ContainsKey(name) == true)
			{
				// 以前のステートがnullでないならば,i.e.遷移中なら終了関数を呼び出しておく
				if (this.currentState != null)
				{
					// The old state's Leave runs before the new state's Enter. Setting the current
					// name again calls Leave and then Enter on the same instance.
					this.currentState.Leave();
				}

				// 遷移先更新
				this.currentState = this.states[name];

				// 更新情報確実に存在するなら,
				if (this.currentState != null)
				{
					// 秒数リセット
					this.currentState.ElapsedSeconds = 0f;

					// ステート開始関数呼び出し
					this.currentState.Enter();
				}
			}
			else
			{
				UnityEngine.Debug.LogError("unknown state name[ " + name + " ]");
			}
		}
	}

	/// <summary>
	/// 状態の抽象クラス.
	/// </summary>
	/// <typeparam name="T">状態遷移が介すコンテクストクラス型</typeparam>
	public abstract class AbstractState<T>
	{
		/// <summary>
		/// ステート変更リクエストが発行されているかどうか.
		/// </summary>
		public string RequestedStateName { get; set; }

		/// <summary>
		/// 経過秒数取得.
		/// </summary>
		/// <value>経過秒数.</value>
		public float ElapsedSeconds { get; set; }

		/// <summary>
		/// State名リードオンリー.
		/// </summary>
		/// <value>State 名.</value>
		public string Name { get; private set; }

		/// <summary>
		/// ステート変更情報が存在しているかどうか.
		/// </summary>
		public bool IsChanging
		{
			get
			{
				return string.IsNullOrEmpty(this.RequestedStateName) == false;
			}
		}

		/// <summary>
		/// Context class.
		/// </summary>
		protected T Context;

		/// <summary>
		/// 開始関数.
		/// </summary>
		public abstract void Enter();

		/// <summary>
		/// 更新関数.
		/// </summary>
		/// <param name="deltaTime">1フレームでかかった秒数.</param>
		public abstract void Update(float deltaTime);

		/// <summary>
		/// 終了関数.
		/// </summary>
		public abstract void Leave();

		/// <summary>
		/// コンテンツ設定
		/// </summary>
		/// <param name="context">ステート遷移状態.</param>
		public void SetContext(T context)
		{
			this.Context = context;
		}

		/// <summary>
		/// ステート名設定.
		/// </summary>
		/// <param name="name">State名.</param>
		public void SetName(string name)
		{
			this.Name = name;
		}
		
		/// <summary>
		/// Change the state.
		/// </summary>
		/// <param name="name">指定したState名.</param>
		protected void ChangeState(string name)
		{
			// 状態遷移指定
			this.RequestedStateName = name;
		}
	}
}
