/*
 * Pools HP bar objects. Spawn reuses a queued bar or creates a new one under this object, and
 * Delete deactivates a bar and queues it for the next Spawn. Instance() returns the object set in
 * Awake, so it is null until this component has awoken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIHPBarManager : MonoBehaviour {

	public GameObject			_prefHPBar;

	public Canvas				_canvas;
	public Queue< GameObject >	_queueHPBar = new Queue<GameObject>();
	/// <summary>
	/// Holds every bar created here, whether active or pooled.
	/// </summary>
	public List< GameObject >	_listHPBar = new List<GameObject>();

	private static UIHPBarManager	_instance;
	public static UIHPBarManager Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}

	public void Delete( GameObject i_obj )
	{
		_queueHPBar.Enqueue( i_obj );
		i_obj.SetActive( false );
	}

	public void Spawn( Character i_ch )
	{
		GameObject obj = null;
		if( _queueHPBar.Count <= 0 ){
			obj = GameObject.Instantiate( _prefHPBar );
			if( obj != null ){
				obj.transform.SetParent( this.transform );
				_listHPBar.Add( obj );
			}
		}
		else{
			obj = _queueHPBar.Dequeue();
		}

		if( obj == null ){
			Debug.Log( "HPBar Spawn Error" );
			return;
		}

		UIHPBar hpbar = obj.GetComponent< UIHPBar >();
		if( hpbar == null ){
			return;
		}
		hpbar.SetCharacter( i_ch, _canvas );
		obj.SetActive( true );
		// Reset after parenting, because SetParent keeps the world scale and can leave a different
		// local scale.
		obj.transform.localScale = Vector3.one;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
