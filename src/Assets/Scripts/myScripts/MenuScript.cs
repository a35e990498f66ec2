/*
 * Plays the main menu's intro animation. Awake shifts the four buttons 0.5 to the right and fills
 * the iTween tables; Unity runs it before Start, so the shift is in place before any tween reads
 * the positions. Start then fades the moon, dots and lines in one after another, slides the
 * buttons back into place, and schedules the menu audio.
 */
using UnityEngine;
using System.Collections;

public class MenuScript : MonoBehaviour {

		public Transform  moon;
		public Transform  lines;
		public Transform  dots;
		public Transform  playButton;
		public Transform  fullversionButton;
		public Transform  moreGamesButton;
		public Transform  rateButton;

		public AudioClip  magicSound;

		Hashtable htMoon = new Hashtable();
		Hashtable htLines = new Hashtable();
		Hashtable htDots = new Hashtable();
		Hashtable htPlayButton = new Hashtable();
		Hashtable htFullVersionButton = new Hashtable();
		Hashtable htMoreGamesButton = new Hashtable();
		Hashtable htRateButton = new Hashtable();

		void Awake ()
		{


				// Worked example: a button placed at x 0.7 starts at 1.2 and is slid back to the
				// absolute target 0.7 by its MoveTo table.
				playButton.transform.position = new Vector3 (playButton.transform.position.x + 0.5f, playButton.transform.position.y, playButton.transform.position.z);
				moreGamesButton.transform.position = new Vector3 (moreGamesButton.transform.position.x + 0.5f, moreGamesButton.transform.position.y, moreGamesButton.transform.position.z);
				rateButton.transform.position = new Vector3 (rateButton.transform.position.x + 0.5f, rateButton.transform.position.y, rateButton.transform.position.z);
				fullversionButton.transform.position = new Vector3 (fullversionButton.transform.position.x + 0.5f, fullversionButton.transform.position.y, fullversionButton.transform.position.z);


				// FadeFrom with alpha 0 makes each object start fully transparent and fade to its
				// current alpha over 2 s. The delays of 1, 2 and 3 s bring in the moon, then the
				// dots, then the lines.
				htMoon.Add ("alpha", 0);
				htMoon.Add ("time", 2);
				htMoon.Add ("delay", 1);

				htDots.Add ("alpha", 0);
				htDots.Add ("time", 2);
				htDots.Add ("delay", 2);
				htLines.Add ("alpha", 0);
				htLines.Add ("time", 2);
				htLines.Add ("delay", 3);

				// Every button slides to x 0.7. The play button has no delay and the others wait
				// 1, 2 and 3 s, so the buttons arrive one at a time.
				htPlayButton.Add ("x", 0.7);
				htPlayButton.Add ("time", 2);

				htFullVersionButton.Add ("x", 0.7);
				htFullVersionButton.Add ("time", 2);
				htFullVersionButton.Add ("delay", 1);

				htMoreGamesButton.Add ("x", 0.7);
				htMoreGamesButton.Add ("time", 2);
				htMoreGamesButton.Add ("delay", 2);


				htRateButton.Add ("x", 0.7);
				htRateButton.Add ("time", 2);
				htRateButton.Add ("delay", 3);
				
		}
	
		void Start ()
		{
				iTween.FadeFrom (moon.gameObject, htMoon);
				iTween.FadeFrom (dots.gameObject, htDots);
				iTween.FadeFrom (lines.gameObject, htLines);

				iTween.MoveTo (playButton.gameObject, htPlayButton);
				iTween.MoveTo (fullversionButton.gameObject, htFullVersionButton);
				iTween.MoveTo (moreGamesButton.gameObject, htMoreGamesButton);
				iTween.MoveTo (rateButton.gameObject, htRateButton);

				// The argument is a delay in samples, so 88200 starts the clip two seconds later
				// at a 44100 Hz rate.
				audio.Play (88200);

		}

		
		// Update is called once per frame
		void Update ()
		{


		}
}
