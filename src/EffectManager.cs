/*
 * Keeps one lazily created EffectPool per resource path and hands out or takes back pooled effect
 * instances. Returned objects find their pool through the path stored in their Effect_AutoDestruct
 * component.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour
{ 
	static EffectManager		_instance;

	public Dictionary<string , EffectPool>	_dicEffectPool	= new Dictionary<string, EffectPool>();

	void Awake(){
		_instance		= this;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static EffectManager Instance(){
		return _instance;
	}
	
	public EffectPool GetPool(string i_effectName){
		// A pool is created on the first request for a name, so this never returns null.
		if(!_dicEffectPool.ContainsKey(i_effectName)){
			EffectPool tmp	= new EffectPool(i_effectName);
			_dicEffectPool.Add(i_effectName , tmp);
			return tmp;
		}
		return _dicEffectPool[i_effectName];
	}

	public GameObject GetEffect(string i_effectName){
		// A null name or the string 0 means no effect, and the caller gets null.
		if(i_effectName == null || i_effectName == "0") return null;
		EffectPool effectPool		= GetPool(i_effectName);
		if(effectPool == null) 		return null;
		return effectPool.GetNew();
	}

	public void DeleteEffect(GameObject i_obj){
		i_obj.SetActive(false);
		Effect_AutoDestruct eff		= i_obj.GetComponent<Effect_AutoDestruct>();
		if(eff == null) 			return ;
		// The pool is looked up by the path recorded when the effect started, so objects without
		// Effect_AutoDestruct are only deactivated.
		EffectPool effectPool		= GetPool(eff._name);
		if(effectPool == null)		return ;
		effectPool.Delete(i_obj);
	}
}
