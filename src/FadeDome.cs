/*
 * Fades this object's first material to transparent once Materialize is gone. Ten seconds later,
 * alpha drops by 0.15 per second and specular power sinks to a floor of -0.015. The component
 * disables itself once alpha falls below 0.05.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class FadeDome : MonoBehaviour {
	
	void Start () {
		Original = renderer.materials[0].color;}
	
	// Original material properties
	private Color Original;
	private float Diffuse = 1;
	private float Specular;
	
	public GameObject Materialize;
	private bool Do;
	
	void Update () {
		if (Materialize == null) {
			Invoke("Begin", 10f);}
		if (Do) {
			Diffuse -= Time.deltaTime * 0.15f;
			Specular -= Time.deltaTime / 400;
			if (Specular < -0.015f) { Specular = -0.015f;}
			renderer.materials[0].SetColor("_Color", new Color(Original.r, Original.g, Original.b, Diffuse));
			renderer.materials[0].SetFloat("_SpecularPower", Specular);
			if (renderer.materials[0].GetColor("_Color").a < 0.05f) {enabled = false;}
		}
	}
	
	void Begin () {
		Do = true;}
}
