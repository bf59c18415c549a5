using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small builders for the scene objects the host makes in place of the engine's scene files.
/// </summary>
static class Make {

	public static GameObject Obj(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 at) {
		GameObject go = Obj(name, parent);
		go.transform.localPosition = at;
		return go;
	}

	public static Canvas Canvas(string name, bool active, Transform parent = null) {
		return Obj(name, parent, active).AddComponent<Canvas>();
	}

	public static Text Text(string name, Transform parent) {
		return Obj(name, parent).AddComponent<Text>();
	}

	public static Image Image(string name, Transform parent, bool active = true) {
		return Obj(name, parent, active).AddComponent<Image>();
	}

	public static Button Button(string name, Transform parent, Sprite sprite = null) {
		GameObject go = Obj(name, parent);
		Button b = go.AddComponent<Button>();
		b.image = go.AddComponent<Image>();
		b.image.sprite = sprite;
		return b;
	}

	/// <summary>A popup canvas that its NotifCloser closes.</summary>
	public static Canvas Popup(string name) {
		Canvas c = Canvas(name, false);
		c.gameObject.AddComponent<NotifCloser>().click = Clip("click");
		return c;
	}

	public static Collider Collider(GameObject go, bool trigger = false) {
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>Art is a blank placeholder that carries its name.</summary>
	public static Sprite Sprite(string name) {
		return new Sprite { name = name };
	}

	public static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	public static Texture Texture(string name) {
		return new Texture { name = name };
	}

	public static Mesh Mesh(string name) {
		return new Mesh { name = name };
	}

	public static GameObject Camera(Vector3 at) {
		GameObject cam = Obj("Main Camera", null, at);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>The parts of a star prefab that its script is wired to.</summary>
	public class StarParts {
		public GameObject root;
		public AudioSource looop;
		public Transform marker;
		public Image notif;
		public Image notifTwo;
		public LineRenderer line;
		public Mesh[] meshes;
	}

	/// <summary>
	/// A star prefab: a body tagged "Player" with its collider and flight sound; children 0 to 2 the
	/// plain, fire and double models (shrkn, shrknFire, shrknDouble), a trail, the predictor marker
	/// (named by the script: "Pred" or "Cube"), the score notices and the aiming line.
	/// </summary>
	public static StarParts Star(string name, string marker) {
		StarParts s = new StarParts();
		s.root = Obj(name);
		s.root.tag = "Player";
		s.root.AddComponent<Rigidbody>();
		Collider(s.root);
		s.looop = s.root.AddComponent<AudioSource>();
		foreach (string model in new[] { "shrkn", "shrknFire", "shrknDouble" }) {
			GameObject m = Obj(model, s.root.transform, model == "shrkn");
			m.AddComponent<MeshFilter>();
			m.AddComponent<MeshRenderer>();
			m.AddComponent<Animator>();
		}
		Obj("Trail", s.root.transform).AddComponent<TrailRenderer>();
		GameObject mark = Obj(marker, s.root.transform, false);
		Collider(mark);
		s.marker = mark.transform;
		s.notif = Image("Notif", s.root.transform, false);
		s.notifTwo = Image("NotifTwo", s.root.transform, false);
		s.line = Obj("Line", s.root.transform, false).AddComponent<LineRenderer>();
		s.meshes = new Mesh[6];
		for (int i = 0; i < 6; i++)
			s.meshes[i] = Mesh("Shu" + i);
		return s;
	}

	/// <summary>
	/// A target: the root with a trigger collider (which the predictor marker meets) and the
	/// distance text; child 0, "Target", is the board whose renderer turns green, holding the zones
	/// zoneOneNHalf, zoneTwo and zoneOne (two levels below the root) and the Corrector.
	/// </summary>
	public static GameObject Target(string name, Transform parent, Vector3 at) {
		GameObject root = Obj(name, parent, at);
		Collider(root, true);
		GameObject board = Obj("Target", root.transform);
		board.AddComponent<MeshRenderer>();
		foreach (string zone in new[] { "zoneOneNHalf", "zoneTwo", "zoneOne" })
			Collider(Obj(zone, board.transform), true);
		Obj("Corrector", board.transform);
		Text("Distance", root.transform);
		return root;
	}
}
