/*
 * Moves one pooled projectile toward a target, damages the first opposing character it touches,
 * then fades out and returns itself to BulletManager. Initialize runs after the pool activates the
 * object and sets direction, range, collider, sprite and an optional trail. Die starts a dead
 * phase that can enlarge the collider. During that phase OnTriggerEnter2D deals explosion damage
 * once per character listed in _listCollide. Update either fades the dead bullet out over 0.2
 * seconds or moves it, calling Die by distance or by lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bullet class.
/// </summary>
public class Bullet : MonoBehaviour
{
	public Vector3						_vDir;						/// 진행방향
	public float						_speed;						/// 속도
	public Vector3						_startPos;					/// 발사시작 위치

	public bool							_isDead;					/// 파괴되었는지
	public float						_curRange;					/// 현재 진행 거리
	public float						_maxRange;					/// 최대 진행 거리
	public float						_lifeTime=1f;				/// 수명
	public float						_deadTime=0.2f;				/// 파괴 후 경과 시간

	public SpriteRenderer				_srender;					/// 스프라이트 렌더러
	public FACTION						_faction;					/// 진영
	public BoxCollider2D				_collider;					/// 충돌박스

	public Skill						_skill;						/// 발사 스킬
	public GameObject					_effTrail;					/// 궤적 이펙트

	// collider에 의한 여러명에게 중복 처리 방지를 위해
	List<Character>						_listCollide=new List<Character>();
	
	// 총알 발사자
	private Character					_shooter;


	/// 컴포넌트 초기화
	void Awake()
	{
		_srender=GetComponent<SpriteRenderer>();
	}

	// 발사
	public void Initialize(Skill i_skill, Character i_shooter, Vector3 i_targetPos)
	{
		_skill=i_skill;
		_shooter=i_shooter;

		// i_targetPos is a screen fraction, so (0.5,0.5) on a 1920x1080 screen becomes pixel
		// (960,540) before conversion to world space; z is zeroed to keep the bullet on the 2D
		// plane.
		Vector3 endpos=new Vector3(i_targetPos.x*Screen.width, i_targetPos.y*Screen.height, 0);
		endpos=Camera.main.ScreenToWorldPoint(endpos);
		endpos.z=0;

		Vector3 startpos=transform.position;
		Vector3 vDir=endpos-startpos;
		float distance=vDir.magnitude;

		_startPos=transform.position;
        
		// A negative speed means an instant hit: the bullet jumps to the target and its box
		// reaches back toward the start. A horizontal gap of 3 gives offset -15 and width 30, so
		// the box spans local x from -30 to 0 along the rotated axis.
		if(_speed<0)
		{
			transform.position=endpos;

			float fabsX=Mathf.Abs(vDir.x);
			_collider.offset=new Vector2(-5*fabsX, 0);
			_collider.size=new Vector2(10*fabsX, 1);
		}
		else
		{
			_collider.offset=_skill._info._colPos;
			_collider.size=_skill._info._colSize;
		}
		_listCollide.Clear();

		vDir.Normalize();
		_curRange=0;
		_maxRange=distance;
		// Travel is capped at the skill range, so a target 12 away with range 8 gives _maxRange 8.
		if(_maxRange>_skill._info._range)	_maxRange=_skill._info._range;
		_vDir=vDir;
		
		float angle=Mathf.Atan2(vDir.y, vDir.x)*Mathf.Rad2Deg;
		transform.rotation=Quaternion.AngleAxis(angle, Vector3.forward);
		
		_isDead=false;
		_deadTime=0.2f;
		_srender.color=Color.white;

		transform.localScale=new Vector3(_skill._info._scale, _skill._info._scale, _skill._info._scale);

		// The string "0" means no bullet sprite, as does a failed load; either way the renderer
		// keeps whatever sprite it already holds.
		if(_skill._info._strBulletSprite!="0")
		{
			Sprite sprite=Resources.Load<Sprite>(_skill._info._strBulletSprite);
			if(sprite!=null)
			{
				_srender.sprite=sprite;
			}
		}
		
		// 궤적 이펙트
		_effTrail=EffectManager.Instance().GetEffect(i_skill._info._effTail);
		if(_effTrail!=null)
		{
			_effTrail.transform.parent=transform;
			_effTrail.transform.localPosition=Vector3.zero;
			_effTrail.transform.localScale=Vector3.one;

			LineRenderer line=_effTrail.GetComponent<LineRenderer>();
			if(line!=null)
            {
                line.SetPosition(0, _startPos);
                line.SetPosition(1, transform.position);
			}
		}
	}

	// 속도 설정
	public void SetSpeed(float i_speed)
	{
		_speed=i_speed;
	}

	// 파괴 처리
	public void Die()
	{
		if(_isDead)	return;

		_isDead=true;
		_deadTime=0.2f;
		_lifeTime=0;

		// A positive explosion radius divided by 20 becomes the box size, so radius 40 gives a 2
		// by 2 box that can touch more characters after death.
		float colSize=_skill._info._explosionRad/20.0f;
		if(colSize>0)
		{
			_collider.size=colSize*Vector3.one;
		}
		
		// 궤적 이펙트 파괴
		if(_effTrail!=null)
		{
			_effTrail.SendMessage("EndEffect", SendMessageOptions.DontRequireReceiver);
			_effTrail.transform.parent=null;
			_effTrail=null;
		}

		// 피격 이펙트
		SoundManager.Instance().playSound(_skill._info._sndHit);
		GameObject eff=EffectManager.Instance().GetEffect(_skill._info._effHit);
		if(eff!=null)
		{
			eff.transform.position=transform.position;
			eff.transform.localScale=Vector3.one;
		}

		// 폭발 이펙트
		if(_skill._info._explosionPow>0)
		{
			eff=EffectManager.Instance().GetEffect("Prefabs/Effect/eff_darkmark");
			if(eff!=null)
				eff.transform.position=transform.position;
		}
	}

	public void OnDrawGizmos()
	{
		Gizmos.DrawLine(_startPos,transform.position);
	}
	
	// 충돌 트리거 처리
	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.tag != "Char") return;
        
		Character character=other.GetComponent<Character>();
		if(character==null || _faction==character._faction || character._isDead)	return;
		
		// A live bullet hits one character and dies. After that, only skills with an explosion
		// radius deal _powerExplosion, and each character takes it at most once.
		if(!_isDead)
		{
            // 유닛 데미지 계산
            character.Damage(this, _shooter, _skill._power, false);
			
			// 총알 파괴 설정
			Die();
		}
		else
		{
			// 폭발 스킬인 경우
			if(_skill._info._explosionRad>0 && !_listCollide.Contains(character))			
			{	
                character.Damage(this, _shooter, _skill._powerExplosion, false);
            
				// 이미 데미지 처리된 캐릭터 보관
				_listCollide.Add(character);
			}
		}
    }
	
	// 갱신
	void Update()
	{
		if(!gameObject.activeSelf)	return;
		
		if(_isDead)
		{
			// 소멸 처리중
			Color c=_srender.color;
			c.a=_deadTime/0.2f;
			_srender.color=c;
				
			if(_deadTime>0)
			{
				_deadTime-=Time.deltaTime;
			}
			if(_deadTime<=0)
			{
				gameObject.SetActive(false);
				BulletManager.Instance().DeAllocate(this);
			}
			return;
		}
		
		// 포물선 궤적
        if (_speed>=0 && _skill!=null)
		{
			float gravity=0;
			// Flight type 1 arcs: gravity goes from 1 at launch to 0 at half of _maxRange and
			// turns negative beyond it, flipping the vertical bias.
			if(_skill._info._flytype==1)
				gravity=1.0f-_curRange/(0.5f*_maxRange);
			
			float distMove=_speed*Time.deltaTime;
			Vector3 vMove=Vector3.zero;
			vMove.x=distMove*_vDir.x;
			vMove.y=distMove*(_vDir.y+0.03f*gravity*_skill._info._gravity_y);
			transform.position+=vMove;

			// 진행 거리 갱신
			_curRange+=distMove;
			if(_curRange>_skill._info._range*6.4f)
			{
				// 없어짐
				Die();
			}
		}

		// 회전
		if(_skill._info._rotspeed!=0)
			transform.Rotate(new Vector3(0,0,_skill._info._rotspeed));

		// 수명 체크
		_lifeTime-=Time.deltaTime;
		if(_lifeTime<=0)
		{
			// 없어짐
			Die();
		}
	}
}
