// The prefabs the scripts load or instantiate, built in code and registered under their paths.
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
	// The party's five places (the hero in the middle) and the tower's.
	static readonly Vector3[] _startPos = { new Vector3(-4, -1.5f), new Vector3(-4, 0.5f), new Vector3(-3.5f, -0.5f), new Vector3(-3, -1.5f), new Vector3(-3, 0.5f), new Vector3(-5, -1) };

	/// <summary>
	/// Registers the battle and shop prefabs first, then the manager prefabs and the sound object.
	/// Each factory runs only when its path is loaded or instantiated, not during Register.
	/// </summary>
	public static void Register()
	{
		RegisterBattle();
		RegisterShop();
		Engine.RegisterPrefab("Prefabs/GameManager", () =>
		{
			GameObject go = new GameObject("GameManager");
			GameManager gm = go.AddComponent<GameManager>();
			go.AddComponent<SceneManager>();
			// The sound object is loaded inside the factory, so the load happens when a
			// GameManager is built. By then Register has already added "Prefabs/SoundObject"
			// below.
			go.AddComponent<SoundManager>()._prefSountObject = (GameObject)Resources.Load("Prefabs/SoundObject");
			go.AddComponent<EffectManager>();
			go.AddComponent<TapjoyManager>();
			// Turns each start position into a child transform named after its index. For example,
			// index 5 becomes "StartPos5", placed at (-5, -1) for the tower.
			gm._startPos = _startPos.Select((p, i) => { Transform t = Make.Obj("StartPos" + i, go.transform).transform; t.position = p; return t; }).ToArray();
			return go;
		});
		Engine.RegisterPrefab("Prefabs/SoundObject", () =>
		{
			GameObject go = new GameObject("SoundObject");
			go.AddComponent<SoundObject>()._source = go.AddComponent<AudioSource>();
			return go;
		});
		Engine.RegisterPrefab("Prefabs/DataManager", () =>
		{
			GameObject go = new GameObject("DataManager");
			ObjManager objManager = go.AddComponent<ObjManager>();
			objManager._charpoolParent = Make.Obj("CharPool", go.transform);
			go.AddComponent<SkillManager>();
			// The wave manager shares the ObjManager made on this same object.
			go.AddComponent<WaveManager>()._objManager = objManager;
			return go;
		});
		Engine.RegisterPrefab("Prefabs/UpgradeManager", () =>
		{
			GameObject go = new GameObject("UpgradeManager");
			go.AddComponent<UpgradeManager>();
			return go;
		});
	}
}
