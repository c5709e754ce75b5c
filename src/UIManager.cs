using UnityEngine;

public class UIManager : MonoBehaviour {


	static UIManager _instance;
	
	public UISCENE _idSceneCur;
	public UISCENE _idScenePrev;

	void Awake()
	{
		// The instance placed in the scene wins over the prefab fallback or an earlier one, and
		// survives scene loads.
		if( _instance != null && _instance != this ) Destroy( _instance.gameObject );
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	public static UIManager Instance()
	{
		if( _instance == null )
		{
			// Lazy fallback: loads the prefab from Resources when no instance exists yet.
			GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UIManager")) as GameObject;
			_instance = go.GetComponent<UIManager>();
			DontDestroyOnLoad(go);
		}
		return _instance;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
