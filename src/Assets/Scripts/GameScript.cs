/*
 * A Unity behaviour that runs a three-state loop named by the gameState string: "title", "game"
 * and "gameover". Each frame Update advances the timers, moves a bobbing player sprite and a
 * scrolling star layer, and jitters four plasma overlay rects at random, then OnGUI draws whatever
 * the current state shows. Awake has to run first, because Update and OnGUI read the plasma arrays
 * it fills. Escape quits at once from the title; from any other state it first shows the game over
 * screen for 120 frames.
 */
using UnityEngine;

[System.Serializable]
public class GameScript : MonoBehaviour {
	public Rect fullscreenRect = new Rect (0, 0, 640, 320);
	public AudioClip blueDanube;
	public AudioClip daisyBell;
	public Texture2D titleTex;
	public Texture2D gameOverScreen;
	public string gameState = "title";
	public Texture2D plasmaTex1;
	public Rect plasmaRect1 = new Rect (-32, -32, 1280, 1280);
	public Rect plasmaFactors1 = new Rect (1, 1, 1, 1);
	public Texture2D plasmaTex2;
	public Rect plasmaRect2 = new Rect (-32, -32, 1280, 1280);
	public Rect plasmaFactors2 = new Rect (1, 1, 1, 1);
	public Texture2D plasmaTex3;
	public Rect plasmaRect3 = new Rect (-32, -32, 1280, 1280);
	public Rect plasmaFactors3 = new Rect (1, 1, 1, 1);
	public Texture2D plasmaTex4;
	public Rect plasmaRect4 = new Rect (-32, -32, 1280, 1280);
	public Rect plasmaFactors4 = new Rect (1, 1, 1, 1);
	public Texture2D starTex;
	public Rect starLayerRect = new Rect (0, 0, 1024, 256);
	public int starLayerSpeed = 2;
	public int starLayerDirectionY = 1;
	public int transitionTimeout = 0;
	public int quitTimeout = 0;
	public Texture2D playerTex;
	public Rect playerRect = new Rect (32, 144, 32, 32);
	public int playerDirectionY = -1;
	public int playerBobTimeout = 20;
	public Rect[] plasmaRects;
	public Rect[] plasmaParams;
	public Texture2D[] plasmaTexes;

	public void Awake () {
		// Rect is a struct, so these entries are copies, and moving plasmaRects leaves plasmaRect1
		// to plasmaRect4 unchanged.
		plasmaRects = new Rect[] { plasmaRect1, plasmaRect2, plasmaRect3, plasmaRect4 };
		plasmaParams = new Rect[] { plasmaFactors1, plasmaFactors2, plasmaFactors3, plasmaFactors4 };
		plasmaTexes = new Texture2D[] { plasmaTex1, plasmaTex2, plasmaTex3, plasmaTex4 };
	}

	/// <summary>
	/// Returns to the title screen with blueDanube loaded but stopped, so the next title-to-game
	/// switch plays it from the start.
	/// </summary>
	public void init () {
		starLayerRect = new Rect (0, 0, 1024, 256);
		playerRect = new Rect (32, 144, 32, 32);
		starLayerSpeed = 2;
		starLayerDirectionY = 1;
		playerDirectionY = -1;
		playerBobTimeout = 20;
		gameState = "title";
		audio.clip = blueDanube;
		audio.Stop ();
	}

