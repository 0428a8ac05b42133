/*
 * Static helpers for direction, distance and signed angle between two points with one axis
 * dropped, mostly Y for work on the horizontal plane; FlattenDirection, FlattenSqrMagnitude and
 * FlattenMagnitude are extension methods on Vector3.
 */
using UnityEngine;

public static class Vector3Utility 
{
	static public Vector3 plane { get { return new Vector3(1f, 0, 1f); } }
	
	/// <summary>
	/// Y軸方向0に向かうベクトルを返す。
	/// </summary>
	static public Vector3 FlattenDirection(this Vector3 from, Vector3 to)
	{
		// The vector is normalized before y is zeroed, so the result is shorter than 1 when the
		// points differ in height: (0,0,0) to (3,4,0) gives (0.6,0.8,0), then (0.6,0,0).
		Vector3 direction = (to - from).normalized;
		direction.y = 0.0f;
		return direction;
	}
	
	/// <summary>
	/// Z軸方向0に向かうベクトルを返す。
	/// </summary>
	static public Vector3 GetDirectionXY(Vector3 from, Vector3 to)
	{
		Vector3 direction = (to - from).normalized;
		direction.z = 0.0f;
		return direction;
	}
	
	/// <summary>
	/// Y軸方向0に向かうベクトルの距離の二乗を返す。
	/// </summary>
	static public float FlattenSqrMagnitude(this Vector3 from, Vector3 to)
	{
		Vector3 vec = to - from;
		vec.y = 0.0f;
		return vec.sqrMagnitude;
	}
	
	/// <summary>
	/// Y軸方向0に向かうベクトルの距離を返す。
	/// </summary>
	static public float FlattenMagnitude(this Vector3 from, Vector3 to)
	{
		Vector3 vec = to - from;
		vec.y = 0.0f;
		return vec.magnitude;
	}
	
	/// <summary>
	/// Z軸方向0に向かうベクトルの距離を返す。
	/// </summary>
	static public float GetMagnitudeXY(Vector3 from, Vector3 to)
	{
		Vector3 vec = to - from;
		vec.z = 0.0f;
		return vec.magnitude;
	}

	/// <summary>
	/// Unsigned angle on the XZ plane with its sign taken from the cross product's y: from (1,0,0)
	/// to (0,0,1) the cross is (0,-1,0), so the result is -90; an opposite or parallel pair has a
	/// zero cross and comes back negative, such as -180.
	/// </summary>
	static public float GetSignedAngle(Vector3 from, Vector3 to)
	{
		from.y = 0.0f;
		to.y = 0.0f;
		float angle = Vector3.Angle(from, to);
		Vector3 cross = Vector3.Cross(from, to);
		if(cross.y > 0.0f)
		{
			return angle;
		}
		return -angle;
	}
}
