/*
 * Static wrappers around Unity's ProceduralMaterial. The four setters first check
 * HasProceduralProperty and log an error through Debug.LogError when the property is missing,
 * rather than throwing. New values take effect once Rebuild regenerates the textures, either
 * immediately or in the background, with IsProcessing reporting whether a background rebuild is
 * still running. GetGeneratedTexture, ClearCache and StopRebuilds pass straight through to the
 * material or to the static ProceduralMaterial API.
 */
using UnityEngine;

namespace Zentenix
{
	public class ProceduralUtility {

		public static void SetTexture( ProceduralMaterial material, string propertyName, Texture2D texture ) {
			// A null texture returns here without logging and leaves the material unchanged.
			if ( texture == null ) {
				return;
			}

			if ( material.HasProceduralProperty( propertyName ) ) {
				if ( texture != null ) {
					material.SetProceduralTexture( propertyName, texture );
				} else {
					Debug.LogError( ("procedural property[ " + propertyName + " ]. texture is null.") );
				}
			} else {
				Debug.LogError( ("not found procedural property[ " + propertyName + " ].") );
			}
		}
		public static void SetColor( ProceduralMaterial material, string propertyName, Color color ) {
			if ( material.HasProceduralProperty( propertyName ) ) {
				material.SetProceduralColor( propertyName, color );
			} else {
				Debug.LogError( ("not found procedural property[ " + propertyName + " ].") );
			}
		}
		public static void SetFloat( ProceduralMaterial material, string propertyName, float val ) {
			if ( material.HasProceduralProperty( propertyName ) ) {
				material.SetProceduralFloat( propertyName, val );
			} else {
				Debug.LogError( ("not found procedural property[ " + propertyName + " ].") );
			}
		}
		public static void SetVector( ProceduralMaterial material, string propertyName, Vector4 val ) {
			if ( material.HasProceduralProperty( propertyName ) ) {
				material.SetProceduralVector( propertyName, val );
			} else {
				Debug.LogError( ("not found procedural property[ " + propertyName + " ].") );
			}
		}
		
		public static ProceduralTexture GetGeneratedTexture( ProceduralMaterial material, string textureName ) {
			return material.GetGeneratedTexture( textureName );
		}
		
		// ***********************************************************************************
		
		public static bool IsProcessing( ProceduralMaterial material ) {
			return material.isProcessing;
		}
		public static void Rebuild( ProceduralMaterial material, bool immediately ) {
			// RebuildTexturesImmediately blocks until generation finishes, while RebuildTextures
			// queues it and returns at once.
			if ( immediately ) {
				material.RebuildTexturesImmediately();
			} else {
				material.RebuildTextures();
			}
		}
		
		public static void ClearCache( ProceduralMaterial material ) {
			material.ClearCache();
		}
		public static void StopRebuilds() {
			// Static call that is not tied to any one material.
			ProceduralMaterial.StopRebuilds();
		}
	}
}
