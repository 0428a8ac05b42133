/*
 * Turns the integer Color1stUsed, Color2ndUsed and Color3rdUsed fields of UniformSpec and
 * UniformCapSpec into booleans. Only the value 1 counts as used, so 0, 2 or any negative value
 * reads as false.
 */
namespace Zentenix
{
	public static class UniformSpecExtension
	{
		public static bool IsColor1stUsed(this UniformSpec spec)
		{
			return spec.Color1stUsed == 1;
		}

		public static bool IsColor2ndUsed(this UniformSpec spec)
		{
			return spec.Color2ndUsed == 1;
		}

		public static bool IsColor3rdUsed(this UniformSpec spec)
		{
			return spec.Color3rdUsed == 1;
		}

		public static bool IsColor1stUsed(this UniformCapSpec spec)
		{
			return spec.Color1stUsed == 1;
		}

		public static bool IsColor2ndUsed(this UniformCapSpec spec)
		{
			return spec.Color2ndUsed == 1;
		}

		public static bool IsColor3rdUsed(this UniformCapSpec spec)
		{
			return spec.Color3rdUsed == 1;
		}
	}
}