	public void Update () {
		if (Input.anyKeyDown) {
			if (gameState == "title" || gameState == "gameover") {
				// Only arms the timer when it is idle, so pressing more keys during the 120-frame
				// delay does not restart it.
				if (transitionTimeout == 0) {
					transitionTimeout = 120;
				}
			}
		}
		if (transitionTimeout > 0) {
			transitionTimeout -= 1;
			if (transitionTimeout == 0) {
				if (gameState == "title") {
					gameState = "game";
					audio.Play ();
				} else if (gameState == "gameover") {
					init ();
				}
			}
		}
		if (Input.GetKey ("escape")) {
			if (gameState != "title") {
				// GetKey is true on every frame the key is held, so holding Escape keeps resetting
				// the countdown and puts off quitting.
				quitTimeout = 120;
			} else {
				Application.Quit ();
			}
		}
		if (quitTimeout > 0) {
			// While the quit countdown runs, the state is forced to game over on every frame, even
			// if a transition just ran init.
			gameState = "gameover";
			audio.Stop ();
			quitTimeout -= 1;
			if (quitTimeout == 0) {
				Application.Quit ();
			}
		}
		if (gameState == "game") {
			// Speed climbs by one per frame from 2 to a cap of 16, which takes 14 frames.
			if (starLayerSpeed < 16) {
				starLayerSpeed += 1;
			}
			if (starLayerRect.x <= -512) {
				starLayerRect.x = 0;
			} else {
				starLayerRect.x = starLayerRect.x - starLayerSpeed;
			}
			// y moves 2 per frame starting from 0, so it lands exactly on 128 and 0 and bounces
			// between them.
			if (starLayerRect.y >= 128) {
				starLayerDirectionY = -1;
			} else if (starLayerRect.y == 0) {
				starLayerDirectionY = 1;
			}
			// Counting 20 down to 0 and then flipping reverses the bob every 21 frames.
			if (playerBobTimeout == 0) {
				playerDirectionY = playerDirectionY * -1;
				playerBobTimeout = 20;
			} else if (playerBobTimeout > 0) {
				playerBobTimeout -= 1;
			}
			// At the screen top or bottom edge this overrides the bob direction.
			if (playerRect.y == 0) {
				playerDirectionY = 1;
			} else if (playerRect.yMax == 320) {
				playerDirectionY = -1;
			}
			starLayerRect.y += 2 * starLayerDirectionY;
			if (Input.GetAxis ("Horizontal") > 0 && playerRect.x < 640) {
				playerRect.x += 1;
			} else if (Input.GetAxis ("Horizontal") < 0 && playerRect.x > 1) {
				playerRect.x -= 1;
			}
			if (Input.GetAxis ("Vertical") > 0 && playerRect.y > 1) {
				playerRect.y -= 1;
			} else if (Input.GetAxis ("Vertical") < 0 && playerRect.yMax < 319) {
				playerRect.y += 1;
			}
			playerRect.y += playerDirectionY;
			if (playerRect.x > 580) {
				gameState = "gameover";
				audio.Stop ();
				audio.clip = daisyBell;
				audio.Play ();
			}
			// Each frame, every sign in each factor has a 10% chance to flip.
			for (int i = 0; i < 4; i++) {
				if (Random.value < .1) {
					plasmaParams[i].x = plasmaParams[i].x * -1;
				}
				if (Random.value < .1) {
					plasmaParams[i].y = plasmaParams[i].y * -1;
				}
				if (Random.value < .1) {
					plasmaParams[i].width = plasmaParams[i].width * -1;
				}
				if (Random.value < .1) {
					plasmaParams[i].height = plasmaParams[i].height * -1;
				}
			}
			// Each field then has a 50% chance to move by its factor, so the layers drift in a
			// random walk.
			for (int i = 0; i < 4; i++) {
				if (Random.value < .5) {
					plasmaRects[i].x = plasmaRects[i].x + plasmaParams[i].x;
				}
				if (Random.value < .5) {
					plasmaRects[i].y = plasmaRects[i].y + plasmaParams[i].y;
				}
				if (Random.value < .5) {
					plasmaRects[i].width = plasmaRects[i].width + plasmaParams[i].width;
				}
				if (Random.value < .5) {
					plasmaRects[i].height = plasmaRects[i].height + plasmaParams[i].height;
				}
			}
		}
	}

	public void OnGUI () {
		if (gameState == "title") {
			GUI.DrawTexture (fullscreenRect, titleTex);
		} else if (gameState == "game") {
			GUI.DrawTexture (starLayerRect, starTex);
			for (int i = 0; i < 4; i++) {
				GUI.DrawTexture (plasmaRects[i], plasmaTexes[i]);
				// The player is drawn after each plasma layer, so its last draw sits above all
				// four.
				GUI.DrawTexture (playerRect, playerTex);
			}
		} else if (gameState == "gameover") {
			GUI.DrawTexture (fullscreenRect, gameOverScreen);
		}
	}
}
