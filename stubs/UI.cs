// A stand-in for the Unity engine: the members of UnityEngine.UI that the scripts in src/ call.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform = new RectTransform();
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
	}

	public class Slider : Behaviour
	{
		public float value;
		public float maxValue;
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : Behaviour
	{
		public ColorBlock colors;
	}
}
