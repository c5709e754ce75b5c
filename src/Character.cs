using UnityEngine;

/// <summary>
/// Character class.
/// </summary>
public class Character : MonoBehaviour
{
	public int						_allocatedIndex;			/// 할당 인덱스
	
	public ObjInfo					_objinfo;					/// 정보
	public bool						_isMovable=true;			/// 이동 가능 여부
	public bool						_isActive;					/// 활성화
	public bool						_isDead;					/// 사망여부
	public bool						_isImmotal;					/// 무적여부
	public bool						_isAttacking;				/// 공격중 여부
	public float					_attackRate=1;				/// 공격속도		(높을수록 빨라짐)
	private float					_deadTime;					/// 사망 후 남은 시간

	/// 총알 스킬
	public int						_curSkill;					/// 현재 스킬
	public int						_shootSkill;				/// 발사한 스킬
	public Skill[]					_skill;						/// 총알 스킬
	public Vector3					_shootPos;					/// 발사 위치
	
	/// 능력치
	public int						_hp;						/// HP
	public int						_hpMax;						/// 최대 HP
	public int						_hpRegenRate=0;				/// 초당 회복량
	public float					_hpRegenTick;				/// 회복 체크
	
	public float					_objScale=1;				/// 캐릭터 스케일
	public float					_picScale=1;				/// 그림파일 스케일
	public float					_hitScale=1;				/// 피격 스케일
	public float					_scaleViewY=1;				/// 캐릭터 스케일 Y

	public Animator					_anim;						/// 애니메이터
	public SpriteRenderer			_srender;					/// 스프라이트 렌더러
	public GameObject				_headObj;					/// 머리
	public GameObject				_shadowObj;					/// 그림자
	public GameObject				_shootObj;					/// 총알 발사 위치
	public GameObject				_bodyObj;					/// body
	
	public float					_reduceReload=0;			/// 재장전 시간 감소량		(S)
	public float					_criticalRate=5;			/// 치명타율 백분율
	public float					_pierceRate=0;				/// 관통율 (1이면 관통, 0.5이면 50% 관통) 0~1
	public Character				_target;					/// 현재 공격 대상
	public float					_knockbackPowerRate=1;		/// 더 멀리 넉백
	
	/// AI
	public DIR						_dir;						// 캐릭터 좌우 방향
	public Vector2					size								{get { return _objinfo._size; } }	// 크기
	private float					_fMoveFrame;				// 이동 위치 계산	
	public AudioClip				_audioClip;
	public FACTION					_faction;					// 진영

	/// AI
	public AI						_ai;						// AI
	public Vector2					_movePos;					// 이동 대상
	
	/// 버프/디버프 효과
	public Debuf[]					_debuf;						/// 디버프

	/// 현재 캐릭터가 사용 중인 스킬
	public Skill					curSkill
	{
		get
		{
			if(_curSkill<0 || _curSkill>=_skill.Length) return null;
			return _skill[_curSkill];
		}
	}
	public float curSkillRange
	{
		get
		{
			Skill sk=curSkill;
			if(sk==null) return 0;
			return sk._info._range;
		}
	}
	
	void Awake()
	{
		// 컴포넌트 setup
		_ai=GetComponent<AI>();
		// The slot count is fixed at 3; AddDebuf drops a debuff when every slot is active.
		_debuf=new Debuf[3];					// 디버프는 3개까지 가능
		for(int i=0 ; i<_debuf.Length ; i++)
		{
			_debuf[i]=new Debuf();
			_debuf[i].Initialize(this);
		}
	}
	
	// AI 활성화
	public void EnableAI(bool i_isEnable)
	{
		if(_ai==null)		return;
		_ai.enabled=i_isEnable;
	}
	
	// 방향 설정
	public void SetDirection(DIR i_dir)
	{
		_dir=i_dir;
		
		if(_shootObj!=null)
		{
			Vector3 pos=_shootObj.transform.localPosition;
			// The shoot point goes on +x when facing left and on -x otherwise; this matches the
			// facing flips used elsewhere.
			pos.x=(_dir==DIR.TOLEFT ? Mathf.Abs(pos.x) : -Mathf.Abs(pos.x));
			_shootObj.transform.localPosition=pos;
		}
	}
	
