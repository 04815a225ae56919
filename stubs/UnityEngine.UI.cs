// A stand-in for the Unity engine's UI: a Text and an Image hold what they would draw.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Color color;
	}
}
