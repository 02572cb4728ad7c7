// Stand-in for the Unity engine's Material and Renderer.material: a renderer's own material with its
// main texture; nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public partial class Renderer
    {
        private Material _material;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }
}
