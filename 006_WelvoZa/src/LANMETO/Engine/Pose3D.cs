/*
 * Holds a pose as a position, an orientation and the matching 4x4 matrix, and keeps all three
 * consistent through two Set overloads that work in opposite directions. RightHandedMatrix
 * converts between handedness conventions with a Z flip.
 */
using UnityEngine;

namespace LANMETO.Engine
{
	public class Pose3D
	{
		public Vector3 Position { get; set; }

		public Quaternion Orientation { get; set; }

		public Matrix4x4 Matrix { get; protected set; }

		public Matrix4x4 RightHandedMatrix
		{
			get
			{
				return flipZ * Matrix * flipZ;
			}
		}

		public Pose3D()
		{
			this.Position = Vector3.zero;
			this.Orientation = Quaternion.identity;
			this.Matrix = Matrix4x4.identity;
		}

		public Pose3D(Vector3 position, Quaternion orientation)
		{
			Set(position, orientation);
		}

		public Pose3D(Matrix4x4 matrix)
		{
			Set(matrix);
		}

		protected void Set(Vector3 position, Quaternion orientation)
		{
			this.Position = position;
			this.Orientation = orientation;
			Matrix = Matrix4x4.TRS(position, orientation, Vector3.one);
		}

		protected void Set(Matrix4x4 matrix)
		{
			this.Matrix = matrix;
			Position = matrix.GetColumn(3);
			Orientation = Quaternion.LookRotation(matrix.GetColumn(2), matrix.GetColumn(1));	// this decomposition only works for rotation matrices
		}

		/// <summary>
		/// flipZ*M*flipZ negates the entries in row 2 and column 2, except M[2,2], which is flipped
		/// twice.
		/// </summary>
		protected static readonly Matrix4x4 flipZ = Matrix4x4.Scale(new Vector3(1, 1, -1));
	}
}
