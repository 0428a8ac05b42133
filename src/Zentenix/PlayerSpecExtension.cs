using System;

namespace Zentenix
{
	/// <summary>
	/// Display texts of a player card's master data (PlayerSpec): names, back number, birthday and
	/// age. myself / teamId tell whether the card belongs to the user's own team; the spec passed
	/// in is already the one of the team the card was read for, so the texts are the same.
	/// </summary>
	public static class PlayerSpecExtension
	{
		public static string GetFullName(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.FullName;
		}

		public static string GetFullName(this PlayerSpec spec, long teamId)
		{
			return GetFullName(spec, IsOwnTeam(teamId));
		}

		public static string GetLastName(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.LastName;
		}

		public static string GetLastNameShort(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.LastNameShort;
		}

		/// <summary>Name printed on the back of the uniform.</summary>
		public static string GetBackName(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.BackName;
		}

		/// <summary>Asset names of the card images.</summary>
		public static string GetBigCard(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.BigCard;
		}

		public static string GetMiddleCard(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.MiddleCard;
		}

		public static string GetMiniCard(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.MiniCard;
		}

		public static string GetSpecialCard(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.SpecialCard;
		}

		public static string GetFullKanaName(this PlayerSpec spec, bool myself)
		{
			if (spec == null) return string.Empty;
			return string.IsNullOrEmpty(spec.FirstNameKana) ? spec.LastNameKana : spec.LastNameKana + " " + spec.FirstNameKana;
		}

		public static string GetBackNumber(this PlayerSpec spec, bool myself)
		{
			return spec == null ? string.Empty : spec.JerseyNumber;
		}

		/// <summary>Birthday as year/month/day.</summary>
		public static string GetDayOfBirth(this PlayerSpec spec, bool myself)
		{
			if (spec == null || spec.BirthYear <= 0) return string.Empty;
			string slash = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SLASH);
			return spec.BirthYear + slash + spec.BirthMonth + slash + spec.BirthDay;
		}

		/// <summary>Age in whole years today.</summary>
		public static string GetAge(this PlayerSpec spec, bool myself)
		{
			if (spec == null || spec.BirthYear <= 0) return string.Empty;
			DateTime now = DateTime.Now;
			int age = now.Year - spec.BirthYear;
			if (now.Month * 100 + now.Day < spec.BirthMonth * 100 + spec.BirthDay)
			{
				age--;
			}
			return age.ToString();
		}

		static bool IsOwnTeam(long teamId)
		{
			var teamInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;
			return teamInfo == null || teamId <= 0 || teamInfo.teamId == teamId;
		}
	}
}
