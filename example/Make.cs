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
}
