// Stand-in for Unity (UnityEngine.UI): Text and Image, only the members the game's scripts call.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
	}
}
