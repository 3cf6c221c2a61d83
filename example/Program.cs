// The Unity player's part: builds the scene with blank placeholder art, feeds the keys read from standard input, runs the frames and prints what was drawn and what music plays.
using System;
using System.Linq;
using UnityEngine;

public class Program {
	public static GameScript BuildScene () {
		// Input and Application keep static state across scenes, so each build clears what an
		// earlier scene left. With held empty, keys in the first frame count as newly pressed.
		Application.quitRequested = false;
		Input.held.Clear ();
		var game = new GameScript ();
		game.blueDanube = new AudioClip { name = "blueDanube" };
		game.daisyBell = new AudioClip { name = "daisyBell" };
		game.titleTex = new Texture2D { name = "titleTex" };
		game.gameOverScreen = new Texture2D { name = "gameOverScreen" };
		game.plasmaTex1 = new Texture2D { name = "plasmaTex1" };
		game.plasmaTex2 = new Texture2D { name = "plasmaTex2" };
		game.plasmaTex3 = new Texture2D { name = "plasmaTex3" };
		game.plasmaTex4 = new Texture2D { name = "plasmaTex4" };
		game.starTex = new Texture2D { name = "starTex" };
		game.playerTex = new Texture2D { name = "playerTex" };
		game.Awake ();
		// Set after Awake, so this is the clip in place at start, whatever Awake chose.
		game.audio.clip = game.blueDanube;
		return game;
	}

	public static void Step (GameScript game, params string[] keys) {
		Input.SetKeys (keys);
		// Only the latest frame's draws are kept, so the printed line and tests see one frame.
		GUI.drawn.Clear ();
		game.Update ();
		game.OnGUI ();
	}

	// Each input line is "[frames] [keys held...]".
	public static void Main () {
		var game = BuildScene ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			int frames;
			// If the first word is not a number, it is a key and the line runs one frame. An empty
			// line runs one frame with nothing held.
			if (words.Length > 0 && int.TryParse (words[0], out frames)) {
				words = words[1..];
			} else {
				frames = 1;
			}
			// No frames run after a quit.
			for (int i = 0; i < frames && !Application.quitRequested; i++) {
				Step (game, words);
			}
			var music = game.audio.isPlaying ? game.audio.clip.name : "none";
			Console.WriteLine (game.gameState + " " + music + string.Concat (GUI.drawn.Select (d => " " + d.texture.name + " " + d.rect)));
			if (Application.quitRequested) {
				Console.WriteLine ("quit");
				return;
			}
		}
	}
}
