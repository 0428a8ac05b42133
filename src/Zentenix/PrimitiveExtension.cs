/*
 * Extension helpers for arrays, lists, delegates, numbers and string builders. ToHexString turns
 * bytes into uppercase hex text, the Call overloads invoke a delegate only when it is non-null,
 * Shuffle permutes a list in place, the Dump methods render collections as text lines through
 * AppendLineFeed, ToRoundDown truncates toward zero at a given decimal place, Import fills a 2D
 * array from a sequence, and HasBit tests one bit of an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// プリミティブ型用 拡張メソッドクラス
	/// </summary>
	public static class PrimitiveExtension {

		/// <summary>
		/// byteを16進数の文字列に変換し出力.
		/// </summary>
		/// <returns>
		/// 16進数の文字列.
		/// </returns>
		/// <param name='bytes'>
		/// 変換するデータ.
		/// </param>
		public static string ToHexString( this byte[] bytes )
		{
			if ( bytes == null )
			{
				throw new ArgumentNullException("bytes");
			}
			// Two output characters per byte, so a 3-byte array gives 6 characters.
			char[] ret = new char[bytes.Length * 2];
			for( int i = 0; i < bytes.Length; i++ )
			{
				// The high nibble picks the first character and the low nibble the second: 0xAF
				// gives 'A' then 'F'.
				ret[i*2+0] = "0123456789ABCDEF"[bytes[i]>>4];
				ret[i*2+1] = "0123456789ABCDEF"[bytes[i]&0x0F];
			}
			return new String(ret);
		}
		

		public static bool IsNullOrEmpty<T>( this IList<T> self ) {
			return self == null || self.Count == 0;
		}
		
		// ***********************************************************************************
		
		public static void Call( this Action action ) {
			if ( action != null ) {
				action();
			}
		}
		public static void Call<T>( this Action<T> action, T arg ) {
			if ( action != null ) {
				action( arg );
			}
		}
		public static void Call<T1, T2>( this Action<T1, T2> action, T1 arg1, T2 arg2 ) {
			if ( action != null ) {
				action( arg1, arg2 );
			}
		}
		public static void Call<T1, T2, T3>( this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3 ) {
			if ( action != null ) {
				action( arg1, arg2, arg3 );
			}
		}

		
		/// <summary>
		/// With [Optional] an omitted result defaults to default(TResult), so a null func returns,
		/// for example, 0 or null.
		/// </summary>
		public static TResult Call<TResult>( this Func<TResult> func, [Optional] TResult result ) {
			return (func != null) ? func() : result;
		}
		public static TResult Call<T, TResult>( this Func<T, TResult> func, T arg, [Optional] TResult result ) {
			return (func != null) ? func( arg ) : result;
		}
		public static TResult Call<T1, T2, TResult>( this Func<T1, T2, TResult> func, T1 arg1, T2 arg2, [Optional] TResult result ) {
			return (func != null) ? func( arg1, arg2 ) : result;
		}
		public static TResult Call<T1, T2, T3, TResult>( this Func<T1, T2, T3, TResult> func, T1 arg1, T2 arg2, T3 arg3, [Optional] TResult result ) {
			return (func != null) ? func( arg1, arg2, arg3 ) : result;
		}

		// ***********************************************************************************

		public static void Shuffle<T>( this IList<T> list ) {
			// A new generator is made on every call.
			var random = new System.Random();
			
			var n = list.Count;
			// Fisher-Yates: each pass swaps position n with a random index from 0 to n inclusive;
			// lists of 0 or 1 items are untouched.
			while ( n > 1 ) {
				n--;
				
				var k = random.Next( n + 1 );
				
				var buf = list[k];
				list[k] = list[n];
				list[n] = buf;
			}
		}

		public static StringBuilder AppendLineFeed( this StringBuilder sb, string str ) {
			return sb.Append( str ).Append( "\n" );
		}
		
		public static string Dump( this IDictionary dict ) {
			var sb = new StringBuilder();
			
			AppendLineFeed( sb, "total=" + dict.Count );
			
			foreach ( DictionaryEntry item in dict )
			{
				AppendLineFeed( sb, item.Key + " : " + item.Value );
			}
			
			return sb.ToString();
		}

		public static string Dump( this IList list, bool isDispTotal = true ) {
			var sb = new StringBuilder();
			
			// A list of exactly one item gets no total line, even when isDispTotal is true.
			if ( isDispTotal && (list.Count != 1) ) {
				AppendLineFeed( sb, "total=" + list.Count );
			}
			
			foreach ( var item in list )
			{
				AppendLineFeed( sb, Convert.ToString( item ) );
			}
			
			return sb.ToString();
		}

		// ***********************************************************************************

		public static double ToRoundDown( this double value, int digits ) {
			double mag = Math.Pow( 10.0, digits );
			// Truncates toward zero: 2.567 with digits 2 gives floor(256.7)/100 = 2.56, and -2.567
			// gives ceiling(-256.7)/100 = -2.56.
			return ( value > 0 ) ? ( Math.Floor( value * mag ) / mag ) : ( Math.Ceiling( value * mag ) / mag );
		}
		
		public static float ToRoundDown( this float value, int digits ) {
			float mag = Mathf.Pow( 10.0f, digits );
			return ( value > 0 ) ? ( Mathf.Floor( value * mag ) / mag ) : ( Mathf.Ceil( value * mag ) / mag );
		}

		// ***********************************************************************************

		public static void Import<T, TSource>( this T[,] table, IEnumerable<TSource> enumerable, Func<TSource, int> funcIndexX, Func<TSource, int> funcIndexY, Func<TSource, T> funcValue ) {
			foreach ( var item in enumerable ) {
				// Indices come from the caller's selectors; one outside the array bounds throws
				// IndexOutOfRangeException, and a later duplicate cell overwrites an earlier one.
				table[funcIndexX( item ), funcIndexY( item )] = funcValue( item );
			}
		}

		// ***********************************************************************************

		public static bool HasBit( this int value, int bitNumber ) {
			// C# masks an int shift count to its low 5 bits, so bitNumber 32 tests bit 0.
			var checkBit = (1 << bitNumber);	// ビット位置
			return ( value & checkBit ) == (checkBit);
		}
	}
}
