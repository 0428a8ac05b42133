/*
 * Waits until application data is ready, loads the advertise spec list, and replaces the
 * advertisement board materials on the leaf objects under this GameObject. On a mobile stadium it
 * collects every matching board renderer and gives them one copied material whose texture is
 * chosen by owner level. Otherwise it groups board renderers by the number in their material name,
 * fills numbered properties on procedural materials with company textures, and gives each group a
 * copied material textured from the company at that position. Nothing runs until BeginSetup is
 * called, and CoStart builds the collections before the coroutines that read them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Impoter class of baseball advertise.
	/// </summary>
	public class BaseballAdvertiseImporter : MonoBehaviour
	{
		////////////////////////////////////////////////
		// define

		public readonly static string proceduralMaterialKeyword = "kanban";
		/// <summary>
		/// Matched with Contains against leaf GameObject names in every tree walk; the procedural
		/// keyword is matched against material names instead.
		/// </summary>
		public readonly static string advertiseObjectKeyword = "kanban";

		////////////////////////////////////////////////
		// variable

		List<ProceduralMaterial> proceduralMaterials;
		/// <summary>
		/// Maps the number parsed from a material name such as Ad_Board_3 to every leaf renderer
		/// that uses that material.
		/// </summary>
		Dictionary<int, List<MeshRenderer>> colorAdvertiseRenderDict;
		/// <summary>
		/// One copied material per board number, shared by every renderer in that number's group.
		/// </summary>
		Dictionary<int, Material> sharedColorAdvertiseMaterialDict;
		// モバイル版用
		List<MeshRenderer> colorAdvertiseRendererList;
		/// <summary>
		/// Single copied material that every mobile board renderer receives.
		/// </summary>
		Material sharedColorAdvertiseMaterial;

		////////////////////////////////////////////////
		// MonoBehaviour functions

		void Start()
		{
		}

		void Update()
		{
		}

		////////////////////////////////////////////////
		// virtual functions

		public void BeginSetup()
		{
			// Setup starts only here, because Start is empty.
			StartCoroutine(CoStart());
		}

		System.Collections.IEnumerator CoStart()
		{
			while (false == ApplicationCore.dataReady) yield return null;

			AssetLoader loader = AssetLoader.Create();
			if (loader != null)
			{
				yield return loader.LoadAsync<BaseballAdvertiseSpecList>(AssetLoader.Type.BaseballSpec, "BaseballAdvertiseSpecList");
				BaseballAdvertiseSpecList advertiseSpecList = loader.GetAsset<BaseballAdvertiseSpecList>();
				// The spec list reference is taken from the loader before the loader is unloaded.
				loader.UnLoadAll();

				if (null != advertiseSpecList)
				{

					// モバイル版専用
					if (BaseballPlatform.UseMobileStadium)
					{
						// ボードを取得
						colorAdvertiseRendererList = new List<MeshRenderer>();
						CreateRendererListRecursivelyForMobile(gameObject);
																
						// Picks the entry for the owner level; an empty name makes the mobile
						// coroutine return before touching any renderer.
						string textureStr = advertiseSpecList.GetTextureName(BaseballSettingsProxy.OwnerLevel);
						
						yield return StartCoroutine(CoChangeColorAdvertiseTextureForMobile(textureStr));

						// Ends setup so the company-id path below never runs on mobile.
						yield break;
					}

					// Returns the list stored in the spec asset itself, not a copy.
					List<int> idName = advertiseSpecList.GetCompanyIdList(BaseballSettingsProxy.OwnerLevel);

										// Stopping on an empty list also keeps the clamp bound
										// companyIds.Count - 1 from going negative in
										// CoChangeColorAdvertiseTexture.
										if (idName.Count == 0)
					{
						yield break;
					}

					// object列挙
					proceduralMaterials = new List<ProceduralMaterial>();
					colorAdvertiseRenderDict = new Dictionary<int, List<MeshRenderer>>();
					// Must be filled before CoChangeColorAdvertiseTexture, which iterates the
					// groups and reads the first renderer of each.
					CreateMaterialListRecursively(gameObject);

					// プロシージャルマテリアル取得
					CreateProceduralMaterialListRecursively(gameObject);

					// プロシージャルのテクスチャを貼替え
					yield return StartCoroutine(CoRebuildProceduralTexture(idName));

					// 通常カラー
					yield return StartCoroutine(CoChangeColorAdvertiseTexture(idName));
				}
			}

			yield break;
		}

		// モバイル版用Rendererリスト作成
		void CreateRendererListRecursivelyForMobile(GameObject parent)
		{
			// Only leaves are tested, so a parent whose name contains the keyword is walked into,
			// not matched.
			if (parent.transform.childCount == 0)
			{
				if (parent.gameObject.name.Contains(advertiseObjectKeyword))
				{
					MeshRenderer ren = parent.GetComponent<MeshRenderer>();
					// Matches any material whose name starts with Ad_Board, numbered or not.
					if (ren != null && ren.sharedMaterial.name.StartsWith("Ad_Board"))
					{
						colorAdvertiseRendererList.Add(ren);
					
					}
				}
			}
			else
			{
				for (int index = 0; index < parent.transform.childCount; index++)
				{
					var child = parent.transform.GetChild(index);
					if (child != null)
					{
						CreateRendererListRecursivelyForMobile(child.gameObject);
					}
				}
			}
		}
		
		void CreateMaterialListRecursively(GameObject parent)
		{
			if (parent.transform.childCount == 0)
			{
				if (parent.gameObject.name.Contains(advertiseObjectKeyword))
				{
					MeshRenderer ren = parent.GetComponent<MeshRenderer>();
					int index;
					// Example: material Ad_Board_3 leaves 3 after the prefix is removed, so its
					// renderer joins group 3; a name such as Ad_Board_A fails to parse and is
					// ignored.
					if (ren != null && ren.sharedMaterial.name.StartsWith("Ad_Board_"))
					{
						string indexStr = ren.sharedMaterial.name.Replace("Ad_Board_", string.Empty);
						if (int.TryParse(indexStr, out index))
						{
							if (false == colorAdvertiseRenderDict.ContainsKey(index))
							{
								colorAdvertiseRenderDict.Add(index, new List<MeshRenderer>());
							}
							colorAdvertiseRenderDict[index].Add(ren);
						}
					}
				}
			}
			else
			{
				for (int index = 0; index < parent.transform.childCount; index++)
				{
					var child = parent.transform.GetChild(index);
					if (child != null)
					{
						CreateMaterialListRecursively(child.gameObject);
					}
				}
			}
		}

		void CreateProceduralMaterialListRecursively(GameObject parent)
		{
			if (parent.transform.childCount == 0)
			{
				if (parent.gameObject.name.Contains(advertiseObjectKeyword))
				{
					MeshRenderer ren = parent.GetComponent<MeshRenderer>();
			
					if (ren != null)
					{
						// Every shared material slot is checked, and a material used by several
						// renderers is added only once.
						foreach (var m in ren.sharedMaterials)
						{
							if (m != null)
							{
								if (m.name.Contains(proceduralMaterialKeyword))
								{
									ProceduralMaterial procedural = m as ProceduralMaterial;
									if (procedural != null)
									{
										if (false == proceduralMaterials.Contains(procedural))
										{
											proceduralMaterials.Add(procedural);
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				for (int index = 0; index < parent.transform.childCount; index++)
				{
					var child = parent.transform.GetChild(index);
					if (child != null)
					{
						CreateProceduralMaterialListRecursively(child.gameObject);
					}
				}
			}
		}

		// モバイル版
		System.Collections.IEnumerator CoChangeColorAdvertiseTextureForMobile(string textureName)
		{
			if (string.IsNullOrEmpty(textureName))
			{
				yield break;
			}

			// Rendererが無い場合は処理しない
			if (colorAdvertiseRendererList.Count == 0)
			{
				yield break;
			}

			// 別のマテリアルにして、テクスチャーも加工する
			sharedColorAdvertiseMaterial = new Material(colorAdvertiseRendererList[0].sharedMaterial);
			sharedColorAdvertiseMaterial.name = "Ad_Board_Replaced";
			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.AdvertisementMobile, textureName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			// When the texture is missing, an error is logged and the copy keeps the original
			// texture, but it is still assigned.
			if (texture != null)
			{
				sharedColorAdvertiseMaterial.mainTexture = texture;
			}
			else
			{
				Debug.LogError("not found texture[ " + textureName + " ].");
			}
			
			loader.UnLoadAll();
			foreach (var renderer in colorAdvertiseRendererList)
			{
				renderer.material = sharedColorAdvertiseMaterial;
			}

		}

		System.Collections.IEnumerator CoChangeColorAdvertiseTexture(List<int> companyIds)
		{
			//// ファイル名サフィックス
			string suffix = "_Sb_01";

			// Materialコピー
			sharedColorAdvertiseMaterialDict = new Dictionary<int, Material>();
			foreach (var renderer in colorAdvertiseRenderDict)
			{
				// The first renderer in each group serves as the template for that group's copy.
				Material mat = new Material(renderer.Value[0].sharedMaterial);
				mat.name += "_Replaced";
			
				// Board number n uses company n-1, clamped to the list. With three ids, board 1
				// gives index 0, board 5 gives index 2, and board 0 gives index 0.
				int index = Mathf.Clamp(renderer.Key - 1, 0, companyIds.Count - 1);
				string imageName = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingDesignId(companyIds[index]);
				// With no image name, the group still gets its copy, keeping the original texture.
				if (string.IsNullOrEmpty(imageName))
				{
				}
				else
				{
					AssetLoader loader = AssetLoader.Create();
					yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Advertisement, imageName + suffix);
					Texture2D texture = loader.GetAsset<Texture2D>();
					if (texture != null)
					{
						mat.mainTexture = texture;
					}
					else
					{
						Debug.LogError("not found texture[ " + imageName + suffix + " ].");
					}
					loader.UnLoadAll();
				}

				// Every group gets an entry whether or not a texture was loaded, so each group's
				// renderers are reassigned below.
				sharedColorAdvertiseMaterialDict.Add(renderer.Key, mat);
			}

			// Material差し替え			
			foreach (var renderers in colorAdvertiseRenderDict)
			{
				foreach (var renderer in renderers.Value)
				{
					if (sharedColorAdvertiseMaterialDict.ContainsKey(renderers.Key))
					{
						renderer.material = sharedColorAdvertiseMaterialDict[renderers.Key];
					}
				}
			}

			yield break;
		}

		System.Collections.IEnumerator CoRebuildProceduralTexture(List<int> companyIds)
		{
			Dictionary<string/*propertyName*/, Texture2D> sourceImage = new Dictionary<string, Texture2D>();


			// プロパティ名
			string suffix = "_Sb_01_K"; // _K:プロシージャル用
			// D2 pads the number to two digits: 1 gives Ad_sub_01 and 12 gives Ad_sub_12.
			string propertyNameFormat = "Ad_sub_{0:D2}";

			foreach (var procedural in proceduralMaterials)
			{
				// Property Ad_sub_(i+1) is paired with companyIds[i].
				for (int i = 0; i < companyIds.Count; ++i)
				{
					int number = i + 1;

					string propertyName = string.Format(propertyNameFormat, number);

					if (procedural.HasProceduralProperty(propertyName))
					{
						// Each property name is loaded at most once across all procedural
						// materials, and the first texture found serves them all.
						if (false == sourceImage.ContainsKey(propertyName))
						{
							string imageName = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingDesignId(companyIds[i]);
							if (string.IsNullOrEmpty(imageName))
							{
							}
							else
							{
								AssetLoader loader = AssetLoader.Create();
								yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Advertisement, imageName + suffix);
								Texture2D texture = loader.GetAsset<Texture2D>();
								if (texture != null)
								{
									sourceImage.Add(propertyName, texture);
								}
								else
								{
									Debug.LogError("not found procedural texture[ " + imageName + suffix + " ]");
								}
								loader.UnLoadAll();
							}
						}
					}
				}
			}

		// Textures are rebuilt only if at least one texture was loaded; each material receives
		// every loaded texture it has a property for.
		if (sourceImage.Count > 0)
			{
				foreach (var procedural in proceduralMaterials)
				{
					foreach (var image in sourceImage)
					{
						if (procedural.HasProceduralProperty(image.Key))
						{
							procedural.SetProceduralTexture(image.Key, image.Value);
						}
					}
					procedural.RebuildTextures();
				}
			}

		yield break;
		}
	}
}
