/*
 * Selects how a scene load is made: normal or additive.
 */
namespace PrideRen.ResourceSystem
{
    public enum SceneLoadMode
    {
        Normal,
        Additive
    }
}
