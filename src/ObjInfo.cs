using System.Globalization;
using UnityEngine;

/// <summary>
/// Obj info.
/// </summary>
[System.Serializable]
public class ObjInfo
{
	public int				_id;				/// 기본 ID
	public string			_name;				/// 이름
	public int				_aitype;			/// AI 타입
	public int				_health;			/// HP
	public int				_armorhealth;		/// 갑옷 방어력
	public bool				_isZombieWork;		/// 떼기시 좀비 대신 작업
	public bool				_isEnableDown;		/// 자유 넉다운 가능 여부
	public bool				_isImmotal;			/// 무적 여부
	public bool				_isAirAttack;		/// 상향 공격 가능 여부
	public bool 			_isArmored;			/// 장갑여부
	public bool 			_isStuck;			/// 스턱되는지
	public int				_idUISprite;		/// 유니크 그림
	public int[]			_skill=new int[10];	/// 스킬
	public string[]			_sound=new string[3];/// Sound
	public float			_attackpow;			/// 공격력
	public float			_movespeed;			/// 이동 속도
	public int				_money;				/// 돈
	public int				_exp;				/// 경험치
	public Vector2			_startpos;			/// 시작 위치
	public Vector2			_size;				/// 크기
	public bool				_dir;				/// 좌우
	public int				_weight;			/// 무게
	public float			_scale;				/// 스케일
	public Vector2			_vShoot;			/// 발사 상대 위치
	public bool				_isShadow;			/// 그림자 처리
	public float			_shadowScale;		/// 그림자 크기
	public Color			_color;				/// 색상
	public float			_hue;				/// 색
	public int				_work;				/// 작업
	public string			_prefName;			/// 프리팹 이름
	public bool				_isHead;			/// 헤드 처리
	public float			_picsize;			/// 그림 크기
	public Vector2			_colliderSize;		/// 충돌박스 크기
	public Vector2			_colliderPos;		/// 충돌박스 위치
	public string			_iconPath;			/// 아이콘 경로
	public string			_headSpriteName;	/// 머리 그림 이름
	public string			_damageEffect;		/// 피격 시 특수이펙트

    public Object			_prefObj;			/// 프리팹
    public RuntimeAnimatorController _animcontrol;		/// 애니메이션 컨트롤러
    public Object			_headSprite;		/// 머리 스프라이트

	/// <summary>
	/// Columns are read in fixed order. Any missing or unparsable column makes this return false
	/// and logs the exception.
	/// </summary>
	public bool Load(string[] tag)
	{
		try
		{
			int i=0;
			int j=0;
			_id=int.Parse(tag[i++]);
			_name=tag[i++];
			_hue=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_aitype=int.Parse(tag[i++]);
			_health=int.Parse(tag[i++]);
			_armorhealth=int.Parse(tag[i++]);
			// Flag columns hold integers, where anything other than 0 means true.
			_isZombieWork=System.Convert.ToBoolean(int.Parse(tag[i++]));
			_isEnableDown=System.Convert.ToBoolean(int.Parse(tag[i++]));
			_isImmotal=System.Convert.ToBoolean(int.Parse(tag[i++]));
			_isAirAttack=System.Convert.ToBoolean(int.Parse(tag[i++]));
			_isArmored=System.Convert.ToBoolean(int.Parse(tag[i++]));
			_isStuck=System.Convert.ToBoolean(int.Parse(tag[i++]));
			_idUISprite=int.Parse(tag[i++]);

            // 사용하지 않는 항목
            i++;
			
			j=0;
			// Exactly 10 skill columns and 3 sound columns are always consumed.
			for(;j<10;j++)		_skill[j]=int.Parse(tag[i++]);
			j=0;
			for(;j<3;j++)		_sound[j]=tag[i++];
			
			_attackpow=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_movespeed=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_money=int.Parse(tag[i++]);
			_exp=int.Parse(tag[i++]);
			_startpos.x=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_startpos.y=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_dir=System.Convert.ToBoolean(int.Parse(tag[i++]));
			_size.x=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_size.y=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_weight=int.Parse(tag[i++]);
			_scale=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			
			// 사용하지 않는 항목 2개
            i+=2;

			_vShoot.x=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_vShoot.y=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			// These flags are parsed as the words "true" or "false", not as 0 or 1.
			_isShadow=bool.Parse(tag[i++]);
			_shadowScale=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_color.r=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_color.g=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_color.b=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_color.a=1;
			_prefName=tag[i++];
			_work=int.Parse(tag[i++]);
			_isHead=bool.Parse(tag[i++]);
			_picsize=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_colliderSize.x=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_colliderSize.y=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_colliderPos.x=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_colliderPos.y=float.Parse(tag[i++], CultureInfo.InvariantCulture);
			_iconPath=tag[i++];

			_damageEffect=tag[i++];

			// animation
			string aniPath="Animations/"+_prefName;
			// The animator controller path comes from the prefab name; if no asset exists there,
			// the result is null.
			_animcontrol=(RuntimeAnimatorController)Resources.Load(aniPath);

			return true;
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex);
			return false;
		}
	}
}
