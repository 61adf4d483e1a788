/*
 * Keeps the line's second point on this object and replays the Moving Lights timeline whenever it
 * stops.
 */
using UnityEngine;

public class LineRenderPosition : MonoBehaviour {
	
	public LineRenderer LineRender;
	public AnimatorData TimeLine;
	
	void Update () {
		LineRender.SetPosition(1, transform.position);
		if (!TimeLine.isPlaying) {
			TimeLine.Play("Moving Lights", true, 0f, true);}
	
	}
}
