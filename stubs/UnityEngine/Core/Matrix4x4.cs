// Stand-in for the Unity engine (UnityEngine.Matrix4x4): plain .NET code so the client runs without the engine.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Matrix4x4 : IEquatable<Matrix4x4>
	{
		// mRC: row R, column C.
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public float this[int row, int column]
		{
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
					case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
					case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
					case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
					case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
					case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
					case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			Matrix4x4 m;
			m.m00 = (1f - (yy + zz)) * s.x; m.m01 = (xy - wz) * s.y; m.m02 = (xz + wy) * s.z; m.m03 = pos.x;
			m.m10 = (xy + wz) * s.x; m.m11 = (1f - (xx + zz)) * s.y; m.m12 = (yz - wx) * s.z; m.m13 = pos.y;
			m.m20 = (xz - wy) * s.x; m.m21 = (yz + wx) * s.y; m.m22 = (1f - (xx + yy)) * s.z; m.m23 = pos.z;
			m.m30 = 0f; m.m31 = 0f; m.m32 = 0f; m.m33 = 1f;
			return m;
		}

		public Vector3 MultiplyPoint3x4(Vector3 v)
		{
			Vector3 r;
			r.x = m00 * v.x + m01 * v.y + m02 * v.z + m03;
			r.y = m10 * v.x + m11 * v.y + m12 * v.z + m13;
			r.z = m20 * v.x + m21 * v.y + m22 * v.z + m23;
			return r;
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			Vector3 r;
			r.x = m00 * v.x + m01 * v.y + m02 * v.z;
			r.y = m10 * v.x + m11 * v.y + m12 * v.z;
			r.z = m20 * v.x + m21 * v.y + m22 * v.z;
			return r;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					r[row, col] = a[row, 0] * b[0, col] + a[row, 1] * b[1, col] + a[row, 2] * b[2, col] + a[row, 3] * b[3, col];
				}
			}
			return r;
		}

		public Matrix4x4 inverse
		{
			get { return Inverse(this); }
		}

		// General inverse by Gauss-Jordan elimination; a singular matrix gives Matrix4x4.zero, as in the engine.
		public static Matrix4x4 Inverse(Matrix4x4 m)
		{
			double[,] a = new double[4, 8];
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++) a[i, j] = m[i, j];
				a[i, i + 4] = 1.0;
			}
			for (int col = 0; col < 4; col++)
			{
				int pivot = col;
				for (int r = col + 1; r < 4; r++)
					if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
				if (Math.Abs(a[pivot, col]) < 1e-12) return zero;
				if (pivot != col)
				{
					for (int k = 0; k < 8; k++)
					{
						double t = a[col, k]; a[col, k] = a[pivot, k]; a[pivot, k] = t;
					}
				}
				double d = a[col, col];
				for (int k = 0; k < 8; k++) a[col, k] /= d;
				for (int r = 0; r < 4; r++)
				{
					if (r == col) continue;
					double f = a[r, col];
					if (f == 0.0) continue;
					for (int k = 0; k < 8; k++) a[r, k] -= f * a[col, k];
				}
			}
			Matrix4x4 result = new Matrix4x4();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					result[i, j] = (float)a[i, j + 4];
			return result;
		}

		public override bool Equals(object other)
		{
			return other is Matrix4x4 && Equals((Matrix4x4)other);
		}

		public bool Equals(Matrix4x4 other)
		{
			for (int i = 0; i < 16; i++)
				if (!this[i].Equals(other[i])) return false;
			return true;
		}

		public override int GetHashCode()
		{
			int h = 0;
			for (int i = 0; i < 16; i++) h = h * 31 + this[i].GetHashCode();
			return h;
		}

		public override string ToString()
		{
			var c = CultureInfo.InvariantCulture;
			return string.Format(c, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n{4:F5}\t{5:F5}\t{6:F5}\t{7:F5}\n{8:F5}\t{9:F5}\t{10:F5}\t{11:F5}\n{12:F5}\t{13:F5}\t{14:F5}\t{15:F5}\n",
				m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33);
		}
	}
}
