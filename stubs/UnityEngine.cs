// A plain stand-in for the Unity engine: only the members GameScript calls, and what the host (example/Program.cs) needs to feed and read them.
using System.Collections.Generic;

namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float yMax { get { return y + height; } }

		public override string ToString () {
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public class Texture2D {
		public string name;
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class MonoBehaviour {
		public AudioSource audio = new AudioSource ();
	}

	public static class Input {
		public static HashSet<string> held = new HashSet<string> ();
		public static bool anyKeyDown;

		// The host calls this before each frame with the keys held in that frame.
		public static void SetKeys (string[] keys) {
			anyKeyDown = !held.IsSupersetOf (keys);
			held = new HashSet<string> (keys);
		}

		public static bool GetKey (string name) {
			return held.Contains (name);
		}

		/// <summary>
		/// Gives -1, 0 or 1 at once, unlike Unity's keyboard axes, which ramp. Every name but
		/// "Horizontal" reads the up and down keys.
		/// </summary>
		public static float GetAxis (string axisName) {
			if (axisName == "Horizontal") {
				return (GetKey ("right") ? 1 : 0) - (GetKey ("left") ? 1 : 0);
			}
			return (GetKey ("up") ? 1 : 0) - (GetKey ("down") ? 1 : 0);
		}
	}

	public static class Application {
		public static bool quitRequested;

		public static void Quit () {
			quitRequested = true;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random ();

		public static float value { get { return (float) generator.NextDouble (); } }
	}

	// The renderer's stand-in: it records what each frame draws.
	public static class GUI {
		public static List<(Texture2D texture, Rect rect)> drawn = new List<(Texture2D texture, Rect rect)> ();

		public static void DrawTexture (Rect position, Texture2D image) {
			drawn.Add ((image, position));
		}
	}
}
