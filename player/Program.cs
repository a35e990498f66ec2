// The console player: does the Unity player's part for the game. It loads the menu, then reads one command a
// line (mouse, click, tap, touch, wait, show; coordinates in screen pixels from the bottom left), runs the
// frames and prints what the screen and speakers would give. `android` as argument plays as on Android.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Vectrosity;

public static class Program
{
	public static void Main (string[] args)
	{
		// Only an exact first argument of android switches the platform; any other argument, or
		// none, plays as the Linux player.
		Start (args.Length > 0 && args [0] == "android");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start (bool android)
	{
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Scenes.Register ();
		Application.LoadLevel ("menu");
	}

	public static void Run (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float [w.Length];
		bool numbers = w.Length > 0;
		for (int i = 1; i < w.Length; i++)
			numbers &= float.TryParse (w [i], NumberStyles.Float, CultureInfo.InvariantCulture, out n [i]);
		// A command is its first word plus the count of words after it, kept only when every later
		// word parses as an invariant-culture float: mouse 400 360 gives mouse 2 and show gives
		// show 0, while click PlayButton keeps the trimmed line and matches no numeric branch. A
		// blank line has no words, so numbers stays false, the command is empty and it reaches
		// cannot read.
		string command = numbers ? w [0] + " " + (w.Length - 1) : line.Trim ();
		// Tested on the raw words first, so click takes any object name, even one that parses as a
		// number.
		if (w.Length == 2 && w [0] == "click") {
			GameObject go = GameObject.Find (w [1]);
			if (go == null) {
				Console.WriteLine ("no object named " + w [1]);
				return;
			}
			go.SendMessage ("OnMouseDown");
			Frames (1);
		} else if (command == "show 0") {
			Frames (1);
			Show ();
		} else if (command == "wait 1") {
			// Thirty frames a second, rounded, at least one: wait 0.5 runs 15 frames and wait 0
			// runs 1.
			Frames (Math.Max (1, (int)Math.Round (n [1] * 30)));
		} else if (command == "mouse 2" || command == "tap 2") {
			Input.mousePosition = new Vector3 (n [1], n [2], 0);
			// Only tap sets the click flag, and only for this one frame; the pointer stays where
			// it was put for later frames.
			Input.click = w [0] == "tap";
			Frames (1);
			Input.click = false;
		} else if (command == "touch 3") {
			Finger (n [1], n [2], TouchPhase.Began, 1);
			// A hold of s seconds spans round(s*30) frames in all, one each for Began and Ended:
			// touch 100 80 1 gives 1 + 29 + 1 = 31.
			Finger (n [1], n [2], TouchPhase.Stationary, (int)Math.Round (n [3] * 30) - 1);
			Finger (n [1], n [2], TouchPhase.Ended, 1);
			// Emptied afterwards so later frames see no finger.
			Input.touches.Clear ();
		} else {
			Console.WriteLine ("cannot read: " + line);
		}
	}

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Application.Frame ();
	}

	static void Finger (float x, float y, TouchPhase phase, int frames)
	{
		Input.touches = new List<Touch> { new Touch { position = new Vector2 (x, y), phase = phase } };
		Frames (frames);
	}

	static void Show ()
	{
		// Positions are screen fractions scaled to pixels, so an object at 0.3, 0.3 prints at
		// 240,144; objects that are inactive in the hierarchy, or have neither an enabled texture
		// nor text, print nothing.
		foreach (GameObject go in GameObject.all) {
			GUITexture tex = go.guiTexture;
			GUIText text = (GUIText)go.GetComponent (typeof (GUIText));
			string seen = "";
			if (tex != null && tex.enabled)
				seen += $" texture {tex.texture.name} alpha {tex.color.a:0.##}";
			if (text != null)
				seen += $" text {text.text} alpha {text.material.color.a:0.##}";
			if (go.activeInHierarchy && seen != "")
				Console.WriteLine ($"{go.name} at {go.transform.position.x * Screen.width:0},{go.transform.position.y * Screen.height:0}{seen}");
		}
		// Lines print only if some line was drawn during the last frame; otherwise picture still
		// holds an older frame's lines.
		if (VectorLine.frame == Time.frameCount)
			VectorLine.picture.ForEach (Console.WriteLine);
		GUI.drawn.ForEach (Console.WriteLine);
	}
}
