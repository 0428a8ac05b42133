using UnityEngine;
#if UNITY_EDITOR
#endif

namespace Zentenix
{
	/// <summary>
	/// レーダーチャートです。
	/// </summary>
	/// <remarks>
	/// マネージャーからコントロールされます。
	/// </remarks>
	public class AdviceRadarChart
	{
		/// <summary>
		/// チャートの基礎サイズ
		/// </summary>
		/// <remarks>
		/// マジックナンバーでもあることをご容赦ください。
		/// </remarks>
		private const float CHART_SIZE = 75.0f;

		private const float ROUND = 360.0f;
		private const float ANIMATION_TIME_MAX = 2.0f;

		private static Vector3 m_vAxisZ = new Vector3(0, 0, 1);

		private UnityEngine.GameObject m_Parent;
		private UnityEngine.GameObject m_Graph_BG;
		private Mesh m_Mesh;
		private MeshFilter m_MeshFilter;
		private Renderer m_Renderer;
		private Vector3[] m_aVertex;
		private Vector3[] m_aPosOpp;
		private int[] m_aIndex;
		private Color32[] m_aColor32;
		private Color m_Color = new Color(1, 1, 1);
		private Color32 m_ChartTypeColor;
		private Color32 m_OpponentGraphColor;

		private int m_nVertexOwn;
		private int m_nVertexOpp;
		private int m_nIndexOwn;
		private int m_nIndexOpp;
		private float[] m_aParamOwn;
		private float[] m_aParamOpp;
		private float m_fAngleAdd;
		private float m_fOpponentGraphWidth = 1.8f;
		private float m_fAnimationTime;
		private float m_fVertexZ = -0.1f;

		private int m_nAxis;

		private bool m_bActive;
		private ChartType m_ChartType;

		/// <summary>
		/// チャートの種類です。
		/// </summary>
		public enum ChartType
		{
			/// <summary>
			/// 野手用です。
			/// </summary>
			Fielder = 0,
			/// <summary>
			/// 投手用です。
			/// </summary>
			Pitcher,
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent">このチャートを制御する親オブジェクトをセットします。</param>
		public AdviceRadarChart(GameObject parent, ChartType nType)
		{
			// mesh配列指定用に保持
			m_Parent = parent;

			m_Mesh = new Mesh();
			m_MeshFilter = m_Parent.GetComponent<MeshFilter>();
			m_Renderer = m_Parent.GetComponent<MeshRenderer>();

			m_Graph_BG = m_Parent.FindChild("Graph_BG", true);

			// メッシュ描画のためのコンポーネント
			m_Parent.AddComponent<UIRenderDepthController>();
			UIRenderDepthController tUIRenderDepthController = m_Parent.GetComponent<UIRenderDepthController>();
			// 勝手に複製された素材をクリアしないようにする。
			tUIRenderDepthController.allowSharedMaterial = true;

			tUIRenderDepthController.depth = m_Graph_BG.GetComponent<UISprite>().depth + 1;

			// チャートの色を種類別で決める
			m_ChartType = nType;

			switch (m_ChartType)
			{
				case ChartType.Fielder:
					{
						m_ChartTypeColor = new Color32(0, 128, 255, 166);
					}
					break;
				case ChartType.Pitcher:
					{
						m_ChartTypeColor = new Color32(255, 32, 32, 166);
					}
					break;
			}

			m_OpponentGraphColor = new Color32(255, 216, 0, 255);
        }

        /// <summary>
        /// チャートのアルファ値をコントロールします
        /// </summary>
        public TweenAlpha TweenAlpha
        {
            get;
            set;
        }

		/// <summary>
		/// メモリの破棄をします
		/// </summary>
		public void Destroy()
		{
			m_MeshFilter = null;
			m_Renderer = null;

			if (m_Mesh != null)
			{
				GameObject.Destroy(m_Mesh);
				m_Mesh = null;
			}

			// 描画深度のコントロールが複数組み込まれている場合もあるので、すべて取り除きます。
			m_Parent.RemoveComponentsAll<UIRenderDepthController>();

			m_aParamOwn = null;
			m_aParamOpp = null;
			m_aVertex = null;
			m_aIndex = null;
		}

