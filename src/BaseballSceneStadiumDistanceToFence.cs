/*
 * Maps a 1-based stadium level and an angle in degrees to a fence distance, using linear
 * interpolation over a static table of six rows and 21 columns. The class keeps no instance state.
 * getDistanceToFence reads the table and the three angle constants to pick a row, find the lower
 * sample column at or below the angle, and blend it with the next column. Out-of-range levels and
 * angles are clamped rather than rejected, so every input yields one table value or a blend of
 * two. Each row is nearly mirror-symmetric about 90 degrees.
 */
using UnityEngine;

public class BaseballSceneStadiumDistanceToFence
{
    /// <summary>
    /// Construction does nothing, and the lookup is static, so callers need no instance.
    /// </summary>
    public BaseballSceneStadiumDistanceToFence()
    {
    }

    /// <summary>
    /// Fence distance per stadium level (rows 0 to 5), sampled every 5 degrees from 40 to 140. That
    /// gives 21 columns, with 90 degrees at the middle column.
    /// </summary>
    public static float[,] aDistanceToFence = new float[,] {
		{
                      74.4632f,
                      92.26485f,
                      100.1698f,
                      105.8142f,
                      110.3556f,
                      114.122f,
                      117.4153f,
                      119.8489f,
                      121.1315f,
                      122.0562f,
                      122.4281f,
                      122.0562f,
                      121.1314f,
                      119.8489f,
                      117.4153f,
                      114.122f,
                      110.3556f,
                      105.8142f,
                      100.1698f,
                      92.26486f,
                      74.46314f},
        {
                      80.13874f,
                      103.6841f,
                      108.2379f,
                      109.9585f,
                      112.1728f,
                      114.5843f,
                      116.872f,
                      118.8832f,
                      120.4059f,
                      121.5221f,
                      122.0232f,
                      121.5194f,
                      120.4013f,
                      118.8761f,
                      116.8635f,
                      114.5744f,
                      112.1615f,
                      109.9468f,
                      108.2261f,
                      103.6841f,
                      80.13869f},
        {
                      74.73941f,
                      98.40173f,
                      103.9258f,
                      109.9892f,
                      115.3652f,
                      120.1919f,
                      123.7577f,
                      126.1321f,
                      127.7338f,
                      128.9537f,
                      129.8142f,
                      128.9537f,
                      127.7338f,
                      126.1321f,
                      123.7577f,
                      120.1918f,
                      115.3652f,
                      109.9891f,
                      103.9257f,
                      98.40172f,
                      74.73933f},
        {
                      64.51084f,
                      98.90139f,
                      104.1475f,
                      108.3665f,
                      111.6963f,
                      114.9192f,
                      118.2315f,
                      120.8048f,
                      123.1203f,
                      124.0779f,
                      124.3436f,
                      124.0779f,
                      123.1203f,
                      120.8048f,
                      118.2315f,
                      114.9192f,
                      111.6992f,
                      108.3665f,
                      104.1475f,
                      98.90141f,
                      64.51078f},
        {
                      78.49066f,
                      100.8426f,
                      105.1222f,
                      109.5942f,
                      113.8614f,
                      117.8993f,
                      121.5816f,
                      124.6253f,
                      126.9213f,
                      128.4191f,
                      129.0649f,
                      128.4191f,
                      126.9212f,
                      124.6253f,
                      121.5816f,
                      117.8993f,
                      113.8614f,
                      109.5942f,
                      105.1221f,
                      100.8425f,
                      78.49059f},
        {
                      72.67712f,
                      103.4875f,
                      108.4089f,
                      113.0254f,
                      117.5802f,
                      121.8811f,
                      126.0751f,
                      128.7982f,
                      130.5388f,
                      131.5254f,
                      131.9532f,
                      131.5254f,
                      130.5388f,
                      128.7982f,
                      126.4146f,
                      122.3786f,
                      117.3848f,
                      113.0254f,
                      108.4089f,
                      103.4875f,
                      72.67704f
        }
	};
    
	/// <summary>
	/// These three values must agree with the table width: (140 - 40) / 5 + 1 gives 21 columns.
	/// Changing one of them without resizing every row would shift the column index or push it past
	/// the end.
	/// </summary>
	private static float fDegreeMin = 40.0f;
	private static float fDegreeMax = 140.0f;
	private static float fDegreeInterval = 5.0f;
    
	/*!
	 * 	@brief	fDegreeにおけるスタジアムのフェンスまでの距離を返す.
	 */
	public static float getDistanceToFence(int nStadiumLV, float fDegree)
	{
		// Levels are 1-based. Any level outside 1 to 6 falls back to the first row.
		int nLv = nStadiumLV - 1;
        // For example, levels 0 and 7 both read row 0, the same row as level 1.
        if( nLv < 0 || nLv > 5 ) nLv = 0;

		// Angles outside 40 to 140 return the 40-degree distance of that row.
		if(fDegreeMin <= fDegree && fDegree <= fDegreeMax)
		{
			// The float-to-int cast truncates, which selects the sample at or below the angle. For
			// example, 87 degrees gives (87 - 40) / 5 = 9.4, so the index is 9, the 85-degree
			// column.
			int nIndex = (int)((fDegree - fDegreeMin)/fDegreeInterval);
			// Capping the index at 19 lets exactly 140 degrees interpolate between columns 19 and
			// 20 with a ratio of 1, instead of reading past the end.
			if (nIndex > aDistanceToFence.GetLength(1) - 2) nIndex = aDistanceToFence.GetLength(1) - 2;
			// The ratio is the distance past the lower sample divided by the step, so it lies in
			// [0, 1), or is exactly 1 at the 140 cap. For example, 87 degrees gives (87 - 85) / 5
			// = 0.4, and at level 1 the result is 0.4 × 122.4281 + 0.6 × 122.0562 ≈ 122.20.
			float fInterRatio = (fDegree - (fDegreeMin + nIndex * fDegreeInterval)) / fDegreeInterval;
			// Linear interpolation. For example, at level 1 and 42.5 degrees, index 0 and ratio
			// 0.5 give (74.4632 + 92.26485) / 2 ≈ 83.36.
			return aDistanceToFence[nLv, nIndex+1] * fInterRatio + aDistanceToFence[nLv, nIndex] * (1.0f - fInterRatio);
		}
		else
		{
			// A NaN angle fails both comparisons and also lands here. Angles above 140 read column
			// 0 too, which in every row differs only slightly from column 20, for example 74.4632
			// against 74.46314 in row 0.
			return aDistanceToFence[nLv, 0];
        }
    }
}
