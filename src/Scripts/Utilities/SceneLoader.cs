/*
 * Declares the Scene enum, whose only member, NONE, equals zero.
 */
namespace TerraScape.Utilities
{
    public static class SceneLoader
    {
        public enum Scene
        {
            NONE = 0,
        }
    }
}
