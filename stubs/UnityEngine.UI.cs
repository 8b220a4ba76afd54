// Stand-in for Unity's UI package (UnityEngine.UI): the widgets keep their values; nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1;

		// Nothing to lay out here.
		public void SetNativeSize () { }
	}

	public class ScrollRect : Behaviour { }
}
