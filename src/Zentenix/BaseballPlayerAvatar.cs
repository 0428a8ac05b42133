/*
 * Chooses a humanoid Avatar by player height and applies it to the Animator on this object.
 * CoLoadAssets loads the eight prefabs in height order, keeps only each prefab's Animator avatar
 * in a static list, and has to finish before Setup can change anything. UnloadAssets drops the
 * list. Setup swaps the avatar only for pitchers and batters, and only when the chosen avatar's
 * name differs.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Zentenix.Baseball;


namespace Zentenix
{
	public class BaseballPlayerAvatar : MonoBehaviour
	{
		/// <summary>
		/// Values 0 to 7 are indices into avatarPrefab and into the loaded avatar list, which share
		/// this height order.
		/// </summary>
		public enum AvatarHeightType
		{
			None = -1,
			Height165 = 0,
			Height170,
			Height175,
			Height180,
			Height185,
			Height190,
			Height195,
			Height200
		}


		/// <summary>
		/// アバタープレハブリスト
		/// </summary>
		private static List<string> avatarPrefab = new List<string> {
			"BaseballCharacter_Standard_165",
			"BaseballCharacter_Standard_170",
			"BaseballCharacter_Standard_175",
			"BaseballCharacter_Standard_180",
			"BaseballCharacter_Standard_185",
			"BaseballCharacter_Standard_190",
			"BaseballCharacter_Standard_195",
			"BaseballCharacter_Standard_200",
		};

		/// <summary>
		/// アバターリスト
		/// </summary>
		private static List<Avatar> avatarList;


		/// <summary>
		/// 選手の身長からアバターの身長を決める
		/// </summary>
		/// <param name="height"></param>
		/// <returns></returns>
		public static AvatarHeightType GetAvaterHeightType(int height)
		{
			int value = Mathf.Max(0, height - 165);//165以下は計算しない
			// Heights fall into 5 cm steps, rounded to nearest and capped at 7: 177 gives 12/5 =
			// 2.4, which rounds to 2 (Height175); 168 gives 0.6, which rounds to 1 (Height170);
			// 200 and above give 7. None is never returned.
			return (AvatarHeightType)Mathf.Min(Mathf.RoundToInt((float)value / 5f), 7);
		}


		/// <summary>
		/// アセットの読込を行うコルーチン
		/// </summary>
		/// <returns></returns>
		public static IEnumerator CoLoadAssets()
		{
			avatarList = new List<Avatar>();

			AssetLoader loader = AssetLoader.Create();
			foreach (string name in avatarPrefab)
			{
				// AssetBundle内に存在するアセットBundle(中にスキンドメッシュレンダラーが入っている)
				yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballCharaAvatar, name);
				// Each load is awaited before the next one starts, so the list keeps the prefab
				// order.
				GameObject prefab = loader.GetAsset<GameObject>();

				// アバター情報を取得するために、Prefabに含まれているアバター(Humanoidで指定されている)を取得する
				var clone = Object.Instantiate(prefab);
				// A temporary instance is created only to read its Animator's avatar, and is
				// destroyed right after.
				avatarList.Add(clone.GetComponent<Animator>().avatar);
				Object.Destroy(clone);
			}
			loader.UnLoadAll();
		}


		/// <summary>
		/// アセットのアンロード
		/// </summary>
		public static void UnloadAssets()
		{
			if (avatarList != null)
			{
				avatarList.Clear();
			}
			avatarList = null;
		}


		private static Avatar GetAvatar(IBaseballPersonalAppearanceData data)
		{
			if (avatarList != null)
			{
				var avatarType = GetAvaterHeightType(data.Height);
				int i = (int)avatarType;
				// The index always lies in 0 to 7 because the height type is clamped, so this
				// depends on the list holding all eight entries.
				return avatarList[i];
			}
			// When assets were never loaded or have been unloaded, null is returned and Setup
			// keeps the current avatar.
			return null;
		}



		private Animator animator;


		void Start()
		{
			animator = this.GetComponent<Animator>();
		}


		void Update()
		{
			
		}


		/// <summary>
		/// アバターをセットアップする
		/// </summary>
		/// <param name="data">アバターに反映する情報</param>
		public void Setup(IBaseballPersonalAppearanceData data, ConstBaseballScene.Role role)
		{
			// Other roles keep their current avatar.
			if (role == ConstBaseballScene.Role.Pitcher || role == ConstBaseballScene.Role.Batter)
			{
				//指定されたAvatarを取得する
				var avatar = GetAvatar(data);
				if (avatar != null)
				{
					// 変更の必要なし
					if (animator.avatar.name.Equals(avatar.name))
					{
						// A matching name is treated as the same avatar, so reassignment is
						// skipped.
						return;
					}

					//Avatarを変更する
					animator.avatar = avatar;
				}
			}
		}

	}
}
