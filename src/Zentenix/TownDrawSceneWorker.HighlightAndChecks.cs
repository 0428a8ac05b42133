/*
 * Builds selection outlines around town buildings, switches their sprites between a gray-scale
 * shader and the default one, and answers grid questions about what sits at a clicked or given
 * cell and whether a facility may be placed there. An outline is made by copying a building's
 * image, tinting the copy and stamping it at every offset on a square ring of px pixels; the
 * resulting objects are stored in buildingEdgeDic under the building's kind and item id. Placement
 * checks turn the mouse point into a grid point, center the moving object's footprint on it, and
 * then consult the map bounds, the stadium area and CheckNixCached. SetMoveSource, ResetMoveSource
 * and the construction outline read selectedBuilding, and the placement checks read moveBuilding
 * or movePath, so those fields must be set first. InitializeBuilding loads prefab assets and then
 * places facilities across several frames within a per-frame time budget.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
	public partial class TownDrawSceneWorker : SceneWorker
		, ICueReceiver<HomeTownUICue>
		, ICueReceiver<HomeTownCue>
		, ICueReceiver<TownDrawCue>
	{
		/// <summary>
		/// Outlines a building that is under construction. The building's sprites are copied into
		/// the capture place and rendered to renderTextureUtil.tex2d, and the outline is built from
		/// that texture inside the capture callback, so buildingEdgeDic is filled only once the
		/// coroutine has finished even though this method returns true at once. It returns false
		/// when px exceeds edgePxRateLimit or the cell's object has no transform.
		/// </summary>
		private bool SelectedConstructionBuildingFillColor(GridPoint pos, int px, Color fillColor)
		{
			if( px > edgePxRateLimit ) return false;

			DrawnObject drawn = gridMap[pos.x, pos.y];
			Transform target = drawn.transform;
			if (target == null)
			{
				return false;
			}

			GameObject EdgeBuilding = AddChild( drawn.gameObject );
			EdgeBuilding.name = "縁取り入れ物";

			DrawnBuilding drawnBuilding = drawn as DrawnBuilding;
			float width = selectedBuilding.width * GridSize.x;
			float height = selectedBuilding.height * GridSize.y;

			// 存在しない建設中画像をパネル引き伸ばしで設定しているため
			// 実画像の幅を取得して算出
			UISprite[] underConstructionSprites = Prefabs.UnderConstruction.Top.GetComponentsInChildren<UISprite>( true );
			// These hold the largest width and height among all under-construction sprites,
			// inactive ones included, and pad the captured area below.
			float underHeight = 0;
			float underWidth = 0;
			foreach( UISprite sprite in underConstructionSprites )
			{
				if( underHeight < sprite.height ) underHeight = sprite.height;
				if( underWidth < sprite.width ) underWidth = sprite.width;
			}

			// テクスチャデータ作成用に複製、分解
			renderTextureUtil.tmpTarget = AddChild( renderTextureUtil.CapturePlace, drawn.gameObject );
			UISprite[] spriteCollection = renderTextureUtil.tmpTarget.GetComponentsInChildren<UISprite>( true );

			// The bounds start at zero, so the span always includes the copy's origin: sprites at
			// x = -40 and x = 60 give a span of 100, and with an underWidth of 100 the captured
			// width becomes 200.
			float minX = 0.0f, maxX = 0.0f;
			float minY = 0.0f, maxY = 0.0f;
			foreach( UISprite sprite in spriteCollection )
			{
				Vector3 pos2 = sprite.transform.localPosition;
				if( pos2.x < minX ) minX = pos2.x;
				if( maxX < pos2.x ) maxX = pos2.x;
				
				if( pos2.y < minY ) minY = pos2.y;
				if( maxY < pos2.y ) maxY = pos2.y;
			}

			// テクスチャに記録する幅・高さを算出
			// 記録する幅・高さ-底面のズレはInteractiveで吸収
			width = Mathf.Abs (maxX - minX) + underWidth;
			height = Mathf.Abs (maxY - minY) + underHeight;

			DrawnBuilding tmpDrawn = renderTextureUtil.tmpTarget.GetComponent<DrawnBuilding>();
			// The icon is hidden on the copy only, so it stays out of the captured texture while
			// the real building keeps it.
			NGUITools.SetActive (tmpDrawn.iconObject, false);

			// スプライトアニメーションの再生を停止
			UISpriteAnimation[] anims = tmpDrawn.GetComponentsInChildren<UISpriteAnimation>( true );
			List<UISpriteAnimation> whitelist = new List<UISpriteAnimation>();
			whitelist.AddRange( anims.ToList() );
			// Every animation is present in whitelist, so each one is found and destroyed
			// immediately, before the capture starts.
			foreach( UISpriteAnimation spriteAnim in anims )
			{
				UISpriteAnimation delAnim = whitelist.Find( x => x == spriteAnim );
				if( delAnim != null ) UnityEngine.Object.DestroyImmediate(delAnim);
			}

			StartCoroutine (renderTextureUtil.CaptureTexture (new Vector2 (width, height), () =>
			{
				// This first texture is the untinted image drawn at MoveBuildingDepth; it is the
				// object stored in buildingEdgeDic together with the edge container.
				GameObject explainFrontBase = NGUITools.AddChild( EdgeBuilding.gameObject );				
				explainFrontBase.name = "OFFSCREEN_UITEXTURE_FRONT";
				UITexture frontPicBase = explainFrontBase.AddComponent< UITexture >();
				frontPicBase.pivot = UIWidget.Pivot.BottomLeft;
				frontPicBase.mainTexture = renderTextureUtil.tex2d;
				frontPicBase.width = (int)width;
				frontPicBase.height = (int)height;
				frontPicBase.depth = TownDrawSceneWorker.MoveBuildingDepth;

				explainFrontBase.transform.localPosition = Vector3.zero;


				// This second texture is only a tinted template: it is copied once for each ring
				// offset and then destroyed.
				GameObject explainFront = NGUITools.AddChild( EdgeBuilding.gameObject );				
				explainFront.name = "OFFSCREEN_UITEXTURE";
				UITexture frontPic = explainFront.AddComponent< UITexture >();
				frontPic.pivot = UIWidget.Pivot.BottomLeft;
				frontPic.mainTexture = renderTextureUtil.tex2d;
				frontPic.width = (int)width;
				frontPic.height = (int)height;

				SetFillColor( explainFront.transform, fillColor );
				// Offsets run from -px to px on both axes, and cells strictly inside are skipped,
				// which leaves the square's border. With px = 2 that is 25 offsets minus 9 inner
				// ones, so 16 copies; with px = 0 it is a single copy at (0,0).
				for (int i = px * -1;i <= px;i++)
				{
					for (int j = px * -1;j <= px;j++)
					{
						if (j > px * -1 && j < px && i > px * -1 && i < px)
						{
							continue;
						}
						GameObject obj = AddChild (EdgeBuilding, explainFront);
						obj.transform.localPosition = new Vector3 (j, i, 0.0f);
						obj.transform.localScale = Vector3.one;

						// Copies here get a fixed depth of 999999, unlike
						// SelectedBuildingFillColor, which puts them one depth below the image.
						obj.GetComponentInChildren <UITexture> ().depth = 999999;
					}
				}

				// The ring copies are separate clones, so the template can go once they exist.
				DestroyObject( explainFront );

				// Assigning to the key replaces any earlier entry for the same kind and item id.
				buildingEdgeDic[drawnBuilding.kind, drawnBuilding.itemId] = new BuildingEdgeObjects(explainFrontBase, EdgeBuilding);
			}));

			return true;
		}

		/// <summary>
		/// Outlines a finished building in one pass. It clones the building object as target2 so
		/// the image draws at MoveBuildingDepth plus the building's depth plus editDepth. Tinted
		/// copies of its inner sprite, or of its ViewerTexture when the BuildingPrefab holder is
		/// empty, go one depth lower at the ring offsets, so only their edges show around the
		/// image. Both objects are recorded in buildingEdgeDic. It returns false when px exceeds
		/// edgePxRateLimit or there is no transform.
		/// </summary>
		private bool SelectedBuildingFillColor(GridPoint pos, int px, Color fillColor, int editDepth = 0)
		{
			if( px > edgePxRateLimit ) return false;

			DrawnObject drawn = gridMap[pos.x, pos.y];
			Transform target = drawn.transform;
			if (target == null)
			{
				return false;
			}

			bool isTextureBadge = false;

			DrawnBuilding drawnBuilding = drawn as DrawnBuilding;
			GameObject target2 = AddChild( drawn.gameObject, target.gameObject );

			target2.transform.localScale = Vector3.one;
			target2.name = target.gameObject.name;
			// Only the first UISprite found under the clone gets the raised depth.
			target2.GetComponentInChildren< UISprite >().depth = TownDrawSceneWorker.MoveBuildingDepth + drawnBuilding.depth + editDepth;

			Destroy (target2.GetComponent<UIPanel> ());
			Transform child;
			// An empty BuildingPrefab holder means the building is shown through its
			// ViewerTexture, which is a UITexture, so the depth below must be set on UITexture
			// instead of UISprite.
			if (target2.transform.FindChild ("BuildingPrefab").childCount != 0) {
				child = target2.transform.FindChild ("BuildingPrefab").GetChild (0);
			} else {
				child = target2.transform.FindChild ("ViewerTexture");
				isTextureBadge = true;
			}

			GameObject EdgeBuilding = AddChild( drawn.gameObject );
			EdgeBuilding.name = "縁取り入れ物";
			// The container takes the child's local offset so the ring copies line up with the
			// image.
			EdgeBuilding.transform.localPosition = child.localPosition;

			GameObject sample = AddChild( EdgeBuilding, child.gameObject);
			SetFillColor (sample.transform, fillColor);
			// Ring of offsets on the square's border: px = 1 gives the 8 cells around (0,0).
			for (int i = px * -1; i <= px; i++)
			{
				for (int j = px * -1; j <= px; j++)
				{
					
					if( j > px*-1 && j < px && i > px*-1 && i < px )
					{
						continue;
					}
					GameObject obj = AddChild (EdgeBuilding, sample);
					obj.transform.localPosition = new Vector3 (j, i, 0.0f);
					obj.transform.localScale = Vector3.one;
					if (!isTextureBadge) {
						// One depth below the cloned image, so the tinted copies show only where
						// they stick out past its edges.
						obj.GetComponentInChildren<UISprite> ().depth = TownDrawSceneWorker.MoveBuildingDepth + drawnBuilding.depth + editDepth - 1;
					} else {
						obj.GetComponentInChildren<UITexture> ().depth = TownDrawSceneWorker.MoveBuildingDepth + drawnBuilding.depth + editDepth - 1;
					}
				}
			}

			// The template is removed once all ring copies exist; only the copies stay under
			// EdgeBuilding.
			DestroyObject( sample );

			DrawnBuilding b = drawn as DrawnBuilding;
			buildingEdgeDic[ b.kind, b.itemId ] = new BuildingEdgeObjects( target2, EdgeBuilding );
			return true;
		}

		/// <summary>
		/// グレースケール化　対象の選定 ビル/ギミック/乗用車
		/// </summary>
		/// <param name="isGray">trueならグレースケール化 falseなら通常に戻す</param>
		private void ChangeGrayScaleGimmick(bool isGray)
		{
			// Only s depends on isGray. The selected building and the icons of the others always
			// get DefaultShader with copyInstance set, so they keep their colors in gray mode and
			// get fresh per-sprite atlas copies on every call.
			Shader s = (isGray) ? GrayScaleShader : DefaultShader;

			foreach (DrawnBuilding drawnBuilding in buildingList)
			{
				Transform buildingPrefab = drawnBuilding.gameObject.transform.FindChild ("BuildingPrefab");

				// 対象施設の場合は通常シェーダーにする
				// 対象が決まっていないか対象でない場合はグレースケールにする
				if (selectedBuilding != null && drawnBuilding.kind == selectedBuilding.kind && drawnBuilding.itemId == selectedBuilding.itemId )
				{
					ChangeShader( buildingPrefab.gameObject, DefaultShader, true );
				}
				else
				{
					ChangeShader( buildingPrefab.gameObject, s );
					if (drawnBuilding.iconObject != null) {
						ChangeShader (drawnBuilding.iconObject, DefaultShader, true);
					}
				}
			}
			foreach (GameObject gimmickObj in gimmickList)
			{
				// Each gimmick object must carry a DrawnGimmick component for the pattern to be
				// read.
				DrawnGimmick g = gimmickObj.GetComponent< DrawnGimmick >();
				switch (g.GimmickPattern)
				{
				// Gimmicks with the default (None) pattern are left unchanged in both directions.
				case GimmickPattern.None:			// デフォルトの場合は変更しない
					break;
				default:
					ChangeShader(
						gimmickObj,
						s
					);
					break;
				}
			}
			// Cars, the under-construction placeholders and the flight objects change with s; the
			// first two go through the shared-atlas path, since copyInstance stays false.
			foreach (Transform obj in Group.Cars.transform)
			{
				ChangeShader(obj.gameObject, s);
			}
			foreach (Transform obj in Prefabs.UnderConstruction.LeftTop.transform)
			{
				ChangeShader(obj.gameObject, s);
			}

			// The flight objects are handled only when a flightManager exists.
			if( flightManager != null )
			{
				flightManager.ChangeFlightObjectShader( s );
			}
		}

		/// <summary>  グレーにする対象はモデルとか通路とか  </summary>
		private void FillGrayScaleGimmick()
		{
			ChangeGrayScaleGimmick( true );
		}

		/// <summary> グレースケールを解除 </summary>
		public void ClearGrayScaleGimmick()
		{
			ChangeGrayScaleGimmick( false );
		}


		/// <summary>
		/// 子要素のスプライトに指定シェーダーを適用する
		/// </summary>
		public static void ChangeShader(GameObject go, Shader shader, bool copyInstance=false, List<string> neglectNames=null )
		{
			// Without the includeInactive argument, only sprites on active objects are collected.
			UISprite[] childSprites = go.GetComponentsInChildren<UISprite>();
			
			// 子要素にあるスプライトを参照しマテリアルをチェック
			// 色切り替えをしている場合は色数に応じてマテリアルの数が増えて
			// かつsharedMaterialでは１種類の色しか設定できない
			// マテリアルを複製をして個別の色を持たせて、元のマテリアルではなく複製したマテリアルをsharedMaterialで設定する
			
			List<GameObject> delList = new List<GameObject>();
			foreach( UISprite sprite in childSprites )
			{
				// 除外名称をチェック
				if( sprite!=null && sprite.gameObject !=null && neglectNames!=null )
				{
					// A sprite is skipped when its object's name exactly matches any entry in
					// neglectNames.
					List<string> m = neglectNames.FindAll( x => x == sprite.gameObject.name );
					if( m.Count > 0 ) continue;
				}

				// 処理を軽くするため、指定シェーダーと一致していたら変更しない
				if( !copyInstance )
				{
					// This path changes the shader of the atlas's shared material, so every sprite
					// that uses that atlas changes with it. Sprites with no atlas or material, or
					// whose shader already matches, are skipped.
					if( sprite.atlas==null ) continue;
					if( sprite.atlas.spriteMaterial==null ) continue;
					if( sprite.atlas.spriteMaterial.shader==shader ) continue;
					sprite.atlas.spriteMaterial.shader = shader;
				}
				else
				{
				
					// GrayScaleAtlas children left by an earlier call are collected here and
					// destroyed only after the new copy is attached. The new copy is created after
					// this collection and so is not in delList, which leaves each sprite with at
					// most one such child.
					foreach( Transform child in sprite.gameObject.transform )
					{
						if (child == null)
						{
							continue;
						}
						if (child.gameObject.name != "GrayScaleAtlas")
						{
							continue;
						}
						delList.Add (child.gameObject);
				 	}

					UIAtlas atlas = null;
				
					// ReferenceAtlasHelperが設定されている場合は参照を置き換えて設定
					ReferenceAtlasHelper portableAtlas = sprite.atlas.gameObject.GetComponent< ReferenceAtlasHelper >();
					// When the atlas carries a ReferenceAtlasHelper, its replacement atlas is
					// cloned instead of the atlas itself.
					if( portableAtlas != null ) atlas = UnityEngine.Object.Instantiate( sprite.atlas.replacement ) as UIAtlas;
					else atlas = UnityEngine.Object.Instantiate( sprite.atlas ) as UIAtlas;
								
					if (atlas != null)
					{
						// The clone is parented to the sprite and deactivated, so it is destroyed
						// together with the sprite.
						atlas.transform.parent = sprite.gameObject.transform;
						atlas.transform.gameObject.name = "GrayScaleAtlas";
						atlas.transform.localPosition = Vector3.zero;

						if (atlas != null)
						{
							atlas.gameObject.SetActive (false);
						}

						if (atlas.spriteMaterial != null)
						{
							// マテリアルを複製してシェーダーを変更
							Material m = Material.Instantiate( atlas.spriteMaterial ) as Material;
							m.name = "CopyMat:" + sprite.name;
							m.shader = shader;
							
							m. SetTexture("_MainTex", sprite.material.GetTexture("_MainTex"));
							m.SetTexture("_MaskTex", sprite.material.GetTexture("_MaskTex"));

							// 調整対象となるアトラス側のマテリアルを複製したものに設定
							atlas.spriteMaterial = m;
								
							// エントリーで呼び出されるアトラスを設定しているもので上書き
							sprite.atlas = atlas;
						}
					}
					
					foreach (GameObject obj in delList)
					{
						UnityEngine.Object.DestroyImmediate (obj);
					}
					delList.Clear ();
				}
			}
		}

		private void ChangeFacilityAlpha(DrawnBuilding drawn, float alpha)
		{
			// The alpha is set on the UIWidget found on the building's root object.
			UIWidget sprite = drawn.GetComponent< UIWidget >();
			sprite.alpha = alpha;
		}

		public void SetMoveSource()
		{
			// selectedBuilding must be set. Its outline is removed and it is drawn at half alpha
			// while it is registered as the source of a move.
			ClearBuildingFillColor( selectedBuilding.kind, selectedBuilding.itemId );
			ChangeFacilityAlpha(selectedBuilding, 0.5f);
			moveSourceFacility.Add(selectedBuilding);
		}

		public void ResetMoveSource()
		{
			// Undoes SetMoveSource for the current selectedBuilding by restoring full alpha and
			// removing it from moveSourceFacility.
			ChangeFacilityAlpha( selectedBuilding, 1.0f );
			moveSourceFacility.Remove( selectedBuilding );
		}

		/// <summary>
		/// ビル配置箇所を知らせる色付きグリッドを表示
		/// </summary>
		public void SetBuildingGridHighlight()
		{
			// ハイライトを消す
			foreach (GameObject go in highlightSpriteList)
			{
				Destroy(go);
			}
			// Old tiles are destroyed before new ones are made, so repeated calls never stack
			// highlights.
			highlightSpriteList.Clear();

			// ビル施設の情報を得る
			DrawnBuilding drawPath = moveBuilding.GetComponent< DrawnBuilding >();

			// ハイライト背景を設置
			Transform anchor = moveBuilding.transform.FindChild("GridHighlights");
			UIPanel panel = anchor.gameObject.GetComponent< UIPanel >(); 
			// The depth of 10000 is set only when the panel is first added; a panel already
			// present keeps its own depth.
			if (panel == null)
			{
				panel = anchor.gameObject.AddComponent< UIPanel >();
				panel.depth = 10000;
			}
			
			for (int i = 0; i < drawPath.width; ++i)
			{
				for (int j = 0; j < drawPath.height; ++j)
				{
					GameObject obj = AddChild(anchor.gameObject, Prefabs.Highlight);
					// Tiles sit at grid offsets from -width to -1 and from -height to -1: a 2x2
					// building gets (-2,-2), (-2,-1), (-1,-2) and (-1,-1).
					obj.transform.localPosition = GridToWorldPoint3(new GridPoint(i - drawPath.width, j - drawPath.height));

					highlightSpriteList.Add(obj);
				}
			}
		}

		public void ChangeHighlightColor( Transform targetObjcet, Color color )
		{
			// Only direct children are recolored, and only those with a UISprite.
			int count = targetObjcet.childCount;
			for( int i=0; i<count; i++ )
			{
				Transform child = targetObjcet.GetChild(i);
				UISprite sprite = child.GetComponent< UISprite >();
				
				if (sprite != null)
				{
					sprite.color = color;
				}
			}
		}

		private void ChangeSpriteColor( Transform targetObjcet )
		{
			// Recurses through the whole hierarchy and tints both UISprite and UITexture widgets
			// with Colors.BuildingFill.
			int childCount = targetObjcet.childCount;
			for (int i = 0; i < childCount; ++i)
			{
				Transform child = targetObjcet.GetChild(i);
	
				UISprite sprite = child.GetComponent< UISprite >();
				if (sprite != null)
				{
					sprite.color = Colors.BuildingFill;
				}

				UITexture texture = child.GetComponent< UITexture >();
				if (texture != null)
				{
					texture.color = Colors.BuildingFill;
				}

				if (child.childCount > 0)
				{
					ChangeSpriteColor( child );
				}
			}
		}

		/// <summary>
		/// 現在移動しているPrefabを更新
		/// </summary>
		/// <param name="mainUnit"></param>
		private void UpdateCurrentMovingPrefab(GameObject mainUnit)
		{
			// The previous prefab is always destroyed; when mainUnit is null, the field is left
			// pointing at it.
			if (currentMovingPrefab)
			{
				Destroy (currentMovingPrefab);
			}
			if (mainUnit)
			{
				currentMovingPrefab = mainUnit;
			}
		}

		/// <summary>
		/// 施設に付与されているアニメーションを止める（動いていると配置時に違う状態の場合がある）
		/// </summary>
		/// <param name="mainUnit"></param>
		private void PauseFacilityPrefab(GameObject mainUnit)
		{
			// スプライトアニメションを停止
			UISpriteAnimation[] spriteAnims = mainUnit.GetComponentsInChildren<UISpriteAnimation> ();
			// Only components on active objects are found and paused.
			foreach (UISpriteAnimation anim in spriteAnims)
			{
				anim.Pause ();
			}
			// 積層アニメションを停止
			UISpriteDeltaAnimation[] stackAnims = mainUnit.GetComponentsInChildren<UISpriteDeltaAnimation> ();
			foreach (UISpriteDeltaAnimation deltaAnim in stackAnims) {
				deltaAnim.Pause ();
			}

			// パーティクルを停止
			ParticleSystem[] particles = mainUnit.GetComponentsInChildren< ParticleSystem >();
			foreach (ParticleSystem particle in particles)
			{
				particle.Pause();
			}
		}

		/// <summary>
		/// クリックした座標を確認
		/// </summary>
		/// <returns>true:OK false:NG</returns>
		public bool CheckClickedPosition()
		{
			// A click is accepted only when its cell lies inside the map bounds, outside the
			// stadium area, and CheckNixCached reports nothing for that one cell.
			Vector3 clickPos = GetWorldMousePoint(Group.Facilities);
			GridPoint clickGripPoint = WorldToGridPoint(clickPos);
			if (IsPositionInMap(clickGripPoint) == false)
			{
				return false;
			}

			// 球場設置ポイントは対象外とする
			if (IsPositionInStadiumArea(clickGripPoint) == true)
			{
				return false;
			}

			GridPoint size = new GridPoint(1, 1);
			if (CheckNixCached(clickGripPoint, size) == true)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 指定の座標が配置できる範囲内か確認
		/// </summary>
		/// <param name="gp">指定座標</param>
		/// <returns>true:できる false:できない</returns>
		public bool IsPositionInMap(GridPoint gp)
		{
			// Valid cells run from -mapEndX to mapStartX and from -mapEndY to mapStartY, both ends
			// included: with mapStartX = 10 and mapEndX = 10, x may be -10 through 10.
			if ((gp.x > mapStartX || gp.x < -mapEndX) || (gp.y > mapStartY || gp.y < -mapEndY))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 指定の施設が配置できる範囲内か確認
		/// </summary>
		/// <param name="obj">指定オブジェクト</param>
		/// <returns>true:できる false:できない</returns>
		public bool IsObjectInMap(DrawnObject obj)
		{
			// The far corner of the footprint must also fit: with mapStartX = 10, an object of
			// width 3 at x = 9 reaches x = 11 and is rejected.
			if ((((obj.position.x + (obj.width-1)) > mapStartX) || (obj.position.x < -mapEndX)) || (((obj.position.y + (obj.height-1)) > mapStartY) || (obj.position.y < -mapEndY)))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 指定の場所に建物があるかチェック
		/// </summary>
		/// <returns>建物がある場合はその建物 ない場合はnull</returns>
		public DrawnBuilding CheckObjectPatternBuilding()
		{
			Vector3 clickPos = GetWorldMousePoint(Group.Facilities);
			GridPoint clickGripPoint = WorldToGridPoint(clickPos);
			// The grid overload confirms there is a building cell before gridMap is cast to
			// DrawnBuilding below.
			if (CheckObjectPatternBuilding(clickGripPoint) == false)
			{
				return null;
			}

			DrawnObject baseDrawn = gridMap[clickGripPoint.x, clickGripPoint.y];
			DrawnBuilding drawnBuilding = baseDrawn as DrawnBuilding;

			// In CreatePath mode, or for an item id of 0, the method returns null and leaves
			// selectedBuilding as it was.
			if (mode != TownDrawModeType.CreatePath && drawnBuilding.itemId != 0)
			{
				selectedBuilding = baseDrawn.gameObject.GetComponent< DrawnBuilding >();

				// Only buildings with status Builded get an outline, drawn with MoveBuildingDepth
				// as the extra depth.
				if (drawnBuilding.status == HomeTown.BuildStatus.Builded)
				{
					// 建設中でない場合は従来の枠線
					// Prefabにオフセットがあると正確に描画できないのでPrefab部分を取得
					SelectedBuildingFillColor(clickGripPoint, edgePxRate, Colors.BuildingEdgeEnable, MoveBuildingDepth);
				}
				else
				{
					// 建設中のものは枠線を表示しない
				}

				return drawnBuilding;
			}

			return null;
		}


		public bool IsExistGrid( GridPoint gp )
		{
			// The bounds check comes before indexing gridMap.
			if (IsPositionInMap(gp) == false)
			{
				return false;
			}
			DrawnObject baseDrawn = gridMap[gp.x, gp.y];
			return baseDrawn != null;
		}

		/// <summary>
		/// 指定の座標に建物があるかチェック
		/// </summary>
		/// <param name="gp">指定座標</param>
		/// <returns>trueで建物 falseで建物以外</returns>
		public bool CheckObjectPatternBuilding(GridPoint gp)
		{
			// 配置可能エリアの外もOK
			if (IsPositionInMap(gp) == false)
			{
				// 1x1のサイズを指定して調査
				GridPoint unity = new GridPoint( 1, 1 );
				// Outside the placeable bounds the same one-cell test is used, so a cell beyond
				// the bounds still reports a building when gridMap holds one there.
				if( gridMap.IsExist(gp, unity) == false) return false;
				
				DrawnObject drawn = gridMap[ gp.x, gp.y ];
				if( (DrawnObjectType)drawn.type == DrawnObjectType.Building ) return true;
				return false;
			}

			GridPoint size = new GridPoint(1, 1);
			if (gridMap.IsExist(gp, size) == false)
			{
				return false;
			}

			DrawnObject baseDrawn = gridMap[gp.x, gp.y];
			if ((DrawnObjectType)baseDrawn.type == DrawnObjectType.Building)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 運営施設の相性効果のリストを作成する
		/// </summary>
		/// <param name="baseDrawn"></param>
		/// <param name="townItemId"></param>
		/// <param name="gridMap"></param>
		/// <returns></returns>
		public List<Zentenix.ProtocolService.Param.HomeTownCompatibilityEffect> CalculateCompatibilityFacilities(DrawnObject baseDrawn, long townItemId, BuildingGridMap gridMap)
		{
			List<Zentenix.ProtocolService.Param.HomeTownCompatibilityEffect> list = new List<Zentenix.ProtocolService.Param.HomeTownCompatibilityEffect>();

			// An unknown pattern or an empty compatibility spec list yields an empty list.
			TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(baseDrawn.pattern);
			if (spec == null)
			{
				return list;
			}

			// 相性効果施設のリスト
			List<TownInstitutionCompatibilitySpec> compatibilitySpecList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTownInstitutionCompatibilitySpecList(spec.CompanyId);
			if (compatibilitySpecList == null)
			{
				return list;
			}

			// 相性効果施設のリスト分ループ
			foreach (TownInstitutionCompatibilitySpec compatibilitySpec in compatibilitySpecList)
			{
				// The scan covers the building's footprint grown by Range on each side: x = 5,
				// width = 2 and Range = 1 give columns 4 through 7.
				int startX = baseDrawn.x - compatibilitySpec.Range;
				int endX = baseDrawn.x + baseDrawn.width + compatibilitySpec.Range -1;
				int startY = baseDrawn.y - compatibilitySpec.Range;
				int endY = baseDrawn.y + baseDrawn.height + compatibilitySpec.Range -1;
				
				// 配置可能エリア分ループ
				for (int x = startX; x <= endX; x++)
				{
					for (int y = startY; y <= endY; y++)
					{
						GridPoint gp = new GridPoint(x, y);
						// The bounds come from this scene's map, while the lookups use the gridMap
						// argument.
						if (IsPositionInMap(gp) == false)
						{
							continue;
						}
						GridPoint size = new GridPoint(1, 1);
						if (gridMap.IsExist(gp, size) == false)
						{
							continue;
						}
						
						DrawnObject drawn = gridMap[gp.x, gp.y];
						if ((DrawnObjectType)drawn.type != DrawnObjectType.Building)
						{
							continue;
						}
						
						DrawnBuilding drawnBuilding = drawn as DrawnBuilding;
						// 自分自身の建物は判定外
						if (drawnBuilding.itemId == townItemId)
						{
							continue;
						}
						
						// 仮状態の建物も判定外
						if (drawnBuilding.status != HomeTown.BuildStatus.Builded)
						{
							continue;
						}
						
						// 運営施設以外は判定外
						if (drawnBuilding.kind != HomeTown.FacilityKind.Capitalized)
						{
							continue;
						}
						
						// 判定済みの施設は判定外
						if (list.FindAll(e => e.townItemId == drawnBuilding.itemId).Count != 0)
						{
							continue;
						}
						
						TownInstitutionSpec baseSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(drawn.pattern);
						
						if (baseSpec == null)
						{
							continue;
						}
						
						// 攻撃をする建物か、攻撃をされる建物の場合
						if (compatibilitySpec.CompanyId == baseSpec.CompanyId && compatibilitySpec.TargetCompanyId == spec.CompanyId || compatibilitySpec.CompanyId == spec.CompanyId && compatibilitySpec.TargetCompanyId == baseSpec.CompanyId)
						{
							Zentenix.ProtocolService.Param.HomeTownCompatibilityEffect e = new Zentenix.ProtocolService.Param.HomeTownCompatibilityEffect();
							e.type = compatibilitySpec.Type;
							e.townItemId = drawnBuilding.itemId;
							list.Add(e);
							continue;
						}
					}
				}
			}
			
			return list;
		}
		/// <summary>
		/// 指定の場所に通路があるかチェック
		/// </summary>
		/// <returns>true:通路 false:それ以外 </returns>
		public bool CheckObjectPatternPath()
		{
			// Reads the mouse point on the Paths layer and tests the cell under it.
			Vector3 clickPos = GetWorldMousePoint(Group.Paths);
			return CheckObjectPatternPath(WorldToGridPoint(clickPos));
		}

		/// <summary>
		/// 指定の場所に通路があるかチェック
		/// </summary>
		/// <param name="clickPos">クリックしたワールド座標 変換後の値</param>
		/// <returns>true:通路 false:それ以外 </returns>
		public bool CheckObjectPatternPath(out Vector3 clickPos)
		{
			clickPos = GetWorldMousePoint(Group.Paths);
			return CheckObjectPatternPath(WorldToGridPoint(clickPos));
		}

		/// <summary>
		/// 指定の座標に通路があるかチェック
		/// </summary>
		/// <param name="gp">指定座標</param>
		/// <returns>true:通路 false:通路以外</returns>
		public bool CheckObjectPatternPath(GridPoint gp)
		{
			if (gridMap.IsExist(gp, new GridPoint(1, 1)) == false)
			{
				return false;
			}
			
			//球場地点は通路の対象としない
			if(IsPositionInStadiumArea(gp) == true && clientType == HomeTownClientType.App)
			{
				return false;
			}
			if ((DrawnObjectType)gridMap[gp.x, gp.y].type == DrawnObjectType.Path)
			{
				return true;
			}
			return false;
		}

		private bool IsPositionInStadiumArea(GridPoint gp)
		{
			// The bounds come from the first map entry, shifted by one: stadiumStartX = 2 and
			// stadiumEndX = 2 give x from -3 to 3.
			int stadiumStartX = MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo[0].stadiumStartX + 1;
			int stadiumEndX = (MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo[0].stadiumEndX + 1) * -1;
			int stadiumStartY = MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo[0].stadiumStartY + 1;
			int stadiumEndY = (MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo[0].stadiumEndY + 1) * -1;
			if (gp.x <= stadiumStartX && gp.x >= stadiumEndX && gp.y <= stadiumStartY && gp.y >= stadiumEndY)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 建物座標が配置可能かチェック
		/// </summary>
		/// <param name="type">建物/通路の指定</param>
		/// <returns>true:配置可能 false:配置不可</returns>
		public bool CheckEnabledCreate(DrawnObjectType type)
		{
			// While isPutTerrain is set, every position is accepted without looking at the mouse.
			if (isPutTerrain)
			{
				return true;
			}

			Vector3 clickPos = (type == DrawnObjectType.Building) ? GetWorldMousePoint(Group.Facilities) : GetWorldMousePoint(Group.Paths);
			GridPoint clickGripPoint = WorldToGridPoint(clickPos);
			GameObject moveObj = (type == DrawnObjectType.Building) ? moveBuilding : movePath;
			
			DrawnObject drawn = moveObj.GetComponent< DrawnObject >();
			// Integer half-sizes center the footprint on the click: width 3 shifts by 1, while
			// width 2 shifts by 1 and leaves the click off center.
			clickGripPoint.x += drawn.width / 2;
			clickGripPoint.y += drawn.height / 2;
			
			// This moves the moving object's position even when the result is false.
			drawn.SetPositionFromDrawGrid(clickGripPoint);
			
			if (CheckNixCached(drawn.position, new GridPoint(drawn.width, drawn.height)))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 建物座標が配置不可かチェック（処理を速めるようにしたもの）
		/// </summary>
		/// <param name="type">建物/通路の指定</param>
		/// <returns>true:配置不可 false:配置可能</returns>
		public bool CheckEnabledCreateFast(DrawnObjectType type, Vector3 targetPos, GameObject moveObj)
		{
			// The result is inverted here: true means the object cannot be placed.
			GridPoint clickGripPoint = WorldToGridPoint(targetPos);
			
			DrawnObject drawn = moveObj.GetComponent<DrawnObject> ();
			clickGripPoint.x += drawn.width / 2;
			clickGripPoint.y += drawn.height / 2;
			
			drawn.SetPositionFromDrawGrid (clickGripPoint);

			// Map bounds and the stadium are checked only for the App client, and the stadium test
			// uses only the shifted click cell, not the whole footprint.
			if (clientType == HomeTownClientType.App) {
				// 配置できる領域内か
				if (!IsObjectInMap (drawn))
					return true;
				
				// 配置できないマップの場所か
				// 球場地点は配置不可
				if (IsPositionInStadiumArea (clickGripPoint))
					return true;
			}
			
			// 建設開始時にクリックした場所の配置情報をキャッシュし、表示がちらつかないようにそこから座標を持って来る
			currentBuildFacilityPosition.startX = drawn.position.x;
			currentBuildFacilityPosition.startY = drawn.position.y;

			if (CheckNixCached(drawn.position, new GridPoint(drawn.width, drawn.height)) == true)
			{
				// In MoveFacility mode, an overlap is allowed only when every occupied cell
				// belongs to the building being moved.
				if (Mode != TownDrawModeType.MoveFacility) return true;
				DrawnBuilding moveTarget =  (moveBuilding.GetComponent< DrawnBuilding >());
				return !IsEqualOverlapFacility(moveTarget.itemId, drawn.position, new GridPoint(drawn.width, drawn.height));
			}

			return false;
		}

		/// <summary>
		/// 自分の配置済みの施設で重なっているかどうかを取得する
		/// </summary>
		/// <param name="townItemId">タウン施設アイテムID</param>
		/// <param name="pos">配置するグリッド</param>
		/// <param name="size">配置する施設のサイズ</param>
		/// <returns>true : 自分の施設とのみ重なる</returns>
		private bool IsEqualOverlapFacility(long townItemId, GridPoint pos, GridPoint size)
		{
			// Empty cells are ignored, so an all-empty footprint returns true; any path, gimmick,
			// unknown building or other item id returns false.
			for (int x = 0; x < size.x; x++)
			{
				for (int y = 0; y < size.y; y++)
				{
					DrawnObject obj = gridMap[pos.x + x, pos.y + y];
					if (obj == null)
					{
						continue;
					}
					if ((DrawnObjectType)obj.type == DrawnObjectType.Path || (DrawnObjectType)obj.type == DrawnObjectType.Gimmick)
					{
						return false;
					}

					// The building is looked up in buildingList by obj's x and y; finding no match
					// counts as a foreign object.
					DrawnBuilding building = buildingList.Find(b => b.x == obj.x && b.y == obj.y);
					if (building == null)
					{
						return false;
					}
					if (building.itemId != townItemId)
					{
						return false;
					}
				}
			}
			return true;
		}

		public bool IsEnableBuildFacilityInSelectLand()
		{
			Vector3 p = GetWorldMousePoint( Group.Facilities );
			// Inverts CheckEnabledCreateFast so that true means the building can go at the mouse
			// point.
			return !CheckEnabledCreateFast( DrawnObjectType.Building, p, moveBuilding );
		}

		/// <summary>
		/// 全ての通路を削除
		/// </summary>
		public void DeleteAllPath()
		{
			// Destroy takes effect at the end of the frame, while the list is emptied right away.
			foreach (GameObject go in pathList)
			{
				Destroy(go);
			}
			pathList.Clear();
		}

		/// <summary>
		/// 全ての建物を削除
		/// </summary>
		public void DeleteAllBuilding()
		{
			// Same pattern as DeleteAllPath, for the building list.
			foreach (DrawnBuilding go in buildingList)
			{
				Destroy(go.gameObject);
			}
			buildingList.Clear();
		}

		public System.Collections.IEnumerator InitializeBuilding( List< Zentenix.ProtocolService.Param.FacilityInfo > facilities )
		{
			// Prefabを制作して配置しているため先にアセットを取得
			yield return StartCoroutine( LoadFacilitiesAssets( facilities ) );

			MonoBehaviourSingleton<ProgressHelper>.Instance.ShowLoading(false);

			// The budget is one frame at the target frame rate: 60 gives about 0.0167 seconds. A
			// value of -1 makes it -1 seconds, so every facility is followed by a yield.
			double LIMIT_SECONDS = 1.0d / Application.targetFrameRate;
			int builtCount = 0;
			System.DateTime start = System.DateTime.Now;
			bool resetStartDateTime = true;

			// Prefabの配置を後に回して改変
			foreach (Zentenix.ProtocolService.Param.FacilityInfo obj in facilities)
			{
				if (resetStartDateTime)
				{
					start = System.DateTime.Now;
					resetStartDateTime = false;
				}

				// Prefabの実体化はコルーチンの間で行うように変更
				// DrawnObject生成まで行ってプレハブ部分はPutFacility内部で実行
				PutFacility (obj, true);

				builtCount++;

				System.DateTime now = System.DateTime.Now;
				// Once the budget is used up, the next frame resumes the loop with a fresh start
				// time.
				if ((now - start).TotalSeconds > LIMIT_SECONDS)
				{
					resetStartDateTime = true;
					builtCount = 0;
					yield return null;
				}
			}

			MonoBehaviourSingleton<ProgressHelper>.Instance.HideLoading();
			// Stadium facilities and flight object flags are set only after every facility has
			// been placed.
			PutStadiumFaclities();

			// エアリー施設へのフラグ設置
			FlightObjectManager.UpdateFlightObjectCategory();
		}

		private System.Collections.IEnumerator LoadFacilitiesAssets( List< Zentenix.ProtocolService.Param.FacilityInfo > facilities )
		{
			List<long> facilityIds = new List<long>();
			// The first pass loads prefabs by facility id for everything except BallClub entries.
			foreach (Zentenix.ProtocolService.Param.FacilityInfo facility in facilities)
			{
				if (facility.facilityKind == (int)HomeTown.FacilityKind.BallClub)
				{
					continue;
				}
				facilityIds.Add(facility.facilityId);
			}
			yield return StartCoroutine (MonoBehaviourSingleton<FacilityPrefabManager>.Instance.CoLoadFacilityObjects (facilityIds, null));

			List<KeyValuePair<int, int>> ballClubPattern = new List<KeyValuePair<int, int>> ();
			foreach (Zentenix.ProtocolService.Param.FacilityInfo facility in facilities)
			{
				// The second pass gathers a (Type, Level) pair for each facility that has a
				// baseball building spec and loads those objects.
				if (facility.facilityKind == 2)
				{
					continue;
				}
				
				BaseballBuildingSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec (facility.facilityId);
				
				if (spec == null)
				{
					continue;
				}
				
				KeyValuePair<int, int> ballClub = new KeyValuePair<int, int> (spec.Type, spec.Level);
				ballClubPattern.Add (ballClub);
			}
			
			yield return StartCoroutine (MonoBehaviourSingleton<FacilityPrefabManager>.Instance.CoLoadBaseBallBuildingObjects (ballClubPattern, null));
		}
		public void FillAllFacility()
		{
			// Starts the coroutine and returns at once, without waiting for it to finish.
			StartCoroutine( CoFillAllFacility() );
		}

	}
}
