// Stand-ins for two camera effects from outside assets: Unity's Standard Assets grayscale effect and
// the Amplify Color effect. Plain replacements that keep their settings; nothing is rendered.
namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : UnityEngine.MonoBehaviour
    {
        public float rampOffset;
    }
}

public class AmplifyColorEffect : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D LutTexture;
}
