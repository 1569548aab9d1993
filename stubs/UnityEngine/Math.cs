// Stand-in for the UnityEngine value types and maths (Unity 4.x): Vector2/3/4, Quaternion, Color,
// Bounds, Rect, Mathf and Random, with Unity's semantics.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float pX, float pY)
		{
			x = pX;
			y = pY;
		}
		public static implicit operator Vector2(Vector3 pVector)
		{
			return new Vector2(pVector.x, pVector.y);
		}
		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}
		public static Vector3 Scale(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x * pB.x, pA.y * pB.y, pA.z * pB.z);
		}
		public static Vector3 operator +(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
		}
		public static Vector3 operator -(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z);
		}
		public static Vector3 operator *(Vector3 pA, float pB)
		{
			return new Vector3(pA.x * pB, pA.y * pB, pA.z * pB);
		}
		public static Vector3 operator *(float pA, Vector3 pB)
		{
			return pB * pA;
		}
		// Unity's vector equality is approximate.
		public static bool operator ==(Vector3 pA, Vector3 pB)
		{
			Vector3 tD = pA - pB;
			return tD.x * tD.x + tD.y * tD.y + tD.z * tD.z < 9.99999944E-11f;
		}
		public static bool operator !=(Vector3 pA, Vector3 pB)
		{
			return !(pA == pB);
		}
		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float pX, float pY, float pZ, float pW)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = pW;
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public Quaternion(float pX, float pY, float pZ, float pW)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = pW;
		}
		// Unity rotates about Z, then X, then Y.
		public static Quaternion Euler(Vector3 pEuler)
		{
			return _Axis(0, 1, 0, pEuler.y) * _Axis(1, 0, 0, pEuler.x) * _Axis(0, 0, 1, pEuler.z);
		}
		public static Quaternion Inverse(Quaternion pQ)
		{
			return new Quaternion(-pQ.x, -pQ.y, -pQ.z, pQ.w);
		}
		public static Quaternion operator *(Quaternion pA, Quaternion pB)
		{
			return new Quaternion(
				pA.w * pB.x + pA.x * pB.w + pA.y * pB.z - pA.z * pB.y,
				pA.w * pB.y + pA.y * pB.w + pA.z * pB.x - pA.x * pB.z,
				pA.w * pB.z + pA.z * pB.w + pA.x * pB.y - pA.y * pB.x,
				pA.w * pB.w - pA.x * pB.x - pA.y * pB.y - pA.z * pB.z);
		}
		public static Vector3 operator *(Quaternion pQ, Vector3 pV)
		{
			Quaternion tR = pQ * new Quaternion(pV.x, pV.y, pV.z, 0) * Inverse(pQ);
			return new Vector3(tR.x, tR.y, tR.z);
		}
		private static Quaternion _Axis(float pX, float pY, float pZ, float pDegrees)
		{
			float tHalf = pDegrees * Mathf.Deg2Rad * 0.5f;
			float tSin = (float)Math.Sin(tHalf);
			return new Quaternion(pX * tSin, pY * tSin, pZ * tSin, (float)Math.Cos(tHalf));
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 pCenter, Vector3 pSize)
		{
			center = pCenter;
			size = pSize;
		}
		public Vector3 min
		{
			get { return center - size * 0.5f; }
		}
		public Vector3 max
		{
			get { return center + size * 0.5f; }
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float pX, float pY, float pWidth, float pHeight)
		{
			x = pX;
			y = pY;
			width = pWidth;
			height = pHeight;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float pF) { return (float)Math.Sin(pF); }
		public static float Cos(float pF) { return (float)Math.Cos(pF); }
		public static float Acos(float pF) { return (float)Math.Acos(pF); }
		public static float Atan2(float pY, float pX) { return (float)Math.Atan2(pY, pX); }
		public static float Sqrt(float pF) { return (float)Math.Sqrt(pF); }
		public static float Abs(float pF) { return Math.Abs(pF); }
		public static float Min(float pA, float pB) { return pA < pB ? pA : pB; }
		public static int Min(int pA, int pB) { return pA < pB ? pA : pB; }
		public static float Max(float pA, float pB) { return pA > pB ? pA : pB; }
		public static float Floor(float pF) { return (float)Math.Floor(pF); }
		public static int FloorToInt(float pF) { return (int)Math.Floor(pF); }
		// Round and RoundToInt round halves to even, as Unity's do.
		public static float Round(float pF) { return (float)Math.Round(pF); }
		public static int RoundToInt(float pF) { return (int)Math.Round(pF); }
		public static float Clamp(float pValue, float pMin, float pMax) { return pValue < pMin ? pMin : (pValue > pMax ? pMax : pValue); }
		public static int Clamp(int pValue, int pMin, int pMax) { return pValue < pMin ? pMin : (pValue > pMax ? pMax : pValue); }
	}

	public static class Random
	{
		private static int _seed = Environment.TickCount;
		private static System.Random _random = new System.Random(_seed);

		/// <summary>
		/// A seed reproduces System.Random's sequence here, not the numbers Unity gives for the
		/// same seed.
		/// </summary>
		public static int seed
		{
			get { return _seed; }
			set
			{
				_seed = value;
				_random = new System.Random(value);
			}
		}
		// In [0, 1], both ends included, as Unity's.
		public static float value
		{
			get { return _random.Next(0, 16777217) / 16777216f; }
		}
		public static float Range(float pMin, float pMax)
		{
			return pMin + value * (pMax - pMin);
		}
	}
}
