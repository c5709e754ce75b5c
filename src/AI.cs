using UnityEngine;

public class AI : MonoBehaviour
{
	public Character _ch;
	public Character _target;	// 목표 캐릭터
	public AI()
	{
	}

	// Use this for initialization
	void Start ()
	{
		_ch = GetComponent<Character>();
	}

	public void Initialize()
	{
		_target = null;
	}

	public void SetTarget(Character i_target)
	{
		_target = i_target;
	}

	/// <summary>
	/// Picks the nearest living, non-immortal character of another faction. Returns null when there
	/// is none.
	/// </summary>
	public Character SearchTarget()
	{	// 모든 Character의 리스트가 생성되는 ObjManager에 요청한다.
		int count = ObjManager.Instance().allocatedCharList.Count;
		float distance = 1000000000;
		Vector3 v;
		Character ch;
		Character chTarget = null;
		for(int i = 0; i < count; ++i)
		{
			ch  = ObjManager.Instance().allocatedCharList[i];
			if(ch != null && ch._faction != _ch._faction	// 같은 팩션이면 체크하지 않음.
				 && !ch._isDead		// 죽었으면 체크하지 않음.
				 && !ch._isImmotal
				)
			{
				v = ch.transform.position - _ch.transform.position;
				if(distance > v.magnitude)
				{
					chTarget = ch;
					distance = v.magnitude;
				}
			}
		}
		return chTarget;
	}

	void Attack()
	{
        Vector3 pos = Camera.main.WorldToScreenPoint(_target.transform.position);
        pos.x = pos.x / Screen.width;
        // Screen pixels become fractions of the screen. The extra 30 pixels aim slightly above the
        // target's position.
        pos.y = (pos.y + 30) / Screen.height;
        pos.z = 0;
        _ch.Attack(pos);
	}

	// Update is called once per frame
	void Update ()
	{
		if(_ch._isDead)
		{
			return;
		}

		// The target is searched again every frame, so it always follows the nearest enemy.
		_target = SearchTarget();
		if(_target != null && _target._isDead)
		{
			_target = null;
		}

		if(_target == null)
		{
			return;
		}

		// 타겟 방향으로 이동.
		Vector3 v = _target.transform.position - _ch.transform.position;

		// 캐릭터 간 접촉 면 처리
        float distanceFirst = _target.size.x / 100;

		switch(_ch._objinfo._aitype) 
		{
			case 3:
				// Type 3 walks no further right than x = 3.
				if(_ch.transform.position.x > 3) // 성에 도달하면 간격만큼 살짝 이동
				{
					Vector3 movePos = _ch.transform.position;
					movePos.x = 3;
					_ch.Move(movePos);
				}
				break;
			case 1:
			case 4:
				if(v.magnitude > distanceFirst) // 몬스터에 도달하면 간격만큼 살짝 이동
				{
					Vector3 movePos = _ch.transform.position;
					movePos.x += v.x + (distanceFirst);
					_ch.Move(movePos);
				}
				break;
		}

		// 확률로 사격 공격
		float randomCheck = Random.Range(0, 1000);
		// Integer Range gives 0 to 999, so an attack is tried on 11 of 1000 frames, about 1.1%.
		if(randomCheck > 10)
			return;
		
		float range = _ch.curSkillRange; // 스킬범위
		// 화면상 좌표로 스킬범위를 바꾼다.
		range *= 2.0f * Camera.main.orthographicSize * ((float)Screen.width / (float)Screen.height);
		if (_ch._faction == FACTION.FRIEND) {
			if(v.magnitude - 0.5f * distanceFirst <= range)
			{
				Attack();
			}
		} else { // 적일 때만 스킬 사용
			switch(_ch._objinfo._aitype)
			{
			case 3:
				if(Mathf.Abs(v.x) - 0.5f * distanceFirst <= range)
				{
					Attack();
				}
				break;
			case 1:
			case 4:
				if(Mathf.Abs(v.x) <= distanceFirst) // gun은 공격 중심에서 타격
				{ // 몬스터가 범위안에 들면 공격. 
    				Attack();
					// Type 4 dies right after its attack.
					if(_ch._objinfo._aitype == 4) {
					    _ch.Die();
					}
				}
				break;
			}
		}
    }
}