		/// <summary>
		/// チャートデータのセットをします
		/// </summary>
		/// <remarks>
		/// マネージャーは対応セットされたチャートを取り出してデータをセットします。
		/// </remarks>
		/// <param name="aParamOwn">あなたのチームのチャートの項目(ジャスト適用数値を渡します)</param>
		/// <param name="aParamOpp">相手チームのチャートの項目(0.0f ～ 1.0f で渡します)</param>
		public void SetParam(float[] aParamOwn, float[] aParamOpp)
		{
			m_bActive = false;

			// 軸の数が可変なのでそれの対応で初期化
			m_nAxis = aParamOwn.Length;

			m_aParamOwn = new float[m_nAxis];
			m_aParamOpp = new float[m_nAxis];

			for (int i = 0; i < m_nAxis; i++)
			{
				m_aParamOwn[i] = aParamOwn[i];
				m_aParamOpp[i] = aParamOpp[i];
			}

			// 軸の数に応じて、データサイズを更新する
			m_nVertexOwn = m_nAxis + 1;
			m_nVertexOpp = m_nAxis * 4;		// それぞれ線(長方形)なので ４ 点必要
			int nVertexSize = m_nVertexOwn + m_nVertexOpp;
			m_nIndexOwn = m_nAxis * 3;
			m_nIndexOpp = m_nAxis * 3 * 2;	// 線(長方形)なので ２組の ３　頂点なので
			int nIndexSize = m_nIndexOwn + m_nIndexOpp;

			m_aVertex = new Vector3[nVertexSize];
			m_aIndex = new int[nIndexSize];
			m_aColor32 = new Color32[nVertexSize];

			m_aPosOpp = new Vector3[m_nAxis];

			_makeOppTeamIndexBuffer(0, 0);		// これは一度作ると入れ替わることもないので固定
			_makeOppTeamColorBuffer(0);		// これも入れ替わることがない

			_makeOwnTeamIndexBuffer(m_nIndexOpp, m_nVertexOpp);		// これは一度作ると入れ替わることもないので固定
			_makeOwnTeamColorBuffer(m_nVertexOpp);		// これも入れ替わることがない

			// 軸の分割数から、軸ごとの回転角を計算しておく
			m_fAngleAdd = ROUND / m_nAxis;

			m_fAnimationTime = 0.0f;

			m_Color.a = 0.0f;
		}

		/// <summary>   
		/// 更新処理
		/// </summary>
		/// <param name="fElapsedTime">刻み時間のデータ</param>
		public void Update(float fElapsedTime)
		{
			if (m_aVertex == null || !m_bActive) { return; }

			if (m_fAnimationTime < ANIMATION_TIME_MAX)
			{
				m_fAnimationTime += fElapsedTime;
				if (m_fAnimationTime > ANIMATION_TIME_MAX)
				{
					m_fAnimationTime = ANIMATION_TIME_MAX;
				}
			}

			float fAnimationRate = Mathf.Clamp01(m_fAnimationTime / ANIMATION_TIME_MAX);
			float fSize = CHART_SIZE * fAnimationRate;

            if (TweenAlpha != null)
            {
                m_Color.a = TweenAlpha.value;
            }
            else
            {
                m_Color.a = fAnimationRate;
            }

			_makeOppTeamVertexBuffer(0, fAnimationRate, m_fVertexZ);
			_makeOwnTeamVertexBuffer(m_nVertexOpp, fAnimationRate, m_fVertexZ - 0.1f);

			// メッシュに書き込んで描画させる
			_draw();
		}

		/// <summary>
		/// アニメーションをスタートしていいですよという先頭を開く
		/// </summary>
		/// <remarks>
		/// 必要なコンポーネントが揃っているかどうかで開くかどうかを確かめます
		/// </remarks>
		public void StartAnimation()
		{
			// 必要なコンポーネントがそろっている時だけ開始する
			if (m_MeshFilter != null && m_Renderer != null)
			{
				m_bActive = true;
			}
		}

		/// <summary>
		/// アニメーションをストップする
		/// </summary>
		public void StopAnimation()
		{
			m_bActive = false;
		}

		/// <summary>
		/// 実際にメッシュを描画します
		/// </summary>
		/// <remarks>
		/// メッシュに情報を書き込んで、描画専門コンポーネントにセットするだけです。
		/// </remarks>
		private void _draw()
		{
			m_Mesh.Clear();

			m_Mesh.vertices = m_aVertex;
			m_Mesh.triangles = m_aIndex;
			m_Mesh.colors32 = m_aColor32;

			m_Mesh.RecalculateNormals();    // メッシュの頂点のリストから法線を再計算
			m_Mesh.RecalculateBounds();     // 自身の境界線を再計算

			m_MeshFilter.sharedMesh = m_Mesh;

			// アルファを含めた色をマテリアルに書き込む
			m_Renderer.sharedMaterial.color = m_Color;
		}

