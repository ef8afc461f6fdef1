// Stand-in for the Kirnu screen effect package: the camera's blend effect and its vignette.
using UnityEngine;

namespace Kirnu
{
    public class ScreenTextureBlend : MonoBehaviour
    {
        public float vignetteMaxValue = 1f;
    }
}
