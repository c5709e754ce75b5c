/*
 * Draws a character's sprite trailing behind its Character's position, adding a short shake on
 * damage and a small backward kick on shooting. Update eases the stored position _vPos toward the
 * character each frame and adds the shake offset, so SetPos, OnAniShoot and Damage only change
 * fields that Update reads later. The OnAni methods pass animation events on to the Character.
 */
using UnityEngine;
using System;

public class AniControl : MonoBehaviour
{
	public Character _ch;
	private float _quakePower;
	public float _scale = 1;
	private Vector3 _vPos;
	private Vector3 _vPosQuake = Vector3.zero;

	public SpriteRenderer _sprRender;
	public AniControl()
	{
	}
	// Use this for initialization
	void Start ()
	{
		_vPos = transform.position;
	}

	public void SetPos(Vector3 i_v)
	{
		_vPos = i_v;
		_vPosQuake = Vector3.zero;
		_sprRender.color = _ch._objinfo._color;
		_sprRender.material.SetFloat ("_Hue", _ch._objinfo._hue);
	}
	private float anitime;
	public void OnAniShoot()
	{
		if(_ch == null)
			return;

		if(anitime > 0)
			return;

		Debug.Log("OnAniShoot - Check");
		bool check = _ch.OnAniShoot(true);
		if(check)
		{
			float move = 0.2f;
			// Recoil moves the drawn position 0.2 against the facing direction, so a right-facing
			// character jumps left; Update then eases it back.
			_vPos.x += _ch._dir == DIR.TORIGHT ? -move : move;
		}
	}

	public void OnAniEnd()
	{
		if(_ch != null)
		{
			Debug.Log("OnAniEnd - Check");
			_ch.OnAniEnd();
		}
	}

	public void OnAniFootstep()
	{
		GameObject go = EffectManager.Instance().GetEffect("Prefabs/Effect/Smoke Particle");
		if(go != null)
		{
			// 발구름 이펙트
			go.transform.position = transform.position + new Vector3(-0.3f, 0);
		}
	}

	public void Damage()
	{
		_quakePower = 1;
	}

	// Update is called once per frame
	void Update ()
	{
		if(anitime > 0)
			anitime -= Time.deltaTime;
		if(_quakePower > 0)
		{
			_quakePower -= Time.deltaTime;
			if(_quakePower <= 0)
			{
				_quakePower = 0;
				_vPosQuake = Vector3.zero;
			}
			// The shake fades as _quakePower drops from 1 to 0 over about one second, with x up to
			// ±0.05 and y up to ±0.01.
			_vPosQuake.x = 0.05f * _quakePower * UnityEngine.Random.Range(-100, 100) / 100;
			_vPosQuake.y = 0.01f * _quakePower * UnityEngine.Random.Range(-100, 100) / 100;
		}
		if(_ch != null)
		{
			// Covers 30% of the remaining gap each frame: a gap of 1 shrinks to 0.7, then 0.49.
			_vPos += (_ch.transform.position - _vPos) * 0.3f;
			transform.position = _vPos + _vPosQuake;
		}
	}
}
