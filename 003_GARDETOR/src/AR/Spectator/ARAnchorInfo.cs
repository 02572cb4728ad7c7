using UnityEngine;
using UnityEngine.XR.iOS;

namespace AR.Spectator
{
    /// <summary>
    /// Represents a rough (i.e. lack of grid info) infromation of AR anchor.
    /// </summary>
    public struct ARAnchorInfo
    {
        /// <summary>
        /// Returnes some generic good AR anchor info in case we cannot rely on raw AR data.
        /// </summary>
        public static ARAnchorInfo Default
        {
            get
            {
                // A 20 by 20 flat area at the origin. Extent holds half-sizes, matching the
                // halving in FromARPlaneAnchor.
                return new ARAnchorInfo()
                {
                    transform = Matrix4x4.identity,
                    extent = new Vector3(10f, 0f, 10f)
                };
            }
        }

        /// <summary>
        /// Full TRS transform of the AR anchor
        /// </summary>
        public Matrix4x4 transform;

        /// <summary>
        /// Extend on axes
        /// </summary>
        public Vector3 extent;

        /// <summary>
        /// Converts AR plane anchor info from Unity AR plugin into the structure
        /// </summary>
        /// <param name="anchor"></param>
        /// <returns></returns>
        public static ARAnchorInfo FromARPlaneAnchor(ARPlaneAnchor anchor)
        {
            // Rebuilt with unit scale, so only the position and rotation of the plugin transform
            // carry over.
            Matrix4x4 anchorTransform = Matrix4x4.TRS(UnityARMatrixOps.GetPosition(anchor.transform),
                UnityARMatrixOps.GetRotation(anchor.transform), new Vector3(1f, 1f, 1f));

            // The center offset has z negated and is multiplied after the anchor transform, so it
            // applies in anchor-local space.
            Vector3 offset = new Vector3(anchor.center.x, anchor.center.y, -anchor.center.z);
            Matrix4x4 centerMatrix = Matrix4x4.Translate(offset);

            // Extent is halved to half-sizes. For example, a plane 4 by 2 gives x and z of 2 and
            // 1.
            return new ARAnchorInfo()
            {
                transform = anchorTransform * centerMatrix,
                extent = anchor.extent * 0.5f,
            };
        }
    }
}
