namespace UnityHelpers
{
    /// <summary>
    /// A size in whole pixels.
    /// </summary>
    public struct StrictVector2
    {
        public int x;
        public int y;

        public StrictVector2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
