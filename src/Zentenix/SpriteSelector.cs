//SpriteSelector.cs
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Zentenix
{
		public class SpriteSelector
		{
				/// <summary>
				/// Tables are keyed by atlas and prefix; each pair is built once, so later changes
				/// to the atlas are not seen by GetTable.
				/// </summary>
				private MultipleDictionary<UIAtlas, string, Dictionary<int, string>> cache;

				public SpriteSelector()
				{
						this.cache = new MultipleDictionary<UIAtlas, string, Dictionary<int, string>>();
				}

				public Dictionary<int, string> GetTable(UIAtlas atlas, string prefix = "")
				{
						Dictionary<int, string> table;
						if (!this.cache.TryGetValue(atlas, prefix, out table))
						{
								// キャッシュがなければ、新規に作成してキャッシュに登録
								table = CreateSpriteTable(atlas, prefix);
								this.cache[atlas, prefix] = table;
						}
						return table;
				}

				/// <summary>
				/// スプライト辞書の作成処理
				/// </summary>
				/// <param name='atlas'>
				/// 対象アトラス
				/// </param>
				/// <param name='prefix'>
				/// スプライト名頭部共通文字列。
				/// ""を指定した場合には頭部抜き取り処理は行われない。
				/// </param>
				public static Dictionary<int, string> CreateSpriteTable(UIAtlas atlas, string prefix = "")
				{
						Dictionary<int, string> table = new Dictionary<int, string>();

						// スプライト名末尾の数値の桁数を調べる
						int l = 0;
						// The digit width comes from the first sprite in the atlas whose name ends
						// in digits, whatever the prefix; if none does, l stays 0 and every sprite
						// is skipped below.
						foreach (UISpriteData sprite in atlas.spriteList)
						{
								MatchCollection ms = Regex.Matches(sprite.name, "[0-9]+$");
								foreach (Match m in ms)
								{
										l = m.Value.Length;
								}
								if (l > 0) break;
						}


						foreach (UISpriteData sprite in atlas.spriteList)
						{
								// An empty prefix keeps every sprite.
								if (!string.IsNullOrEmpty(prefix) && !sprite.name.StartsWith(prefix))
										continue;

								if (sprite.name.Length < l)
										continue;
								// Example: with width 3, the name icon_012 gives 012, which parses
								// to key 12.
								string numAlias = sprite.name.Substring(sprite.name.Length - l, l);
								int alias;
								if (!int.TryParse(numAlias, out alias))
								{
										// エラー
										continue;
								}

								// Two names that yield the same number make Dictionary.Add throw.
								table.Add(alias, sprite.name);
						}

						return table;
				}
		}

}
