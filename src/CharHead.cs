/*
 * Tints this object's SpriteRenderer through SetColor, which Character reaches by SendMessage to
 * each child.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////
// CharHead
////////////////////////////////////////////////////////////////////////////////
public class CharHead : MonoBehaviour 
{
	void Start () {
	}
	
	void SetColor(Color i_c)
	{
		SpriteRenderer srender=GetComponent<SpriteRenderer>();
		srender.color=i_c;
	}

	void Update () {
	}
}
