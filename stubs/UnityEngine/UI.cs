// Stand-in for the Unity engine's UI and for the ad service: only what the game's scripts call.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component { }
}

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// Stand-in for the ad service: no ad is shown; the requests are printed and counted.
	/// </summary>
	public static class Advertisement
	{
		public static int shown;

		public static void Show() {
			shown++;
			Console.WriteLine("ad: an interstitial would show here (ad service stand-in)");
		}
	}
}
