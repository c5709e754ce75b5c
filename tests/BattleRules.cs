/*
 * Battle rules are checked on the game's own classes without the scripted player. Unit builds a
 * Character from the prefab with 100 hp, a chosen faction and AI off; Gun builds a SkillInfo with
 * small fixed numbers; Shot spawns a bullet initialized from such a skill for a shooter. Tests fix
 * a critical rate of -1 or 100 so a hit's damage is known, then drive Damage, Debuf.Update,
 * Skill.Update or EndGame directly. The constructor makes sure GameManager exists and that wave
 * data is loaded before any test.
 */
using UnityEngine;

/// <summary>The rules the battle rests on, through the game's own characters, bullets, skills and managers.</summary>
public class BattleRules : GameTest
{
	public BattleRules()
	{
		GameManager.Instance();
		// The 120 frames run only while fewer than 50 waves are loaded, so tests after the first
		// in the same process skip the wait.
		if(WaveManager.Instance() == null || WaveManager.Instance()._listInfo.Count < 50) Frames(120);
	}

	static Character Unit(FACTION i_faction, bool i_stuck = false)
	{
		Character ch = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Character"))).GetComponent<Character>();
		ch._objinfo = new ObjInfo { _health = 100, _isStuck = i_stuck, _damageEffect = "0", _sound = new[] { "0", "0", "0" } };
		ch._hp = ch._hpMax = 100;
		ch._faction = i_faction;
		// With AI off a unit acts only through the test's calls.
		ch.EnableAI(false);
		return ch;
	}

	static SkillInfo Gun(float i_knockback = 0, DEBUFTYPE i_debuf = DEBUFTYPE.NONE)
	{
		// Attack power 10 and a tick of power 2 every 3 seconds give the numbers the tests check.
		return new SkillInfo { _attackpow = 10, _shootnum = 1, _speed = 1, _range = 1, _lifetime = 1, _knockback = i_knockback, _debufType = i_debuf, _ticTime = 3, _ticPower = 2,
			_strBulletSprite = "0", _effHit = "0", _effShoot = "0", _effTail = "0", _sndHit = "0", _sndShoot = "0" };
	}

	static Bullet Shot(SkillInfo i_info, Character i_shooter)
	{
		Bullet bullet = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Bullet"))).GetComponent<Bullet>();
		bullet._faction = i_shooter._faction;
		bullet.Initialize(new Skill(i_info), i_shooter, Vector3.zero);
		return bullet;
	}

	[Fact]
	public void DamageDoublesOnACriticalAndKnocksBackUnlessStuck()
	{
		Character shooter = Unit(FACTION.FRIEND), target = Unit(FACTION.ENEMY), wall = Unit(FACTION.ENEMY, true);
		Bullet bullet = Shot(Gun(0.01f), shooter);
		// A critical rate of -1 rules out a critical: 100 - 10 = 90 hp.
		shooter._criticalRate = -1;
		target.Damage(bullet, shooter, 10, false);
		Assert.Equal(90, target._hp);
		Assert.Equal(0.32f, target.transform.position.x, 3);
		// A critical doubles the hit, 100 - 10 - 20 = 70 hp, and with knockbackPowerRate 2 the
		// push is 0.64, twice the first 0.32, leaving x at 0.96.
		shooter._criticalRate = 100;
		shooter._knockbackPowerRate = 2;
		target.Damage(bullet, shooter, 10, false);
		Assert.Equal(70, target._hp);
		Assert.Equal(0.96f, target.transform.position.x, 3);
		wall.Damage(bullet, shooter, 10, false);
		// The stuck unit takes the hit without moving.
		Assert.Equal(0, wall.transform.position.x);
	}

	[Fact]
	public void DeathCountsAKillAndItsGold()
	{
		Character shooter = Unit(FACTION.FRIEND), target = Unit(FACTION.ENEMY);
		target._objinfo._money = 15;
		GameManager gm = GameManager.Instance();
		int kills = gm._curKillCount, gold = gm._moneyInGame;
		shooter._criticalRate = -1;
		target.Damage(null, shooter, 100, false);
		Assert.True(target._isDead);
		// Damaging a dead unit again must not count a second kill or pay its 15 gold again.
		target.Damage(null, shooter, 100, false);
		Assert.Equal(kills + 1, gm._curKillCount);
		Assert.Equal(gold + 15, gm._moneyInGame);
	}

	[Fact]
	public void DebuffTicksOncePerSecondAndSlowsOrStuns()
	{
		Character shooter = Unit(FACTION.FRIEND), target = Unit(FACTION.ENEMY);
		// A damage of 0 leaves the debuff as the only source of hp loss.
		target.Damage(Shot(Gun(0, DEBUFTYPE.SLOW), shooter), shooter, 0, false);
		Debuf slow = target._debuf[0];
		Assert.True(slow._isActive);
		Assert.Equal(0.5f, slow.Speed());
		// At 30 updates a second, 31 updates just pass one second: one tick, 100 - 2 = 98; 60 more
		// bring two more ticks to 94, after which the slow is over.
		for(int i = 0; i < 31; i++) slow.Update();
		Assert.Equal(98, target._hp);
		for(int i = 0; i < 60; i++) slow.Update();
		Assert.Equal(94, target._hp);
		Assert.False(slow._isActive);
		target.Damage(Shot(Gun(0, DEBUFTYPE.STUN), shooter), shooter, 0, false);
		// The stun takes the first debuff slot again and stops movement entirely.
		Assert.Equal(0f, target._debuf[0].Speed());
		target.Damage(Shot(Gun(), shooter), shooter, 0, false);
		Assert.False(target._debuf[1]._isActive);
	}

