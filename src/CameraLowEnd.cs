/*
 * Controls this camera and a hands camera found by name. Unrender and Render switch both off and
 * on, and Render first asks a parent to ActivateNow. LowEndCamera strips image effects from this
 * camera, and Dead turns up the vignette and enables color correction. Every component access is
 * wrapped in an empty catch, so a missing camera or effect is skipped silently.
 */
using UnityEngine;

public class CameraLowEnd : MonoBehaviour {
	
	// Child renderer
	private Camera ChildRenderer;
	
	void Awake () {
		// Look through the portal "camera" for this camera's children
		GameObject Children = GameObject.Find("Camera - Hands");
		// If no object has that name, Find returns null and the exception from GetComponent is
		// swallowed, leaving ChildRenderer null; Unrender and Render then skip it through their
		// own catches.
		try {ChildRenderer = Children.GetComponent<Camera>();} catch {}
	}
	
	void Unrender () {
		// Disable rendering
		try{camera.enabled = false;}
		catch {}
		try{ChildRenderer.enabled = false;}
		catch {}
	}
	
	void Render () {
		// Enable rendering
		SendMessageUpwards("ActivateNow", SendMessageOptions.RequireReceiver);
		try{camera.enabled = true;}
		catch {}
		try{ChildRenderer.enabled = true;}
		catch {}
	}
	
	void LowEndCamera () {
		// Use exceptions in the case that an effect may not exist
		
		try {
			// Each Destroy has its own try, so a failure on one effect does not stop the removal
			// of the rest.
			Destroy(GetComponent<AntialiasingAsPostEffect>());} catch {}
		try {
			Destroy(GetComponent<Bloom>());} catch {}
		try {
			Destroy(GetComponent<BloomAndFlares>());} catch {}
		try {
			Destroy(GetComponent<BloomAndLensFlares>());} catch {}
		try {
			Destroy(GetComponent<BlurEffect>());} catch {}
		try {
			Destroy(GetComponent<CameraMotionBlur>());} catch {}
		try {
			Destroy(GetComponent<LuminanceEdgeBlur>());} catch {}
		try {
			Destroy(GetComponent<MotionBlur>());} catch {}
		try {
			Destroy(GetComponent<CameraInfo>());} catch {}
		try {
			Destroy(GetComponent<ColorCorrectionCurves>());} catch {}
		try {
			Destroy(GetComponent<ColorCorrectionEffect>());} catch {}
		try {
			Destroy(GetComponent<ColorCorrectionLut>());} catch {}
		try {
			Destroy(GetComponent<ContrastEnhance>());} catch {}
		try {
			Destroy(GetComponent<ContrastStretchEffect>());} catch {}
		try {
			Destroy(GetComponent<Crease>());} catch {}
		try {
			Destroy(GetComponent<DepthOfField>());} catch {}
		try {
			Destroy(GetComponent<DepthOfField34>());} catch {}
		try {
			Destroy(GetComponent<DepthOfFieldScatter>());} catch {}
		try {
			Destroy(GetComponent<DesaturateEffect>());} catch {}
		try {
			Destroy(GetComponent<EdgeDetectEffect>());} catch {}
		try {
			Destroy(GetComponent<EdgeDetectEffectNormals>());} catch {}
		try {
			Destroy(GetComponent<Fisheye>());} catch {}
		try {
			Destroy(GetComponent<GlobalFog>());} catch {}
		try {
			Destroy(GetComponent<GlowEffect>());} catch {}
		try {
			Destroy(GetComponent<GrayscaleEffect>());} catch {}
		try {
			Destroy(GetComponent<NoiseEffect>());} catch {}
		try {
			Destroy(GetComponent<OutlineGlowEffectScript>());} catch {}
		try {
			Destroy(GetComponent<ScreenOverlay>());} catch {}
		try {
			Destroy(GetComponent<ScreenSpaceSubsurfaceScattering>());} catch {}
		try {
			Destroy(GetComponent<SepiaToneEffect>());} catch {}
		try {
			Destroy(GetComponent<SunShafts>());} catch {}
		try {
			Destroy(GetComponent<TiltShift>());} catch {}
		try {
			Destroy(GetComponent<Tonemapping>());} catch {}
		try {
			Destroy(GetComponent<TwirlEffect>());} catch {}
		try {
			Destroy(GetComponent<Vignetting>());} catch {}
		try {
			Destroy(GetComponent<VortexEffect>());} catch {}
	}
	
	void DX9Mode () {
	}
	
	void Dead () {
		// Alert player is dead
		try {
			// A missing Vignetting throws before anything changes, and a missing
			// ColorCorrectionCurves throws after the vignette is set, so color correction is
			// enabled only when both exist.
			Vignetting Vig = GetComponent<Vignetting>();
			ColorCorrectionCurves CorC = GetComponent<ColorCorrectionCurves>();
			Vig.blur = 10;
			Vig.intensity = 10;
			CorC.enabled = true;} catch {}
	}
}