	// 할당 처리
	public void Allocate(ObjManager i_objManager)
	{
		_isActive=true;
		gameObject.SetActive(true);
		transform.SetParent(null);
		_srender.color=Color.white;
	}
	
	// 초기화
	public bool Initialize()
	{
		if(_objinfo==null)
		{
			Debug.Log("ObjInfo NULL");
			return false;
		}
		
		// GameObject 이름 변경
		name="Char : "+_objinfo._id;
		
		// HP 설정
		_hp=_objinfo._health;
		_hpMax=_hp;
		
		// 스킬 할당
		if(_objinfo._skill.Length>0)
		{
			SkillManager skillManager=SkillManager.Instance();
			_skill=new Skill[_objinfo._skill.Length];
			for(int i=0 ; i<_skill.Length ; i++)
			{
				int idskill=_objinfo._skill[i];
				// Negative skill IDs leave an empty slot, so every use of _skill must check for
				// null.
				if(idskill<0)		continue;
				_skill[i]=new Skill(skillManager.Get(idskill));
			}
		}
		
		_isDead=false;
		_isImmotal=_objinfo._isImmotal;
		_fMoveFrame=0;
		_hitScale=1;
		_attackRate=1;
		_hpRegenRate=0;
		// A Y scale of 0 starts the unit flat; Update grows it toward 1 to make a pop-in.
		_scaleViewY=0;
		_isMovable=true;
		_isAttacking=false;
		
		// GameObject Headpart 여부
		if(_headObj!=null)
			_headObj.SetActive(_objinfo._isHead);
		
		// 그림자
		_shadowObj.SetActive(_objinfo._isShadow);
		SpriteRenderer srenShadow=_shadowObj.GetComponent<SpriteRenderer>();
		srenShadow.color=Color.white;
		
		// 캐릭터 스케일
		_objScale=_objinfo._scale;
		// This maps the picture size to the logical size. For example, size.x 0.5 with picsize 2
		// gives 0.5.
		_picScale=_objinfo._size.x*2/_objinfo._picsize;
		
		// 스케일 갱신
		float scale=_objScale*_picScale*_hitScale;
		transform.localScale=new Vector3(scale, scale*_scaleViewY);
		
		// 자신의 그림자는 캐릭터 스케일의 역 스케일
		_shadowObj.transform.localScale=new Vector3(1/scale, 1/scale);
		
		// 충돌박스
		BoxCollider2D bcol=GetComponent<BoxCollider2D>();
		bcol.offset=_objinfo._colliderPos;
		bcol.size=_objinfo._colliderSize;
		
		// 색 보정
		Color c=Color.white;
		for(int i=0;i<transform.childCount;++i)
		{
			transform.GetChild(i).SendMessage("SetColor", c, SendMessageOptions.DontRequireReceiver);
		}
		
		// AI Setting
		_ai.Initialize();
		
		// 애니메이션
		Animator ani=_bodyObj.GetComponent<Animator>();
		ani.runtimeAnimatorController=_objinfo._animcontrol;
		
		// 총알발사 오브젝트 위치
		if(_shootObj!=null)
		{
			Vector3 v=_shootObj.transform.localPosition;
			v.x=_objinfo._vShoot.x;
			v.y=_objinfo._vShoot.y;
			v.x=(_dir==DIR.TOLEFT ? v.x : -v.x);
			_shootObj.transform.localPosition=v;
		}
		
		return true;
	}
	
