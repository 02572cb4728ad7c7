using UnityEngine;

namespace AR.Spectator
{
    /// <summary>
    /// AR spectator camera calculator is a tool that enables to calculate and position a virtual camera
    /// that has to follow a real camera (the one that AR is using), i.e. make virtual camera to see virtual world
    /// in the same way as AR camera sees the real world.
    /// </summary>
    public sealed class ARSpectatorCameraCalculator
    {
        private Bounds mapBounds;

        private float zoomFactor;

        private ARAnchorInfo anchorInfo;

        private ARCameraInfo arCameraInfo;

        /// <summary>
        /// Inverse of the anchor transform times the map matrix. Every setter that changes an input
        /// marks it stale, and UpdateMapCamera rebuilds it lazily.
        /// </summary>
        private Matrix4x4 cachedCombinedMatrix;

        private bool cachedCombinedMatrixInvalidated;

        /// <summary>
        /// Constructs an instance of AR spectator camera calculator
        /// </summary>
        public ARSpectatorCameraCalculator()
        {
            // Map extents of 10 by 10 match the default anchor extents, so the default fit scale
            // is 1.
            mapBounds = new Bounds(Vector3.zero, new Vector3(20f, 0f, 20f));
            zoomFactor = 1f;

            anchorInfo = ARAnchorInfo.Default;
            arCameraInfo = ARCameraInfo.Default;

            cachedCombinedMatrix = Matrix4x4.identity;
            cachedCombinedMatrixInvalidated = true;
        }

        /// <summary>
        /// Zoom factor multiplier
        /// </summary>
        public float ZoomFactor
        {
            get
            {
                return zoomFactor;
            }
            set
            {
                // Exact comparison; an unchanged value skips invalidation.
                if(zoomFactor == value)
                {
                    return;
                }

                zoomFactor = value;
                cachedCombinedMatrixInvalidated = true;
            }
        }

        /// <summary>
        /// Setups actual map bounds to calculate correct scale factor
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetupMapBounds(Bounds value)
        {
            // Logs when neither horizontal extent is positive; the bounds are stored anyway.
            if(value.extents.x <= 0f && value.extents.z <= 0f)
            {
                Debug.LogErrorFormat("[AR] Invalid map size: {0}", value.extents);
            }

            if(mapBounds.Equals(value))
            {
                return;
            }

            mapBounds = value;
            cachedCombinedMatrixInvalidated = true;
        }

        /// <summary>
        /// Sets AR anchor info to calculate correct scale factor
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetupARAnchor(ARAnchorInfo value)
        {
            if(anchorInfo.Equals(value))
            {
                return;
            }

            anchorInfo = value;
            cachedCombinedMatrixInvalidated = true;
        }

        /// <summary>
        /// Sets up AR camera info to calibrate virtual spectator camera position with AR camera
        /// </summary>
        /// <param name="value"></param>
        public void SetupARCamera(ARCameraInfo value)
        {
            if(arCameraInfo.IsEqualTo(value))
            {
                return;
            }

            arCameraInfo = value;
            cachedCombinedMatrixInvalidated = true;
        }

        /// <summary>
        /// Updates virtual map camera transform to follow the AR camera
        /// </summary>
        public void UpdateMapCamera(Transform mapCameraTransform)
        {
            if(cachedCombinedMatrixInvalidated)
            {
                cachedCombinedMatrix = CalculateCombinedMatrix();
                cachedCombinedMatrixInvalidated = false;
            }

            // The camera pose is applied on every call on top of the cached part, so camera motion
            // never forces the inverse to be recomputed.
            Matrix4x4 combinedMatrix = cachedCombinedMatrix * arCameraInfo.transform;

            // Position, forward and up are read from the matrix rather than decomposed.
            // LookRotation uses only their directions, so map scaling moves the camera but does
            // not distort its rotation.
            Vector3 camPos = combinedMatrix.MultiplyPoint(Vector3.zero);
            Vector3 camFwd = combinedMatrix.MultiplyVector(Vector3.forward);
            Vector3 camUp = combinedMatrix.MultiplyVector(Vector3.up);
            Quaternion camRot = Quaternion.LookRotation(camFwd, camUp);

            mapCameraTransform.SetPositionAndRotation(camPos, camRot);
        }

        private Matrix4x4 CalculateCombinedMatrix()
        {
            Matrix4x4 mapMatrix = CalculateMapMatrix();
            // The inverse takes AR world space into map space: it undoes the anchor placement,
            // then undoes the map-to-anchor fit.
            Matrix4x4 combinedMatrix = (anchorInfo.transform * mapMatrix).inverse;
            
            return combinedMatrix;
        }

        private Matrix4x4 CalculateMapMatrix()
        {
            float multCoef;
            float rotCoef;

            // Each flag says whether x is the longer side. When map and anchor disagree, the map
            // turns 90 degrees about y so long side meets long side.
            bool isArBigger = mapBounds.extents.x >= mapBounds.extents.z;
            bool isMapBigger = anchorInfo.extent.x >= anchorInfo.extent.z;

            bool mustRotateByPI2 = isArBigger != isMapBigger;

            if(mustRotateByPI2)
            {
                rotCoef = 90f;
                // With axes swapped, map x is fitted to anchor z and map z to anchor x. Min keeps
                // both sides inside the anchor.
                multCoef = Mathf.Min(anchorInfo.extent.z / mapBounds.extents.x, anchorInfo.extent.x / mapBounds.extents.z);
            }
            else
            {
                rotCoef = 0f;
                // Example: anchor half-sizes 2 by 1 and map extents 10 by 10 give min(0.2, 0.1) =
                // 0.1.
                multCoef = Mathf.Min(anchorInfo.extent.x / mapBounds.extents.x, anchorInfo.extent.z / mapBounds.extents.z);
            }

            float multiplier = multCoef * zoomFactor;
            // The inverse of TRS with scale 1/multiplier moves the map center to the origin,
            // rotates, and scales by multiplier. With 0.1 and zoom 2, a 10-unit map span becomes 2
            // units.
            return Matrix4x4.TRS(mapBounds.center, Quaternion.Euler(0f, rotCoef, 0f), Vector3.one / multiplier).inverse;
        }
    }
}
