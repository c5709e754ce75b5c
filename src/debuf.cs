using UnityEngine;

/// <summary>
/// A timed status effect on a character that its owner must update itself. Every full second it
/// applies damage and counts down its life, and Speed gives the movement multiplier for its type.
/// </summary>
public class Debuf {

	public bool			_isActive	= false;
	DEBUFTYPE			_type;
	float				_lifeTime;
	float				_ticTime;
	float				_power;
	Character			_ch;
	Character			_shooter;
	GameObject			_effect;

	public void Initialize(Character i_ch){
		_isActive = false;
		_ch = i_ch;
		_effect = null;
	}

	public void SetActive(DEBUFTYPE i_type, float i_lifeTime, float i_power, Character i_shooter){
		_isActive 	= true;
		_type 		= i_type;
		_lifeTime 	= i_lifeTime;
		_ticTime	= 0.0f;
		_power		= i_power;
		_shooter	= i_shooter;
	}

	public void DeActive(){
		if(!_isActive) return ;
		_isActive = false;
		_lifeTime = 0.0f;
		if( _effect != null)
		{
			_effect.SendMessage("EndEffect", SendMessageOptions.DontRequireReceiver);
		}
	}

	void Action(){
		if(_power > 0) _ch.Damage(null , _shooter , _power , true);
	}
	
	/// <summary>
	/// The multiplier depends only on the type and does not check _isActive.
	/// </summary>
	public float Speed(){
		switch(_type)
		{
		case DEBUFTYPE.SLOW : 		return 0.5f;
		case DEBUFTYPE.STUN :		return 0.0f;
		default :					return 1.0f;
		}
	}

	public void Update(){
		if(!_isActive) return ;

		_ticTime += Time.deltaTime;
		if(_ticTime >= 1.0f){
			// Subtracting one second keeps the leftover time. A lifetime of 2.5 ticks three times
			// (1.5, 0.5, -0.5), so a power of 10 deals 30 damage.
			_ticTime--;
			_lifeTime--;
			Action();
			if(_lifeTime <= 0){
				DeActive();
			}
		}

	}
}
