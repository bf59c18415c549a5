// Stand-in for the game engine's UI parts: they only hold what the scripts set.
namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public Image image;
	}

	public class Toggle : Behaviour {
		public bool isOn;
		public Image image;
	}
}
