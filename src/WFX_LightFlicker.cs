/*
 * Toggles the attached light on and off, holding each state for at least the given time, counted
 * in whole frames.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{
	public float	time = 0.05f;
	private float 	timer;
	
	private void Start ()
	{
		timer = time;
		StartCoroutine("Flicker");
	}
	
	private IEnumerator Flicker ()
	{
		while (true)
		{
			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
			
			do
			{
				timer -= Time.deltaTime;
				// At 60 fps with the default 0.05 seconds, each state lasts three frames, and any
				// overshoot is dropped when the timer resets.
				yield return null;
			}
			while (timer > 0);
			timer = time;
		}
	}
	
}