		/// <summary>
		/// チームへの所属率ラインのインデックスバッファを作成する
		/// </summary>
		/// <remarks>
		/// 延々と頂点インデックスを指定するだけの品のない処理です(；Ｔ)
		/// </remarks>
		/// <param name="nIndexOffset">指定バッファの開始位置</param>
		/// <param name="nVertexOffset">指定頂点バッファの開始位置</param>
		private void _makeOwnTeamIndexBuffer(int nIndexOffset, int nVertexOffset)
		{
			for (int i = 0; i < m_nAxis; i++)
			{
				// インデックスは３つずつ描いて行きます
				int nIndexAddOff = (i * 3) + nIndexOffset;
				m_aIndex[nIndexAddOff] = nVertexOffset;	// 基点
				m_aIndex[nIndexAddOff + 1] = i + 1 + nVertexOffset;		// もう１カ所
				m_aIndex[nIndexAddOff + 2] = i + 2 + nVertexOffset;		// もう１カ所
			}

			// 最期の画き出しと、最初の描画の点が結ばれるように、最期の組を対応させる
			m_aIndex[m_nIndexOwn - 1 + nIndexOffset] = m_aIndex[nIndexOffset + 1];
		}
		
		/// <summary>
		/// チームへの所属率ラインのカラーユニークデータを作成する
		/// </summary>
		/// <remarks>
		/// 完全に同じ色なので楽勝(;´Д｀);
		/// </remarks>
		/// <param name="nColorOffset">指定バッファの開始位置</param>
		private void _makeOwnTeamColorBuffer(int nColorOffset)
		{
			for (int i = nColorOffset; i < nColorOffset + m_nVertexOwn; i++)
			{
				m_aColor32[i] = m_ChartTypeColor;
			}
		}

		/// <summary>
		/// チームへの所属率ラインの頂点データを作成する
		/// </summary>
		/// <remarks>
		/// 要素数が軸の数で基板の大きさが変わる軸の半分へベクトルの換算で計算したりもする。
		/// </remarks>
		private void _makeOwnTeamVertexBuffer(int nVertexOffset,float fAnimationRate,float fZ)
		{
			float	fRound = 0.0f;		// 回転角
			float fSize = CHART_SIZE * fAnimationRate;

			// 基準点は背景の中心に合わせるため、背景の座標を足し込んでいる
			m_aVertex[nVertexOffset].Set(0.0f, 0.0f, fZ);
			m_aVertex[nVertexOffset] += m_Graph_BG.gameObject.transform.position;
			m_aVertex[nVertexOffset] += m_Graph_BG.gameObject.transform.localPosition;

			// 頂点数は軸の数に基準点を加えた数になっているので、それに合わせて頂点データを格納する
			for (int i = 0; i < m_nAxis; i++)
			{
                int nParamOwnIndex = i + 1 + nVertexOffset;

                m_aVertex[nParamOwnIndex].Set(0.0f, m_aParamOwn[i] * fSize, 0.0f);
				m_aVertex[nParamOwnIndex] = Quaternion.AngleAxis(fRound, Vector3.forward) * m_aVertex[nParamOwnIndex];

				m_aVertex[nParamOwnIndex] += m_Graph_BG.gameObject.transform.position;
				m_aVertex[nParamOwnIndex] += m_Graph_BG.gameObject.transform.localPosition;
				m_aVertex[nParamOwnIndex].z = fZ;

				// 次の軸の回転角を加算する
				fRound += m_fAngleAdd;
			}
		}

		/// <summary>
		/// 相手チームへの所属率ラインのインデックスバッファを作成する
		/// </summary>
		/// <remarks>
		/// 延々と頂点インデックスを指定するだけの品のない処理です(；Ｔ)
		/// </remarks>
		/// <param name="nIndexOffset">指定バッファの開始位置</param>
		/// <param name="nVertexOffset">指定頂点バッファの開始位置</param>
		private void _makeOppTeamIndexBuffer(int nIndexOffset, int nVertexOffset)
		{
			for (int i = 0; i < m_nAxis; i++)
			{
				// 頂点数の数に合わせて線を描く
				int nVertexAddOff = (i * 4) + nVertexOffset;
				int nIndexAddOff = (i * 6) + nIndexOffset;
				m_aIndex[nIndexAddOff + 0] = nVertexAddOff + 0;
				m_aIndex[nIndexAddOff + 1] = nVertexAddOff + 1;
				m_aIndex[nIndexAddOff + 2] = nVertexAddOff + 2;
				m_aIndex[nIndexAddOff + 3] = nVertexAddOff + 1;
				m_aIndex[nIndexAddOff + 4] = nVertexAddOff + 2;
				m_aIndex[nIndexAddOff + 5] = nVertexAddOff + 3;
			}
		}

