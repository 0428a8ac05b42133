/*
 * Declares the contracts that baseball scene code implements: animation overrides that return
 * string pairs, text formatting of scene, inning and at-bat data, look targets, event message
 * listeners, and a source for a player's appearance. The appearance contract exposes textures,
 * colors, model and form choices, and transparency and mud values. It also declares a
 * BuildTextures coroutine and an UnloadAssets method.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
	public interface IBaseballAnimationOverride
	{
		/// <summary>
		/// Returns a string-to-string dictionary built from one at-bat's data and the precompiled
		/// scene data. What the keys and values mean is left to each implementer.
		/// </summary>
		Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData);
	}

	public interface IBaseballDataProcedure
	{
		/// <summary>
		/// The overloads give one text form for each level of scene data: the whole scene, an
		/// inning or an at-bat. ToTinyString is a second, separate form for an at-bat.
		/// </summary>
		string ToString(BaseballSceneData data);
		string ToString(BaseballSceneInningData data);
		string ToString(BaseballSceneAtBatData data);
		string ToTinyString(BaseballSceneAtBatData data);
	}

	public interface IBaseballLookTarget
	{
		/// <summary>
		/// The activity flag is exposed apart from the position, so a target can report itself
		/// inactive while still having a position.
		/// </summary>
		bool activeLookTarget { get; }
		Vector3 lookPosition { get; }
	}

	public interface IBaseballMessageBehavior
	{
		/// <summary>
		/// activeListener sits beside ReceiveEventMessage, so a sender can check the flag before
		/// delivering a message.
		/// </summary>
		bool activeListener { get; }
		void ReceiveEventMessage(BaseballEventMessage message);
	}

	public interface IBaseballPersonalAppearanceData
	{
		Texture2D UniformTexture { get; }
		Texture2D UniformMaskTexture { get; }
		Texture2D ArmTexture { get; }
		Texture2D UnderShirtMaskTexture { get; }
		Texture2D HelmetTexture { get; }
		Texture2D HelmetMaskTexture { get; }
		Texture2D UniformNameBackTexture { get; }
		Texture2D UniformTeamMarkTexture { get; }
		Texture2D UniformNumberBackTexture { get; }
		Texture2D UniformTeamNameTexture { get; }
		Color NameColor { get; }
		Color UniformColor1st { get; }
		Color UniformColor2nd { get; }
		Color UniformColor3rd { get; }
		Color CatcherColor1st { get; }
		Color CatcherColor2nd { get; }
		Color LogoColor1st { get; }
		Color LogoColor2nd { get; }
		Color LogoColor3rd { get; }
		Color UniformCapColor1st { get; }
		Color UniformCapColor2nd { get; }
		Color UniformCapColor3rd { get; }
		Texture2D FaceTexture { get; }
		Texture2D GloveTexture { get; }
		Define.Player.BatType BatType { get; }
		Define.Player.HairModel HairModelType { get; }
		Define.Player.HairTexture HairTextureType { get; }
		Define.Player.BeardModel BeardModelType { get; }
		Define.Player.GlassType EyeGlassesType { get; }
		Define.Player.RightAndLeft ThrowsType { get; }
		Define.Player.RightAndLeft ConcreteStrikesType { get; }
		Define.Player.BodyType BodyType { get; }
		int Height { get; }
		Define.Player.PantsHemType PantsType { get; }
		Define.Player.WristbandType WristbandType { get; }
		Define.Player.ElbowPadType ElbowpadType { get; }
		Define.Player.ShinGuardType ShinguardType { get; }
		Color ProtectColor { get; }
		Color WristBandColor { get; }
		Color UnderShirtColor { get; }
		/// <summary>
		/// Transparency and intensity values are plain floats, and the interface sets no range on
		/// them.
		/// </summary>
		float GloveTransparency { get; }
		Color GloveColor { get; }
		Color GloveLineColor { get; }
		float MudIntensityUpper { get; }
		float MudIntensityLower { get; }
		Color MudColor { get; }
		float NameTransparency { get; }
		string PlateName { get; }
		Define.Player.BattingFormType BattingForm { get; }
		float BackNumberTransparency { get; }
		bool IsBackFontStraight { get; }
		float UniformTransparency { get; }
		float FrontNumberTransparency { get; }
		Vector4 FrontNumberOffset { get; }
		float CapTransparency { get; }
		Material NpbCapMaterial { get; }
		/// <summary>
		/// Returns an IEnumerator, so texture building can run as a Unity coroutine spread over
		/// frames.
		/// </summary>
		IEnumerator BuildTextures();
		void UnloadAssets();
	}
}
