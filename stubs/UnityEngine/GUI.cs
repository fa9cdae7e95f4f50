// Stand-in for Unity's engine (not Unity): OnGUI as text. Each text goes to the host's output when it
// first appears; a button or toggle is pressed in the frame the host clicks its label.
namespace UnityEngine
{
	/// <summary>
	/// Window calls its function at once with a flag set, so buttons drawn inside it reach the host
	/// marked as window buttons; the layout Begin and End calls do nothing, and options are
	/// ignored.
	/// </summary>
	public class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		static bool inWindow;

		public static void Box(Rect position, string text) => Engine.Show(text);
		public static void Label(Rect position, string text) => Engine.Show(text);
		public static bool Button(Rect position, string text) => Engine.Press(text, inWindow);

		public static Rect Window(int id, Rect position, WindowFunction function, string title)
		{
			Engine.Show(title);
			inWindow = true;
			try { function(id); }
			finally { inWindow = false; }
			return position;
		}

		internal static bool InWindow => inWindow;
	}

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) => Engine.Show(text.Trim());
		public static bool Button(string text, params GUILayoutOption[] options) => Engine.Press(text, GUI.InWindow);

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			Engine.Show("toggle: " + text + (value ? " [x]" : " [ ]"));
			return Engine.Clicked(text) ? !value : value;
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			Engine.Show("field: " + text);
			if (Engine.PendingText == null) return text;
			string typed = Engine.PendingText;
			Engine.PendingText = null;
			return typed;
		}
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	// The on-screen keyboard: it takes the text that the host types.
	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		public bool active = true;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			TouchScreenKeyboard keyboard = new TouchScreenKeyboard { text = text };
			Engine.Keyboard = keyboard;
			Engine.Output("[keyboard] " + placeholder);
			if (Engine.PendingText != null) keyboard.Type(Engine.PendingText);
			return keyboard;
		}

		public void Type(string typed)
		{
			text = typed;
			done = true;
			active = false;
			Engine.PendingText = null;
		}
	}
}
