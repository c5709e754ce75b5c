using UnityEngine;

public class PosObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Draws a 0.1-radius sphere in the editor Scene view so the marker can be seen.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.DrawSphere(transform.position, 0.1f);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
