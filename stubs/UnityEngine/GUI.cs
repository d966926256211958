// Stand-in for the Unity engine (headless): immediate-mode GUI that records the texts it is asked to draw,
// and a text field that takes the typed characters; WWW that reads local files.
using System.IO;

namespace UnityEngine
{
	[System.Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		static string nextName, focused;
		internal static void BeginFrame() { nextName = null; }

		public static void Box(Rect r, string text) { Engine.guiTexts.Add(text); }
		public static void Box(Rect r, string text, GUIStyle style) { Box(r, text); }
		public static void Label(Rect r, string text) { Engine.guiTexts.Add(text); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
		public static void SetNextControlName(string name) { nextName = name; }
		public static void FocusControl(string name) { focused = name; }

		/// <summary>The text with the character typed this frame, if this field has the focus, cut to maxLength.</summary>
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style)
		{
			string name = nextName; nextName = null;
			char c = Event.current.character;
			if (name != null && name == focused && c != '\0')
			{
				text = c == '\b' ? (text.Length > 0 ? text.Substring(0, text.Length - 1) : text) : text + c;
				Event.current.character = '\0';
			}
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Engine.guiTexts.Add(text + "_");
			return text;
		}
	}

	/// <summary>Reads a local file (a path, or a file:// address) at once.</summary>
	public class WWW
	{
		public readonly string url, text, error;
		public readonly Texture2D texture;
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path)) { text = File.ReadAllText(path); texture = new Texture2D { name = Path.GetFileName(path) }; }
			else error = "Couldn't open file " + path;
		}
		public bool isDone { get { return true; } }
	}
}
