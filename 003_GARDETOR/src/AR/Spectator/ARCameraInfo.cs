using System;
using UnityEngine;
using UnityEngine.XR.iOS;

namespace AR.Spectator
{
    /// <summary>
    /// Information about camera position in a "real" world that we can use for binding other virtual spectator camera.
    /// </summary>
    public struct ARCameraInfo
    {
        /// <summary>
        /// Returns default AR camera data.
        /// </summary>
        public static ARCameraInfo Default
        {
            get
            {
                // Identity puts the camera at the origin, looking along +z.
                return new ARCameraInfo()
                {
                    transform = Matrix4x4.identity
                };
            }
        }

        /// <summary>
        /// Actual position of the camera in a "real" world.
        /// </summary>
        public Matrix4x4 transform;

        /// <summary>
        /// Converts AR camera position data from Unity AR plugin into the structure
        /// </summary>
        /// <param name="pose"></param>
        /// <returns></returns>
        public static ARCameraInfo FromARCameraPos(Matrix4x4 pose)
        {
            // Rebuilt with unit scale from the pose's position and rotation, dropping any scale in
            // the pose.
            Matrix4x4 cameraTransform = Matrix4x4.TRS(UnityARMatrixOps.GetPosition(pose), UnityARMatrixOps.GetRotation(pose), new Vector3(1f, 1f, 1f));

            return new ARCameraInfo()
            {
                transform = cameraTransform,
            };
        }

        /// <summary>
        /// Checks whether camera has same position and rotation as the other one
        /// </summary>
        /// <param name="otherInfo"></param>
        /// <returns></returns>
        public bool IsEqualTo(ARCameraInfo otherInfo)
        {
            Matrix4x4 b = otherInfo.transform;
            // Every one of the sixteen entries must differ by less than Mathf.Epsilon, so only
            // near-identical poses match. A mismatch only marks the cached matrix for
            // recomputation.
            bool equals = Math.Abs(transform.m00 - b.m00) < Mathf.Epsilon && Math.Abs(transform.m01 - b.m01) < Mathf.Epsilon && Math.Abs(transform.m02 - b.m02) < Mathf.Epsilon && Math.Abs(transform.m03 - b.m03) < Mathf.Epsilon && Math.Abs(transform.m10 - b.m10) < Mathf.Epsilon && Math.Abs(transform.m11 - b.m11) < Mathf.Epsilon && Math.Abs(transform.m12 - b.m12) < Mathf.Epsilon && Math.Abs(transform.m13 - b.m13) < Mathf.Epsilon && Math.Abs(transform.m20 - b.m20) < Mathf.Epsilon && Math.Abs(transform.m21 - b.m21) < Mathf.Epsilon && Math.Abs(transform.m22 - b.m22) < Mathf.Epsilon && Math.Abs(transform.m23 - b.m23) < Mathf.Epsilon && Math.Abs(transform.m30 - b.m30) < Mathf.Epsilon && Math.Abs(transform.m31 - b.m31) < Mathf.Epsilon && Math.Abs(transform.m32 - b.m32) < Mathf.Epsilon && Math.Abs(transform.m33 - b.m33) < Mathf.Epsilon;
            return equals;
        }
    }
}
