/*
 * Holds the pack sprites and state for a ten-pack opening. CoLoadPackAsset loads the atlas named
 * by the image spec, falling back to the normal random pack atlas when the spec is null or the
 * named atlas is not loaded. It then points every pack sprite at that atlas, and OnDestroy unloads
 * it by name. OnClickWindow records a skip, which GetWindowState reports.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Scout;

namespace Zentenix
{
	public class TenPackOpenValues : MonoBehaviourExtends
	{

		public List< Animator > animatorTargets;
		public List< UISprite > resultMassage;
		public SpriteStocker scoutMessageStocker;
		public List< UISprite > packSpriteList;
		ScoutDefines scoutDefines;
		ScoutResultState scoutState;
		
		/// <summary>
		/// Kept so that OnDestroy can unload exactly the atlas that was loaded.
		/// </summary>
		UIAtlas at;
		
		public void OnDestroy()
		{
			if( at != null )
			{
				MonoBehaviourSingleton<AtlasManager>.Instance.UnLoad( at.name );
				at = null;	
			}
		}

        public IEnumerator CoLoadPackAsset(ScoutPackImageSpec scoutPackImageSpec)
		{
			string atName = string.Empty;
			string packName = string.Empty;
			
            //スカウトパックのスタイルが取れていなかったらノーマルにしています
            if (scoutPackImageSpec != null)
            {
				atName = scoutPackImageSpec.AtlasImage;
				packName = scoutPackImageSpec.PackImage;
            }
			else
			{
	            atName = "UIAtlas_Pack_Normal_Random";
	            packName = "UIParts_pack_normal_random";
            }
			
			yield return MonoBehaviourSingleton<AtlasManager>.Instance.Load( atName );
			at = MonoBehaviourSingleton<AtlasManager>.Instance.GetLoadedAtlas( atName );
			
			// This second load covers a spec that names an atlas which did not load, switching
			// both the atlas and the sprite name to the normal random pack.
			if( at == null )
			{
				atName = "UIAtlas_Pack_Normal_Random";
				packName = "UIParts_pack_normal_random";
				
				yield return MonoBehaviourSingleton<AtlasManager>.Instance.Load( atName );
				at = MonoBehaviourSingleton<AtlasManager>.Instance.GetLoadedAtlas( atName );
			}
			
			foreach( var packSprite in packSpriteList )
			{
				packSprite.atlas = at;
				packSprite.spriteName = packName;
			}
		}

		public void OnClickWindow()
		{
			scoutState = ScoutResultState.Skip;
		}

		public ScoutResultState GetWindowState()
		{
			return scoutState;
		}
	}
}
