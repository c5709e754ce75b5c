/*
 * Holds the runtime firing state for one skill, built over its own copy of a SkillInfo row.
 * InitShoot arms a burst with a shooter and a target. SkillShoot checks the cooldown and reload
 * gates and fires either the whole burst at once or a single shot, each through SkillOneShoot.
 * SkillOneShoot starts the cooldown, spawns a bullet or a summon and counts toward reload. Update,
 * called every frame, runs the timers down and paces delayed bursts.
 */
using UnityEngine;
using SmartLocalization;

public class Skill {
	public SkillInfo _info = null;
	public float	_cooltime = 0f;
	public int		_reload = 0;
	public float	_reloadtime = 0f;
	public bool		_isReloading = false;
	public int		_shootnum = 0;
	public float	_shootdelaytime = 0f;
	public int		_count = 0;
	private Character _shooter = null;
	private Vector3	_targetpos = Vector3.zero;
	private bool _isShootReady = false;
	public float _power = 0;
	public float _powerExplosion = 0;

	public Skill(SkillInfo i_info)
	{
		_info = new SkillInfo(i_info);
		Init();
	}

	public void Init()
	{
		_cooltime = 0f;
		_reload = 0;
		_reloadtime = 0f;
		// At construction _shooter is still null, so the factor is 1. An _attackpow of 10 with an
		// _attackRate of 1.5 gives a _power of 15 only when Init runs after InitShoot.
		float attackRate = (_shooter != null) ? _shooter._attackRate : 1f;
		_power = _info._attackpow * attackRate;
		_powerExplosion = _info._explosionPow * attackRate;
	}
	
	public bool IsEnableShoot()
	{
		if(_cooltime > 0) return false;
		if(_reloadtime > 0) return false;
		return true;
	}

	public void InitShoot(Character i_shooter, Vector3 i_targetpos)
	{
		_shootnum = _info._shootnum;
		_shooter = i_shooter;
		_targetpos = i_targetpos;
		_shootdelaytime = _info._shootdelaytime;
		_isShootReady = false;
	}

	public bool SkillShoot(Character i_shooter, Vector3 i_shootpos, Vector3 i_targetpos, bool i_isEnableCheck)
	{
		if(i_isEnableCheck)
		{
			if( IsEnableShoot() == false )
				return false;
		}

		Vector3 targetpos = i_targetpos;
		float ext = 1.500f;
		if(_shootnum > 0)
		{
			// With no delay the whole burst fires in this call; otherwise one shot fires here and
			// Update paces the rest.
			if(_info._shootdelaytime <= 0)
			{
				for(int i=0;i<_info._shootnum;i++)
				{
					targetpos = i_targetpos;
					// Random.Range(-100,100) yields -100 to 99, so each axis moves by -1.5 to
					// 1.485 times _shootradius. A radius of 2 scatters shots by up to about 3
					// units.
					targetpos.x += ext * _info._shootradius * (Random.Range(-100, 100)/100f);
					targetpos.y += ext * _info._shootradius * (Random.Range(-100, 100)/100f);
					SkillOneShoot(i_shooter, i_shootpos, targetpos);
					_shootnum--;
				}
				_shootnum = 0;
			}
			else
			{
				targetpos.x += ext * _info._shootradius * (Random.Range(-100, 100)/100f);
				targetpos.y += ext * _info._shootradius * (Random.Range(-100, 100)/100f);
				SkillOneShoot(i_shooter, i_shootpos, targetpos);
			}
			_count--;
			if(_count < 0) _count = 0;
		}
		return true;
	}

	public bool SkillOneShoot(Character i_shooter, Vector3 i_shootpos, Vector3 i_targetpos)
	{
		_cooltime = _info._cooltime;
		
		//Summon
		if(_info._id == 57)
		{
			// Skill 57 creates object-info 51 as a friendly unit with its AI off at a fixed spot.
			// It returns before the bullet, reload count, sound and effect steps.
			Character shooter = ObjManager.Instance().Create(51);
			shooter.SetPos(new Vector3(1,-0.85f,0));
			shooter._faction = FACTION.FRIEND;
			shooter.SetDirection(DIR.TORIGHT);
			shooter.EnableAI(false);
			shooter._hitScale = 0;
			shooter._scaleViewY = 1;
			WaveManager.Instance().AllocHPPanel( shooter );
			return true;
		}

		Bullet bullet = BulletManager.Instance().Create();
		bullet._lifeTime = _info._lifetime;
		
		Vector3 pos = i_shootpos;
		bullet.transform.position = pos;
		bullet.SetSpeed( _info._speed * 10f);
		bullet._faction = i_shooter._faction;

		// The bullet gets the shooter stored by InitShoot, while its faction comes from the
		// i_shooter argument.
		bullet.Initialize(this, _shooter, i_targetpos);
	
		_reload++;
		if(_reload >= _info._reload)
		{
			// Reload starts after _info._reload shots. A 2s reload with a _reduceReload of 0.25
			// lasts 1.5s.
			_reloadtime = _info._reloadtime * (1-_shooter._reduceReload);
			_isReloading = true;
		}

		_isShootReady = true;
		SoundManager.Instance().playSound( _info._sndShoot );
		
		GameObject obj = EffectManager.Instance().GetEffect(_info._effShoot);
		if(obj != null)
		{
			obj.transform.position = i_shootpos;
			obj.transform.localScale = Vector3.one;
		}

		return true;
	}

	public void Update()
	{
		if(_info == null) return;
		if(_reload >= _info._reload)
		{
			_reloadtime -= Time.deltaTime;
			if(_reloadtime <= 0)
			{
				_reloadtime = 0;
				_reload = 0;
				_isReloading = false;
			}
		}

		if(_cooltime > 0)
		{
			_cooltime -= Time.deltaTime;
			if(_cooltime < 0)
			{
				_cooltime = 0f;
			}
		}
		
		// Counts down only while more than one shot remains, a shot has just been fired and no
		// reload is running. At expiry it plays the attack animation and waits for the next
		// SkillOneShoot to set _isShootReady again.
		if(_shootnum > 1 && _isShootReady && !_isReloading )
		{
			if(_shootdelaytime > 0) _shootdelaytime -= Time.deltaTime;
			if(_shootdelaytime <= 0)
			{
				Debug.Log("Update SkillShoot");
				if(_shooter != null) _shooter.AttackAni();
				
				_shootdelaytime = _info._shootdelaytime;
				_shootnum--;
				_isShootReady = false;
				Debug.Log("Update SkillShoot : " + _info._id +", Delay : " + _info._shootdelaytime + ", ShootNum : " + _shootnum );
			}
		}
	}
}
