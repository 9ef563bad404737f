// Stand-in for the Unity engine: touch, mouse and key input that the player sets before each frame,
// and the on-screen keyboard that its typed text fills.
namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static Vector2[] next = new Vector2[0];
		static Touch[] current = new Touch[0];
		static KeyCode nextKey, key;
		static bool down, up;
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>The player: the fingers on the screen from the next frame on (none: lifted).</summary>
		public static void SetTouches(params Vector2[] positions)
		{
			next = positions;
		}

		/// <summary>The player: a key pressed in the next frame.</summary>
		public static void PressKey(KeyCode code)
		{
			nextKey = code;
		}

		internal static void BeginFrame()
		{
			down = current.Length == 0 && next.Length > 0;
			up = current.Length > 0 && next.Length == 0;
			current = new Touch[next.Length];
			for (int i = 0; i < next.Length; i++)
				current[i].position = next[i];
			if (next.Length > 0)
				mousePosition = next[0];
			key = nextKey;
			nextKey = KeyCode.None;
		}

		internal static void EndFrame()
		{
			key = KeyCode.None;
			down = up = false;
		}

		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetKeyDown(KeyCode code) { return key == code; }
		public static bool anyKeyDown { get { return down || key != KeyCode.None; } }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return current; } }
	}

	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;
		public string text;
		public bool done;
		public bool active { get { return !done; } }

		public static TouchScreenKeyboard Open(string text)
		{
			return open = new TouchScreenKeyboard { text = text };
		}

		/// <summary>The player: the open keyboard gets the text and closes; false when none is open.</summary>
		public static bool Type(string text)
		{
			if (open == null)
				return false;
			open.text = text;
			open.done = true;
			open = null;
			return true;
		}
	}
}
