// Stand-in for Unity's Post Processing Stack (UnityEngine.PostProcessing): the profile's bloom settings and GraphicsUtils.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject
    {
        /// <summary>
        /// Only bloom is modelled; the real profile also holds the other effects' models.
        /// </summary>
        public BloomModel bloom = new BloomModel();
    }

    public class BloomModel
    {
        public struct BloomSettings
        {
            public float intensity;
            public float radius;
        }

        public struct Settings
        {
            public BloomSettings bloom;
        }

        public Settings settings { get; set; }
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            if (obj != null) Object.Destroy(obj);
        }
    }
}