	[Fact]
	public void SkillReloadsAfterItsRoundsAndWaitsForItsCooldown()
	{
		BulletManager bullets = new GameObject("BulletManager").AddComponent<BulletManager>();
		bullets._prefBullet = (GameObject)Resources.Load("Prefabs/Bullet");
		bullets._bulletpoolParent = new GameObject("Pool");
		Assert.Same(bullets, BulletManager.Instance());
		Frames(1);
		Character shooter = Unit(FACTION.FRIEND);
		// reduceReload 0.5 halves the reload time of 1 s to the 0.5 asserted below.
		shooter._reduceReload = 0.5f;
		SkillInfo info = Gun();
		info._reload = 2;
		info._reloadtime = 1;
		info._cooltime = 0.2f;
		Skill skill = new Skill(info);
		skill.InitShoot(shooter, Vector3.one);
		Assert.True(skill.SkillShoot(shooter, Vector3.zero, Vector3.one, true));
		// Cooltime 0.2 s is 6 updates at 1/30 s, so a second shot at once is refused and 7 updates
		// are enough for the next.
		Assert.False(skill.SkillShoot(shooter, Vector3.zero, Vector3.one, true));
		for(int i = 0; i < 7; i++) skill.Update();
		skill.InitShoot(shooter, Vector3.one);
		Assert.True(skill.SkillShoot(shooter, Vector3.zero, Vector3.one, true));
		// Two rounds are spent, so the skill starts its 0.5 s reload: 15 updates, not ready after
		// 10, ready after 16.
		Assert.True(skill._isReloading);
		Assert.Equal(0.5f, skill._reloadtime);
		for(int i = 0; i < 10; i++) skill.Update();
		Assert.False(skill.IsEnableShoot());
		for(int i = 0; i < 6; i++) skill.Update();
		Assert.True(skill.IsEnableShoot());
	}

	[Fact]
	public void ExplosionHurtsEachUnitOnce()
	{
		Character shooter = Unit(FACTION.FRIEND), first = Unit(FACTION.ENEMY), second = Unit(FACTION.ENEMY), friend = Unit(FACTION.FRIEND);
		shooter._criticalRate = -1;
		SkillInfo info = Gun();
		info._explosionPow = 5;
		info._explosionRad = 20;
		Bullet bullet = Shot(info, shooter);
		// The first unit is reported three times, the second twice and the friend once; 85 means
		// the first took the direct 10 and the explosion's 5 once, 95 means the second took only
		// 5, and the friend took nothing.
		foreach(Character hit in new[] { first, first, first, second, second, friend })
			bullet.gameObject.SendMessage("OnTriggerEnter2D", hit.GetComponent<BoxCollider2D>(), SendMessageOptions.RequireReceiver);
		Assert.Equal(85, first._hp);
		Assert.Equal(95, second._hp);
		Assert.Equal(100, friend._hp);
		Assert.Equal(new Vector2(1, 1), bullet._collider.size);
	}

	[Fact]
	public void WinPaysFirstClearGoldAndStarsOnlyOnce()
	{
		GameManager gm = GameManager.Instance();
		// Index 1 of the wave's gold arrays is the one a NORMAL win is checked against.
		WaveInfo wave = WaveManager.Instance().Get(3);
		GameData data = GameData.Instance();
		gm._curWave = 3;
		gm._moneyInGame = 7;
		data._curMoney = 0;
		data.EndGame(true, LEVEL.NORMAL);
		// The first win pays wave gold, first-clear gold and the 7 gold picked up in battle, gives
		// 2 stars, opens map 4 and raises missionMax[1] to 3.
		Assert.Equal(wave._gold[1] + wave._goldFirst[1] + 7, data._curMoney);
		Assert.Equal(2, data._mapdata[3]._starCount);
		Assert.True(data._mapdata[4]._isActive);
		Assert.Equal(3, data._missionMax[1]);
		Assert.True(gm._isFirstClear);
		data._curMoney = 0;
		data.EndGame(true, LEVEL.NORMAL);
		Assert.Equal(wave._gold[1] + 7, data._curMoney);
		Assert.Equal(2, data._mapdata[3]._starCount);
		data.EndGame(false, LEVEL.HARD);
		// Money is not reset before the loss, so it adds only the 7 in-game gold: gold[1] + 7 + 7.
		Assert.Equal(wave._gold[1] + 14, data._curMoney);
	}
}