	// 스킬 추가
	public void AddSkill(int i_indexSlot, int i_idSkill)
	{
		try
		{
			// An out-of-range slot or a bad ID is logged and ignored.
			_skill[i_indexSlot]=new Skill(SkillManager.Instance().Get(i_idSkill));
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex);
		}
	}
	
	// 스킬(상위 몸체 레이어오브젝트) 선택
	public bool SelectSkill(int i_index)
	{
		if(i_index<0 || i_index>=_skill.Length)
			return false;
		if(_skill[i_index]==null)
			return false;
		
		_curSkill=i_index;
		
		float w=0;
		for(int i=0 ; i<_skill.Length ; i++)
		{
			if(_skill[i]==null)	continue;
			
			w=(i==i_index ? 1 : 0);
			// Animator layer i matches skill slot i, and only the chosen slot's layer is shown.
			_anim.SetLayerWeight(i, w);
		}

		return true;
	}
	
	// 위치 설정
	public void SetPos(Vector3 i_v)
	{
		transform.position=i_v;
		
		AniControl anictrl=_bodyObj.GetComponent<AniControl>();
		anictrl.SetPos(i_v);
		_bodyObj.transform.localPosition=Vector3.zero;
	}
	
	
	// 이동 처리
	public void Move(Vector2 i_movePos)
	{
		_movePos=i_movePos;
	}
	
	// 적 타겟 설정
	public void SetTarget(Character i_target)
	{
		_target=i_target;
		_ai.SetTarget(i_target);
	}
	
	// 공격
	public void Attack(int i_skill, Vector3 i_pos)
	{
		if(_isAttacking)	return;
		
		// Out-of-range indices are clamped to the nearest valid slot instead of being rejected.
		if(i_skill<0)				i_skill=0;
		if(i_skill>=_skill.Length)	i_skill=_skill.Length-1;

		// 스킬
		Skill sk=_skill[i_skill];
		if(sk==null)
			 return;
		
		_shootSkill=i_skill;
		_shootPos=i_pos;
		bool ret=sk.IsEnableShoot();
		if(ret)
		{
			sk.InitShoot(this, i_pos);
			
			// 모션 처리
			_anim.SetTrigger("attack");
            _isAttacking=true;
            _isMovable = false;
			
			// 공격 소리
			SoundManager.Instance().playSound(_objinfo._sound[0]);
		}
	}
	
	// 단순 공격 모션 처리
	public void AttackAni()
	{
		Debug.Log("AttackAni");
		_anim.SetTrigger("attack");
		OnAniShoot(false);
	}

	// 공격
	public void Attack(Vector3 i_pos)
	{
		Attack(_curSkill, i_pos);
	}
	
	// 공격
	public void Attack()
	{
		// This aims at a viewport point one full screen width ahead of the unit's x in its facing
		// direction.
		Vector3 dest=Camera.main.WorldToScreenPoint(transform.position);
		dest.x/=Screen.width;
		dest.y/=Screen.height;
		dest.x+=(_dir==DIR.TOLEFT ? 1.0f : -1.0f);
		Attack(_curSkill, dest);
	}
	
	// 애니메이션 Shoot 이벤트 처리
	public bool OnAniShoot(bool i_isEnableCheck)
	{
		if(_skill==null)		return false;
		
		Skill sk=_skill[_shootSkill];
		if(sk==null)		return false;
		
		// 레이어드 차량에서 발사 방향이 반대로 되는 문제 해결
		if(_objinfo._id==0)
		{
			Vector3 vShoot=_shootObj.transform.localPosition;
			switch(_curSkill)
			{
			case 0:			vShoot.x=1.2f;	vShoot.y=1.3f;	break;
			case 1:			vShoot.x=1.2f;	vShoot.y=1.3f;	break;
			case 2:			vShoot.x=1.5f;	vShoot.y=1.1f;	break;
			case 3:			vShoot.x=1.2f;	vShoot.y=0.9f;	break;
			case 4:			vShoot.x=1.2f;	vShoot.y=1.3f;	break;
			}
			vShoot.x=(_dir==DIR.TOLEFT ? vShoot.x : -vShoot.x);
			_shootObj.transform.localPosition=vShoot;
		}
		
		bool ret=sk.SkillShoot(this, _shootObj.transform.position, _shootPos, i_isEnableCheck);
		if(ret)
		{
            _isAttacking=false;
			if(sk._info._isShellEffect)
			{
				Debug.Log("Effect Shell Create");
				GameObject obj=EffectManager.Instance().GetEffect("Prefabs/Effect/effShell");
				if(obj!=null)
				{
					Vector3 v=transform.position;
					v.y+=1;
					obj.transform.position=v;
					EffectBounce bounce=obj.GetComponent<EffectBounce>();
					bounce.SetFloorY(transform.position.y);
					if(_dir==DIR.TOLEFT)
						bounce.SetSpeedX(-60, -30);
					else
						bounce.SetSpeedX(30, 60);
				}
			}
			return true;
		}
		
		return false;
	}
	
	// Ani에서 크립트 이벤트 처리
	public void OnAniEnd()
	{
		if(_isDead)		return;
		
		_isAttacking=false;
		_isMovable=true;
	}
	
	// 데미지
	public void Damage(Bullet i_bullet, Character i_shooter, float i_power, bool i_isTicDamage)
	{
		if(_isDead) return;
		
		float power=i_power;
		
		bool bCritical=false;
		_isAttacking=false;
		
		// 치명타 계산
		if(power>0) 
		{
			int rnd=Random.Range(0, 100);
			// The roll runs from 0 to 99 inclusive and is compared with <, so a rate of 5 gives a
			// 5% chance; a critical hit doubles the damage.
			if(rnd<i_shooter._criticalRate)
			{
				power*=2;
				bCritical=true;
			}
		}
		
		_hp-=(int)power;
		_hitScale=1.2f;
		
		if(i_bullet!=null)
		{
			Skill sk=i_bullet._skill;
			if(!_isDead && !_objinfo._isStuck)		// 스턱되는 몸체 등에는 넉백 적용 안됨
			{
				 Vector3 vKnockback=transform.position;
				 // Knockback moves the unit by 32 × the shooter's rate × the skill value along +x
				 // only, whichever side the shot came from.
				 vKnockback.x+=32*i_shooter._knockbackPowerRate*sk._info._knockback;
				 transform.position=vKnockback;
			}
			
			if(sk._info._debufType!=DEBUFTYPE.NONE)
			{
				AddDebuf(sk, i_shooter);
			}
		}

		// The death check runs before the effects, so that _isDead below reflects this hit.
		CheckDead();

        if(bCritical)
        {
            GameObject critEffect=EffectManager.Instance().GetEffect("Prefabs/Effect/effect_critical");
            if(critEffect!=null)
            {
				Vector3 v=transform.position;
				v.y+=0.5f;
                critEffect.transform.position=v;
            }
        }
        
		if(_isDead)
		{
			_anim.SetTrigger("die");
			SoundManager.Instance().playSound(_objinfo._sound[2]);
			CreateBloodEffect();
		}
		else
		{
			if(!_isAttacking)
			{
				if(!i_isTicDamage && i_power>0)
				{
					_anim.SetTrigger("damage");
                    if(bCritical)
        				SoundManager.Instance().playSound("Sound/FXSnd_critical1");
                    else
						SoundManager.Instance().playSound(_objinfo._sound[1]);
				}
			}
			
			if(_objinfo._damageEffect!="0" && i_power>0)
			{
				CreateBloodEffect();
			}
			_bodyObj.SendMessage("Damage", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// 이펙트 생성
	private void CreateBloodEffect()
	{
		GameObject objFire=EffectManager.Instance().GetEffect(_objinfo._damageEffect);
		if(objFire!=null)
        {
			Vector3 v=transform.position;
			v.y+=0.5f;
            objFire.transform.position=v;
        }
	}

	// 디버프 추가
	public void AddDebuf(Skill i_sk, Character i_shooter)
	{
		int index=-1;
		for(int i=0 ; i<_debuf.Length ; i++)
		{
			if(_debuf[i]._isActive)
				continue;
			
			index=i;
			break;
		}
		if(index<0) return;
		
		_debuf[index].SetActive(i_sk._info._debufType, i_sk._info._ticTime, i_sk._info._ticPower, i_shooter);
	}


	// 죽음
	public void Die()
	{
		// Die and Clear both start the fade-out; Die also tells GameManager and drops a coin.
		if(_isDead)
			return;
			
		_isDead=true;
		
		_deadTime=GlobalVar.Instance._char_DeadTimeMax;

		GameManager.Instance().CheckDead(this);
		
		// 금화
		GameObject objCoin=EffectManager.Instance().GetEffect("Prefabs/Effect/goldcoin");
		if(objCoin!=null)
		{
			Vector3 v=transform.position;
			v.y+=1;
			objCoin.transform.position=v;
			EffectBounce bounce=objCoin.GetComponent<EffectBounce>();
			bounce.SetFloorY(transform.position.y);
			bounce.SetSpeedX(-100, 100);
		}
		
		// 디버프 리셋
		ClearDebuf();
	}

	// 디버프 리셋
	private void ClearDebuf()
	{
		for(int i=0 ; i<_debuf.Length ; i++)
		{
			_debuf[i].DeActive();
		}
	}

	// 임시 제거
	public void Clear()
	{
		if(_isDead) return;	
		
		_isDead=true;
		_deadTime=GlobalVar.Instance._char_DeadTimeMax;
		
		ClearDebuf();
	}

	// 사망 체크
	void CheckDead()
	{
		if(_hp<=0 && !_isDead)
		{
			Die();
		}
	}
	
	// HP(0~1)
	public float GetHPRate()
	{
		if(_objinfo==null || _hpMax<=0)
			return 0;
		return (float)_hp/(float)_hpMax;
	}
	
	public void OnDrawGizmos()
	{
		string strText="ID "+_objinfo._id+"\nHP "+_hp;
		TextGizmo.Draw(transform.position, strText);
	}
	
	// 디버프 적용 속도
	private float GetSpeed()
	{
		float ret=1;
		for(int i=0 ; i<_debuf.Length ; i++)
		{
			if(!_debuf[i]._isActive)
				continue;
			
			// Debuff speed factors multiply together, so two factors of 0.5 leave quarter speed.
			ret*=_debuf[i].Speed();
		}
		return ret*11.37f*_objinfo._movespeed;
	}
	
	// 이동 갱신
	private void UpdateMove()
	{
		if(!_isMovable) return;		// 이동가능 여부
		
		Vector3 pos=transform.position;
		float move=Time.deltaTime*GetSpeed();
		
		float distMove=Mathf.Abs(_movePos.x-pos.x);
		if(distMove>move)
		{
            // The unit always moves toward -x by the step and snaps to the target when it is
            // within one step.
            pos.x-=move;
        }
		else
		{
			pos.x=_movePos.x;
		}
		
		transform.position=pos;
	}

	// Update
	void Update () 
	{
		if(_isDead)
		{
			// alpha 페이드 처리
			Color c=_srender.color;
			c.a=_deadTime/GlobalVar.Instance._char_DeadTimeMax;
			_srender.color=c;
			
			// 모든 자식 객체도 동일하게 적용
			for(int i=0 ; i<transform.childCount ; i++)
			{
				// 헤드 처리
				transform.GetChild(i).SendMessage("SetColor", c, SendMessageOptions.DontRequireReceiver);
			}
			
			// 그림자
			SpriteRenderer srenShadow=_shadowObj.GetComponent<SpriteRenderer>();
			srenShadow.color=c;
			
			if(_deadTime>0)
			{
				_deadTime-=Time.deltaTime;
			}
			
			if(_deadTime<=0)
			{
				gameObject.SetActive(false);
				// The unit returns to ObjManager only after the fade time set at death has run
				// out.
				ObjManager.Instance().DeAllocate(this);
			}
			return;
		}
		
		// 픽셀 울렁거림 정렬
		_srender.sortingOrder=(int)(70-10*(transform.position.y+3.2f));		// 아래로 갈수록 앞에 나오게...
		
		if(_isActive && _objinfo._movespeed>0)
		{
			UpdateMove();
		}
		
		// skill update
		int nSkill=(_skill!=null ? _skill.Length : 0);
		for(int i=0 ; i<nSkill ; i++)
		{
			if(_skill[i]==null)		continue;
			_skill[i].Update();
		}
		
		// HP 회복
		if(_hpRegenRate>0)
		{
			_hpRegenTick+=Time.deltaTime;
			// Regeneration adds _hpRegenRate every 5 seconds, not every second, and it is capped
			// at _hpMax.
			if(_hpRegenTick>=5.0f)
			{
				_hpRegenTick-=5.0f;
				
				_hp+=_hpRegenRate;
				if(_hp>_hpMax)	_hp=_hpMax;
			}
		}
		
		// 디버프
		for(int i=0 ; i<_debuf.Length ; i++)
		{
			_debuf[i].Update();
		}
		
		// 크기 보정
		_hitScale+=0.2f*(1.0f-_hitScale);
		_scaleViewY+=0.05f*(1.0f-_scaleViewY);
		
		float scale=_objScale*_picScale*_hitScale;
		transform.localScale=new Vector3(scale, scale*_scaleViewY);
		
		if(_shadowObj!=null)
			_shadowObj.transform.localScale=new Vector3(_objinfo._shadowScale, 0.8f*_objinfo._shadowScale);
	}
}
