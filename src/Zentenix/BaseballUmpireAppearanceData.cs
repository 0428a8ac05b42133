/*
 * Supplies fixed appearance values through the personal appearance interface: 180 height, a white
 * wristband, name and back number fully transparent, and uniform, front number and cap fully
 * opaque. It has no cap material and no textures to build or unload. Only the Umpire role gets the
 * umpire equipment part names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Baseball;
using Zentenix.Define;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
	public partial class BaseballUmpireAppearanceData : IBaseballPersonalAppearanceData
	{
		/// <summary>
		/// Stays empty for any role other than Umpire.
		/// </summary>
		private List<string> guardPartsName = new List<string>();

		public BaseballUmpireAppearanceData(ConstBaseballScene.Role role)
		{
			if (role == ConstBaseballScene.Role.Umpire)
			{
				this.guardPartsName.AddRange(BaseballPlayerParts.UmpireEquipment);
			}
		}

		public int Height
		{
			get
			{
				return 180;
			}
		}

		public Color WristBandColor
		{
			get
			{
				return Color.white;
			}
		}

		public float NameTransparency
		{
			get
			{
				return 0f;
			}
		}

		public string PlateName
		{
			get
			{
				return string.Empty;
			}
		}

		public Player.BattingFormType BattingForm
		{
			get
			{
				return Player.BattingFormType.Normal;
			}
		}

		public float BackNumberTransparency
		{
			get
			{
				return 0f;
			}
		}

		public bool IsBackFontStraight
		{
			get
			{
				return false;
			}
		}

		public float UniformTransparency
		{
			get
			{
				return 1f;
			}
		}

		public float FrontNumberTransparency
		{
			get
			{
				return 1f;
			}
		}

		public Vector4 FrontNumberOffset
		{
			get
			{
				return ConstBaseballScene.UniformNumberOffset;
			}
		}

		public float CapTransparency
		{
			get
			{
				return 1f;
			}
		}

		public Material NpbCapMaterial
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Finishes at once, so callers that yield on it continue in the same step.
		/// </summary>
		public IEnumerator BuildTextures()
		{
			yield break;
		}

		public void UnloadAssets()
		{
		}
	}
}
