// A stand-in for the Unity engine: time, screen, touches, the immediate-mode GUI and Resources.
// The members marked "host" are the host's door: it feeds touches and clicks, picks the screen
// and puts assets in place.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 1280, height = 800;
		public static int sleepTimeout;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0]; // host: the touches of this frame
		public static bool touchSupported = true;
		public static bool multiTouchEnabled = true;
	}

	public static class GUI
	{
		public static GUISkin skin;
		internal static Vector2? click;
		public static List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>(); // host: the controls of the last frame
		public static void Click(Vector2 point) { click = point; } // host: a click, in GUI coordinates, for the next frame
		public static void Box(Rect position, string text) { drawn.Add(("Box", position, text)); }
		public static void Label(Rect position, string text) { drawn.Add(("Label", position, text)); }
		public static bool Button(Rect position, string text)
		{
			drawn.Add(("Button", position, text));
			return click.HasValue && position.Contains(click.Value);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		// host: puts an asset at a path; a game object becomes a prefab.
		public static void Put(string path, Object asset)
		{
			GameObject g = asset as GameObject;
			if (g != null && !g.prefab) Engine.Prefab(g);
			assets[path] = asset;
		}
	}
}
