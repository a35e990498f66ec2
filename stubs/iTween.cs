// Stand-in for the iTween tweening library, written for this project from the scripts' calls: MoveTo, RotateTo,
// FadeFrom and FadeTo. Each tween is a component that, after its delay, moves its values evenly from where they
// stand to the target over its time, frame by frame; FadeFrom sets the given alpha at once and fades back.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float begin, time;
	List<Func<float>> get = new List<Func<float>> ();
	List<Action<float>> set = new List<Action<float>> ();
	List<float> to = new List<float> (), from;

	static iTween Tween (GameObject target, float time, float delay)
	{
		iTween t = target.AddComponent<iTween> ();
		t.begin = Time.time + delay;
		t.time = time;
		return t;
	}

	static float Get (Hashtable args, string key)
	{
		// A missing key gives 0, so a tween without a time jumps at once. iTween itself defaults
		// the time to one second.
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : 0;
	}

	void Add (Func<float> get, Action<float> set, float target, bool fromTarget)
	{
		if (fromTarget) {
			float stood = get ();
			set (target);
			target = stood;
		}
		this.get.Add (get);
		this.set.Add (set);
		to.Add (target);
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		iTween t = Tween (target, Get (args, "time"), Get (args, "delay"));
		if (args.ContainsKey ("x"))
			t.Add (() => tr.position.x, v => tr.position = new Vector3 (v, tr.position.y, tr.position.z), Get (args, "x"), false);
		if (args.ContainsKey ("y"))
			t.Add (() => tr.position.y, v => tr.position = new Vector3 (tr.position.x, v, tr.position.z), Get (args, "y"), false);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Tween (target, Get (args, "time"), Get (args, "delay")).Add (() => tr.eulerAngles.y, v => tr.eulerAngles = new Vector3 (tr.eulerAngles.x, v, tr.eulerAngles.z), Get (args, "y"), false);
	}

	public static void FadeFrom (GameObject target, Hashtable args)
	{
		Tween (target, Get (args, "time"), Get (args, "delay")).Fade (target.transform, Get (args, "alpha"), true);
	}

	public static void FadeFrom (GameObject target, float alpha, float time)
	{
		Tween (target, time, 0).Fade (target.transform, alpha, true);
	}

	public static void FadeTo (GameObject target, float alpha, float time)
	{
		Tween (target, time, 0).Fade (target.transform, alpha, false);
	}

	// The GUITexture colour and GUIText material colour of the object and its children.
	void Fade (Transform tr, float alpha, bool fromTarget)
	{
		GUITexture tex = tr.guiTexture;
		GUIText text = tr.guiText;
		if (tex != null)
			Add (() => tex.color.a, a => tex.color = new Color (tex.color.r, tex.color.g, tex.color.b, a), alpha, fromTarget);
		if (text != null)
			Add (() => text.material.color.a, a => text.material.color = new Color (text.material.color.r, text.material.color.g, text.material.color.b, a), alpha, fromTarget);
		for (int i = 0; i < tr.childCount; i++)
			Fade (tr.GetChild (i), alpha, fromTarget);
	}

	void Update ()
	{
		if (Time.time < begin)
			return;
		if (from == null)
			from = get.ConvertAll (g => g ());
		float done = time > 0 ? Math.Min (1, (Time.time - begin) / time) : 1;
		for (int i = 0; i < set.Count; i++)
			set [i] (from [i] + (to [i] - from [i]) * done);
		if (done == 1)
			enabled = false;
	}
}
