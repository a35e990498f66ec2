/*
 * Keeps an ordered list of puzzle objects and shows one at a time. nextPuzzle and previousPuzzle
 * destroy the current puzzle's lines, hide it, move the index with wrap-around, and then activate
 * and reset the new puzzle. They also count steps so that every 15th step opens the upgrade popup
 * on this same object. The index, the counter and the two option flags are static, so they live
 * beyond any single manager instance. ButtonScript writes the flags and PuzzleScript reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleManagerScript : MonoBehaviour {

		public List<GameObject> 	puzzleList;
		public Font					currentFont;
		
		/// <summary>
		/// Being static, this index is kept when the scene is loaded again, so returning from the
		/// menu shows the same puzzle.
		/// </summary>
		private static int 			currentPuzzle = 0;


		const int SHOWPOPUPAFTER  =  15;
		static int puzzlesDone;


		public static bool showHints {get;set;}
		public static bool showABC {get;set;}
		

		void Start ()
		{
				// Only the current entry is switched on here. Both option flags are forced back to
				// true each time the scene starts.
				puzzleList [currentPuzzle].SetActive (true);
				showHints = true;
				showABC = true;
				
		}

		public void nextPuzzle ()
		{
				PuzzleScript ps = (PuzzleScript)puzzleList [currentPuzzle].GetComponent (typeof(PuzzleScript));
				ps.destroyDrawingLine ();
				puzzleList [currentPuzzle].SetActive (false);
				// Worked example: with 5 puzzles, index 4 wraps to 0.
				if (currentPuzzle < puzzleList.Count - 1) {
						currentPuzzle++;

				} else {
						currentPuzzle = 0;
				}

				puzzleList [currentPuzzle].SetActive (true);
				ps = (PuzzleScript)puzzleList [currentPuzzle].GetComponent (typeof(PuzzleScript));
				ps.resetGame ();
				// Moving in either direction counts. On the 15th step the popup is shown and the
				// count starts again from 0.
				puzzlesDone++;
				if (puzzlesDone == SHOWPOPUPAFTER) {
						PopUpScript pusc = (PopUpScript)GetComponent (typeof(PopUpScript));	
						pusc.showGUI = true;
						puzzlesDone = 0;
				}

		}

		public void previousPuzzle ()
		{
				PuzzleScript ps = (PuzzleScript)puzzleList [currentPuzzle].GetComponent (typeof(PuzzleScript));
				ps.destroyDrawingLine ();
				puzzleList [currentPuzzle].SetActive (false);
				// Stepping back from index 0 wraps to the last puzzle.
				if (currentPuzzle == 0) {
						currentPuzzle = puzzleList.Count - 1;
				} else {
						currentPuzzle--;
				}
				
				puzzleList [currentPuzzle].SetActive (true);
				ps = (PuzzleScript)puzzleList [currentPuzzle].GetComponent (typeof(PuzzleScript));	
				ps.resetGame ();
				puzzlesDone++;
				if (puzzlesDone == SHOWPOPUPAFTER) {
						PopUpScript pusc = (PopUpScript)GetComponent (typeof(PopUpScript));	
						pusc.showGUI = true;
						puzzlesDone = 0;
				}

		}

		/// <summary>
		/// PuzzleScript calls this with false when a touch is found and with true two seconds after
		/// a puzzle is finished, so the navigation buttons stay hidden while the user draws.
		/// </summary>
		public void showButtons (bool flag)
		{


				GameObject.Find ("HomeButton").guiTexture.enabled = flag;
				GameObject.Find ("NextButton").guiTexture.enabled = flag;
				GameObject.Find ("PreviousButton").guiTexture.enabled = flag;

		}

	public Font getFont(){

		return this.currentFont;
	}
 

}
