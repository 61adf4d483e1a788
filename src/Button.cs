/*
 * Plays a push animation on this object's Animator when Push is called.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
 
	Animator animator ;
	
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	public void Push()
	{
		// Needs Start to have cached the Animator first.
		animator.CrossFade("Push",0.3f,0);	
	}
}
