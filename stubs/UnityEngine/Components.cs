// Stand-in for the Unity engine's built-in components: renderers, Animator, AudioSource,
// ParticleSystem, BoxCollider2D, Light, Mesh, and the editor-only Gizmos and GUI (no drawing).

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which sets the named float property of the
		/// material's shader.
		/// </summary>
		public void SetFloat(string i_name, float i_value) { }
	}

	public class Renderer : Component
	{
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// Both calls keep nothing in this stub, unlike Unity, where they set a point and the
		/// colours of the line.
		/// </summary>
		public void SetPosition(int i_index, Vector3 i_position) { }
		public void SetColors(Color i_start, Color i_end) { }
	}

	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
	public class ParticleSystemRenderer : Renderer { public Mesh mesh; }
	public class Light : Behaviour { }

	/// <summary>Alive for half a second after Play.</summary>
	public class ParticleSystem : Component
	{
		float _aliveUntil = -1;
		public void Play() { _aliveUntil = Time.time + 0.5f; }
		public void Stop() { _aliveUntil = -1; }
		/// <summary>
		/// The argument is ignored here; in Unity it decides whether child particle systems count
		/// too.
		/// </summary>
		public bool IsAlive(bool i_withChildren) { return Time.time < _aliveUntil; }
	}

	/// <summary>A blank clip has no length, so playing stops at once.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool _playing;
		public bool isPlaying { get { return _playing && clip != null && (loop || clip.length > 0); } }
		public void Play() { _playing = true; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
		internal Rect WorldRect()
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			float w = System.Math.Abs(size.x * s.x), h = System.Math.Abs(size.y * s.y);
			return new Rect(p.x + offset.x * s.x - w / 2, p.y + offset.y * s.y - h / 2, w, h);
		}
	}

	/// <summary>SetTrigger plays that trigger's clip and sends the clip's events by SendMessage at their times.</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public string _clip;
		float _time;
		int _nextEvent;

		public void SetTrigger(string i_name)
		{
			if(runtimeAnimatorController == null || !runtimeAnimatorController._clips.ContainsKey(i_name)) return;
			_clip = i_name;
			_time = 0;
			_nextEvent = 0;
		}
		public void SetLayerWeight(int i_layer, float i_weight) { }

		internal override void Tick()
		{
			if(_clip == null) return;
			var clip = runtimeAnimatorController._clips[_clip];
			_time += Time.deltaTime;
			while(_clip != null && _nextEvent < clip.events.Count && clip.events[_nextEvent].time <= _time)
				gameObject.SendMessage(clip.events[_nextEvent++].name, SendMessageOptions.DontRequireReceiver);
			if(_clip != null && _time >= clip.length && _nextEvent >= clip.events.Count) _clip = null;
		}
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 i_from, Vector3 i_to) { }
		public static void DrawSphere(Vector3 i_center, float i_radius) { }
	}

	public static class GUI
	{
		public static void Label(Rect i_position, string i_text) { }
	}
}
