/*
 * Renders short strings from a bitmap font's atlas into new RGBA32 textures, centred on a
 * transparent background, for a team logo, a back name or a back number. Missing text or a missing
 * font yields a transparent texture of the same size instead. Separately, a coroutine fills a
 * Result object with a player's arm, face and glove textures. It uses the playback engine's asset
 * cache first and falls back to asynchronous loading, so the caller reads the Result only after
 * the coroutine has finished.
 */
using System;
using System.Collections;
using UnityEngine;
using Zentenix.Define;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballTextureUtility
	{
		public class Result
		{
			public Texture2D arm;

			public Texture2D face;

			public Texture2D glove;
		}

		public static Texture2D CreateTeamLogo(string teamLogo, UIFont bitmapFont)
		{
			Texture2D result;
			if (string.IsNullOrEmpty(teamLogo) || bitmapFont == null)
			{
				result = BaseballTextureUtility.BuildClearTexture(256, 64);
			}
			else
			{
				result = BaseballTextureUtility.BuildTexture(teamLogo, 256, 64, bitmapFont);
			}
			return result;
		}

		public static Texture2D CreateBackName(string backName, UIFont bitmapFont)
		{
			Texture2D result;
			if (string.IsNullOrEmpty(backName) || bitmapFont == null)
			{
				result = BaseballTextureUtility.BuildClearTexture(256, 64);
			}
			else
			{
				result = BaseballTextureUtility.BuildTexture(backName, 256, 64, bitmapFont);
			}
			return result;
		}

		/// <summary>
		/// Back numbers use a square 128x128 canvas, while logos and back names use 256x64.
		/// </summary>
		public static Texture2D CreateBackNumber(string backNumber, UIFont bitmapFont)
		{
			Texture2D result;
			if (string.IsNullOrEmpty(backNumber) || bitmapFont == null)
			{
				result = BaseballTextureUtility.BuildClearTexture(128, 128);
			}
			else
			{
				result = BaseballTextureUtility.BuildTexture(backNumber, 128, 128, bitmapFont);
			}
			return result;
		}

		/// <summary>
		/// Works in two passes over the text: first it measures the total width and the tallest
		/// glyph, then it copies each glyph's atlas pixels into the centred position. Any exception
		/// is logged and null is returned.
		/// </summary>
		private static Texture2D BuildTexture(string text, int width, int height, UIFont bitmapFont)
		{
			Texture2D texture2D = null;
			try
			{
				texture2D = new Texture2D(width, height, TextureFormat.RGBA32, false);
				// GetPixel throws if this atlas is not readable; the catch below then turns that
				// into a null result.
				Texture2D texture = bitmapFont.texture;
				// Starts from full transparency so pixels that no glyph covers stay clear.
				for (int i = 0; i < texture2D.height; i++)
				{
					for (int j = 0; j < texture2D.width; j++)
					{
						texture2D.SetPixel(j, i, Color.clear);
					}
				}
				int textWidth = 0;
				int textHeight = 0;
				for (int k = 0; k < text.Length; k++)
				{
					char c = text[k];
					BMGlyph glyph = bitmapFont.bmFont.GetGlyph((int)c, false);
					if (glyph != null)
					{
						// The last glyph counts its visible width plus offset rather than its
						// advance, so trailing spacing does not push the text off centre; e.g.
						// advances 10 and 10 followed by a last glyph of width 8 and offsetX 1
						// give textWidth 29.
						if (k == text.Length - 1)
						{
							textWidth += glyph.width + glyph.offsetX;
						}
						else
						{
							textWidth += glyph.advance;
						}
						if (textHeight < glyph.height)
						{
							textHeight = glyph.height;
						}
					}
				}
				// Centres the text block, e.g. a 256-wide canvas with textWidth 100 gives drawX
				// 78. Characters the font lacks are skipped in both passes, so they neither take
				// up width nor draw.
				int drawX = (texture2D.width - textWidth) / 2;
				int drawY = (texture2D.height - textHeight) / 2;
				for (int l = 0; l < text.Length; l++)
				{
					char c = text[l];
					BMGlyph glyph = bitmapFont.bmFont.GetGlyph((int)c, false);
					if (glyph != null)
					{
						// Glyph y is counted from the atlas top, but texture rows count from the
						// bottom, so this flips it; e.g. atlas height 512, glyph y 20 and height
						// 30 give sourceY 462.
						int sourceY = texture.height - (glyph.height + glyph.y);
						for (int m = 0; m < glyph.height; m++)
						{
							for (int n = 0; n < glyph.width; n++)
							{
								Color pixel = texture.GetPixel(n + glyph.x, sourceY + m);
								// Only non-transparent pixels are written, so a glyph's empty
								// margin cannot erase an overlapping neighbour.
								if (pixel.a > 0f)
								{
									texture2D.SetPixel(drawX + n + glyph.offsetX, drawY + m, pixel);
								}
							}
						}
						drawX += glyph.advance;
					}
				}
				// Apply uploads the SetPixel changes; without it the GPU copy would not show them.
				texture2D.Apply();
			}
			catch (Exception ex)
			{
				texture2D = null;
				UnityEngine.Debug.LogError(ex);
			}
			return texture2D;
		}

		/// <summary>
		/// Public helper that returns null after logging if creation fails.
		/// </summary>
		public static Texture2D BuildClearTexture(int width, int height)
		{
			try
			{
				Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGBA32, false);
				for (int i = 0; i < texture2D.height; i++)
				{
					for (int j = 0; j < texture2D.width; j++)
					{
						texture2D.SetPixel(j, i, Color.clear);
					}
				}
				texture2D.Apply();
				return texture2D;
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(ex);
			}
			return null;
		}

		/// <summary>
		/// Coroutine; result must be non-null because it is written field by field. The background
		/// flag is passed straight to each LoadAsync call.
		/// </summary>
		public static IEnumerator CoLoadPlayerTextures(BaseballTextureUtility.Result result, Player.FaceType faceType, Player.GlobeType gloveType, bool backgroud = false)
		{
			var loaderr = AssetLoader.Create();

			var assetType = (BaseballPlatform.IsMobile ?
				AssetLoader.Type.BaseballCharaMobile :
				AssetLoader.Type.BaseballChara);

			// 腕
			int faceId = (int)faceType + 1;
			string armTextureName = BaseballPlatform.IsMobile ?
				string.Format("Arm_base_{0:D2}_mobile", faceId) :
				string.Format("Arm_base_{0:D2}", faceId);
			if (BaseballPlaybackEngine.Instance != null)
			{
				// Use the cached asset.
				result.arm = BaseballPlaybackEngine.Instance.assetCache.GetArmTexture(armTextureName);
			}
			// Loads only when there is no engine instance or when the cache returned null.
			if (result.arm == null)
			{
				// Load asset as a normal way.
				yield return loaderr.LoadAsync<Texture2D>(assetType, armTextureName, backgroud);
				result.arm = loaderr.GetAsset<Texture2D>();
			}
		
			// フェイス
			string faceTextureName = BaseballPlatform.IsMobile ?
				string.Format("Face_base_{0:D2}_mobile", faceId) :
				string.Format("Face_base_{0:D2}", faceId);
			if (BaseballPlaybackEngine.Instance != null)
			{
				// Use the cached asset.
				result.face = BaseballPlaybackEngine.Instance.assetCache.GetFaceTexture(faceTextureName);
			}
			if (result.face == null)
			{
				// Load asset as a normal way.
				yield return loaderr.LoadAsync<Texture2D>(assetType, faceTextureName, backgroud);
				result.face = loaderr.GetAsset<Texture2D>();
			}

			// グローブ
			int gloveId = (int)gloveType + 1;
			string gloveTextureName = BaseballPlatform.IsMobile ?
				string.Format("Glove_{0:D2}_mobile", gloveId) :
				string.Format("Glove_{0:D2}", gloveId);
			if (BaseballPlaybackEngine.Instance != null)
			{
				// Use the cached asset.
				result.glove = BaseballPlaybackEngine.Instance.assetCache.GetGloveTexture(gloveTextureName);
			}
			if (result.glove == null)
			{
				// Load asset as a normal way.
				yield return loaderr.LoadAsync<Texture2D>(assetType, gloveTextureName, backgroud);
				result.glove = loaderr.GetAsset<Texture2D>();
			}

			// Runs once, after all three textures have been fetched by this one loader.
			loaderr.UnLoadAll();
		}
	}
}
