/*
 * Holds one row of the skill table: names and sprites, reload and cooldown timings, burst shape,
 * flight and damage values, debuff, sizes and collider, and effect and sound resource names. Load
 * fills it from a row already split on commas. The copy constructor gives each Skill its own
 * instance.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Marked Serializable so Unity can serialize its public fields.
/// </summary>
[Serializable]
public class SkillInfo
{
	public int		_id = 0;
	public string	_name;
	public string	_strUISprite;
	public string	_strBulletSprite;
	public int		_slot = 0;
	
	/// <summary>
	/// As Skill uses them, _reload is a count of shots before a reload and _reloadtime is in
	/// seconds.
	/// </summary>
	public int		_reload = 0;
	public float	_reloadtime = 0;
	public float	_knockback = 0;
	public float	_cooltime = 0;
	public int		_shootnum;
	public float	_shootdelaytime = 0;
	public float	_shootradius = 0;
	public float	_shootaddy = 0;

	public int		_flytype = 0;
	public int		_targettype = 0;
	public bool		_isShellEffect = false;

	public float	_attackpow = 0;
	public float	_lifetime = 0;
	public float	_range = 0;
	public float	_speed = 0;
	public float	_rotspeed = 0;
	public float	_gravity = 0;
	public float	_gravity_y = 0;
	
	public float	_explosionPow = 0;
	public float	_explosionRad = 0;
	public DEBUFTYPE _debufType;
	public float	_ticPower = 0;
	public float	_ticTime = 0;

	public Vector2	_size = Vector2.zero;
	public float	_scale;
	public float	_fall = 0;
	public Vector2	_colPos = Vector2.zero;
	public Vector2	_colSize = Vector2.zero;

	public string	_effHit;
	public string	_effShoot;
	public string	_effTail;
	public string	_sndHit;
	public string	_sndShoot;
	public string	_sndTail;

	public SkillInfo(){}
	/// <summary>
	/// Copies every field. All of them are value types or strings, so later changes to the copy
	/// never reach the source row.
	/// </summary>
	public SkillInfo(SkillInfo i_info)
	{
		_id = i_info._id;
		_name = i_info._name;
		_strUISprite = i_info._strUISprite;
		_strBulletSprite = i_info._strBulletSprite;
		_slot = i_info._slot;
		
		_reload = i_info._reload;
		_reloadtime = i_info._reloadtime;
		_knockback = i_info._knockback;
		_cooltime = i_info._cooltime;
		_shootnum = i_info._shootnum;
		_shootdelaytime = i_info._shootdelaytime;
		_shootradius = i_info._shootradius;
		_shootaddy = i_info._shootaddy;

		_flytype = i_info._flytype;
		_targettype = i_info._targettype;
		_isShellEffect = i_info._isShellEffect;
		
		_attackpow = i_info._attackpow;
		_lifetime = i_info._lifetime;
		_range = i_info._range;
		_speed = i_info._speed;
		_rotspeed = i_info._rotspeed;
		_gravity = i_info._gravity;
		_gravity_y = i_info._gravity_y;

		_explosionPow = i_info._explosionPow;
		_explosionRad = i_info._explosionRad;
		_debufType = i_info._debufType;
		_ticPower = i_info._ticPower;
		_ticTime = i_info._ticTime;
		
		_size = i_info._size;
		_scale = i_info._scale;
		_fall = i_info._fall;
		_colPos = i_info._colPos;
		_colSize = i_info._colSize;
		
		_effHit = i_info._effHit;
		_effShoot = i_info._effShoot;
		_effTail = i_info._effTail;
		_sndHit = i_info._sndHit;
		_sndShoot = i_info._sndShoot;
		_sndTail = i_info._sndTail;
	}

	/// <summary>
	/// Columns are read in a fixed order that must match the file. A short row throws
	/// IndexOutOfRangeException and a bad number throws FormatException. Decimals are read with the
	/// invariant culture.
	/// </summary>
	public bool Load( string[] tag )
	{
		// idx advances once per read, which binds each field to a column position. 42 columns are
		// read, and any further ones are ignored.
		int idx = 0;
		
		_id = int.Parse(tag[idx++]);
		_name = tag[idx++];
		_strUISprite = tag[idx++];
		_strBulletSprite = tag[idx++];
		_slot = int.Parse(tag[idx++]);
		_reload = int.Parse(tag[idx++]);
		_reloadtime = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_knockback = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_cooltime = float.Parse(tag[idx++], CultureInfo.InvariantCulture);

		_shootnum = int.Parse(tag[idx++]);
		_shootdelaytime = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_shootradius = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_shootaddy = float.Parse(tag[idx++], CultureInfo.InvariantCulture);

		_flytype = int.Parse(tag[idx++]);
		_targettype = int.Parse(tag[idx++]);
		// Boolean.Parse accepts True or False in any case, with surrounding spaces trimmed; 1 or 0
		// throws FormatException.
		_isShellEffect = Boolean.Parse(tag[idx++]);
		
		_attackpow = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_lifetime = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_range = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_speed = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_rotspeed = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_gravity = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_gravity_y = float.Parse(tag[idx++], CultureInfo.InvariantCulture);

		_explosionPow = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_explosionRad = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		// Enum.Parse here is case-sensitive and accepts a DEBUFTYPE member name or any numeric
		// string.
		_debufType = (DEBUFTYPE)Enum.Parse(typeof(DEBUFTYPE), tag[idx++]);
		_ticPower = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_ticTime = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		
		// The file lists size, scale, collider position and collider size before fall, which is
		// not the order the fields are declared in.
		_size.x = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_size.y = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_scale = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_colPos.x = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_colPos.y = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_colSize.x = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_colSize.y = float.Parse(tag[idx++], CultureInfo.InvariantCulture);
		_fall = float.Parse(tag[idx++], CultureInfo.InvariantCulture);

		// Resource names are kept as raw strings. The last column is whatever follows the final
		// comma, up to the newline the row was split on.
		_effHit = tag[idx++];
		_effShoot = tag[idx++];
		_effTail = tag[idx++];
		_sndHit = tag[idx++];
		_sndShoot = tag[idx++];
		_sndTail = tag[idx++];
		
		return true;
	}
}
