/*
 * Holds a shop item prefab and creates an unparented copy on request.
 */
using UnityEngine;

public class UIShopList : MonoBehaviour {
	public GameObject _prefShopItem;
	public Vector3 _itemPos = Vector3.zero;

	void Start () {
	
	}

	public void CreateShopItem() {
		Instantiate(_prefShopItem);
	}
	
	void Update () {
	
	}
}
