// Stand-in for the Unity engine's Rect: a rectangle by position and size.
namespace UnityEngine
{
    public partial struct Rect
    {
        private float _x;
        private float _y;
        private float _width;
        private float _height;

        public Rect(float x, float y, float width, float height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        public float x { get { return _x; } set { _x = value; } }
        public float y { get { return _y; } set { _y = value; } }
        public float width { get { return _width; } set { _width = value; } }
        public float height { get { return _height; } set { _height = value; } }
        /// <summary>
        /// These four are read-only here, unlike Unity, where setting xMin, yMin, xMax or yMax
        /// moves that edge and leaves the opposite one in place.
        /// </summary>
        public float xMin { get { return _x; } }
        public float yMin { get { return _y; } }
        public float xMax { get { return _x + _width; } }
        public float yMax { get { return _y + _height; } }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", _x, _y, _width, _height);
        }
    }
}
