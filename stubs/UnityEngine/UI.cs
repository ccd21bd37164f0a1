// A stand-in for the Unity engine: the UI components the scripts use, as stored values.
namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Color color = new Color(1, 1, 1); }
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}
