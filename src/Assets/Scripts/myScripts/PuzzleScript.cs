/*
 * Runs one connect-the-dots puzzle. resetGame builds two Vectrosity lines and labels each dot; dot
 * positions are fractions of the screen and are scaled by the screen size into pixels. On each
 * frame, Update compares the pointer with the next dot. Within 50 pixels, connectPoints writes
 * that dot into the line, extends the visible range, marks the dot and plays its sound. After the
 * last dot, the line is closed back to the first dot and a coroutine fades the dots, reveals
 * puzzlePiece, removes the lines and later shows the navigation buttons again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class PuzzleScript : MonoBehaviour {

		/// <summary>
		/// This is the number of point slots set aside in myLine. Closing the shape writes slot
		/// dots.Count, so a puzzle must have fewer than 100 dots.
		/// </summary>
		const int					maxDots = 100;
		const float					showHintAfter = 3f;	//seconds
		

		public List<Transform> 		dots;
		public Texture2D			hintTexture;
		public Texture2D			unconnectedTexture;
		public Texture2D			connectedTexture;
		public Transform			puzzlePiece;
		public AudioClip			puzzleNameSound;
		public AudioClip			magicSound;
	
	VectorLine					myLine;
		VectorLine					rayLine;

		/// <summary>
		/// The pixel radius within which the pointer counts as touching the next dot.
		/// </summary>
		float						epsilon = 50f;
		/// <summary>
		/// Index of the next dot to reach. When it equals dots.Count the puzzle is finished and
		/// Update stops working.
		/// </summary>
		int							currentDot;

		/// <summary>
		/// The time of the last connection or reset; the hint delay is counted from here.
		/// </summary>
		float						hintTimer;

		/// <summary>
		/// Copied from the static flag at reset, so toggling letters while drawing does not relabel
		/// the puzzle or change its sounds.
		/// </summary>
		bool						useLetters;
		
		void Start ()
		{

				resetGame ();
		}

		void connectPoints ()
		{
				// Overwrites one of the slots set aside for points. All slots further on still
				// hold the first dot's position.
				myLine.points2 [currentDot].x = dots [currentDot].transform.position.x * Screen.width;
				myLine.points2 [currentDot].y = dots [currentDot].transform.position.y * Screen.height;
				myLine.drawStart = 0;

				// Worked example with 5 dots: connecting index 4 writes slot 5 as dot 0 and sets
				// drawEnd to 5, which closes the shape.
				if (currentDot == dots.Count - 1) {
						myLine.points2 [currentDot + 1].x = dots [0].transform.position.x * Screen.width;
						myLine.points2 [currentDot + 1].y = dots [0].transform.position.y * Screen.height;
						myLine.drawEnd = currentDot + 1;
						StartCoroutine (puzzleComplete ());
				} else {
						
						// On the first dot, drawStart and drawEnd are both 0, so no segment is
						// visible yet.
						myLine.drawEnd = currentDot;
				}

				hintTimer = Time.time;
				dots [currentDot].guiTexture.texture = connectedTexture;
				GameObject go = GameObject.Find ("SoundObject");
				SoundScript scpt = (SoundScript)go.GetComponent (typeof(SoundScript));
				if (useLetters) {
						// The sound index is the dot index, so each clip list in SoundScript needs
						// at least as many entries as this puzzle has dots.
						scpt.PlayAlphaBetSound (currentDot);
				} else {
						scpt.PlayNumbersSound (currentDot);
				}
		}

		void Update ()
		{
				if (currentDot < dots.Count) {
						Vector2 pointerPos;
						if (Application.platform == RuntimePlatform.Android) {
								pointerPos = GetTouchLocation ();
						} else {

								pointerPos = GetMouseLocation ();
						}
						Vector2 dotPosition = new Vector2 (dots [currentDot].transform.position.x * Screen.width, dots [currentDot].transform.position.y * Screen.height);
						float distance = Vector2.Distance (pointerPos, dotPosition);

						if (distance < epsilon) {
								// This must run before the increment because connectPoints treats
								// currentDot as the dot being connected.
								connectPoints ();
								currentDot++;
						}
						// Draws the rubber-band segment from the last connected dot to the
						// pointer.
						if (currentDot > 0) {
								drawRay (pointerPos);
						}
						if (myLine != null) {
								myLine.Draw ();
						}

						if (PuzzleManagerScript.showHints) {
								showHint ();
						}

						debuglog (distance, pointerPos, dotPosition);
				}
		}

		Vector2 GetMouseLocation ()
		{
				return new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}

		Vector2 GetTouchLocation ()
		{
				// The first touch whose phase is Began, Moved or Stationary is used, and it also
				// hides the navigation buttons. With no active touch, the last connected dot's
				// position is returned, which turns the ray into a zero-length segment; before any
				// connection the result is (0,0).
				for (int i=0; i < Input.touchCount; ++i) {
						if (Input.GetTouch (i).phase <= TouchPhase.Stationary) {
								GameObject go = transform.parent.gameObject;
								PuzzleManagerScript pmscpt = (PuzzleManagerScript)go.GetComponent ("PuzzleManagerScript");
								pmscpt.showButtons (false);
								return Input.GetTouch (i).position;
						}
				}
				if (currentDot == 0) return Vector2.zero;
				return new Vector2 (dots [currentDot - 1].transform.position.x * Screen.width, dots [currentDot - 1].transform.position.y * Screen.height);
		}
		
		IEnumerator puzzleComplete ()
		{
				// The one-second wait leaves the closing segment on screen. After it, the dots
				// fade to alpha 0 over 1 s and the puzzle piece fades in from 0 over 2 s.
				yield return new WaitForSeconds (1.0f);
				puzzlePiece.guiTexture.enabled = true;
				
				for (int i=0; i<dots.Count; i++)
			iTween.FadeTo (dots [i].transform.gameObject, 0, 1f);
				iTween.FadeFrom (puzzlePiece.gameObject, 0, 2f);
				destroyDrawingLine ();
				audio.PlayOneShot (magicSound);
				// The two-second delay matches the length of the piece fade-in.
				StartCoroutine (ShowButtonsAfterDelay (2));
		}

		IEnumerator ShowButtonsAfterDelay (float  delay)
		{
				
				yield return new WaitForSeconds (delay);
				GameObject go = transform.parent.gameObject;
				PuzzleManagerScript pmscpt = (PuzzleManagerScript)go.GetComponent ("PuzzleManagerScript");
				pmscpt.showButtons (true);
				
		}
		
		void showHint ()
		{
				if (currentDot < dots.Count) {
						// Worked example: after a connection at 10 s, the next dot switches to the
						// hint texture once the time passes 13 s.
						if (Time.time > hintTimer + showHintAfter) {
								dots [currentDot].guiTexture.texture = hintTexture;
						} else {
								dots [currentDot].guiTexture.texture = unconnectedTexture;
						}
				}
				
		}

		void drawRay (Vector2 pointerPos)
		{
				if (rayLine != null) {
						// Slot currentDot - 1 holds the most recently connected dot, which is
						// where the ray starts.
						rayLine.points2 [0] = myLine.points2 [currentDot - 1];
						rayLine.points2 [1] = pointerPos;
						rayLine.Draw ();
				}
		}
		
		/// <summary>
		/// Start calls this, and so does the manager when it shows this puzzle. It creates fresh
		/// lines every time, which is why the manager calls destroyDrawingLine before switching
		/// away.
		/// </summary>
		public void resetGame ()
		{
				// Two label tables of 26 entries each, indexed by dot index, so a puzzle can have
				// at most 26 dots.
				string[] alphabet = {"ੳ", "ਅ", "ੲ", "ਸ", "ਹ",
				"ਕ", "ਖ", "ਗ", "ਘ", "ਙ",
				"ਚ", "ਛ", "ਜ", "ਝ", "ਞ",
				"ਟ", "ਠ", "ਡ", "ਢ", "ਣ",
				"ਤ", "ਥ", "ਦ", "ਧ", "ਨ","ਪ"};
				string[] numbers = {"੧", "੨", "੩", "੪", "੫", "੬", "੭", "੮", "੯", "੧੦", "੧੧", "੧੨", "੧੩", "੧੪", "੧੫", "੧੬","੧੭","੧੮","੧੯","੨੦","੨੧","੨੨","੨੩","੨੪","੨੫","੨੬"};
				// All 100 slots begin at the first dot's pixel position, so slots not yet
				// connected add no visible segments.
				Vector2 dotPosition = new Vector2 (dots [0].transform.position.x * Screen.width, dots [0].transform.position.y * Screen.height);

				List<Vector2> lineDots = new List<Vector2> ();

				for (int i=0; i<maxDots; i++) {
						lineDots.Add (dotPosition);
				}

				myLine = VectorLine.SetLine (Color.red, lineDots.ToArray ());
				myLine.lineWidth = 8.0f;

				rayLine = VectorLine.SetLine (Color.red, new Vector2[]{Vector2.zero, Vector2.zero});
				rayLine.lineWidth = 8.0f;

				puzzlePiece.guiTexture.enabled = false;
				hintTimer = Time.time;
				currentDot = 0;
				myLine.drawStart = 0;
				myLine.drawEnd = 0;
				rayLine.points2 [0] = Vector2.zero;
				rayLine.points2 [1] = Vector2.zero;
		useLetters = PuzzleManagerScript.showABC;


				for (int i=0; i<dots.Count; i++) {

						dots [i].guiTexture.texture = unconnectedTexture;
						// The dots get a half-transparent grey tint and their child labels are set
						// to opaque white.
						dots [i].guiTexture.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
						dots [i].GetChild (0).guiText.material.color = new Color (1f, 1f, 1f, 1f);
						dots [i].guiTexture.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
						// The parent must carry PuzzleManagerScript, so each puzzle object has to
						// be a child of the manager.
						GameObject go = transform.parent.gameObject;
						PuzzleManagerScript pmscpt = (PuzzleManagerScript)go.GetComponent ("PuzzleManagerScript");
						dots [i].GetChild (0).guiText.font = pmscpt.getFont();
						if (useLetters) {
							dots [i].GetChild (0).guiText.text = alphabet [i];
						} else {
							dots [i].GetChild (0).guiText.text = numbers [i];
						}
				}
				
		}

		/// <summary>
		/// Removes both lines. The manager calls this before hiding the puzzle, and so does
		/// puzzleComplete once the shape is done.
		/// </summary>
		public void destroyDrawingLine ()
		{
				VectorLine.Destroy (ref myLine);		
				VectorLine.Destroy (ref rayLine);		
		}

		void debuglog (float distance, Vector2 pointerPos, Vector2 dotPosition)
		{
		}
}
