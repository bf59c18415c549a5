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

	/// <summary>
	/// A star prefab with its script T: a body tagged "Player" with its collider and flight sound;
	/// children 0 to 2 the plain, fire and double models (shrkn, shrknFire, shrknDouble), a trail,
	/// the predictor marker (named by the script: "Pred" or "Cube"), the score notices and the
	/// aiming line. The script's fields for these, its meshes and its art are wired by name.
	/// </summary>
	public static T Star<T>(string name, string marker) where T : MonoBehaviour, new() {
		GameObject root = Obj(name);
		root.tag = "Player";
		root.AddComponent<Rigidbody>();
		Collider(root);
		T star = root.AddComponent<T>();
		Set(star, "Looop", root.AddComponent<AudioSource>());
		foreach (string model in new[] { "shrkn", "shrknFire", "shrknDouble" }) {
			GameObject m = Obj(model, root.transform, model == "shrkn");
			m.AddComponent<MeshFilter>();
			m.AddComponent<MeshRenderer>();
			m.AddComponent<Animator>();
		}
		Obj("Trail", root.transform).AddComponent<TrailRenderer>();
		Collider(Obj(marker, root.transform, false));
		Set(star, "Notif", Image("Notif", root.transform, false));
		Set(star, "NotifTwo", Image("NotifTwo", root.transform, false));
		Set(star, "lr", Obj("Line", root.transform, false).AddComponent<LineRenderer>());
		Mesh[] meshes = new Mesh[6];
		for (int i = 0; i < 6; i++)
			meshes[i] = Mesh("Shu" + i);
		Set(star, "ShuMesh", meshes);
		foreach (string art in new[] { "Dbl", "OnenHlf", "One", "plusOne", "minusOne" })
			Set(star, art, Sprite(art));
		foreach (string clip in new[] { "trgtHt", "otherHt", "waterHit", "throwOne", "throwTwo" })
			Set(star, clip, Clip(clip));
		return star;
	}

	static void Set(MonoBehaviour script, string field, object value) {
		System.Reflection.FieldInfo f = script.GetType().GetField(field);
		if (f != null)
			f.SetValue(script, value);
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
