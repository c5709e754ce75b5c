using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pools instances of one Resources prefab. GetNew reuses a queued instance when one is available;
/// otherwise it loads and instantiates the prefab, records the new object in _listEffect, and
/// starts it.
/// </summary>
public class EffectPool{
	string							_effectPath;
	Queue<GameObject>	 			_queEffect		= new Queue<GameObject>();
	List<GameObject>				_listEffect		= new List<GameObject>();

	public EffectPool(string i_name){
		_effectPath	= i_name;
	}

	void StartEffect(GameObject i_objEffect){
		if(i_objEffect == null)
		{
			Debug.Log("Effect Creation is failed...");
			return ;
		}
		Effect_AutoDestruct tmpef = i_objEffect.GetComponent<Effect_AutoDestruct>();
		if(tmpef == null) 	tmpef		= i_objEffect.AddComponent<Effect_AutoDestruct>();
		tmpef.StartEffect(_effectPath);
	}

	public GameObject GetNew(){
		GameObject objEf		= null;
		// An empty queue means every instance is in use, so the prefab is loaded again and a new
		// instance is created.
		if(_queEffect.Count <= 0){
			Object obj = Resources.Load(_effectPath);
			if(obj == null)
			{
				Debug.Log("Effect path is invalid : "+_effectPath);
				return null;
			}
			objEf					= (GameObject)Object.Instantiate( obj );
			StartEffect(objEf);
			_listEffect.Add(objEf);
			return objEf;
		}
		objEf		= _queEffect.Dequeue();
		StartEffect(objEf);
		return objEf;
	}

	/// <summary>
	/// There is no duplicate check, so each object should be returned once; returning it twice
	/// queues it twice.
	/// </summary>
	public void Delete(GameObject i_obj){
		_queEffect.Enqueue(i_obj);
	}

}
