using UnityEngine;

namespace LANMETO.Engine
{
	public class MutablePose3D : Pose3D
	{
		public new void Set(Vector3 position, Quaternion orientation)
		{
			base.Set(position, orientation);
		}

		public new void Set(Matrix4x4 matrix)
		{
			base.Set(matrix);
		}

		/// <summary>
		/// Reading RightHandedMatrix afterwards returns the passed matrix, since flipZ is its own
		/// inverse.
		/// </summary>
		public void SetRightHanded(Matrix4x4 matrix)	// sets pose to RH version of LH matrix
		{
			Set(flipZ * matrix * flipZ);
		}
	}
}
