/*
 * Holds property-name strings as constants, one per group and property. Each constant name starts
 * with a group prefix such as C, Fg, Ga, Lg, M, U or Uc, and its value is the rest of the name. As
 * a result, the same string often sits under several constants, and the constant picked records
 * only which group a caller meant.
 */
namespace Zentenix
{
   public class ConstProceduralProperty
   {
      /// <summary>
      /// Like every value here, this one drops the leading part of the constant's name. It keeps
      /// the _1 suffix but loses the underscores and the C in front.
      /// </summary>
      public const string ___CCatcherArmorMask_1 = "CatcherArmorMask_1";
      public const string CCatcherArmorBase = "CatcherArmorBase";
      public const string CCatcherProtect = "CatcherProtect";
      /// <summary>
      /// CFirstColor, MFirstColor, UcFirstColor and UFirstColor all hold FirstColor, and the Second
      /// and Third colour constants repeat the same way. Comparing a value therefore cannot reveal
      /// which group's constant produced it.
      /// </summary>
      public const string CFirstColor = "FirstColor";
      public const string CSecondColor = "SecondColor";
      public const string CThirdColor = "ThirdColor";
      /// <summary>
      /// Fg and Lg write these values with a lower-case c in color, while the M and Uc forms use
      /// Color. String equality in .NET is case-sensitive by default, so LogoFirstcolor and
      /// LogoFirstColor do not match.
      /// </summary>
      public const string FgLogoFirstcolor = "LogoFirstcolor";
      public const string FgLogoSecondcolor = "LogoSecondcolor";
      public const string FgLogoThirdcolor = "LogoThirdcolor";
      public const string FgTeamLogo = "TeamLogo";
      /// <summary>
      /// This value keeps the underscore, First_Color, so it does not equal the FirstColor held by
      /// the C, M, U and Uc constants.
      /// </summary>
      public const string GaFirst_Color = "First_Color";
      public const string GagalleryTex = "galleryTex";
      public const string GagalleryTex_mask = "galleryTex_mask";
      public const string LgLogoFirstcolor = "LogoFirstcolor";
      public const string LgLogoSecondcolor = "LogoSecondcolor";
      public const string LgLogoThirdcolor = "LogoThirdcolor";
      public const string LgTeamLogo = "TeamLogo";
      public const string MFirstColor = "FirstColor";
      public const string MFrameColor = "FrameColor";
      public const string MGloveTransparency = "GloveTransparency";
      public const string MLenzColor = "LenzColor";
      public const string MLogoFirstColor = "LogoFirstColor";
      public const string MLogoSecondColor = "LogoSecondColor";
      public const string MLogoThirdColor = "LogoThirdColor";
      public const string MLogoTransparency = "LogoTransparency";
      public const string MSecondColor = "SecondColor";
      public const string MStadiumJacket = "StadiumJacket";
      public const string MStadiumJacketMask = "StadiumJacketMask";
      public const string MSunGlassMask = "SunGlassMask";
      public const string MTeamLogo = "TeamLogo";
      public const string MThirdColor = "ThirdColor";
      public const string UArm = "Arm";
      public const string UArmMask = "ArmMask";
      public const string UBackNumberTransparency = "BackNumberTransparency";
      public const string UcCapMet = "CapMet";
      public const string UcCapMetMask = "CapMetMask";
      public const string UcCapTransparency = "CapTransparency";
      public const string UcFirstColor = "FirstColor";
      public const string UcLogoFirstColor = "LogoFirstColor";
      public const string UcLogoSecondColor = "LogoSecondColor";
      public const string UcLogoThirdColor = "LogoThirdColor";
      public const string UcSecondColor = "SecondColor";
      public const string UcTeamLogo = "TeamLogo";
      public const string UcThirdColor = "ThirdColor";
      public const string UFirstColor = "FirstColor";
      public const string UFrontNumberOffset = "FrontNumberOffset";
      public const string UFrontNumberTransparency = "FrontNumberTransparency";
      public const string UGloveColor = "GloveColor";
      public const string UGloveLineColor = "GloveLineColor";
      public const string UGloveTransparency = "GloveTransparency";
      /// <summary>
      /// As with GaFirst_Color, the underscore in the name carries into the value Mud_Mask, unlike
      /// the other mud constants.
      /// </summary>
      public const string UMud_Mask = "Mud_Mask";
      public const string UMudColor = "MudColor";
      public const string UMudPantsIntensity = "MudPantsIntensity";
      public const string UMudShirtsIntensity = "MudShirtsIntensity";
      public const string UNameBackPrint = "NameBackPrint";
      public const string UNameColor = "NameColor";
      public const string UNameNoWarpTransparency = "NameNoWarpTransparency";
      public const string UNameTransparency = "NameTransparency";
      public const string UNumberBackPrint = "NumberBackPrint";
      public const string UProtectColor = "ProtectColor";
      public const string USecondColor = "SecondColor";
      public const string UTeamName = "TeamName";
      public const string UThirdColor = "ThirdColor";
      public const string UUnderShirtColor = "UnderShirtColor";
      public const string UUnderShirtMask = "UnderShirtMask";
      public const string UUniform = "Uniform";
      public const string UUniformMask = "UniformMask";
      public const string UUniformTransparency = "UniformTransparency";
      public const string UWristbandColor = "WristbandColor";
   }
}
