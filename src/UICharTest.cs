/*
 * Fires the animator's attack trigger when the shoot button handler is called.
 */
using UnityEngine;

public class UICharTest : MonoBehaviour {

	public Animator _anim;
	
	void Start () {
	
	}
	
	public void OnClickShoot()
	{
		_anim.SetTrigger("attack");
		
	}

	void Update () {
	
	}
}
