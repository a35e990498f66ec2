/*
 * Plays one voice clip per connected dot from two inspector lists, picking the clip by the dot's
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundScript : MonoBehaviour {

		public List<AudioClip> 				alphabet;
		public List<AudioClip>				numbers;
		
		void Start ()
		{

		}

		void Update ()
		{
	
		}

		public void PlayAlphaBetSound (int letter)
		{
				audio.PlayOneShot (alphabet [letter]);
		}

		public void PlayNumbersSound (int letter)
		{
			audio.PlayOneShot (numbers [letter]);
		}

    
}