		/// <summary>
		/// 相手チームへの所属率ラインのカラーユニークデータを作成する
		/// </summary>
		/// <remarks>
		/// 完全に同じ色なので楽勝(;´Д｀);
		/// </remarks>
		/// <param name="nColorOffset">指定バッファの開始位置</param>
		private void _makeOppTeamColorBuffer(int nColorOffset)
		{
			for (int i = nColorOffset; i < nColorOffset + m_nVertexOpp; i++)
			{
				m_aColor32[i] = m_OpponentGraphColor;
			}
		}

		/// <summary>
		/// 相手チームへの所属率ラインの頂点データを作成する
		/// </summary>
		/// <remarks>
		/// 要素数が軸の数で基板の大きさが変わる、何より動くので毎回ベクトル計算を行う(ﾟдﾟ)
		/// </remarks>
		private void _makeOppTeamVertexBuffer(int nVertexOffset,float fAnimationRate,float fZ)
		{
			float	fRound = 0.0f;		// 回転角
			float fSize = CHART_SIZE * fAnimationRate;

			// 頂点は毎回 Set で初期化してから回転させる
			for (int i = 0; i < m_nAxis; i++)
			{
				m_aPosOpp[i].Set(0.0f, m_aParamOpp[i] * fSize - m_fOpponentGraphWidth, 0.0f);
				m_aPosOpp[i] = Quaternion.AngleAxis(fRound, Vector3.forward) * m_aPosOpp[i];

				// 次の軸の回転角を加算する
				fRound += m_fAngleAdd;
			}

			// 描画する矩形の座標生成のために回って、四角生成のための外積計算を行う
			for (int i = 0; i < m_nAxis; i++)
			{
				// 最後の点は最初の点と結ぶ
				Vector3 vAxis;
				if (i < m_nAxis - 1)
				{
					vAxis = m_aPosOpp[i + 1];
				}
				else
				{
					vAxis = m_aPosOpp[0];
				}

				// 次の点への方向とZ軸の外積を正規化し、線幅倍したものを幅ベクトルとする
				Vector3 vCross, vS;
				vCross = vAxis - m_aPosOpp[i];
				vS = Vector3.Cross(vCross, Vector3.forward).normalized * m_fOpponentGraphWidth;

				// 線ではなく面で指定するので X 型で書くことで四角四角になる これは見通しが良さそう
				int nVertexAddOff = (i * 4) + nVertexOffset;
				m_aVertex[nVertexAddOff + 0] = m_aPosOpp[i] + vS;
				m_aVertex[nVertexAddOff + 1] = m_aPosOpp[i] - vS;
				m_aVertex[nVertexAddOff + 2] = vAxis + vS;
				m_aVertex[nVertexAddOff + 3] = vAxis - vS;

				// ここも先と同じで求めた座標は基礎座標なので、背景の座標を足し込む
				m_aVertex[nVertexAddOff + 0] += m_Graph_BG.gameObject.transform.position;
				m_aVertex[nVertexAddOff + 0] += m_Graph_BG.gameObject.transform.localPosition;
				m_aVertex[nVertexAddOff + 0].z = fZ;
				m_aVertex[nVertexAddOff + 1] += m_Graph_BG.gameObject.transform.position;
				m_aVertex[nVertexAddOff + 1] += m_Graph_BG.gameObject.transform.localPosition;
				m_aVertex[nVertexAddOff + 1].z = fZ;
				m_aVertex[nVertexAddOff + 2] += m_Graph_BG.gameObject.transform.position;
				m_aVertex[nVertexAddOff + 2] += m_Graph_BG.gameObject.transform.localPosition;
				m_aVertex[nVertexAddOff + 2].z = fZ;
				m_aVertex[nVertexAddOff + 3] += m_Graph_BG.gameObject.transform.position;
				m_aVertex[nVertexAddOff + 3] += m_Graph_BG.gameObject.transform.localPosition;
				m_aVertex[nVertexAddOff + 3].z = fZ;
			}
		}
	}
}
