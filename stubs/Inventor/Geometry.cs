// Stand-in for the Inventor CAD application's transient geometry (not the real one): points,
// vectors and affine matrices with real math, only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Inventor
{
	public class TransientGeometry
	{
		public Matrix CreateMatrix() { return new Matrix(); }
		public Point CreatePoint(double XCoord, double YCoord, double ZCoord) { return new Point(XCoord, YCoord, ZCoord); }
		public Vector CreateVector(double XCoord, double YCoord, double ZCoord) { return new Vector(XCoord, YCoord, ZCoord); }
	}

	public class Point
	{
		internal Point(double dX, double dY, double dZ) { X = dX; Y = dY; Z = dZ; }
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
		public Vector VectorTo(Point ToPoint) { return new Vector(ToPoint.X - X, ToPoint.Y - Y, ToPoint.Z - Z); }
	}

	public class Vector
	{
		internal Vector(double dX, double dY, double dZ) { X = dX; Y = dY; Z = dZ; }
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
	}

	public class UnitVector
	{
		private readonly Vector oVec;
		internal UnitVector(double dX, double dY, double dZ) { oVec = new Vector(dX, dY, dZ); }
		public Vector AsVector() { return oVec; }
	}

	public class Line
	{
		internal Line(UnitVector oDirection) { Direction = oDirection; }
		public UnitVector Direction { get; }
	}

	public class Box
	{
		internal Box(Point oMin, Point oMax) { MinPoint = oMin; MaxPoint = oMax; }
		public Point MinPoint { get; }
		public Point MaxPoint { get; }

		/// <summary>The box around the points; throws when there is none.</summary>
		internal static Box Around(IEnumerable<Point> oPoints)
		{
			List<Point> oList = oPoints.ToList();
			return new Box(new Point(oList.Min(p => p.X), oList.Min(p => p.Y), oList.Min(p => p.Z)),
				new Point(oList.Max(p => p.X), oList.Max(p => p.Y), oList.Max(p => p.Z)));
		}
	}

	/// <summary>
	/// An affine map p -> R p + t; starts as the identity.
	/// </summary>
	public class Matrix
	{
		internal double[,] R = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
		internal double[] T = { 0, 0, 0 };

		internal Matrix Copy()
		{
			return new Matrix { R = (double[,])R.Clone(), T = (double[])T.Clone() };
		}

		public void SetTranslation(Vector Translation, bool ResetRotation)
		{
			if (ResetRotation) R = new Matrix().R;
			T = new[] { Translation.X, Translation.Y, Translation.Z };
		}

		/// <summary>Rotation by Angle about the axis through Center (Rodrigues).</summary>
		public void SetToRotation(double Angle, Vector Axis, Point Center)
		{
			double dLen = Math.Sqrt(Axis.X * Axis.X + Axis.Y * Axis.Y + Axis.Z * Axis.Z);
			double[] k = { Axis.X / dLen, Axis.Y / dLen, Axis.Z / dLen };
			double c = Math.Cos(Angle), s = Math.Sin(Angle);
			double[,] kx = { { 0, -k[2], k[1] }, { k[2], 0, -k[0] }, { -k[1], k[0], 0 } };
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					R[i, j] = (i == j ? c : 0) + s * kx[i, j] + (1 - c) * k[i] * k[j];
			T = new double[] { 0, 0, 0 };
			Point oRc = Apply(Center);
			T = new[] { Center.X - oRc.X, Center.Y - oRc.Y, Center.Z - oRc.Z };
		}

		/// <summary>Afterwards this matrix maps p to Matrix(this(p)).</summary>
		public void MultiplyBy(Matrix Matrix)
		{
			double[,] dR = new double[3, 3];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					for (int n = 0; n < 3; n++)
						dR[i, j] += Matrix.R[i, n] * R[n, j];
			Point oT = Matrix.Apply(new Point(T[0], T[1], T[2]));
			R = dR;
			T = new[] { oT.X, oT.Y, oT.Z };
		}

		internal Point Apply(Point oP)
		{
			double[] p = { oP.X, oP.Y, oP.Z }, q = new double[3];
			for (int i = 0; i < 3; i++)
				q[i] = R[i, 0] * p[0] + R[i, 1] * p[1] + R[i, 2] * p[2] + T[i];
			return new Point(q[0], q[1], q[2]);
		}

		/// <summary>The twelve numbers by rows: R00 R01 R02 T0 R10 ... T2.</summary>
		public override string ToString()
		{
			var sNums = new List<string>();
			for (int i = 0; i < 3; i++)
				sNums.AddRange(new[] { R[i, 0], R[i, 1], R[i, 2], T[i] }.Select(d => d.ToString("0.######", CultureInfo.InvariantCulture)));
			return string.Join(" ", sNums);
		}
	}
}
