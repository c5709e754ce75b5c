using UnityEngine;

// 유니티 에 할당된 게임 오브젝트는 게임에 시작시 바로 사라짐.
public class GameStarter : MonoBehaviour
{
	public GameStarter()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// 스테이지는 씬 로드에서 이미 로드되었으므로 바로 게임 시작
		GameManager.Instance().StartGame();
		// Removed after one call, so StartGame runs once per scene load.
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
