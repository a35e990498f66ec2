/*
 * One button script serves every on-screen button, and the inspector value buttonAction picks
 * which branch OnMouseDown runs. Each press first plays the attached audio clip. Depending on the
 * action, it then loads a scene, asks the scene's PuzzleManager to step to another puzzle, slides
 * the settings buttons up or down, flips a toggle, or turns on a popup component on the same
 * object. The toggles swap this button's texture and write the static flags on PuzzleManagerScript
 * that the puzzles read.
 */
using UnityEngine;
using System.Collections;

public class ButtonScript : MonoBehaviour {

		public enum ButtonAction
		{
				previous,
				next,
				home,
				play,
				moregames,
				fullversion,
				rate,
				setting,
				sound,
				hint,
				abcnumbers
		}

		/// <summary>
		/// Set separately on each button instance; it selects the case in OnMouseDown.
		/// </summary>
		public ButtonAction buttonAction;
		public Texture2D	toggleOnImage;
		public Texture2D	toggleOffImage;
		/// <summary>
		/// iTween argument tables filled once in Awake: "y" is the target y position for MoveTo and
		/// "time" is the duration in seconds. The up tables send the three settings buttons to 0.2,
		/// 0.35 and 0.5; the Down tables return all three to 0.05.
		/// </summary>
		Hashtable htSound = new Hashtable ();
		Hashtable htHints = new Hashtable ();
		Hashtable htABC = new Hashtable ();

		Hashtable htSoundDown = new Hashtable ();
		Hashtable htHintsDown = new Hashtable ();
		Hashtable htABCDown = new Hashtable ();

		Hashtable htSettings = new Hashtable ();
		

		/// <summary>
		/// A value of 1 means the next settings press raises the buttons and -1 means it lowers
		/// them; it is negated after every settings press.
		/// </summary>
		int				direction = 1;
		/// <summary>
		/// Each component keeps its own toggle state. It starts true, so the first press switches
		/// the option off.
		/// </summary>
		bool			toggle = true;
		
	void Awake ()
		{
				htSound.Add ("y", 0.2);
				htSound.Add ("time", 2);
				htHints.Add ("y", 0.35);
				htHints.Add ("time", 2);
				htABC.Add ("y", 0.5);
				htABC.Add ("time", 2);

				htSoundDown.Add ("y", 0.05);
				htSoundDown.Add ("time", 2);
				htHintsDown.Add ("y", 0.05);
				htHintsDown.Add ("time", 2);
				htABCDown.Add ("y", 0.05);
				htABCDown.Add ("time", 2);

				htSettings.Add ("y", 90);
				htSettings.Add ("time", 2);

				
		}

		void Update ()
		{

		}

		void OnMouseDown ()
		{
				// Runs before the switch, so even scene-loading buttons play the click. It needs
				// an AudioSource on this object.
				audio.Play ();
				switch (buttonAction) {


				case ButtonAction.home:
						animation.Play ();
						Application.LoadLevel ("menu");
						break;

				case ButtonAction.next:
						animation.Play ();
						// Looked up by name on every press, so the scene must contain an object
						// named PuzzleManager that carries PuzzleManagerScript.
						GameObject goPM1 = GameObject.Find ("PuzzleManager");
						PuzzleManagerScript pmscpt1 = (PuzzleManagerScript)goPM1.GetComponent (typeof(PuzzleManagerScript));
						pmscpt1.nextPuzzle ();
						break;

				case ButtonAction.previous:
						animation.Play ();
						GameObject goPM = GameObject.Find ("PuzzleManager");
						PuzzleManagerScript pmscpt = (PuzzleManagerScript)goPM.GetComponent (typeof(PuzzleManagerScript));
						pmscpt.previousPuzzle ();
						break;

				case ButtonAction.setting:
						animation.Play ();
						//setting
						iTween.RotateTo (GameObject.Find ("HomeButton"), htSettings);
						// Worked example: the first press (direction 1) moves the buttons to 0.2,
						// 0.35 and 0.5 and sets direction to -1; the second press drops all three
						// to 0.05 and sets it back to 1.
						if (direction == 1) {
								iTween.MoveTo (GameObject.Find ("SoundButton"), htSound);
								iTween.MoveTo (GameObject.Find ("HintButton"), htHints);
								iTween.MoveTo (GameObject.Find ("ABCButton"), htABC);
						} else {
								iTween.MoveTo (GameObject.Find ("SoundButton"), htSoundDown);
								iTween.MoveTo (GameObject.Find ("HintButton"), htHintsDown);
								iTween.MoveTo (GameObject.Find ("ABCButton"), htABCDown);
						}
						direction *= -1;
						break;

				case ButtonAction.abcnumbers:
						animation.Play ();
						toggle = !toggle;

						if (toggle) {
								guiTexture.texture = toggleOnImage;
								// PuzzleScript copies this flag only in resetGame, so the change
								// shows up when the next puzzle is reset, not on the one being
								// drawn.
								PuzzleManagerScript.showABC = true;
						} else {
								guiTexture.texture = toggleOffImage;
								PuzzleManagerScript.showABC = false;
						}

						break;

				case ButtonAction.hint:
						animation.Play ();
						toggle = !toggle;

						if (toggle) {
								guiTexture.texture = toggleOnImage;
								// PuzzleScript checks this flag on every frame, so hints stop or
								// start right away.
								PuzzleManagerScript.showHints = true;
						} else {
								guiTexture.texture = toggleOffImage;
								PuzzleManagerScript.showHints = false;
						}

						break;

				case ButtonAction.sound:
						animation.Play ();
						toggle = !toggle;

						if (toggle) {
								guiTexture.texture = toggleOnImage;
								// Both the pause flag and the volume are set, which silences or
								// restores all audio, including this button's own click.
								AudioListener.pause = false;
								AudioListener.volume = 1;
						} else {
								guiTexture.texture = toggleOffImage;
								AudioListener.pause = true;
								AudioListener.volume = 0;
						}
						break;

				case ButtonAction.play:
						Application.LoadLevel ("main");
						break;
				

				case ButtonAction.moregames:
						// The popup component must sit on this same button object. Setting showGUI
						// makes that component draw its dialog from its next OnGUI call.
						PopUpSimpleScript psscpt = (PopUpSimpleScript)GetComponent (typeof(PopUpSimpleScript));
						psscpt.showGUI = true;
						break;
				case ButtonAction.fullversion:
						PopUpScript pscpt = (PopUpScript)GetComponent (typeof(PopUpScript));
						pscpt.showGUI = true;
						break;
				

				case ButtonAction.rate:
						Application.OpenURL ("market://details?id=ca.obnenix.connectdotspunjabilite");

						break;
						
				}

		}
}
