// The two scenes that the scripts load by name, "menu" and "main", built in code with the objects, components
// and settings that the scripts look up; textures and clips are blanks named after what they show or voice.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static ButtonScript.ButtonAction;

public static class Scenes
{
	/// <summary>
	/// Must run before Application.LoadLevel, which looks the level up by name in this table.
	/// </summary>
	public static void Register ()
	{
		Application.levels ["menu"] = MenuScene;
		Application.levels ["main"] = MainScene;
	}

	static Texture2D Tex (string name)
	{
		return new Texture2D { name = name };
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>
	/// x and y are fractions of the screen, which Program.Show scales by the screen size; the
	/// parent is set after the position, and the position stays as given rather than being made
	/// relative to the parent.
	/// </summary>
	static GameObject Make (string name, float x, float y, string texture, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		if (texture != null)
			go.AddComponent<GUITexture> ().texture = Tex (texture);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	static ButtonScript Button (string name, ButtonScript.ButtonAction action, float x, float y)
	{
		// The texture takes the action's enum name, so the play button's texture is named play.
		GameObject go = Make (name, x, y, action.ToString ());
		go.AddComponent<AudioSource> ().clip = Clip ("click");
		ButtonScript b = go.AddComponent<ButtonScript> ();
		b.buttonAction = action;
		return b;
	}

	static void MenuScene ()
	{
		MenuScript m = Make ("Menu", 0, 0, null).AddComponent<MenuScript> ();
		m.gameObject.AddComponent<AudioSource> ().clip = Clip ("music");
		m.moon = Make ("Moon", 0.5f, 0.75f, "moon").transform;
		m.dots = Make ("Dots", 0.3f, 0.45f, "dots").transform;
		m.lines = Make ("Lines", 0.3f, 0.45f, "lines").transform;
		m.playButton = Button ("PlayButton", play, 0.7f, 0.8f).transform;
		m.fullversionButton = Button ("FullVersionButton", fullversion, 0.7f, 0.6f).transform;
		m.fullversionButton.gameObject.AddComponent<PopUpScript> ();
		m.moreGamesButton = Button ("MoreGamesButton", moregames, 0.7f, 0.4f).transform;
		m.moreGamesButton.gameObject.AddComponent<PopUpSimpleScript> ();
		m.rateButton = Button ("RateButton", rate, 0.7f, 0.2f).transform;
	}

	static void MainScene ()
	{
		GameObject manager = Make ("PuzzleManager", 0, 0, null);
		PuzzleManagerScript pm = manager.AddComponent<PuzzleManagerScript> ();
		manager.AddComponent<PopUpScript> ();
		pm.currentFont = new Font { name = "gurmukhi" };
		pm.puzzleList = new List<GameObject> ();
		// Each row lists x, y pairs, one per dot, so the three puzzles have 3, 4 and 5 dots; Dot1
		// of the first puzzle sits at 0.3, 0.3 and shows at 240,144.
		float[][] shapes = {
			new float[] { 0.3f, 0.3f, 0.5f, 0.75f, 0.7f, 0.3f },
			new float[] { 0.35f, 0.15f, 0.35f, 0.6f, 0.65f, 0.6f, 0.65f, 0.15f },
			new float[] { 0.5f, 0.9f, 0.8f, 0.55f, 0.7f, 0.05f, 0.3f, 0.05f, 0.2f, 0.55f }
		};
		for (int p = 0; p < shapes.Length; p++) {
			GameObject puzzle = Make ("Puzzle" + (p + 1), 0.5f, 0.5f, null, manager.transform);
			// Inactive puzzles, and every dot and label under them, are skipped by GameObject.Find
			// and by the frame loop until activated.
			puzzle.SetActive (false);
			puzzle.AddComponent<AudioSource> ();
			PuzzleScript ps = puzzle.AddComponent<PuzzleScript> ();
			ps.hintTexture = Tex ("hint");
			ps.unconnectedTexture = Tex ("dot");
			ps.connectedTexture = Tex ("connected");
			ps.magicSound = Clip ("magic");
			ps.dots = new List<Transform> ();
			for (int d = 0; d < shapes [p].Length / 2; d++) {
				Transform dot = Make ("Dot" + (d + 1), shapes [p] [2 * d], shapes [p] [2 * d + 1], "dot", puzzle.transform).transform;
				// Each dot gets a Label child at its own place carrying a GUIText; the label is
				// active only while the dot and its puzzle are.
				Make ("Label", dot.position.x, dot.position.y, null, dot).AddComponent<GUIText> ();
				ps.dots.Add (dot);
			}
			// Piece textures are numbered from 1: piece1, piece2 and piece3.
			ps.puzzlePiece = Make ("Piece", 0.5f, 0.5f, "piece" + (p + 1), puzzle.transform).transform;
			pm.puzzleList.Add (puzzle);
		}

		SoundScript sounds = Make ("SoundObject", 0, 0, null).AddComponent<SoundScript> ();
		sounds.gameObject.AddComponent<AudioSource> ();
		// Twenty-six letter clips, each named after the letter it voices, in the order of this
		// string.
		sounds.alphabet = "ੳ ਅ ੲ ਸ ਹ ਕ ਖ ਗ ਘ ਙ ਚ ਛ ਜ ਝ ਞ ਟ ਠ ਡ ਢ ਣ ਤ ਥ ਦ ਧ ਨ ਪ".Split (' ').Select (Clip).ToList ();
		// Numeral clips for 1 to 26: each decimal digit is shifted from the ASCII zero to the
		// Gurmukhi zero, so 12 becomes the Gurmukhi digits one and two.
		sounds.numbers = Enumerable.Range (1, 26).Select (i => Clip (string.Concat (i.ToString ().Select (c => (char)(c - '0' + '੦'))))).ToList ();

		// The three arrays are read by the same index: entry i names the button, its action and
		// its x and y.
		string[] names = { "HomeButton", "NextButton", "PreviousButton", "SettingButton", "SoundButton", "HintButton", "ABCButton" };
		ButtonScript.ButtonAction[] actions = { home, next, previous, setting, sound, hint, abcnumbers };
		float[] x = { 0.05f, 0.95f, 0.05f, 0.95f, 0.95f, 0.95f, 0.95f }, y = { 0.9f, 0.5f, 0.5f, 0.05f, 0.05f, 0.05f, 0.05f };
		for (int i = 0; i < names.Length; i++) {
			ButtonScript b = Button (names [i], actions [i], x [i], y [i]);
			b.gameObject.AddComponent<Animation> ();
			// Indices 4 to 6 are the sound, hint and ABC toggles; each starts showing its on
			// image, named from the action such as soundon, with the matching off image kept for
			// the other state.
			if (i > 3) {
				b.guiTexture.texture = b.toggleOnImage = Tex (actions [i] + "on");
				b.toggleOffImage = Tex (actions [i] + "off");
			}
		}
	}
}
