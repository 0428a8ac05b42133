/*
 * Maps a comparable value to a rank. It keeps (threshold, rank) pairs in ascending threshold order
 * and picks the band the value falls in. Import clears the list and refills it sorted by key,
 * while Add appends pairs as given. Enumeration yields the pairs in stored order.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;


namespace Zentenix
{
	/// <summary>
	/// ランク設定可能なイテレータ
	/// </summary>
	/// <typeparam name="TValue">扱うデータのジャンル</typeparam>
	/// <typeparam name="TRank">扱うデータのタイプ</typeparam>
	[Serializable]
	public class RankSelector<TValue, TRank> : IEnumerable, IEnumerable<KeyValuePair<TValue, TRank>>
		where TValue : IComparable
	{
		//---------------------------------------------------------------------------
		//	変数定義.
		//---------------------------------------------------------------------------
		private List<KeyValuePair<TValue, TRank>> list = new List<KeyValuePair<TValue, TRank>>();
		//---------------------------------------------------------------------------
		//	定義宣言.
		//---------------------------------------------------------------------------

		/// <summary>
		/// IEnumerableの実装.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// IEnumerable<tKeyValuePair<TValue, TRank>>.
		/// </summary>
		public IEnumerator<KeyValuePair<TValue, TRank>> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		/// <summary>
		/// リストにランクセットの追加.
		/// </summary>
		public void Add(TValue v, TRank r)
		{
			list.Add(new KeyValuePair<TValue, TRank>(v, r));
		}

		/// <summary>
		/// ランクを取得.
		/// </summary>
		public TRank Rank(TValue value)
		{
			// At least two entries are required. The keys must already be in ascending order,
			// because Add never sorts and only Import does.
			if (list.Count <= 1)
			{
				throw new InvalidOperationException();
			}
			// 先頭よりも小さい値が指定された場合は入力値が無効.
			if (value.CompareTo(list[0].Key) < 0)
			{
				throw new InvalidOperationException();
			}
			// ランクを検索.
			for (int i = 0; i < (list.Count - 1); i++)
			{
				// Returns the rank of the last entry whose key is not above the value. Example
				// with keys 0,10,20 and ranks A,B,C: for 15, the check 15<10 fails at i=0 and
				// 15<20 hits at i=1, so it returns B. A value of 10 also returns B, and 25 matches
				// nothing and falls through to C.
				var next = list[i + 1].Key;
				// 次ランクキーがデータ値より大きかったらヒットとして、返却.
				if (value.CompareTo(next) < 0)
				{
					return list[i].Value;
				}
			}
			return list[list.Count - 1].Value;
		}

		/// <summary>
		/// IEnumerableから一括追加.
		/// </summary>
		public void Import<T>(IEnumerable<T> enumerable, Func<T, TValue> funcValue, Func<T, TRank> funcRank)
		{
			list.Clear();
			// OrderBy is stable, so equal keys keep their input order. funcValue runs once for
			// sorting and again when each pair is added.
			var orderd = enumerable.OrderBy(funcValue);
			foreach (var item in orderd)
			{
				Add(funcValue(item), funcRank(item));
			}
		}

		/// <summary>
		/// IEnumerableから一括追加.
		/// </summary>
		public void Import(IEnumerable<TRank> enumerable, Func<TRank, TValue> funcValue)
		{
			list.Clear();
			var orderd = enumerable.OrderBy(funcValue);
			foreach (var item in orderd)
			{
				Add(funcValue(item), item);
			}
		}
	}
}
