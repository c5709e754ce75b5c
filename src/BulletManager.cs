/*
 * Keeps a pool of Bullet objects instantiated from a prefab and parented under a pool object.
 * Allocate hands out a queued bullet, or makes a new one when the queue is empty, and activates
 * it. Bullet.Update gives it back through DeAllocate after its fade ends. Start fills the queue
 * with ten inactive bullets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////
// BulletManager
////////////////////////////////////////////////////////////////////////////////
public class BulletManager : MonoBehaviour 
{
	private static BulletManager			_instance;					/// 싱글톤 인스턴스

	public GameObject						_prefBullet;				/// 프리팹
	public GameObject						_bulletpoolParent;			/// 오브젝트 pool parent

	public List<GameObject>					_listBullet=new List<GameObject>();			/// 생성된 총알 리스트
	public Queue<Bullet>					_queBullet=new Queue<Bullet>();				/// pool용 큐
	
	void Awake()
	{
		_instance=this;
	}

	void Start()
	{
		StartCoroutine(Init());
	}
	
	// 초기화
	private IEnumerator Init()
	{
        // 총알 10개 미리 생성해둔다
		for(int i=0;i<10;i++)
		{
			// Waiting for the end of a frame before each copy spreads the ten instantiations over
			// ten frames.
			yield return new WaitForEndOfFrame();
			_queBullet.Enqueue(CreateNew());
		}
	}

	// 싱글톤 인스턴스 생성
	public static BulletManager Instance()
	{
		if(_instance==null)
		{
			// 애플리케이션에 한개만 있음
			GameObject obj=new GameObject{name="BulletManager"};
			obj.AddComponent<BulletManager>();
			Debug.Log("Instance Create : BulletManager");
		}
		return _instance;
	}
	
	// 총알 새로 생성
	private Bullet CreateNew()
	{
		GameObject obj=GameObject.Instantiate(_prefBullet);
		obj.name="Bullet_"+_listBullet.Count;
		obj.transform.SetParent(_bulletpoolParent.transform);
		obj.gameObject.SetActive(false);
		Bullet comp=obj.GetComponent<Bullet>();
		// _listBullet holds every bullet ever made, and its count numbers the next name.
		_listBullet.Add(obj);
		return comp;
	}
	
	// 총알 할당
	public Bullet Allocate()
	{
		Bullet bullet=(_queBullet.Count>0 ? _queBullet.Dequeue() : null);
		if(bullet==null)
		{
			bullet=CreateNew();
		}
		bullet.gameObject.SetActive(true);
		return bullet;
	}
	
	// 총알 제거
	public void DeAllocate(Bullet i_bullet)
	{
		_queBullet.Enqueue(i_bullet);
		i_bullet.gameObject.SetActive(false);
	}

	public Bullet Create()
	{
		Bullet comp=Allocate();
		if(comp==null)
		{
			return null;
		}
		return comp;
	}

	void Update () 
	{
	}

}
