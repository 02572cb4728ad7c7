// Stand-in for the Unity engine's Transform placement: local position, rotation and scale, and the
// world values they make through the parent chain.
namespace UnityEngine
{
    public partial class Transform
    {
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? _localRotation : parent.rotation * _localRotation; }
            set { _localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parent == null ? _localScale : Vector3.Scale(parent.lossyScale, _localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? _localPosition : parent.TransformPoint(_localPosition); }
            set { _localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Scale and rotation combine component by component here, not through a full matrix as
            // in Unity, so with a rotated child under a non-uniformly scaled parent the results
            // can differ from Unity's.
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }
    }
}
