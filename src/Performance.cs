/*
 * Long-lived quality governor. At start it checks hardware against four falling tiers, lowering
 * the quality level and removing camera effects tier by tier. During play it samples the average
 * frame rate every half second and removes effects after five slow spells.
 */
using UnityEngine;
using System.Collections;

public class Performance : MonoBehaviour {

	private int ExtremeCPU = 4, GreatCPU = 3, GoodCPU = 2, BadCPU = 1, ExtremeRAM = 2048, GreatRAM = 1024, GoodRAM = 512, BadRAM = 256, ExtremeGRAM = 1024, GreatGRAM = 512, GoodGRAM = 256, BadGRAM = 128, ExtremeSL = 30, GreatSL = 20, GoodSL = 10, BadSL = 7;
	private float Interval = 0.5f;
	private int BadFPS;

	private int frames;
	private float accum, Timer, Worst;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		// The object survives scene loads; if more than one System-tagged object exists, the last
		// one found is destroyed.
		GameObject[] systems = GameObject.FindGameObjectsWithTag(Tags.Systems);
		if (systems.Length > 1) Destroy(systems[systems.Length - 1]);

		if (!SystemInfo.supportsImageEffects) RemoveFX();
		
		Timer = Interval;
		Worst = 10000;

		if (Application.platform != RuntimePlatform.OSXPlayer && Application.platform != RuntimePlatform.OSXEditor)
		{
		if (Application.loadedLevel > 0) return;
		GameObject[] Cameras = GameObject.FindGameObjectsWithTag ("MainCamera");
		foreach (GameObject Camera in Cameras) Camera.SendMessage ("DX9Mode", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator Start()
	{
		// A tier fails if any value is below its threshold; e.g. 2 cores fail Extreme (4) and
		// Great (3) but pass Good (2), so at most two quality steps and one effects removal
		// follow.
		if (SystemInfo.processorCount < ExtremeCPU || SystemInfo.systemMemorySize < ExtremeRAM || SystemInfo.graphicsMemorySize < ExtremeGRAM || SystemInfo.graphicsShaderLevel < ExtremeSL || !SystemInfo.supportsShadows)
		{
			if (QualitySettings.GetQualityLevel() > 4) QualitySettings.DecreaseLevel(true);
		}
		
		yield return new WaitForSeconds (Interval);
		
		if (SystemInfo.processorCount < GreatCPU || SystemInfo.systemMemorySize < GreatRAM || SystemInfo.graphicsMemorySize < GreatGRAM || SystemInfo.graphicsShaderLevel < GreatSL || !SystemInfo.supportsShadows)
		{
			RemoveFX();
			if (QualitySettings.GetQualityLevel() > 3) QualitySettings.DecreaseLevel(true);
		}
		
		yield return new WaitForSeconds (1.0f);
		
		if (SystemInfo.processorCount < GoodCPU || SystemInfo.systemMemorySize < GoodRAM || SystemInfo.graphicsMemorySize < GoodGRAM || SystemInfo.graphicsShaderLevel < GoodSL)
		{
			RemoveFX();
			if (QualitySettings.GetQualityLevel() > 2) QualitySettings.DecreaseLevel(true);
		}
		
		yield return new WaitForSeconds (2.0f);
		
		if (SystemInfo.processorCount < BadCPU || SystemInfo.systemMemorySize < BadRAM || SystemInfo.graphicsMemorySize < BadGRAM || SystemInfo.graphicsShaderLevel < BadSL)
		{
			RemoveFX();
			if (QualitySettings.GetQualityLevel() > 1) QualitySettings.DecreaseLevel(true);
		}
	}

	void Update ()
	{
		Timer -= Time.deltaTime;
		// timeScale / deltaTime gives the frame rate in game time; frames of 0.02 s at timeScale 1
		// add 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		if (Timer <= 0)
		{
			float fps = accum / frames;
			if (fps < Worst) Worst = fps;
			
			Timer = Interval;
			accum = 0.0f;
			frames = 0;
		}

		// Sampling continues, but slow-spell handling waits until 20 seconds after level load.
		if (Time.timeSinceLevelLoad < 20.0f) return;

		if (Worst < 10)
		{
			// A slow spell schedules one RegisterFPS five seconds on, which resets Worst.
			if (!IsInvoking ("RegisterFPS")) Invoke ("RegisterFPS", 5.0f);
		}
		else
		{
			// Effects are removed only when five slow spells have been counted and the worst
			// sample is back at 10 or above; the count and Worst then reset.
			if (BadFPS >= 5)
			{
				RemoveFX();
				BadFPS = 0;
				Worst = 10000;
			}
		}
	}
	
	private void RegisterFPS ()
	{
		BadFPS++;
		Worst = 10000;
	}
	
	/// <summary>
	/// DontRequireReceiver lets cameras without a LowEndCamera handler ignore the message without
	/// error.
	/// </summary>
	private void RemoveFX ()
	{
		GameObject[] Cameras = GameObject.FindGameObjectsWithTag ("MainCamera");
		foreach (GameObject Camera in Cameras)  Camera.SendMessage ("LowEndCamera", SendMessageOptions.DontRequireReceiver);
	}
}
