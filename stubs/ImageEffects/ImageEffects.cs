// Replacement for Unity's standard image-effect components (post effects on cameras), written from CameraLowEnd.cs: they hold their settings and draw nothing.
using UnityEngine;

/// <summary>
/// These bodies are empty: the standard image effects have settings and process the camera image,
/// while these hold nothing and draw nothing.
/// </summary>
public class AntialiasingAsPostEffect : MonoBehaviour { }
public class Bloom : MonoBehaviour { }
public class BloomAndFlares : MonoBehaviour { }
public class BloomAndLensFlares : MonoBehaviour { }
public class BlurEffect : MonoBehaviour { }
public class CameraMotionBlur : MonoBehaviour { }
public class LuminanceEdgeBlur : MonoBehaviour { }
public class MotionBlur : MonoBehaviour { }
public class CameraInfo : MonoBehaviour { }
public class ColorCorrectionCurves : MonoBehaviour { }
public class ColorCorrectionEffect : MonoBehaviour { }
public class ColorCorrectionLut : MonoBehaviour { }
public class ContrastEnhance : MonoBehaviour { }
public class ContrastStretchEffect : MonoBehaviour { }
public class Crease : MonoBehaviour { }
public class DepthOfField : MonoBehaviour { }
public class DepthOfField34 : MonoBehaviour { }
public class DepthOfFieldScatter : MonoBehaviour { }
public class DesaturateEffect : MonoBehaviour { }
public class EdgeDetectEffect : MonoBehaviour { }
public class EdgeDetectEffectNormals : MonoBehaviour { }
public class Fisheye : MonoBehaviour { }
public class GlobalFog : MonoBehaviour { }
public class GlowEffect : MonoBehaviour { }
public class GrayscaleEffect : MonoBehaviour { }
public class NoiseEffect : MonoBehaviour { }
public class OutlineGlowEffectScript : MonoBehaviour { }
public class ScreenOverlay : MonoBehaviour { }
public class ScreenSpaceSubsurfaceScattering : MonoBehaviour { }
public class SepiaToneEffect : MonoBehaviour { }
public class SunShafts : MonoBehaviour { }
public class TiltShift : MonoBehaviour { }
public class Tonemapping : MonoBehaviour { }
public class TwirlEffect : MonoBehaviour { }
public class VortexEffect : MonoBehaviour { }

/// <summary>
/// Keeps only blur and intensity and applies no vignette.
/// </summary>
public class Vignetting : MonoBehaviour
{
	public float blur;
	public float intensity;
}
