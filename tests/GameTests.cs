/*
 * Drives GameScript one frame at a time through the same Program.BuildScene and Program.Step the
 * console host uses, then checks game state, music and what GUI recorded. Input, Application and
 * GUI keep static state, and BuildScene clears the held keys and the quit flag, so each test
 * starts from a fresh title scene.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	static void Run (GameScript game, int frames, params string[] keys) {
		for (int i = 0; i < frames; i++) {
			Program.Step (game, keys);
		}
	}

	/// <summary>
	/// One space frame plus 119 empty frames makes the 120 frames the title needs before it
	/// switches, so the returned game is in flight with the player at x 32.
	/// </summary>
	static GameScript Playing () {
		var game = Program.BuildScene ();
		Run (game, 1, "space");
		Run (game, 119);
		return game;
	}

	[Fact]
	public void AKeyAtTheTitleStartsTheGameWithTheWaltzOnThe120thFrame () {
		var game = Program.BuildScene ();
		Program.Step (game);
		var drawn = Assert.Single (GUI.drawn);
		Assert.Equal ("titleTex", drawn.texture.name);
		Assert.Equal (game.fullscreenRect, drawn.rect);
		// SetKeys sets anyKeyDown only when a key is newly held, so space counts as pressed once
		// and the following empty frames count down.
		Run (game, 1, "space");
		Run (game, 118);
		Assert.Equal ("title", game.gameState);
		Assert.False (game.audio.isPlaying);
		Run (game, 1);
		Assert.Equal ("game", game.gameState);
		Assert.True (game.audio.isPlaying);
		Assert.Equal ("blueDanube", game.audio.clip.name);
	}

	[Fact]
	public void FlightScrollsTheStarsDriftsThePlasmaAndSteersThePlayer () {
		var game = Playing ();
		var star = game.starLayerRect;
		var player = game.playerRect;
		Run (game, 10, "right");
		Assert.Equal (new[] { "starTex", "plasmaTex1", "playerTex", "plasmaTex2", "playerTex", "plasmaTex3", "playerTex", "plasmaTex4", "playerTex" }, GUI.drawn.ConvertAll (d => d.texture.name));
		Assert.True (game.starLayerRect.x < star.x);
		Assert.True (game.starLayerRect.y > star.y);
		Assert.Equal (player.x + 10, game.playerRect.x);
		Assert.NotEqual (player.y, game.playerRect.y);
		Assert.Contains (game.plasmaRects, r => !r.Equals (new Rect (-32, -32, 1280, 1280)));
	}

	[Fact]
	public void FlyingPast580ShowsGameOverWithDaisyBell () {
		var game = Playing ();
		// From x 32 at one unit per frame, 548 frames of right reach exactly 580, and the next
		// frame passes it.
		Run (game, 548, "right");
		Assert.Equal (580, game.playerRect.x);
		Assert.Equal ("game", game.gameState);
		Run (game, 1, "right");
		Assert.Equal ("gameover", game.gameState);
		Assert.True (game.audio.isPlaying);
		Assert.Equal ("daisyBell", game.audio.clip.name);
		Assert.Equal ("gameOverScreen", Assert.Single (GUI.drawn).texture.name);
	}

	[Fact]
	public void AKeyAtGameOverReturnsToAResetTitleAfter120Frames () {
		var game = Playing ();
		Run (game, 549, "right");
		Run (game, 1, "space");
		Run (game, 118);
		Assert.Equal ("gameover", game.gameState);
		Run (game, 1);
		Assert.Equal ("title", game.gameState);
		Assert.False (game.audio.isPlaying);
		Assert.Equal ("blueDanube", game.audio.clip.name);
		Assert.Equal (new Rect (32, 144, 32, 32), game.playerRect);
		Assert.Equal (new Rect (0, 0, 1024, 256), game.starLayerRect);
	}

	[Fact]
	public void EscapeAtTheTitleQuits () {
		var game = Program.BuildScene ();
		Run (game, 1, "escape");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void EscapeDuringTheGameShowsGameOverThenQuitsOnThe120thFrame () {
		var game = Playing ();
		Run (game, 1, "escape");
		Assert.Equal ("gameover", game.gameState);
		Assert.False (game.audio.isPlaying);
		Run (game, 118);
		Assert.False (Application.quitRequested);
		Run (game, 1);
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void HoldingLeftStopsAtX1AndRightMovesBackOut () {
		var game = Playing ();
		// Forty frames would carry x from 32 to -8, but it stops at 1, so forty frames back to the
		// right give 41.
		Run (game, 40, "left");
		Assert.Equal (1, game.playerRect.x);
		Run (game, 40, "right");
		Assert.Equal (41, game.playerRect.x);
	}

	[Fact]
	public void HoldingDownKeepsThePlayerOnScreen () {
		var game = Playing ();
		// The bound is checked on every frame, not only at the end.
		for (int i = 0; i < 300; i++) {
			Run (game, 1, "down");
			Assert.True (game.playerRect.yMax <= 320);
		}
	}
}
