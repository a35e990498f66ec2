// Stand-in for the Vectrosity line library, written for this project from the scripts' calls: a VectorLine
// keeps its points, and Draw puts those from drawStart to drawEnd on the current frame's picture.
using UnityEngine;
using System.Collections.Generic;

namespace Vectrosity
{
	public class VectorLine
	{
		public static List<string> picture = new List<string> ();
		public static int frame;
		public Vector2[] points2;
		public float lineWidth;
		public int drawStart, drawEnd;

		public static VectorLine SetLine (Color color, Vector2[] points)
		{
			// The colour is ignored here, unlike Vectrosity.
			return new VectorLine { points2 = points, drawEnd = points.Length - 1 };
		}

		public void Draw ()
		{
			if (frame != Time.frameCount) {
				picture.Clear ();
				frame = Time.frameCount;
			}
			string line = "line";
			for (int i = drawStart; i <= drawEnd; i++)
				line += $" {points2 [i].x:0},{points2 [i].y:0}";
			picture.Add (line);
		}

		public static void Destroy (ref VectorLine line)
		{
			line = null;
		}
	}
}
