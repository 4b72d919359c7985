// Stand-in for the Unity engine's UI, not the engine: widgets that only hold their state.
namespace UnityEngine.UI {

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class RawImage : Behaviour {
		public Texture texture;
	}
}
